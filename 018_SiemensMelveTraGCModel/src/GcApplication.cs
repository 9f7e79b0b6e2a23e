/*
 * Models one application on a gas chromatograph analyzer as a CSLA child business object whose
 * scalar settings are registered properties and whose dependent collections (streams, sequences,
 * limits, methods, results, hardware) are loaded lazily on first access through the parent
 * analyzer. The factories go through the DataPortal to the private DataPortal_Create and
 * DataPortal_Fetch methods. These set ParentAnalyzer and then fill fields from a DTO accessor
 * chosen by the analyzer's Implementation. Insert and update write the application row through the
 * same accessor and then push each child collection in a fixed order. Deletion clears dependent
 * data and registers the object with the analyzer for deferred removal, which later calls
 * DoDelete.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Collections.Generic;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Csla;
using Csla.Core;
using Csla.Validation;
using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;
using OBJECT = Siemens.MelveTra.GC.CommonUtilities.OBJECT;
using Lookup = Siemens.MelveTra.GC.CommonUtilities.Lookup;


namespace Siemens.MelveTra.GC.Model
{
	/// <summary>
	/// Child business object reached through a GcAnalyzer; ParentAnalyzer must be set before most
	/// members work, because nearly every loader, command and accessor call reads it.
	/// </summary>
	[Serializable()]
	public class GcApplication : GcBusinessBase<GcApplication>, IDtoGcApplication, IDeferredDeletion
	{
		public string IdentificationTag
		{
			// Combines the analyzer's tag with this Id, e.g. analyzer tag "A1" and Id 5 give
			// "A1:GcApplication-5"; throws if ParentAnalyzer is null.
			get { return string.Format("{0}:GcApplication-{1}", ParentAnalyzer.IdentificationTag, Id); }
		}

		/// <summary>
		/// An application is its own parent application, so code walking up from any child object
		/// stops here.
		/// </summary>
		public override GcApplication ParentApplication
		{
			get { return this; }
		}

		public GcApplicationInfo ParentApplicationInfo
		{
			get
			{
				// Null when the parent is not a GcApplicationInfo, for example when the object
				// hangs directly under the analyzer.
				return Parent as GcApplicationInfo;
			}
		}

		private static PropertyInfo<int> IdProperty = RegisterProperty<int>(typeof(GcApplication), new PropertyInfo<int>("Id"));
		public int Id
		{
			get { return GetProperty(IdProperty); }
			set { SetProperty(IdProperty, value); }
		}

		private static PropertyInfo<string> NameProperty = RegisterProperty<string>(typeof(GcApplication), new PropertyInfo<string>("Name"));
		[GcTestProp("0.000", "9.000")]
		public string Name
		{
			get { return GetProperty(NameProperty); }
			set { SetProperty(NameProperty, value); }
		}

		private static PropertyInfo<bool?> EnableAutoclearProperty = RegisterProperty<bool?>(o => o.EnableAutoclear);
		[GcTestProp("0.000", "9.000")]
		public bool? EnableAutoclear
		{
			get { return GetProperty(EnableAutoclearProperty); }
			set { SetProperty(EnableAutoclearProperty, value); }
		}

		private static PropertyInfo<string> FaultDoIdProperty = RegisterProperty<string>(o => o.FaultDoId);
		public string FaultDoId
		{
			get
			{
				// Stored empty strings are reported as null, so callers only have to test for
				// null: "" gives null, while null and any other text pass through unchanged.
				var doString = GetProperty(FaultDoIdProperty);
				if (string.Empty == doString)
				{
					return null;
				}
				return doString;
			}
			set { SetProperty(FaultDoIdProperty, value); }
		}

		private static PropertyInfo<string> WarningDoIdProperty = RegisterProperty<string>(o => o.WarningDoId);
		public string WarningDoId
		{
			get
			{
				// Same empty-to-null mapping as FaultDoId.
				var doString = GetProperty(WarningDoIdProperty);
				if (string.Empty == doString)
				{
					return null;
				}
				return doString;
			}
			set { SetProperty(WarningDoIdProperty, value); }
		}

		private static PropertyInfo<int?> CalibrationSequenceIdProperty = RegisterProperty<int?>(o => o.CalibrationSequenceId);
		public int? CalibrationSequenceId
		{
			get { return GetProperty(CalibrationSequenceIdProperty); }
			set { SetProperty(CalibrationSequenceIdProperty, value); }
		}

		private static PropertyInfo<bool?> EnableAutoCalibrationProperty = RegisterProperty<bool?>(o => o.EnableAutoCalibration);
		[GcTestProp("0.000", "9.000")]
		public bool? EnableAutoCalibration
		{
			get { return GetProperty(EnableAutoCalibrationProperty); }
			set { SetProperty(EnableAutoCalibrationProperty, value); }
		}

		private static PropertyInfo<int?> ValidationSequenceIdProperty = RegisterProperty<int?>(o => o.ValidationSequenceId);
		public int? ValidationSequenceId
		{
			get { return GetProperty(ValidationSequenceIdProperty); }
			set { SetProperty(ValidationSequenceIdProperty, value); }
		}

		private static PropertyInfo<bool?> EnableTransmitResultProperty = RegisterProperty<bool?>(o => o.EnableTransmitResult);
		[GcTestProp("4.200", "9.000")]
		public bool? EnableTransmitResult
		{
			get { return GetProperty(EnableTransmitResultProperty); }
			set { SetProperty(EnableTransmitResultProperty, value); }
		}

		private static PropertyInfo<bool?> SimClockProperty = RegisterProperty<bool?>(o => o.SimClock);
		public bool? SimClock
		{
			get { return GetProperty(SimClockProperty); }
			set { SetProperty(SimClockProperty, value); }
		}

		private static PropertyInfo<bool?> ContinuousCycleProperty = RegisterProperty<bool?>(o => o.ContinuousCycle);
		[GcTestProp("0.000", "9.000")]
		public bool? ContinuousCycle
		{
			get { return GetProperty(ContinuousCycleProperty); }
			set { SetProperty(ContinuousCycleProperty, value); }
		}

		/// <summary>
		/// String twin of CycleSynchronization that holds raw user text; the business rule below
		/// checks that it converts to int? and reports an error if it does not.
		/// </summary>
		private static PropertyInfo<string> CycleSynchronizationProperty__ = RegisterProperty<string>(o => o.CycleSynchronization__);
		public string CycleSynchronization__
		{
			get { return GetProperty(CycleSynchronizationProperty__); }
			// Writes both twins so the text and the typed value stay in step; the typed side gets
			// the result of Convert<int?> with null passed as the fallback.
			set { SetProperty(CycleSynchronizationProperty__, value); SetProperty(CycleSynchronizationProperty, value.Convert<int?>(null)); }
		}

		private static PropertyInfo<int?> CycleSynchronizationProperty = RegisterProperty<int?>(o => o.CycleSynchronization);
		[GcTestProp("0.000", "9.000")]
		public int? CycleSynchronization
		{
			get { return GetProperty(CycleSynchronizationProperty); }
			// Mirrors the typed value back into the string twin through ToStr so both views agree.
			set { SetProperty(CycleSynchronizationProperty, value); SetProperty(CycleSynchronizationProperty__, value.ToStr()); }
		}

		private static PropertyInfo<int?> LocalMasterProperty = RegisterProperty<int?>(o => o.LocalMaster);
		public int? LocalMaster
		{
			get { return GetProperty(LocalMasterProperty); }
			set { SetProperty(LocalMasterProperty, value); }
		}

		private static PropertyInfo<int?> RemoteMasterProperty = RegisterProperty<int?>(o => o.RemoteMaster);
		public int? RemoteMaster
		{
			get { return GetProperty(RemoteMasterProperty); }
			set { SetProperty(RemoteMasterProperty__, value); SetProperty(RemoteMasterProperty, value); }
		}

		/// <summary>
		/// String twin of RemoteMaster, validated as convertible to int? in AddBusinessRules.
		/// </summary>
		private static PropertyInfo<string> RemoteMasterProperty__ = RegisterProperty<string>(o => o.RemoteMaster__);
		public string RemoteMaster__
		{
			get { var ret = GetProperty(RemoteMasterProperty__); return ret; }
			// Keeps RemoteMaster in step by converting the text, with null as the fallback
			// argument.
			set { SetProperty(RemoteMasterProperty__, value); SetProperty(RemoteMasterProperty, value.Convert<int?>(null)); }
		}

		private static PropertyInfo<int?> RemoteAnalyzerRefProperty = RegisterProperty<int?>(o => o.RemoteAnalyzerRef);
		public int? RemoteAnalyzerRef
		{
			get { return GetProperty(RemoteAnalyzerRefProperty); }
			set { SetProperty(RemoteAnalyzerRefProperty, value); }
		}

		private static PropertyInfo<int?> MasterSlaveDelayProperty = RegisterProperty<int?>(o => o.MasterSlaveDelay);
		public int? MasterSlaveDelay
		{
			get { return GetProperty(MasterSlaveDelayProperty); }
			set { SetProperty(MasterSlaveDelayProperty__, value); SetProperty(MasterSlaveDelayProperty, value); }
		}

		/// <summary>
		/// String twin of MasterSlaveDelay, validated the same way as the other twins.
		/// </summary>
		private static PropertyInfo<string> MasterSlaveDelayProperty__ = RegisterProperty<string>(o => o.MasterSlaveDelay__);
		public string MasterSlaveDelay__
		{
			get { return GetProperty(MasterSlaveDelayProperty__); }
			// Updates the typed MasterSlaveDelay from the text so that LoadProperties and the DTO
			// see a consistent value.
			set { SetProperty(MasterSlaveDelayProperty__, value); SetProperty(MasterSlaveDelayProperty, value.Convert<int?>(null)); }
		}

		private static PropertyInfo<int?> MasterSlaveCalValWaitProperty = RegisterProperty<int?>(o => o.MasterSlaveCalValWait);
		public int? MasterSlaveCalValWait
		{
			get { return GetProperty(MasterSlaveCalValWaitProperty); }
			set { SetProperty(MasterSlaveCalValWaitProperty, value); }
		}

		private static PropertyInfo<GcApplicationHardware> ApplicationHardwareProperty = RegisterProperty<GcApplicationHardware>(typeof(GcApplication), new PropertyInfo<GcApplicationHardware>("ApplicationHardware", "ApplicationHardware"));
		public GcApplicationHardware ApplicationHardware
		{
			get
			{
				// Loaded only once; later reads return the cached object until the field is
				// removed.
				if (false == FieldManager.FieldExists(ApplicationHardwareProperty))
				{
					LoadProperty(ApplicationHardwareProperty, GcApplicationHardware.GetApplicationHardware(ParentAnalyzer, this));
				}
				return GetProperty(ApplicationHardwareProperty);
			}
		}

		/// <summary>
		/// Runtime state is not stored here; it is read from the owning application info or looked
		/// up on the analyzer.
		/// </summary>
		public GcApplicationState State 
		{
			get
			{
				// Takes the direct parent's state first; otherwise it searches the analyzer's info
				// list by Id and returns null if neither source has one.
				var appInfo = Parent as GcApplicationInfo;
				if (null != appInfo) return appInfo.State;

				if (null != ParentAnalyzer)
				{
					var ai = ParentAnalyzer.ApplicationInfoList.GetApplicationInfoById(Id);
					if (null != ai) return ai.State;
				}
				return null;
			}
		}

		private static PropertyInfo<GcMethodInfoList> MethodListProperty = RegisterProperty<GcMethodInfoList>(typeof(GcApplication), new PropertyInfo<GcMethodInfoList>("MethodList"));
		public GcMethodInfoList MethodList
		{
			get
			{
				var trace = this.CS3Trace();

				// New objects get an empty list, because nothing exists to fetch yet; persisted
				// objects load their methods from the analyzer.
				if (false == FieldManager.FieldExists(MethodListProperty))
				{
					if (this.IsNew)
					{
						trace.Debug(Msg => "LoadProperty<GcMethodList>() - Lazy Creation");
						LoadProperty(MethodListProperty, GcMethodInfoList.CreateNew());
					}
					else
					{
						trace.Debug(Msg => "LoadProperty<GcMethodList>() - Lazy Load");
						LoadProperty(MethodListProperty, GcMethodInfoList.GetGcMethodListbyApplication(ParentAnalyzer, this));
					}
				}
				
				var result = GetProperty(MethodListProperty);

				return result;
			}
		}

		private static PropertyInfo<GcResultStateList> ResultStateListProperty = RegisterProperty<GcResultStateList>(o => o.ResultStateList);
		public GcResultStateList ResultStateList
		{
			get 
			{
				// Lazy load keyed by Id; unlike the settable result lists, this one has no setter,
				// so a loaded list can only be replaced by reloading the object.
				if (!FieldManager.FieldExists(ResultStateListProperty))
				{
					LoadProperty(ResultStateListProperty, GcResultStateList.GetGcResultStateList(ParentAnalyzer, Id));
				}
				return GetProperty(ResultStateListProperty);
			}
		}

		private static PropertyInfo<GcResultStorageStateList> ResultStorageStateListProperty = RegisterProperty<GcResultStorageStateList>(o => o.ResultStorageStateList);
		public GcResultStorageStateList ResultStorageStateList
		{
			get
			{
				// Same lazy pattern; the setter lets callers swap in a list, which then bypasses
				// the loader.
				if (!FieldManager.FieldExists(ResultStorageStateListProperty))
				{
					LoadProperty(ResultStorageStateListProperty, GcResultStorageStateList.GetGcResultStorageStateList(ParentAnalyzer, Id));
				}
				return GetProperty(ResultStorageStateListProperty);
			}
			set { SetProperty(ResultStorageStateListProperty, value); }
		}

		private static PropertyInfo<GcResultConfigList> ResultConfigListProperty = RegisterProperty<GcResultConfigList>(o => o.ResultConfigList);
		public GcResultConfigList ResultConfigList
		{
			get
			{
				// Loaded from this application alone rather than from the analyzer and Id.
				if (!FieldManager.FieldExists(ResultConfigListProperty))
				{
					LoadProperty(ResultConfigListProperty, GcResultConfigList.GetGcResultConfigList(this));
				}
				return GetProperty(ResultConfigListProperty);
			}
			set { SetProperty(ResultConfigListProperty, value); }
		}

		private static PropertyInfo<GcStreamList> StreamListProperty = RegisterProperty<GcStreamList>(typeof(GcApplication), new PropertyInfo<GcStreamList>("StreamList"));
		public GcStreamList StreamList
		{
			get 
			{
				// Lazily fetched from the analyzer for this application and cached in the field
				// manager.
				if (!FieldManager.FieldExists(StreamListProperty))
				{
					LoadProperty(StreamListProperty, GcStreamList.GetGcStreamListbyApplication(ParentAnalyzer, this));
				}
				return GetProperty(StreamListProperty);
			}
		}

		private static PropertyInfo<GcStreamMethodList> StreamMethodListProperty = RegisterProperty<GcStreamMethodList>(o => o.StreamMethodList);
		public GcStreamMethodList StreamMethodList
		{
			get 
			{
				// Loaded by application Id from the analyzer on first read.
				if (!FieldManager.FieldExists(StreamMethodListProperty))
				{
					LoadProperty(StreamMethodListProperty, GcStreamMethodList.GetGcStreamMethodListbyApplication(ParentAnalyzer, Id));
				}

				var retval = GetProperty(StreamMethodListProperty);
				return retval;
			}
			set { SetProperty(StreamMethodListProperty, value); }
		}

		private static PropertyInfo<GcSequenceList> SequenceListProperty = RegisterProperty<GcSequenceList>(typeof(GcApplication), new PropertyInfo<GcSequenceList>("SequenceList"));
		/// <summary>
		/// Shared loader behind SequenceList and GetSequenceById, so both return the same cached
		/// list.
		/// </summary>
		public GcSequenceList GetSequenceList()
		{
			if (!FieldManager.FieldExists(SequenceListProperty))
			{
				LoadProperty(SequenceListProperty, GcSequenceList.GetGcSequenceListbyApplication(this));
			}
			return GetProperty(SequenceListProperty);
		}
		public GcSequenceList SequenceList
		{
			get { return GetSequenceList(); }
		}
		
		public GcSequence GetSequenceById(int sequenceId)
		{
			GcSequence retval = null;
			GcSequenceList sequenceList = GetSequenceList();
			if (null != sequenceList)
			{
				// Returns the first sequence whose Id matches, or null when there is none or the
				// list is null.
				retval = sequenceList.FirstOrDefault(sequence => sequence.Id == sequenceId);
			}

			return retval;
		}

		private static PropertyInfo<GcLimitList> LimitListProperty = RegisterProperty<GcLimitList>(typeof(GcApplication), new PropertyInfo<GcLimitList>("LimitList", "LimitList"));
		public GcLimitList LimitList
		{
			get 
			{
				// Lazily loaded by analyzer and Id on first access.
				if (!FieldManager.FieldExists(LimitListProperty))
				{
					LoadProperty(LimitListProperty, GcLimitList.GetGcLimitBaseListByApplication(ParentAnalyzer, Id));
				}

				return GetProperty(LimitListProperty);
			}
		}

		private static PropertyInfo<GcAlarmHandlerList> AlarmHandlerListProperty = RegisterProperty<GcAlarmHandlerList>(typeof(GcApplication), new PropertyInfo<GcAlarmHandlerList>("AlarmHandlerList", "AlarmHandlerList"));
		public GcAlarmHandlerList AlarmHandlerList
		{
			get 
			{
				if (!FieldManager.FieldExists(AlarmHandlerListProperty))
				{
					// Lazily loaded from the analyzer for this application.
					LoadProperty(AlarmHandlerListProperty, GcAlarmHandlerList.GetGcAlarmHandlerListByApplication(ParentAnalyzer, this));
				}
				return GetProperty(AlarmHandlerListProperty);
			}
		}

		public GcLimitedItemList LimitedItemList
		{
			get
			{
				// Not cached: every read builds a new list from this application, so repeated
				// reads may return different instances.
				var retval = GcLimitedItemList.GetListByApplication(this);
				return retval;
			}
		}

		private static PropertyInfo<GcEzchromResultGroupList> EzchromResultGroupListProperty = RegisterProperty<GcEzchromResultGroupList>(o => o.EzchromResultGroupList);
		public GcEzchromResultGroupList EzchromResultGroupList
		{
			get
			{
				// Both Ezchrom result lists follow the same lazy-load-then-cache pattern and can
				// also be replaced through their setters.
				if (!FieldManager.FieldExists(EzchromResultGroupListProperty))
				{
					LoadProperty(EzchromResultGroupListProperty, GcEzchromResultGroupList.GetEzchromResultGroup(ParentAnalyzer, this));
				}

				return GetProperty(EzchromResultGroupListProperty);
			}
			set { SetProperty(EzchromResultGroupListProperty, value); }
		}

		private static PropertyInfo<GcEzchromResultChromPeakList> EzchromResultChromPeakListProperty = RegisterProperty<GcEzchromResultChromPeakList>(o => o.EzchromResultChromPeakList);
		public GcEzchromResultChromPeakList EzchromResultChromPeakList
		{
			get
			{
				if (!FieldManager.FieldExists(EzchromResultChromPeakListProperty))
				{
					LoadProperty(EzchromResultChromPeakListProperty, GcEzchromResultChromPeakList.GetEzchromResultChromPeak(ParentAnalyzer, this));
				}

				return GetProperty(EzchromResultChromPeakListProperty);
			}
			set { SetProperty(EzchromResultChromPeakListProperty, value); }
		}

		private static PropertyInfo<GcTrainList> TrainListProperty = RegisterProperty<GcTrainList>(o => o.TrainList);
		public GcTrainList TrainList
		{
			get
			{
				// No lazy load here; LoadProperties always fills this field while the object is
				// being created or fetched, so it is never read before it has been set.
				return GetProperty(TrainListProperty);
			}

			set
			{
				SetProperty(TrainListProperty, value);
			}
		}


		public void StreamStep()
		{
			// Delegates the stream step to the sequence action command, passing this application.
			GcSequenceActionCommand.ExecuteStreamStep(this);
		}

		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// The three state changes below run as analyzer commands rather than as property edits, so
		/// they do not mark this object dirty.
		/// </summary>
		public void NewRunMode(GcSetRunMode value)
		{
			GcApplicationCommand.ExecuteSetRunHoldCommand(ParentAnalyzer, this, value);
		}
		public void SetEnable(bool value)
		{
			GcApplicationCommand.ExecuteSetEnableCommand(ParentAnalyzer, this, value);
		}
		public void SetInService(bool value)
		{
			GcApplicationCommand.ExecuteSetInServiceCommand(ParentAnalyzer, this, value);
		}

		/// <summary>
		/// Matches on all three keys; the application id is taken as an argument rather than from
		/// Id. Returns null without an analyzer or when no entry matches.
		/// </summary>
		internal GcSequenceEntryState GetSequenceEntryState(int applicationId, int sequenceId, int index)
		{
			if (ParentAnalyzer != null)
				return ParentAnalyzer.SequenceEntryStates.FirstOrDefault(p => p.Index == index && p.SequenceId == sequenceId && p.ApplicationId == applicationId);

			return null;
		}

		protected override void AddAuthorizationRules()
		{
		}

		protected static void AddObjectAuthorizationRules()
		{
		}

		/// <summary>
		/// Each rule guards one string twin: text that does not convert to int? is an error, which
		/// makes the object invalid until it is corrected.
		/// </summary>
		protected override void AddBusinessRules()
		{
			base.AddBusinessRules();
			ValidationRules.AddRule<GcApplication>(
					(obj, args) => obj.CycleSynchronization__.IsConvertable<int?>(),
					new RuleArgs(CycleSynchronizationProperty__) { Description = "Must be integer or empty", Severity = RuleSeverity.Error });
			ValidationRules.AddRule<GcApplication>(
					(obj, args) => obj.RemoteMaster__.IsConvertable<int?>(),
					new RuleArgs(RemoteMasterProperty__) { Description = "Must be integer or empty", Severity = RuleSeverity.Error });
			ValidationRules.AddRule<GcApplication>(
					(obj, args) => obj.MasterSlaveDelay__.IsConvertable<int?>(),
					new RuleArgs(MasterSlaveDelayProperty__) { Description = "Must be integer or empty", Severity = RuleSeverity.Error });
		}

		#region FACTORIES

		internal static GcApplication BuildGcApplication(GcAnalyzer analyzer, GcApplicationInfo applicationInfo)
		{
			// The timing scope covers the authorization check and the fetch; applicationInfo
			// supplies both the label and the Id, so it must not be null.
			using (PerformanceWatchFactory.GetPerformanceWatch("GcApplication FactoryMethod (BuildGcApplication)", applicationInfo.Name))
			{
				CheckGetObject(typeof(GcApplication), analyzer);
				// DataPortal.Fetch dispatches to DataPortal_Fetch(ApplicationCriteria) by matching
				// the criteria type.
				return DataPortal.Fetch<GcApplication>(new ApplicationCriteria() { Analyzer = analyzer, ApplicationId = applicationInfo.Id });
			}
		}

		/// <summary>
		/// Carries the analyzer and id into DataPortal_Fetch.
		/// </summary>
		private class ApplicationCriteria
		{
			public GcAnalyzer Analyzer;
			public int ApplicationId;
		}

		public static GcApplication CreateGcApplication(GcAnalyzer parent, int id, string name)
		{
			CheckCreateObject(typeof(GcApplication), parent);
			// Dispatches to DataPortal_Create(CreateApplicationCriteria); id and name are taken
			// from the caller rather than from the data store.
			return DataPortal.Create<GcApplication>(new CreateApplicationCriteria() { Analyzer = parent, Id = id, Name = name });
		}

		[Serializable()]
		private class CreateApplicationCriteria
		{
			public GcAnalyzer Analyzer;
			public int Id;
			public string Name;
		}

		/// <summary>
		/// Private constructor so that instances come only from the factories.
		/// </summary>
		private GcApplication()
		{
			/* require use of factory method */
		}

		/// <summary>
		/// Marks the object for deletion; the actual removal happens when the parent saves and
		/// calls Child_DeleteSelf.
		/// </summary>
		internal void DeleteItem()
		{
			MarkDeleted();
		}

		private void DataPortal_Create(CreateApplicationCriteria criteria)
		{
			// ParentAnalyzer has to be set first, because the accessor lookup, the connection and
			// LoadProperties all read it.
			ParentAnalyzer = criteria.Analyzer;

			MarkAsChild();
			var dto = Lookup.CreateObject(typeof(IDtoGcApplicationAccessor), ParentAnalyzer.Implementation) as IDtoGcApplicationAccessor;
			dto.SetConnection(ParentAnalyzer.GetConnection());
			// The accessor supplies default field values, while the caller's id and name override
			// whatever it holds for those two.
			LoadProperties(dto.CreateObject(), criteria.Id, criteria.Name);
			// Set after LoadProperties, so a new application always starts with result
			// transmission on, whatever the DTO default is.
			LoadProperty(EnableTransmitResultProperty, true);
		}

		private void DataPortal_Fetch(ApplicationCriteria criteria)
		{
			ParentAnalyzer = criteria.Analyzer;

			MarkAsChild();
			var dto = Lookup.CreateObject(typeof(IDtoGcApplicationAccessor), ParentAnalyzer.Implementation) as IDtoGcApplicationAccessor;
			dto.SetConnection(ParentAnalyzer.GetConnection());

			var selectCriteria = new DtoGcApplicationCriteria();
			selectCriteria.ApplicationId = criteria.ApplicationId;
			// Reads the stored row; its own Id and Name are used, so they reflect the stored data
			// rather than the info object's values.
			var data = dto.ReadObject(selectCriteria);
			LoadProperties(data, data.Id, data.Name);
		}

		/// <summary>
		/// Writes this object's row first and then cascades to the child collections.
		/// </summary>
		protected void Child_Insert()
		{
			Check_Insert();
			var dto = Lookup.CreateObject(typeof(IDtoGcApplicationAccessor), ParentAnalyzer.Implementation) as IDtoGcApplicationAccessor;
			dto.SetConnection(ParentAnalyzer.GetConnection());
			dto.InsertObject(this);
			updateChilds();
		}

		/// <summary>
		/// Same order as insert: the row is updated before the children.
		/// </summary>
		protected void Child_Update()
		{
			Check_Update();
			var dto = Lookup.CreateObject(typeof(IDtoGcApplicationAccessor), ParentAnalyzer.Implementation) as IDtoGcApplicationAccessor;
			dto.SetConnection(ParentAnalyzer.GetConnection());
			dto.UpdateObject(this);
			updateChilds();
		}

		/// <summary>
		/// Visits each child property in this fixed order and passes each one to
		/// CheckedUpdateChild.
		/// </summary>
		private void updateChilds()
		{
			CheckedUpdateChild(LimitListProperty);
			CheckedUpdateChild(StreamListProperty);
			CheckedUpdateChild(StreamMethodListProperty);
			CheckedUpdateChild(SequenceListProperty);
			CheckedUpdateChild(ApplicationHardwareProperty);
			CheckedUpdateChild(AlarmHandlerListProperty);
			CheckedUpdateChild(ResultConfigListProperty);
			CheckedUpdateChild(TrainListProperty);
		}

		/// <summary>
		/// Runs when the parent saves after this object has been marked deleted.
		/// </summary>
		protected void Child_DeleteSelf()
		{
			Check_Delete();
			ParentAnalyzer.AddForDeferredDeletion(this);

			// delete all dynamic state relevant for this application
			GcApplicationCommand.ExecutePrepareDeleteCommand(ParentAnalyzer, this);

			// Reading ApplicationHardware and the lists below triggers their lazy loads, so
			// children that were never loaded are fetched here and then cleared.
			ApplicationHardware.DetectorList.Clear();
			ApplicationHardware.PressureControllerList.Clear();
			ApplicationHardware.TemperatureControllerList.Clear();
			ApplicationHardware.AnalogInputList.Clear();
			ApplicationHardware.AnalogOutputList.Clear();
			ApplicationHardware.DigitalOutputList.Clear();
			ApplicationHardware.DigitalInputList.Clear();
			TrainList.Clear();
			LimitList.Clear();
			StreamList.Clear();
			SequenceList.Clear();
			AlarmHandlerList.Clear();
			ResultConfigList.Clear();

			// ToArray snapshots the matches so the collection is not changed while the query is
			// still enumerating it; any external result that refers to this Id in any of the three
			// fields is removed.
			var extResultToRemove = ParentAnalyzer.ExternalResultList.Where(p => p.LinkedApplication == Id || p.LimitApplication == Id || p.ResultApplication == Id).ToArray();
			foreach (var extResult in extResultToRemove)
			{
				ParentAnalyzer.ExternalResultList.Remove(extResult);
			}

			ParentAnalyzer.AddForDeferredDeletion(this);
			// Pushes the now-emptied child collections to storage through the normal child update
			// path.
			updateChilds();
		}

		/// <summary>
		/// Called through the deferred deletion mechanism; without an analyzer there is no accessor
		/// or connection, so it returns and does nothing.
		/// </summary>
		public void DoDelete()
		{
			if (ParentAnalyzer == null) return;

			var dto = Lookup.CreateObject(typeof(IDtoGcApplicationAccessor), ParentAnalyzer.Implementation) as IDtoGcApplicationAccessor;
			dto.SetConnection(ParentAnalyzer.GetConnection());
			dto.DeleteObject(this);
		}

		public int DeleteOrder
		{
			// Constant for every application, read by the deferred deletion process.
			get { return 10; }
		}
		#endregion

		/// <summary>
		/// Uses LoadProperty rather than SetProperty, so loading does not count as a user edit.
		/// </summary>
		private void LoadProperties(IDtoGcApplication dto, int id, string name)
		{
			var parentAnalyzer = ParentAnalyzer;
			
			LoadProperty(IdProperty, id);
			LoadProperty(NameProperty, name);

			// The train list is loaded eagerly, unlike the other lists; analyzers without train
			// support get an empty list, so TrainList is never left unset.
			var capabilities = parentAnalyzer.Capabilities;
			if (capabilities.Capabilities.SupportsTrain)
			{
				LoadProperty(TrainListProperty, GcTrainList.GetTrain(parentAnalyzer, this));
			}
			else
			{
				LoadProperty(TrainListProperty, GcTrainList.GetEmptyTrainList());
			}

			LoadProperty(EnableAutoclearProperty, dto.EnableAutoclear);
			LoadProperty(FaultDoIdProperty, dto.FaultDoId);
			LoadProperty(WarningDoIdProperty, dto.WarningDoId);
			LoadProperty(CalibrationSequenceIdProperty, dto.CalibrationSequenceId);
			LoadProperty(EnableAutoCalibrationProperty, dto.EnableAutoCalibration);
			LoadProperty(ValidationSequenceIdProperty, dto.ValidationSequenceId);
			LoadProperty(EnableTransmitResultProperty, dto.EnableTransmitResult);
			LoadProperty(ContinuousCycleProperty, dto.ContinuousCycle);
			LoadProperty(CycleSynchronizationProperty, dto.CycleSynchronization);
			// Each string twin is loaded from its typed value through ToStr, so the pair starts
			// out consistent and passes its validation rule.
			LoadProperty(CycleSynchronizationProperty__, dto.CycleSynchronization.ToStr());
			LoadProperty(SimClockProperty, dto.SimClock);
			LoadProperty(LocalMasterProperty, dto.LocalMaster);
			LoadProperty(RemoteAnalyzerRefProperty, dto.RemoteAnalyzerRef);
			LoadProperty(RemoteMasterProperty, dto.RemoteMaster);
			LoadProperty(RemoteMasterProperty__, dto.RemoteMaster.ToStr());
			LoadProperty(MasterSlaveDelayProperty, dto.MasterSlaveDelay);
			LoadProperty(MasterSlaveDelayProperty__, dto.MasterSlaveDelay.ToStr());
			LoadProperty(MasterSlaveCalValWaitProperty, dto.MasterSlaveCalValWait);
		}

		/// <summary>
		/// Releases the base object first and then only those lists that were already loaded; the
		/// FieldExists checks stop the property getters from lazily fetching a list just to release
		/// it.
		/// </summary>
		public override void Release()
		{
			base.Release();

			if (FieldManager.FieldExists(ResultStateListProperty))
			{
				ResultStateList.Release();
			}
			if (FieldManager.FieldExists(ResultStorageStateListProperty))
			{
				ResultStorageStateList.Release();
			}
			if (FieldManager.FieldExists(MethodListProperty))
			{
				MethodList.Release();
			}
			if (FieldManager.FieldExists(EzchromResultChromPeakListProperty))
			{
				EzchromResultChromPeakList.Release();
			}
			if (FieldManager.FieldExists(EzchromResultGroupListProperty))
			{
				EzchromResultGroupList.Release();
			}
		}
	}
}
