/*
 * Supplies the peak fields shared by SimDis peaks and keeps them in line with a named peak's
 * calibration data. The named peak is matched by ID through the parent Method's SimDis named peak
 * array. The two-argument Synchronize reports differences as EChange flags and applies them
 * through the setters only when storeChange is true. The one-argument form is used while
 * constructing and copies values silently with LoadProperty. ResponseFactor is derived on each
 * read from the measured and known values, shaped by the run record.
 */
using System;
using System.IO;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel.SimDisObjectBase
{
    [Serializable()]
    public abstract class SimDisPeakBase<T> : SimDisObjectBase<T>, ISimDisPeak where T : SimDisPeakBase<T>, new()
    {
        #region Business Methods

        /// <summary>
        /// Defaults to an empty string. The synchronize methods compare it with the calibration
        /// name ignoring case.
        /// </summary>
        protected static PropertyInfo<string> NameProperty = RegisterProperty<string>(p => p.Name, "Name", string.Empty);
        public string Name
        {
            get { return GetProperty(NameProperty); }
            set { SetProperty(NameProperty, value); }
        }

        protected static PropertyInfo<double> RetentionTimeProperty = RegisterProperty<double>(p => p.RetentionTime, 0);
        public double RetentionTime
        {
            get { return GetProperty(RetentionTimeProperty); }
            set { SetProperty(RetentionTimeProperty, value); }
        }

        protected static PropertyInfo<double> KnownConcProperty = RegisterProperty<double>(p => p.KnownConc, 0);
        public double KnownConc
        {
            get { return GetProperty(KnownConcProperty); }
            set { SetProperty(KnownConcProperty, value); }
        }

        protected static PropertyInfo<double> MeasuredValueProperty = RegisterProperty<double>(p => p.MeasuredValue, 0);
        public double MeasuredValue
        {
            get { return GetProperty(MeasuredValueProperty); }
            set { SetProperty(MeasuredValueProperty, value); }
        }

        /// <summary>
        /// Without a Method ancestor the result is 0. Otherwise the ratio is taken only when both
        /// values are above zero. For example, measured 10 over known 3 gives 3.333…, which is
        /// rounded to 3.33 when AmountOverArea is false, or inverted to 0.3 when it is true.
        /// </summary>
        public double ResponseFactor
        {
            get
            {
                double theRf = 0.0;
                Method theMethod = ((IChild)this).GetAncestor(typeof(Method)) as Method;
                if (theMethod != null)
                {
                    if ((MathEx.DoubleCompare(MeasuredValue, 0) > 0) && (MathEx.DoubleCompare(KnownConc, 0) > 0))
                    {
                        theRf = MeasuredValue / KnownConc;
                    }
                    // Only a positive ratio is inverted, so a ratio that stayed zero remains
                    // zero.
                    if (theMethod.RunRecord.AmountOverArea)
                    {
                        theRf = (MathEx.DoubleCompare(theRf, 0) > 0) ? 1.0 / theRf : 0.0;
                    }
                    else
                    {
                        theRf = Math.Round(theRf, 2);
                    }
                }
                return theRf;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns eChgRemoved when there is no parent method, no named peak array, or no named
        /// peak whose calibration ID equals this ID. Otherwise it defers the comparison to the
        /// overload below.
        /// </summary>
        public virtual EChange Synchronize(bool storeChange)
        {
            NamedPeakArray theNamedPeakArray = null;
            Method theMethod = AnalyzerContext.GetParentMethod(this);
            if (theMethod != null)
            {
                theNamedPeakArray = theMethod.SimDisNamedPeakArray;
            }
            if (theNamedPeakArray == null)
            {
                return EChange.eChgRemoved;
            }
            NamedPeak theNamedPeak = theNamedPeakArray.NamedPeakList.FirstOrDefault(np => np.CalibObject.Id == this.ID);
            if (theNamedPeak == null)
            {
                return EChange.eChgRemoved;
            }
            return Synchronize(theNamedPeak, storeChange);
        }
        /// <summary>
        /// Each difference ORs its own flag into the result, so several changes can be reported at
        /// once. A null peak or an ID mismatch returns eChgNone, and when storeChange is false
        /// nothing is modified.
        /// </summary>
        public virtual EChange Synchronize(NamedPeak np, bool storeChange)
        {
            EChange theChange = EChange.eChgNone;
            if ((np == null) || (np.CalibObject.Id != this.ID))
            {
                return theChange;
            }
            if (string.Compare(Name, np.CalibObject.Name, true) != 0)
            {
                theChange |= EChange.eChgName;
                if (storeChange)
                {
                    Name = np.CalibObject.Name;
                }
            }
            // The expected retention time is rounded to four decimals before comparison and
            // storage, so 3.14159 is compared and stored as 3.1416.
            double expectedRT = Math.Round((double)np.ExpectedRT, 4);
            if (MathEx.DoubleCompare(RetentionTime, expectedRT) != 0)
            {
                theChange |= EChange.eChgRetentionTime;
                if (storeChange)
                {
                    RetentionTime = expectedRT;
                }
            }
            CalibLevel theCalibLevel = null;
            // Only the first calibration level is used. A calibration with no levels leaves
            // theCalibLevel null and takes the reset branch.
            if ((np.CalibObject != null) && (np.CalibObject.Calibration.CalibData.CalibLevelList.Count > 0))
            {
                theCalibLevel = np.CalibObject.Calibration.CalibData.CalibLevelList[0];
            }
            if (theCalibLevel != null)
            {
                if (MathEx.DoubleCompare(KnownConc, theCalibLevel.Known) != 0)
                {
                    theChange |= EChange.eChgKnownConc;
                    if (storeChange)
                    {
                        KnownConc = theCalibLevel.Known;
                    }
                }
                if (MathEx.DoubleCompare(MeasuredValue, theCalibLevel.Measured) != 0)
                {
                    theChange |= EChange.eChgMeasuredValue;
                    if (storeChange)
                    {
                        MeasuredValue = theCalibLevel.Measured;
                    }
                }
            }
            else
            {
                // With no level, KnownConc is flagged only when it is above zero, while
                // MeasuredValue is flagged whenever it is nonzero.
                if (MathEx.DoubleCompare(KnownConc, 0) > 0)
                {
                    theChange |= EChange.eChgKnownConc;
                    if (storeChange)
                    {
                        KnownConc = 0.0;
                    }
                }
                if (MathEx.DoubleCompare(MeasuredValue, 0) != 0)
                {
                    theChange |= EChange.eChgMeasuredValue;
                    if (storeChange)
                    {
                        MeasuredValue = 0.0;
                    }
                }
            }
            return theChange;
        }
        /// <summary>
        /// Copies values with LoadProperty, so no change flags, rules or dirty state are produced.
        /// The retention time is not rounded here, and KnownConc is reset whenever it is nonzero.
        /// </summary>
        public virtual void Synchronize(NamedPeak np)
        {
            if (string.Compare(Name, np.CalibObject.Name, true) != 0)
            {
                LoadProperty(NameProperty, np.CalibObject.Name);
            }
            if (MathEx.DoubleCompare(RetentionTime, (double)np.ExpectedRT) != 0)
            {
                LoadProperty(RetentionTimeProperty, (double)np.ExpectedRT);
            }
            CalibLevel theCalibLevel = null;
            if ((np.CalibObject != null) && (np.CalibObject.Calibration.CalibData.CalibLevelList.Count > 0))
            {
                theCalibLevel = np.CalibObject.Calibration.CalibData.CalibLevelList[0];
            }
            if (theCalibLevel != null)
            {
                if (MathEx.DoubleCompare(KnownConc, theCalibLevel.Known) != 0)
                {
                    LoadProperty(KnownConcProperty, theCalibLevel.Known);
                }
                if (MathEx.DoubleCompare(MeasuredValue, theCalibLevel.Measured) != 0)
                {
                    LoadProperty(MeasuredValueProperty, theCalibLevel.Measured);
                }
            }
            else
            {
                if (MathEx.DoubleCompare(KnownConc, 0.0) != 0)
                {
                    LoadProperty(KnownConcProperty, 0.0);
                }
                if (MathEx.DoubleCompare(MeasuredValue, 0.0) != 0)
                {
                    LoadProperty(MeasuredValueProperty, 0.0);
                }
            }
        }
        public void Synchronize(ChromPeak cp)
        {
        }

        /// <summary>
        /// Empty by default; CalibrationPeak overrides it to look up its boiling point.
        /// </summary>
        public virtual void SetDefaultPropertyValues()
        {
        }
        #endregion

        #region Constructors
        protected SimDisPeakBase()
        { /* require use of factory methods */ }

        protected SimDisPeakBase(int id)
        {
            LoadProperty(IDProperty, id);
        }

        /// <summary>
        /// Reads the layout written by the derived WriteBinary up to MeasuredValue and leaves the
        /// stream positioned for any derived fields. Any other version than 1 throws, naming the
        /// tag read from the stream.
        /// </summary>
        protected SimDisPeakBase(BinaryReader br)
        {
            string theName = EZChromBinaryUtilities.ReadString(br);
            uint objectVersion = br.ReadUInt32();
            if (objectVersion != 1)
            {
                throw new Exception(String.Format("Invalid {0} object version.", theName));
            }
            LoadProperty(EnabledProperty, br.ReadInt32() > 0 ? true : false);
            LoadProperty(IDProperty, br.ReadInt32());
            LoadProperty(NameProperty, EZChromBinaryUtilities.ReadString(br));
            LoadProperty(RetentionTimeProperty, br.ReadDouble());
            LoadProperty(KnownConcProperty, br.ReadDouble());
            LoadProperty(MeasuredValueProperty, br.ReadDouble());
        }

        /// <summary>
        /// The ID comes from the named peak's calibration object. The remaining fields are then
        /// copied silently from the same peak.
        /// </summary>
        protected SimDisPeakBase(NamedPeak np)
        {
            LoadProperty(IDProperty, np.CalibObject.Id);
            Synchronize(np);
        }
        #endregion
    }
}
