/*
 * Loads an analyzer's system digital inputs and models each one as a CSLA child object. The list's
 * Child_Fetch gets a data accessor for the analyzer's implementation and connection, queries it,
 * and builds one GcSystemDigitalInput per returned DTO through the data portal. Each item copies
 * the DTO fields into registered properties, keeps Scanrate both as an integer and as a string
 * mirror, and caches a decoder for its hardware id. It also works out lazily which of the
 * analyzer's applications use its hardware id. Validation flags a hardware id that appears more
 * than once in the parent list and scan-rate text that is not an integer. Insert, update and
 * delete each open a fresh accessor on the parent analyzer's connection.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;

using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

using Csla;

namespace Siemens.MelveTra.GC.Model {
	[Serializable]
	public class GcSystemDigitalInputList :
		GcBusinessListBase<GcSystemDigitalInputList, GcSystemDigitalInput> {

		/// <summary>
		/// The array is passed as the params argument itself, so the data portal calls the
		/// two-parameter Child_Fetch with criteria and analyzer.
		/// </summary>
		public static GcSystemDigitalInputList BuildSystemDigitalInputList(GcAnalyzer analyzer) {
			DtoGcSysDiCriteria criteria = new DtoGcSysDiCriteria();
			return DataPortal.FetchChild<GcSystemDigitalInputList>(new object[] { criteria, analyzer });
		}
		private GcSystemDigitalInputList() {
		}

		private void Child_Fetch(DtoGcSysDiCriteria criteria, GcAnalyzer analyzer) {
			OBJECT.CS3Trace( this );
			EH eh = new EH( Logging.GetInstance() ); {

				// Lookup picks the accessor class from the interface type and
				// analyzer.Implementation; it needs the analyzer's connection before it can query.
				var archAccess = (IDtoGcSysDiAccessor)Lookup.CreateObject( typeof( IDtoGcSysDiAccessor ),
						analyzer.Implementation);
				archAccess.SetConnection( analyzer.GetConnection() );
				// The accessor receives this fresh criteria object with QueryAll set to true, not
				// the criteria argument.
				DtoGcSysDiCriteria noCriteria = new DtoGcSysDiCriteria();
				noCriteria.QueryAll = true;
				IList<IDtoGcSysDi> dtoList = archAccess.QueryList( noCriteria );

				// Notifications are off during the bulk add so bound views are not told about each
				// item one by one; they are switched back on after the loop.
				this.RaiseListChangedEvents = false;
				foreach( IDtoGcSysDi dto in dtoList ) {
					// Each DTO becomes a child through the data portal, which runs
					// GcSystemDigitalInput.Child_Fetch(analyzer, dto).
					var gcSysDi = GcSystemDigitalInput.BuildSystemDigitalInput(analyzer, this, dto);
					this.Add(gcSysDi);
				}
				this.RaiseListChangedEvents = true;

			}; eh.Exit();
		}
	}

	[Serializable()]
	public class GcSystemDigitalInput :
		GcBusinessBase<GcSystemDigitalInput>, IInternalSystemHardwareElement, ISystemHardwareElement, IDtoGcSysDi, IHasIdentificationTag {

		/// <summary>
		/// Null means not computed yet. The first read fills it, and Child_Fetch sets it back to
		/// null.
		/// </summary>
		private List<int> _applicationIdList;
		/// <summary>
		/// This field is not serialized and CSLA undo skips it, so after deserialization it is null
		/// and the HardwareIdDecoded getter rebuilds it from HardwareId.
		/// </summary>
		[NonSerialized]
		[Csla.NotUndoableAttribute]
		private HardwareIdDecoder hardwareIdDecoded;

		public string IdentificationTag {
			get { 
				// Example: an analyzer tag "A1" and HardwareId "7" give
				// "A1:GcSystemDigitalInput-7".
				return String.Format("{0}:GcSystemDigitalInput-{1}", ParentAnalyzer.IdentificationTag, HardwareId); 
			}
		}

		public Int32? Adhref {
			get { return GetProperty( adhrefProperty ); }
		}
		/// <summary>
		/// Only the first call computes the list. Later calls return the same instance, so
		/// AddApplicationIdToList changes the cached list in place.
		/// </summary>
		private List<int> getApplicationIdList() {
			if( _applicationIdList == null ) {
				_applicationIdList = fetchApplicationIdList();
			}
			return _applicationIdList;
		}
		public bool IsUsedInApplication(int appId) {
			return SystemHardwareUtils.IsInList( getApplicationIdList(), appId );
		}
		/// <summary>
		/// Raises change notifications for both string properties built from the list, so bindings
		/// read them again.
		/// </summary>
		internal void AddApplicationIdToList(int appId) {
			SystemHardwareUtils.AddIdToList( getApplicationIdList(), appId );
			OnPropertyChanged( "ApplicationNames" );
			OnPropertyChanged( "ApplicationIds" );
		}
		/// <summary>
		/// Unlike getApplicationIdList, this always recomputes, so it picks up changes in the
		/// analyzer's applications.
		/// </summary>
		public void RefreshApplicationContainment() {
			_applicationIdList = fetchApplicationIdList();
			OnPropertyChanged( "ApplicationNames" );
			OnPropertyChanged( "ApplicationIds" );
		}

		public string ApplicationIds {
			get { return SystemHardwareUtils.GetListOfApplicationIdsAsString( getApplicationIdList(), ParentAnalyzer ); }
		}

		public string ApplicationNames {
			get { return SystemHardwareUtils.GetListOfApplicationNamesAsString( getApplicationIdList(), ParentAnalyzer ); }
		}

		public string HardwareId { 
			get { return GetProperty( hrdwrIdProperty ); }
			// Clearing the decoder makes the next read of HardwareIdDecoded decode the new id.
			set { SetProperty( hrdwrIdProperty, value ); hardwareIdDecoded = null; }
		}

		/// <summary>
		/// Decoded once and cached; the HardwareId setter clears it so it is rebuilt.
		/// </summary>
		public HardwareIdDecoder HardwareIdDecoded {
			get {
				if( hardwareIdDecoded == null ) {
					hardwareIdDecoded = new HardwareIdDecoder( HardwareId );
				}
				return hardwareIdDecoded;
			}
		}

		[GcTestProp( "0.000", "9.000" )]
		public Boolean? Scanenable { 
			get { return GetProperty( scanenableProperty ); }
			set { SetProperty( scanenableProperty, value ); }
		}
		
		/// <summary>
		/// Text form of Scanrate, checked by rule SW. Setting it also parses into Scanrate: "20"
		/// gives 20, while "abc" or "" gives null.
		/// </summary>
		public  String Scanrate__ { 
			get { return GetProperty( scanrateProperty__ ); }
			set { SetProperty( scanrateProperty__, value );  
						SetProperty( scanrateProperty, TryParseNullable( value ) ); }
		}
		/// <summary>
		/// Gives null instead of throwing when the text is not a valid Int32, such as "1.5" or an
		/// overflowing "99999999999".
		/// </summary>
		public Int32? TryParseNullable( String val ) {
			Int32 aNullablePosition;
			if( !Int32.TryParse( val, out aNullablePosition ) ) { return null; }
			return aNullablePosition;
		}

		[GcTestProp( "0.000", "9.000" )]
		public Int32? Scanrate { 
			get { return GetProperty( scanrateProperty ); }
			// Keeps the text mirror in step. A null value becomes "", because ToString on an empty
			// nullable returns an empty string.
			set { SetProperty( scanrateProperty, value ); 
						SetProperty( scanrateProperty__, value.ToString() ); }
		}

		public IoType Type { 
			get { return GetProperty( typeProperty ); }
			set { SetProperty( typeProperty, value ); }
		}

		public IoStatus Status { 
			get { return GetProperty( statusProperty ); }
		}
		public Boolean? Value {
			get { return GetProperty( valueProperty ); }
			set { SetProperty( valueProperty, value ); }
		}
		public Boolean  SupportsWriteValue {
			get { return HardwareIdDecoded.IsDummy; }
		}

		public Boolean? Exclusive { 
			get { return GetProperty( exclusiveProperty ); }
			set { SetProperty( exclusiveProperty, value ); }
		}

		public DateTime? Timestamp { 
			get { return GetProperty( timeStampProperty ); }
		}
		public Boolean  SupportsTimestamp {
			get { return ParentAnalyzer.Capabilities.Capabilities.SupportsTimestamp; }
		}

		#region BusinessRules && ValidationRules 

		/// <summary>
		/// SR is attached to HardwareId. It counts the items in the parent list, this one included,
		/// that have an equal id, and fails with "Duplicate id error" when the count is above one.
		/// With ids "3" and "3" the count is 2, so both fail. If there is no parent list, it
		/// passes.
		/// </summary>
		private static Csla.Validation.RuleHandler<GcSystemDigitalInput, Csla.Validation.RuleArgs> SR = (obj, args) => {
			Boolean isIdUnique = true;
			IList<GcSystemDigitalInput> sduparent = obj.ParentObject as IList<GcSystemDigitalInput>;
			if( sduparent != null) {
				isIdUnique = sduparent.Count( x => x.HardwareId == obj.HardwareId ) <= 1;
				if( !isIdUnique) { args.Description = "Duplicate id error";}
			}
			return isIdUnique;
		};
		/// <summary>
		/// SW is attached to Scanrate__. Blank or whitespace-only text passes; any other text must
		/// parse as Int32, so "15" passes and "15s" fails with the description given in
		/// AddBusinessRules.
		/// </summary>
		private static Csla.Validation.RuleHandler<GcSystemDigitalInput, Csla.Validation.RuleArgs> SW = (obj, args) => {
			if( String.IsNullOrWhiteSpace(obj.Scanrate__) ) { return true; }
			int canparse;
			Boolean canSet = Int32.TryParse(obj.Scanrate__, out canparse );
			return canSet;
		};


		protected override void AddBusinessRules() {
			base.AddBusinessRules();

			// Each rule is keyed to a property info, so CSLA runs SR when HardwareId is set and SW
			// when Scanrate__ is set.
			ValidationRules.AddRule(SR, new Csla.Validation.RuleArgs(hrdwrIdProperty))
				;
			ValidationRules.AddRule(SW, new Csla.Validation.RuleArgs(scanrateProperty__) 
				{ Description = "Scanrate must be integer", Severity = Csla.Validation.RuleSeverity.Error });
		}
		/// <summary>
		/// Reruns every rule on request, for example when the duplicate check must be repeated
		/// after another item in the list changes.
		/// </summary>
		public void ValidationCheckRules() {
			ValidationRules.CheckRules();
		}
		#endregion

		public override String ToString() {
			if(HardwareId != null) return String.Format("{0}: '{1}'", base.ToString(), this.HardwareId);
			else return base.ToString();; // default
		}
		private GcSystemDigitalInput() {}

		internal static GcSystemDigitalInput BuildSystemDigitalInput(GcAnalyzer analyzer
				, GcSystemDigitalInputList gcSysDi, IDtoGcSysDi dto) {
			return DataPortal.FetchChild<GcSystemDigitalInput>(analyzer, dto);
		}
		public static GcSystemDigitalInput CreateObject(GcAnalyzer analyzer, String hardwareId, IoType type) {
			return DataPortal.CreateChild<GcSystemDigitalInput>( analyzer, hardwareId, type );
		}
		/// <summary>
		/// A new input starts with scan rate 15 and Exclusive false. Scanrate__ is not loaded, so
		/// its text stays null, which SW accepts.
		/// </summary>
		protected void Child_Create( GcAnalyzer analyzer, String hardwareId, IoType type) {
			EH eh = new EH( Logging.GetInstance() ); {
				this.ParentAnalyzer = analyzer;
				LoadProperty( typeProperty, type );
				LoadProperty( hrdwrIdProperty, hardwareId );
				LoadProperty( scanrateProperty, 15 );
				LoadProperty( exclusiveProperty, false );
				hardwareIdDecoded = new HardwareIdDecoder( hardwareId );
			}; eh.Exit();
		}
		/// <summary>
		/// LoadProperty copies each DTO field without going through the setters. At the end the
		/// application cache is reset and all rules run once, so errors show at once after a fetch.
		/// </summary>
		protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcSysDi dto) {
			EH eh = new EH( Logging.GetInstance() ); {
				this.ParentAnalyzer = analyzer;
				eh.Check_NotNull( dto, "dto was null");

				LoadProperty( hrdwrIdProperty, dto.HardwareId );
				hardwareIdDecoded = new HardwareIdDecoder( dto.HardwareId );
				LoadProperty( typeProperty,    dto.Type );
				LoadProperty( statusProperty,  dto.Status );
				LoadProperty( valueProperty,   dto.Value );
				LoadProperty( scanenableProperty, dto.Scanenable );
				LoadProperty( scanrateProperty, dto.Scanrate );
				// The text mirror is null when the DTO has no scan rate, and otherwise its decimal
				// text, so 15 becomes "15".
				LoadProperty( scanrateProperty__, dto.Scanrate.HasValue ? dto.Scanrate.ToString() : null );
				LoadProperty( exclusiveProperty,  dto.Exclusive );
				LoadProperty( timeStampProperty,  dto.Timestamp );

				_applicationIdList = null;

				base.ValidationRules.CheckRules();
			}; eh.Exit();
		}

		/// <summary>
		/// Update, insert and delete each build a new accessor and pass this object, which itself
		/// implements IDtoGcSysDi.
		/// </summary>
		private void Child_Update() {
			var accessor = (IDtoGcSysDiAccessor)Lookup.CreateObject( typeof( IDtoGcSysDiAccessor ),
					ParentAnalyzer.Implementation );
			accessor.SetConnection( ParentAnalyzer.GetConnection() );
			accessor.UpdateObject( this );
		}

		protected void Child_Insert() {
			var accessor = (IDtoGcSysDiAccessor)Lookup.CreateObject( typeof( IDtoGcSysDiAccessor ),
					ParentAnalyzer.Implementation );
			accessor.SetConnection( ParentAnalyzer.GetConnection() );
			accessor.InsertObject( this );
		}

		protected void Child_DeleteSelf() {
			var accessor = (IDtoGcSysDiAccessor)Lookup.CreateObject( typeof( IDtoGcSysDiAccessor ),
					ParentAnalyzer.Implementation );
			accessor.SetConnection( ParentAnalyzer.GetConnection() );
			accessor.DeleteObject( this );
		}

		private List<int> fetchApplicationIdList() {
			List<int> applicationIdList = checkSystemDigitalInputForApplicationId( ParentAnalyzer );
			return applicationIdList;
		}

		/// <summary>
		/// Goes through every application of the analyzer and collects the distinct ApplicationId
		/// values of digital inputs whose HardwareId equals this one. The result follows traversal
		/// order and is empty when nothing matches.
		/// </summary>
		private List<int> checkSystemDigitalInputForApplicationId(GcAnalyzer analyzer) {
			List<int> applicationIdList = new List<int>();
			GcApplicationInfoList infos = analyzer.ApplicationInfoList;
			GcApplication  anApp;
			foreach( GcApplicationInfo info in infos ) {
				anApp = info.Application;
				foreach( GcDigitalInput appHDi in anApp.ApplicationHardware.DigitalInputList ) {
					if( appHDi.HardwareId == HardwareId && !applicationIdList.Contains( appHDi.ApplicationId ) ) {
						applicationIdList.Add( appHDi.ApplicationId );
					}
				}
			}
			return applicationIdList;
		}

		/// <summary>
		/// These are CSLA property registrations that back the GetProperty, SetProperty and
		/// LoadProperty calls. Each one pairs a property name with a friendly name.
		/// </summary>
		private static PropertyInfo<Int32?> adhrefProperty = RegisterProperty<Int32?>( typeof( GcSystemDigitalInput ), new PropertyInfo<Int32?>( "Adhref", "Adhref" ) );
		private static PropertyInfo<String> hrdwrIdProperty = RegisterProperty<String>( typeof( GcSystemDigitalInput ), new PropertyInfo<String>( "HardwareId", "HardwareId" ) );
		private static PropertyInfo<Boolean?> scanenableProperty = RegisterProperty<Boolean?>( typeof( GcSystemDigitalInput ), new PropertyInfo<Boolean?>( "Scanenable", "Scanenable" ) );
		private static PropertyInfo<String> scanrateProperty__ = RegisterProperty<String>( typeof( GcSystemDigitalInput ), new PropertyInfo<String>( "Scanrate__", "Scanrate__" ) );
		private static PropertyInfo<Int32?> scanrateProperty = RegisterProperty<Int32?>( typeof( GcSystemDigitalInput ), new PropertyInfo<Int32?>( "Scanrate", "Scanrate" ) );
		private static PropertyInfo<IoType> typeProperty = RegisterProperty<IoType>( typeof( GcSystemDigitalInput ), new PropertyInfo<IoType>( "Type", "Type" ) );
		private static PropertyInfo<IoStatus> statusProperty = RegisterProperty<IoStatus>( typeof( GcSystemDigitalInput ), new PropertyInfo<IoStatus>( "Status", "Status" ) );
		private static PropertyInfo<Boolean?> valueProperty = RegisterProperty<Boolean?>( typeof( GcSystemDigitalInput ), new PropertyInfo<Boolean?>( "Value", "Value" ) );
		private static PropertyInfo<Boolean?> exclusiveProperty = RegisterProperty<Boolean?>( typeof( GcSystemDigitalInput ), new PropertyInfo<Boolean?>( "Exclusive", "Exclusive" ) );
		private static PropertyInfo<DateTime?> timeStampProperty = RegisterProperty<DateTime?>( typeof( GcSystemDigitalInput ), new PropertyInfo<DateTime?>( "Timestamp", "Timestamp" ) );

	}
}
