/*
 * Holds a named peak's retention-time settings and its calibration child, and groups per-detector
 * NamedPeakArray objects into one list for a method. A peak writes itself to binary or XML in
 * object version 1, 2 or 3, chosen from the database version, and the private BinaryReader
 * constructor reads the binary fields back in the same order. Validation rules find the peak's
 * NamedPeakArray and Method ancestors, then the matching detector, and check ExpectedRT and
 * ExpectedRTWindow only when IsUsed is true. Changes to IsUsed or ExpectedRT can start the
 * detector's own time validation. The list is filled from database rows per application detector,
 * or with new empty arrays.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

using Csla;
using Common;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.CommonUtilities;

#pragma warning disable 660,661

namespace Siemens.MelveTra.GC.GcModel
{
	[Serializable]
	public class NamedPeak : GcBusinessBase<NamedPeak>
	{
        public bool IsUsed {
            get { return GetProperty( IsUsedProperty ); }
            set {
                // Revalidation runs only when the value really changes and the peak was invalid
                // before or is used now; for example, switching off a valid peak skips it, but
                // switching off an invalid peak still revalidates.
                bool valueChanged = ( value != IsUsed );
                bool validBeforeChange = IsValid;
                SetProperty( IsUsedProperty, value );
                // need to revalidate detector time if peak is already used and retention time changed
                if( valueChanged )
                    if( !validBeforeChange || IsUsed )
                        ValidateDetectorTimes();
            }
        }

        public float ExpectedRT {
            get { return GetProperty( ExpectedRTProperty ); }
            set {
                bool valueChanged = false;
                // A nonzero MathEx.FloatCompare result counts as a change; equal values leave
                // valueChanged false.
                if( MathEx.FloatCompare( ExpectedRT, value ) != 0 )
                    valueChanged = true;
                bool validBeforeChange = IsValid;
                SetProperty( ExpectedRTProperty, value );
                // need to revalidate detector time if expected retention time is changed
                if( IsUsed ) {
                    // For a used peak, the detector is revalidated only when the new value flips
                    // the peak's validity, such as moving ExpectedRT from inside to outside the
                    // detector's start/stop range.
                    if( valueChanged && ( validBeforeChange != IsValid ) ) {
                        ValidateDetectorTimes();
                    }
                }
            }
        }

        public float ActualRT {
            get { return GetProperty( ActualRTProperty ); }
            set { SetProperty( ActualRTProperty, value ); }
        }        

        public WindowModeType WindowMode {
            get { return GetProperty( WindowModeProperty ); }
            set { SetProperty( WindowModeProperty, value ); }
        }

        public float ExpectedRTWindow {
            get { return GetProperty( ExpectedRTWindowProperty ); }
            set { SetProperty( ExpectedRTWindowProperty, value ); }
        }

        public float ExpectedRTTolerance {
            get { return GetProperty( ExpectedRTToleranceProperty ); }
            set { SetProperty( ExpectedRTToleranceProperty, value ); }
        }

        public RTUpdateType RTUpdate {
            get { return GetProperty( RTUpdateProperty ); }
            set { SetProperty( RTUpdateProperty, value ); }
        }

        public CalibObject CalibObject {
            get { return GetProperty( CalibObjectProperty ); }
            set { SetProperty( CalibObjectProperty, value ); }
        }

        #region Child Parameters

        /// <summary>
        /// A new peak defaults to used, so the detector-time rules apply to it at once.
        /// </summary>
        static PropertyInfo<bool> IsUsedProperty =
        RegisterProperty<bool>(new PropertyInfo<bool>("IsUsed", "IsUsed", true));

        static PropertyInfo<float> ExpectedRTProperty =
        RegisterProperty<float>( new PropertyInfo<float>( "ExpectedRT", "ExpectedRT" ) );

        static PropertyInfo<float> ActualRTProperty =
        RegisterProperty<float>(new PropertyInfo<float>("ActualRT", "ActualRT"));
        
        static PropertyInfo<WindowModeType> WindowModeProperty =
        RegisterProperty<WindowModeType>( new PropertyInfo<WindowModeType>( "WindowMode", "WindowMode", WindowModeType.eWinTol ) );

        static PropertyInfo<float> ExpectedRTWindowProperty =
        RegisterProperty<float>( new PropertyInfo<float>( "ExpectedRTWindow", "ExpectedRTWindow" ) );
        
        static PropertyInfo<float> ExpectedRTToleranceProperty =
        RegisterProperty<float>( new PropertyInfo<float>( "ExpectedRTTolerance", "ExpectedRTTolerance" ) );

        static PropertyInfo<RTUpdateType> RTUpdateProperty =
        RegisterProperty<RTUpdateType>( new PropertyInfo<RTUpdateType>( "RTUpdate", "RTUpdate", RTUpdateType.eRTUListNone ) );

        static PropertyInfo<CalibObject> CalibObjectProperty =
        RegisterProperty<CalibObject>( new PropertyInfo<CalibObject>( "CalibObject", "CalibObject", null ) );

		#endregion
		#region File Read/Write Binary

		internal void WriteBinary(BinaryWriter bw, float dbVersion)
		{
			EZChromBinaryUtilities.WriteString(bw, "[CNamedPeak]");
			// dbVersion in [3.1, 3.11] gives version 2, in [1, 3] gives version 1, and anything
			// else gives 3; for example, 2.5 gives 1, 3.05 gives 3 and 0.5 gives 3.
			UInt32 version = 3;
			// GC+ calib version 3.1, 3.11
			if( MathEx.FloatCompare( dbVersion, 3.1f ) >= 0 && MathEx.FloatCompare( dbVersion, 3.11f ) <= 0 )
				version = 2;
			else if( MathEx.FloatCompare( dbVersion, 1f ) >= 0 && MathEx.FloatCompare( dbVersion, 3f ) <= 0 )
				version = 1;

			// The field order here must match the private BinaryReader constructor, which reads
			// the same fields in the same order.
			bw.Write( version );
			if( version == 1 ) {
				// DetPeak appears only in version 1 data.
				bw.Write( this.DetPeak );
			}
			bw.Write(this.ExpectedRT);
			bw.Write(this.ActualRT);
			bw.Write( (Int32)this.WindowMode );
			bw.Write( this.ExpectedRTWindow );
			bw.Write(this.ExpectedRTTolerance);
			bw.Write( (Int32)this.RTUpdate );
			// LOD and LOQ are written as doubles only for version 3.
			if( version >= 3 ) {
				bw.Write( LOD );
				bw.Write( LOQ );
			}
			// The calibration child is written last, right after this peak's fields.
			this.CalibObject.WriteBinary(bw, dbVersion);
		}

		internal void WriteXml(XElement parent, float dbVersion)
		{
			UInt32 version = 3;
			// GC+ calib version 3.1, 3.11
			if( MathEx.FloatCompare( dbVersion, 3.1f ) >= 0 && MathEx.FloatCompare( dbVersion, 3.11f ) <= 0 )
				version = 2;
			else if( MathEx.FloatCompare( dbVersion, 1f ) >= 0 && MathEx.FloatCompare( dbVersion, 3f ) <= 0 )
				version = 1;
			// The XML repeats the binary layout as attributes, with the same version choice
			// controlling DetPeak and LOD/LOQ.
			XElement elem = new XElement( "NamedPeak",
			    new XAttribute( "ObjectVersion", version ) );

			if( version == 1 ) {
				elem.Add( new XAttribute( "DetPeak", this.DetPeak ) );
			}
			elem.Add( 
			    new XAttribute( "ExpectedRT", this.ExpectedRT ),
			    new XAttribute( "ActualRT", this.ActualRT ),
			    new XAttribute( "WindowMode", this.WindowMode ),
			    new XAttribute( "ExpectedRTWindow", this.ExpectedRTWindow ),
			    new XAttribute( "ExpectedRTTolerance", this.ExpectedRTTolerance ),
			    new XAttribute( "RTUpdate", this.RTUpdate )
			);
			if( version >= 3 ) {
				elem.Add(
			    new XAttribute( "LOD", LOD ),
			    new XAttribute( "LOQ", LOQ ) 
				);
			}
			// The calibration element nests inside this peak's element before that element is
			// added to the parent.
			this.CalibObject.WriteXml( elem, dbVersion );

			parent.Add( elem );
		}

		#endregion
		#region Factory Methods

		public static NamedPeak NewNamedPeak()
		{
			return new NamedPeak();
		}

		internal static NamedPeak GetNamedPeak(BinaryReader br)
		{
			return new NamedPeak(br);
		}
		#endregion
		#region GcModelElement overrides

		/// <summary>
		/// Clears the calibration child first, then marks this peak itself as old.
		/// </summary>
		public override void MarkAllClean()
		{
			if (this.CalibObject != null)
				this.CalibObject.MarkAllClean();

			this.MarkOld();
		}
		#endregion
		#region Data Access

		private NamedPeak(BinaryReader br)
		{
			base.MarkAsChild();
			// The header string is read only to move past it; its content is not checked.
			EZChromBinaryUtilities.ReadString(br);	// object head.
			UInt32 version = br.ReadUInt32();
			// Only versions 1 to 3 are accepted; any other number throws before more fields are
			// read.
			if( version != 1 && version != 2 && version != 3 )
				throw new Exception( "Invalid NamedPeak object version." );
			if( version == 1 ) {
				this.DetPeak = br.ReadInt32();
			}
			this.LoadProperty( ExpectedRTProperty, br.ReadSingle() );
			this.LoadProperty( ActualRTProperty, br.ReadSingle() );
			this.LoadProperty( WindowModeProperty, (WindowModeType)(br.ReadInt32()) );
			this.LoadProperty( ExpectedRTWindowProperty, br.ReadSingle() );
			this.LoadProperty( ExpectedRTToleranceProperty, br.ReadSingle() );
			this.LoadProperty( RTUpdateProperty, (RTUpdateType)(br.ReadInt32()) );
			if( version >= 3 ) {
				LOD = br.ReadDouble();
				LOQ = br.ReadDouble();
			}
			// The calibration object is read from the same stream, straight after this peak's
			// fields.
			this.LoadProperty( CalibObjectProperty, CalibObject.GetCalibObject( br ) );

			// A freshly loaded peak is marked old, so it does not look new or changed.
			this.MarkOld();
		}
		#endregion
		#region Constructor

		private NamedPeak()
		{ 
			// MarkAsChild, then a fresh CalibObject, so the writers and AddPeak can use
			// CalibObject right away.
			MarkAsChild();

			LoadProperty( CalibObjectProperty, CalibObject.NewCalibObject() );
		}
		#endregion
		#region Business Rules

		protected override void AddBusinessRules()
		{
			// add rules even though they are not validated redundantly 
			// in order to mark ExpectedRT, ExpectedRTWindow dependent on IsUsed property
			ValidationRules.AddRule<NamedPeak>( ExpectedRTWithinDetectorTime, ExpectedRTProperty );
			// The dependent-property entries make a change to IsUsed re-run the rules on
			// ExpectedRT and ExpectedRTWindow.
			ValidationRules.AddRule<NamedPeak>( ExpectedRTWindowGEZero, ExpectedRTWindowProperty );
			ValidationRules.AddDependentProperty( IsUsedProperty, ExpectedRTProperty, false );
			ValidationRules.AddDependentProperty( IsUsedProperty, ExpectedRTWindowProperty, false );
		}

		/// <summary>
		/// The check passes when the peak is unused, an ancestor is missing, or the detector is not
		/// found or not in use; it fails only when ExpectedRT is outside the inclusive [StartTime,
		/// StopTime] range, such as 120 against 10..100.
		/// </summary>
		private static bool ExpectedRTWithinDetectorTime( NamedPeak np, Csla.Validation.RuleArgs e )
		{
			bool isValid = true;
			if( np.IsUsed ) {
				NamedPeakArray npa = ( (IChild)np ).GetAncestor( typeof( NamedPeakArray ) ) as NamedPeakArray;
				Method method = ( (IChild)np ).GetAncestor( typeof( Method ) ) as Method;
				if( npa != null && method != null ) {
					DetectorEvent detector = method.Cycle.DetectorEventList.FirstOrDefault( p => p.Id == npa.DetectorId );
					if( detector != null && detector.Use ) {
						// Reads the stored value directly through ReadProperty rather than through
						// the public getter.
						float rt = np.ReadProperty( ExpectedRTProperty );
						if( rt < detector.StartTime || rt > detector.StopTime ) {
							e.Description = "Expected peak retention time must be within detector acquisition time";
							isValid = false;
						}
					}
				}
			}
			return isValid;
		}


		/// <summary>
		/// Uses the same gating as the retention-time rule; a window of exactly zero passes, and
		/// only negative values fail.
		/// </summary>
		private static bool ExpectedRTWindowGEZero( NamedPeak np, Csla.Validation.RuleArgs e )
		{
			bool isValid = true;
			if( np.IsUsed ) {
				NamedPeakArray npa = ( (IChild)np ).GetAncestor( typeof( NamedPeakArray ) ) as NamedPeakArray;
				Method method = ( (IChild)np ).GetAncestor( typeof( Method ) ) as Method;
				if( npa != null && method != null ) {
					DetectorEvent detector = method.Cycle.DetectorEventList.FirstOrDefault( p => p.Id == npa.DetectorId );
					if( detector != null && detector.Use ) {
						if( np.ExpectedRTWindow < 0 ) {
							e.Description = "Expected peak retention time window must be greater than or equal to zero";
							isValid = false;
						}
					}
				}
			}
			return isValid;
		}


		/// <summary>
		/// Hands validation to the matching in-use detector; the Method is looked up from the
		/// array, and nothing happens if any ancestor or the detector is missing.
		/// </summary>
		private void ValidateDetectorTimes( )
		{
			NamedPeakArray npa = ( (IChild)this ).GetAncestor( typeof( NamedPeakArray ) ) as NamedPeakArray;
			if( npa != null ) {
				Method method = ( (IChild)npa ).GetAncestor( typeof( Method ) ) as Method;
				if( method != null ) {
					DetectorEvent detector = method.Cycle.DetectorEventList.FirstOrDefault( p => p.Id == npa.DetectorId );
					if( detector != null && detector.Use ) {
						detector.ValidateDetectorTimes( );
					}
				}
			}
		}
		#endregion
		#region Compatibility code

        /// <summary>
        /// DetPeak, LOD and LOQ are only carried through reading and writing, and are not exposed
        /// as properties.
        /// </summary>
        private int DetPeak;
        private double LOD, LOQ;


		#endregion
    }

    [Serializable]
	public class NamedPeakArrayList : GcBusinessListBase<NamedPeakArrayList, NamedPeakArray>
	{
		/// <summary>
		/// Returns null when no array has that detector id.
		/// </summary>
		public NamedPeakArray GetNamedPeakArray( int detId )
		{
			return this.FirstOrDefault( p => p.DetectorId == detId );
		}

		/// <summary>
		/// An empty list returns Int32.MaxValue.
		/// </summary>
		public int LowestPeakIdUsed {
			get {
				int minId = Int32.MaxValue;
				foreach( NamedPeakArray npa in this ) {
					int newId = npa.LowestPeakIdUsed;
					if( newId < minId )
						minId = newId;
				}
				return minId;
			}
		}

		/// <summary>
		/// Starts from 0, so an empty list, or one with no positive ids, returns 0 and the first id
		/// AddPeak assigns is 1.
		/// </summary>
		public int HighestPeakIdUsed {
			get {
				int maxId = 0;
				foreach( NamedPeakArray npa in this ) {
					int newId = npa.HighestPeakIdUsed;
					if( newId > maxId )
						maxId = newId;
				}
				return maxId;
			}
		}

		/// <summary>
		/// An array for detId must exist in this list; the new peak is placed after the array's
		/// current last peak.
		/// </summary>
		public NamedPeak AddPeak( int detId, float retentionTime )
		{
			NamedPeak np = NamedPeak.NewNamedPeak();

			NamedPeakArray npa = this.FirstOrDefault( p => p.DetectorId == detId );
			NamedPeakList peakList = npa.NamedPeakList;
			NamedPeak lastPeak = peakList.LastOrDefault();
			if( lastPeak != null ) {
				int i = peakList.IndexOf( lastPeak );
				peakList.Insert( i + 1, np );
			} else {
				peakList.Add( np );
			}
			// The id is set one above the highest id across all detectors' arrays; for example, if
			// that is 7, the new id is 8.
			np.CalibObject.Id = HighestPeakIdUsed + 1;
			np.ExpectedRT = retentionTime;
			// For example, a retention time of 50 gives a default window of 5.
			np.ExpectedRTWindow = retentionTime * 0.1f;		// set default to 10%

			GcApplication application = ( (IChild)this ).GetAncestor( typeof( GcApplication ) ) as GcApplication;
			// When the application's IsFpd check is true for this detector, a calibration level is
			// pre-added.
			if( application.IsFpd( detId ) ) {
				RunRecord rr = ( ( (IChild)this ).GetAncestor( typeof( Method ) ) as Method ).RunRecord;
				// A CustomParam1Arg of zero or less falls back to 10; with 10, the level index is
				// 9, because levels count from zero.
				int maxCalibLevel = rr.CustomParam1Arg <= 0 ? 10 : rr.CustomParam1Arg;
				// CalibLevel is 0-based index
				CalibLevel cl = CalibLevel.NewCalibLevel();
				cl.Level = maxCalibLevel - 1;
				cl.Known = 0.5;
				np.CalibObject.Calibration.CalibData.CalibLevelList.Add( cl );
			}
			return np;
		}
		#region File Read/Write

		/// <summary>
		/// Writes a Size attribute with the array count, then one child element per array, in list
		/// order.
		/// </summary>
		internal void WriteXml(XElement parent, float dbVersion)
		{
			XElement elem = new XElement( "NamedPeakArrayList",
			    new XAttribute( "Size", this.Count ) );

			foreach( NamedPeakArray npa in this ) {
				npa.WriteXml( elem, dbVersion );
			}
			parent.Add( elem );
		}

        /// <summary>
        /// Re-runs the "Id" rules on every peak's calibration object across all detectors.
        /// </summary>
        public void CheckPeakIdRules( )
        {
            foreach( NamedPeakArray npa in this ) {
                foreach( NamedPeak np in npa.NamedPeakList ) {
                    np.CalibObject.CheckRules( "Id" );    
                }
            }
        }
		#endregion
		#region Factory Methods

		internal static NamedPeakArrayList NewNamedPeakArrayList( int appId )
		{
			return new NamedPeakArrayList( appId );
		}

		internal static NamedPeakArrayList GetNamedPeakArrayList( Method method )
		{
			return new NamedPeakArrayList( method );
		}
		#endregion
		#region Data Access

		/// <summary>
		/// Builds one array per application detector by looking up the channel row keyed by (appId,
		/// methodId, detId); if the connection is not open, the list stays empty.
		/// </summary>
		private NamedPeakArrayList( Method method )
		{
			base.MarkAsChild( );

			int methodId = method.Id;
			int appId = method.ApplicationId;
			Siemens.MelveTra.GC.DbAccess.RtrdbConnection conn = method.DbConnection;
			if( conn.IsConnected ) {
				GcApplication application = AnalyzerContext.GetApplication( appId );
				NamedPeakArray npa = null;

				foreach( AppDetector detector in application.DetectorList ) {
					int detId = detector.Id;
					object[] dbKeys = new object[] { appId, methodId, detId };
					System.Data.DataRow row = conn.channel.Rows.Find( dbKeys );
					// A missing row or a null bin_npk column gives a new empty array for that
					// detector instead of parsed data.
					if( row != null && !row.IsNull( "bin_npk" ) )
						npa = NamedPeakArray.GetNamedPeakArray( row["bin_npk"] as byte[] );
					else
						npa = NamedPeakArray.NewNamedPeakArray( detId );

					this.Add( npa );

				}
			}
		}

		/// <summary>
		/// Adds one new empty array per detector; if the application is not found, the list stays
		/// empty.
		/// </summary>
		private NamedPeakArrayList( int appId )
		{
			base.MarkAsChild( );

			GcApplication application = AnalyzerContext.GetApplication( appId );
			if( application != null ) {
				NamedPeakArray npa = null;

				foreach( AppDetector detector in application.DetectorList ) {
					npa = NamedPeakArray.NewNamedPeakArray( detector.Id );

					this.Add( npa );

				}
			}
		}
		#endregion
	}
}
#pragma warning restore 660,661
