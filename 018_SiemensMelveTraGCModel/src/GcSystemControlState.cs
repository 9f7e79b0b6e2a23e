/*
 * Keeps a read-only snapshot of an analyzer's system control state up to date from an
 * ActiveDataSource. This covers software version and revision, boot and down dates, alarm level
 * and text, database save and load details, incoming message and device type. BuildSystemInfo asks
 * the CSLA data portal for a child fetch, which runs Child_Fetch. That method creates the data
 * source for the analyzer, reads the current DTO, subscribes to its UpdateEvent and loads every
 * property. Later pushes arrive in accessor_UpdateEvent, which copies the same fields with
 * SetProperty so bound views are notified. Both paths derive the alarm level and text from the
 * DTO's error and warning codes, and Release disposes the data source.
 */
namespace Siemens.MelveTra.GC.Model
{
    using System;
    using Csla;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.CommonUtilities;

    [Serializable]
    public class GcSystemControlState : GcBindableReadOnlyBase<GcSystemControlState>, IDtoGcSystemControlState //DTO_MEMO - Implements information content of the DTO interface  
    {
        #region Property Registration
        /// <summary>
        /// Static CSLA registrations: each backing value is read by GetProperty, changed with
        /// notification by SetProperty and loaded silently by LoadProperty.
        /// </summary>
        private static PropertyInfo<string> softwareVersionProperty = RegisterProperty<string>(o => o.SoftwareVersion);
        private static PropertyInfo<string> softwareRevisionProperty = RegisterProperty<string>(o => o.SoftwareRevision);
        private static PropertyInfo<DateTime?> bootDateProperty = RegisterProperty<DateTime?>(o => o.BootDate);
        private static PropertyInfo<DateTime?> downDateProperty = RegisterProperty<DateTime?>(o => o.DownDate);
        private static PropertyInfo<int?> currentErrorProperty = RegisterProperty<int?>(o => o.CurrentError);
        private static PropertyInfo<int?> currentWarningProperty = RegisterProperty<int?>(o => o.CurrentWarning);
        /// <summary>
        /// Not copied from the DTO; Child_Fetch and the update handler fill it from
        /// getAnalyzerAlarmType.
        /// </summary>
        private static PropertyInfo<GcAlarmType> analyzerAlarmLevelProperty = RegisterProperty<GcAlarmType>(o => o.AnalyzerAlarmLevel);
        /// <summary>
        /// Display text derived by GetErrorWarningInfo, not a raw DTO field.
        /// </summary>
        private static PropertyInfo<string> errorWarningsInfoProperty = RegisterProperty<string>(o => o.ErrorWarningsInfo);
        private static PropertyInfo<DateTime?> databaseLastSaveProperty = RegisterProperty<DateTime?>(o => o.DatabaseLastSave);
        private static PropertyInfo<string> inMessageProperty = RegisterProperty<string>(o => o.InMessage);
        private static PropertyInfo<AnalyzerDeviceType> analyzerDeviceTypeProperty = RegisterProperty<AnalyzerDeviceType>(o => o.AnalyzerDeviceType);
        private static PropertyInfo<string> faultDoProperty = RegisterProperty<string>(o => o.FaultDo);
        private static PropertyInfo<string> warningDoProperty = RegisterProperty<string>(o => o.WarningDo);
        private static PropertyInfo<string> databaseLoadFileProperty = RegisterProperty<string>(o => o.DatabaseLoadFile);
        #endregion

        #region DTO-Interface Implementation   
        public string SoftwareVersion
        {
            get { return GetProperty(softwareVersionProperty); }
            set { SetProperty(softwareVersionProperty, value); }
        }

        public string SoftwareRevision
        {
            get { return GetProperty(softwareRevisionProperty); }
            set { SetProperty(softwareRevisionProperty, value); }
        }

        public DateTime? BootDate
        {
            get { return GetProperty(bootDateProperty); }
            set { SetProperty(bootDateProperty, value); }
        }

        public DateTime? DownDate
        {
            get { return GetProperty(downDateProperty); }
            set { SetProperty(downDateProperty, value); }
        }

        public int? CurrentError
        {
            get { return GetProperty(currentErrorProperty); }
            set { SetProperty(currentErrorProperty, value); }
        }

        public int? CurrentWarning
        {
            get { return GetProperty(currentWarningProperty); }
            set { SetProperty(currentWarningProperty, value); }
        }

        public GcAlarmType AnalyzerAlarmLevel
        {
            get { return GetProperty(analyzerAlarmLevelProperty); }
            set { SetProperty(analyzerAlarmLevelProperty, value); }
        }

        public string ErrorWarningsInfo
        {
            get { return GetProperty(errorWarningsInfoProperty); }
            set { SetProperty(errorWarningsInfoProperty, value); }
        }

        public DateTime? DatabaseLastSave
        {
            get { return GetProperty(databaseLastSaveProperty); }
            set { SetProperty(databaseLastSaveProperty, value); }
        }

        public string InMessage
        {
            get { return GetProperty(inMessageProperty); }
            set { SetProperty(inMessageProperty, value); }
        }

        public AnalyzerDeviceType AnalyzerDeviceType
        {
            get { return GetProperty(analyzerDeviceTypeProperty); }
            set { SetProperty(analyzerDeviceTypeProperty, value); }
        }

        public string FaultDo
        {
            get { return GetProperty(faultDoProperty); }
            set { SetProperty(faultDoProperty, value); }
        }

        public string WarningDo
        {
            get { return GetProperty(warningDoProperty); }
            set { SetProperty(warningDoProperty, value); }
        }

        public string DatabaseLoadFile
        {
            get { return GetProperty(databaseLoadFileProperty); }
            set { SetProperty(databaseLoadFileProperty, value); }
        }
        #endregion
        #region Business Methods
        /// <summary>
        /// Null until Child_Fetch creates it; kept so the update handler can reach its Analyzer and
        /// so Release can dispose it.
        /// </summary>
        ActiveDataSource<IDtoGcSystemControlState, IDtoGcSystemControlStateAccessor, DtoGcSystemControlStateCriteria> _ads = null;
        #endregion

        #region Constructor
        private GcSystemControlState()
        {
            /* Require use of factory methods */
        }
        #endregion

        #region Solid Data Access

        /// <summary>
        /// DataPortal.FetchChild builds the object through the private constructor and dispatches
        /// to Child_Fetch with this analyzer.
        /// </summary>
        internal static GcSystemControlState BuildSystemInfo(GcAnalyzer analyzer)
        {
            return Csla.DataPortal.FetchChild<GcSystemControlState>(analyzer);
        }

        protected void Child_Fetch(GcAnalyzer analyzer)
        {
            CS3Trace t = OBJECT.CS3Trace(this);
            t.Debug(msg => "Begin");

            // The data source must exist before the read and the subscription; the read uses an
            // empty criteria object.
            _ads = new ActiveDataSource<IDtoGcSystemControlState, IDtoGcSystemControlStateAccessor, DtoGcSystemControlStateCriteria>(analyzer);
            IDtoGcSystemControlState dto = _ads.ReadActiveObject(new DtoGcSystemControlStateCriteria() { });
            // From here on every pushed DTO goes to accessor_UpdateEvent; the data source holds a
            // reference to this object through the handler until Release disposes it.
            _ads.UpdateEvent += new EventHandler<GenericEventArgs<IDtoGcSystemControlState>>(accessor_UpdateEvent);

            LoadProperty(softwareVersionProperty, dto.SoftwareVersion);
            LoadProperty(softwareRevisionProperty, dto.SoftwareRevision);
            LoadProperty(bootDateProperty, dto.BootDate);
            LoadProperty(downDateProperty, dto.DownDate);
            LoadProperty(analyzerAlarmLevelProperty, getAnalyzerAlarmType(dto));
            // Alarm texts are looked up on the analyzer held by the data source, the same one
            // passed in.
            LoadProperty(errorWarningsInfoProperty, GetErrorWarningInfo(_ads.Analyzer, dto));
            // Database save time, incoming message and device type are taken from the initial
            // read on fetch and refreshed by later update events.
            LoadProperty(databaseLastSaveProperty, dto.DatabaseLastSave);
            LoadProperty(inMessageProperty, dto.InMessage);
            LoadProperty(analyzerDeviceTypeProperty, dto.AnalyzerDeviceType);
            LoadProperty(databaseLoadFileProperty, dto.DatabaseLoadFile);
            t.Debug(msg => "End");
        }

        /// <summary>
        /// Mirrors Child_Fetch, but SetProperty raises PropertyChanged for each changed value;
        /// every field is replaced from the pushed DTO, with no merging of old values.
        /// </summary>
        void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcSystemControlState> e)
        {
            IDtoGcSystemControlState dto = e.ValueObject;
            SetProperty(softwareVersionProperty, dto.SoftwareVersion);
            SetProperty(softwareRevisionProperty, dto.SoftwareRevision);
            SetProperty(bootDateProperty, dto.BootDate);
            SetProperty(downDateProperty, dto.DownDate);
            SetProperty(analyzerAlarmLevelProperty, getAnalyzerAlarmType(dto));
            SetProperty(errorWarningsInfoProperty, GetErrorWarningInfo(_ads.Analyzer, dto));
            SetProperty(databaseLastSaveProperty, dto.DatabaseLastSave);
            SetProperty(inMessageProperty, dto.InMessage);
            SetProperty(analyzerDeviceTypeProperty, dto.AnalyzerDeviceType);
            SetProperty(databaseLoadFileProperty, dto.DatabaseLoadFile);
        }

        /// <summary>
        /// Error wins over warning. CurrentError 3 with CurrentWarning 5 gives Error. Error null or
        /// 0 with warning 5 gives Warning. Both null or not positive gives OK.
        /// </summary>
        private GcAlarmType getAnalyzerAlarmType(IDtoGcSystemControlState dto)
        {
            GcAlarmType type = GcAlarmType.OK;

            if (dto.CurrentError != null && dto.CurrentError > 0)
            {
                type = GcAlarmType.Error;
            }
            else if (dto.CurrentWarning != null && dto.CurrentWarning > 0)
            {
                type = GcAlarmType.Warning;
            }

            return type;
        }

        /// <summary>
        /// Starts from the OK heading and, when a code is active, replaces it with heading, code
        /// and alarm text, using the same precedence as getAnalyzerAlarmType so level and text
        /// agree.
        /// </summary>
        private string GetErrorWarningInfo(GcAnalyzer analyzer, IDtoGcSystemControlState dto)
        {
            string info = MessageBuilder.BuildMessage("steDialog_Heading_OK", "OK");
            int errorId;
            int alarmId;
            string alarmText;

            if (dto.CurrentError != null && dto.CurrentError > 0)
            {
                errorId = (int)dto.CurrentError;

                alarmText = analyzer.AlarmText.GetText(errorId);
                // The completed alarm text becomes the parenthesized part of the final string.
                info = analyzer.AlarmText.CompleteText(alarmText, "...", "...", "...", "...", "...", "...", "...", "...", "...");

                // For CurrentError 12 this yields the error heading, then "#12", then the
                // completed alarm text for 12 in parentheses.
                info = String.Format("{0} #{1} ({2})", MessageBuilder.BuildMessage("steDialog_Heading_Error", "Error"), errorId, info);
            }
            else if (dto.CurrentWarning != null && dto.CurrentWarning > 0)
            {
                // The cast is valid because the branch is reached only for a non-null positive
                // warning.
                alarmId = (int)dto.CurrentWarning;

                alarmText = analyzer.AlarmText.GetText(alarmId);
                info = analyzer.AlarmText.CompleteText(alarmText, "...", "...", "...", "...", "...", "...", "...", "...", "...");

                info = String.Format("{0} #{1} ({2})", MessageBuilder.BuildMessage("steDialog_Heading_Warning", "Warning"), alarmId, info);
            }

            return info;
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Disposes the data source after the base release; _ads is null if the object was never
        /// fetched, hence the check.
        /// </summary>
        public override void Release()
        {
            base.Release();

            if (_ads != null)
                _ads.Dispose();
        }
        #endregion
    }
}
