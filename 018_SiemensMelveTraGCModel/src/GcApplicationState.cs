/*
 * Holds the live run state of one application on an analyzer. It loads that state from a data
 * source once, and the data source's update events keep it current after that. Child_Fetch reads
 * the DTO for the application info's Id, copies its fields into managed properties, derives the
 * alarm level and alarm text, and then subscribes to update events. Each later event passes a new
 * DTO to Refresh, which sets the same properties so that change notifications fire. The sequence
 * and entry properties resolve the stored ids against the application's sequences, using the
 * application info kept from the fetch. Release disposes the data source.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// Represents GcApplicationState
    /// This is the BusinessLogic Layer Class Object for GcApplicationState.
    /// </summary>
    [Serializable]
    public class GcApplicationState : GcBindableReadOnlyBase<GcApplicationState>
    {
        #region Business Methods

        #region Public Properties

        /// <summary>
        /// Most managed properties here have only getters, so their values change only through
        /// Child_Fetch (silently) and Refresh (with notifications).
        /// </summary>
        private static readonly PropertyInfo<GcRunMode> modeProperty = RegisterProperty<GcRunMode>(p => p.Mode);
        /// <summary>
        /// Mode
        /// </summary>
        public GcRunMode Mode { get { return GetProperty(modeProperty); } }

        private static readonly PropertyInfo<GcRunMode> sneModeProperty = RegisterProperty<GcRunMode>(p => p.SneMode, "SneMode");
        /// <summary>
        /// SneMode
        /// </summary>
        public GcRunMode SneMode { get { return GetProperty(sneModeProperty); } }

        /// <summary>
        /// Any SneMode other than Hold, Halt or Finished counts as running, so a new GcRunMode
        /// value is treated as running unless it is added to this check.
        /// </summary>
        public bool IsRunning
        {
            get
            {
                if (this.SneMode == GcRunMode.Hold
                    || this.SneMode == GcRunMode.Halt
                    || this.SneMode == GcRunMode.Finished)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Nullable and copied unchanged from the DTO, so a missing cycle length or position stays
        /// null instead of becoming 0.
        /// </summary>
        private static readonly PropertyInfo<double?> cycleLengthProperty = RegisterProperty<double?>(p => p.CycleLength);
        public double? CycleLength { get { return GetProperty(cycleLengthProperty); } }
        /// <summary>
        /// CyclePos
        /// </summary>
        private static readonly PropertyInfo<double?> cyclePosProperty = RegisterProperty<double?>(p => p.CyclePos);
        public double? CyclePos { get { return GetProperty(cyclePosProperty); } }
        /// <summary>
        /// The DTO's nullable sequence id is stored here as 0 when it is null; the same holds for
        /// the entry and next ids.
        /// </summary>
        private static readonly PropertyInfo<int> currentSequenceIdProperty = RegisterProperty<int>(p => p.CurrentSequenceId);
        /// <summary>
        /// CurrentSequenceId
        /// </summary>
        public int CurrentSequenceId { get { return GetProperty(currentSequenceIdProperty); } }
        
        /// <summary>
        /// Lookup cache that is excluded from serialization and undo, so it starts out null on a
        /// copy and is filled on first read.
        /// </summary>
        [NotUndoable]
        [NonSerialized]
        private GcSequence _currentSequence = null;
        public GcSequence CurrentSequence
        {
            get
            {
                // Looks up the sequence again only when nothing is cached or the cached Id differs
                // from CurrentSequenceId. For example, a cached Id of 3 with a stored id of 5
                // forces a new lookup. Without application info the lookup is skipped and the
                // cached value is returned.
                if (this._currentSequence == null || _currentSequence.Id != CurrentSequenceId)
                {
                    if (_applicationInfo != null)
                    {
                        _currentSequence = _applicationInfo.Application.GetSequenceList().GetSequenceById(CurrentSequenceId);
                    }
                }
                return _currentSequence;
            }
        }
        private static readonly PropertyInfo<int> currentSequenceEntryIdProperty = RegisterProperty<int>(p => p.CurrentSequenceEntryId);
        /// <summary>
        /// CurrentSequenceEntryId
        /// </summary>
        public int CurrentSequenceEntryId { get { return GetProperty(currentSequenceEntryIdProperty); } }

        [NotUndoable]
        [NonSerialized]
        private GcSequenceEntry _currentSequenceEntry = null;
        public GcSequenceEntry CurrentSequenceEntry
        {
            get
            {
                // Unlike CurrentSequence, this looks up the entry again on every read, and the
                // field only keeps the last result. The entry is matched on its Index, and the
                // result is null when the sequence or a matching entry is not found.
                if (_applicationInfo != null)
                {
                    GcSequence currentSeq = _applicationInfo.Application.GetSequenceById(CurrentSequenceId);
                    _currentSequenceEntry = null;
                    if (currentSeq != null)
                    {
                        _currentSequenceEntry = currentSeq.GetSequenceEntryList().FirstOrDefault(entry => entry.Index == this.CurrentSequenceEntryId);
                    }
                }
                else
                {
                    _currentSequenceEntry = null;
                }
                return _currentSequenceEntry;
            }
        }

        private static readonly PropertyInfo<int> nextSequenceIdProperty = RegisterProperty<int>(p => p.NextSequenceId, "NextSequenceId");
        /// <summary>
        /// NextSequenceId
        /// </summary>
        public int NextSequenceId { get { return GetProperty(nextSequenceIdProperty); } }

        [NotUndoable]
        [NonSerialized]
        private GcSequence _nextSequence = null;
        public GcSequence NextSequence
        {
            get
            {
                // Looked up again on every read, with no cache check; returns null when no
                // application info was kept.
                if (_applicationInfo != null)
                {
                    _nextSequence = _applicationInfo.Application.GetSequenceList().GetSequenceById(NextSequenceId);
                }
                else
                {
                    _nextSequence = null;
                }
                return _nextSequence;
            }
        }
        private static readonly PropertyInfo<int> nextSequenceEntryIdProperty = RegisterProperty<int>(p => p.NextSequenceEntryId, "NextSequenceEntry");
        /// <summary>
        /// NextSequenceEntryId
        /// </summary>
        public int NextSequenceEntryId { get { return GetProperty(nextSequenceEntryIdProperty); } }

        [NotUndoable]
        [NonSerialized]
        private GcSequenceEntry _nextSequenceEntry = null;
        /// <summary>
        /// Records which sequence the cached entry came from. The Index check alone would pass when
        /// only NextSequenceId changes, for example from entry 2 of sequence 4 to entry 2 of
        /// sequence 7.
        /// </summary>
        [NotUndoable]
        [NonSerialized]
        private int _nextSequenceEntrySequenceId;
        /// <summary>
        /// Cached like CurrentSequence, but keyed on the entry Index and the sequence Id, and looked
        /// up again only when NextSequenceEntryId or NextSequenceId changes.
        /// </summary>
        public GcSequenceEntry NextSequenceEntry
        {
            get
            {
                if (_nextSequenceEntry == null || _nextSequenceEntry.Index != NextSequenceEntryId || _nextSequenceEntrySequenceId != NextSequenceId)
                {
                    if (_applicationInfo != null)
                    {
                        GcSequence nextSeq = _applicationInfo.Application.GetSequenceById(NextSequenceId);
                        // The sequence id is recorded before the lookup. If the sequence or entry
                        // is missing, null is cached, and because a null cache fails the first
                        // test, the next read tries again.
                        _nextSequenceEntrySequenceId = NextSequenceId;
                        _nextSequenceEntry = null;
                        if (nextSeq != null)
                        {
                            _nextSequenceEntry = nextSeq.GetSequenceEntryList().FirstOrDefault(entry => entry.Index == this.NextSequenceEntryId);
                        }
                    }
                }
                return _nextSequenceEntry;
            }
        }

        /// <summary>
        /// Set only from the DTO's Id in Child_Fetch and not updated by Refresh. Because it is not
        /// serialized, a deserialized copy reads 0.
        /// </summary>
        [NonSerialized]
        [NotUndoable]
        private int _applicationId;
        public int Id { get { return _applicationId; } }

        private static readonly PropertyInfo<int> currentWarningProperty = RegisterProperty<int>(p => p.CurrentWarning);
        /// <summary>
        /// CurrentWarning
        /// </summary>
        public int CurrentWarning { get { return GetProperty(currentWarningProperty); } }

        private static readonly PropertyInfo<int> currentErrorProperty = RegisterProperty<int>(p => p.CurrentError);
        /// <summary>
        /// CurrentError
        /// </summary>
        public int CurrentError { get { return GetProperty(currentErrorProperty); } }


        /// <summary>
        /// Derived from CurrentError and CurrentWarning on fetch and on each refresh. The public
        /// setter can override it, but the next Refresh replaces that value.
        /// </summary>
        private static readonly PropertyInfo<GcAlarmType> applicationAlarmLevelProperty = RegisterProperty<GcAlarmType>(p => p.ApplicationAlarmLevel);
        public GcAlarmType ApplicationAlarmLevel
        {
            get { return GetProperty(applicationAlarmLevelProperty); }
            set { SetProperty(applicationAlarmLevelProperty, value); }
        }


        /// <summary>
        /// Built by GetCurrentErrorWarningInfo and set to "OK" when neither an error nor a warning
        /// is present. Like the alarm level, Refresh overwrites any value set here.
        /// </summary>
        private static readonly PropertyInfo<string> currentErrorWarningsInfoProperty = RegisterProperty<string>(p => p.CurrentErrorWarningsInfo);
        public string CurrentErrorWarningsInfo
        {
            get { return GetProperty(currentErrorWarningsInfoProperty); }
            set { SetProperty(currentErrorWarningsInfoProperty, value); }
        }

        private static readonly PropertyInfo<int> currentStatusProperty = RegisterProperty<int>(p => p.CurrentStatus);
        /// <summary>
        /// CurrentStatus
        /// </summary>
        public int CurrentStatus { get { return GetProperty(currentStatusProperty); } }

        private static readonly PropertyInfo<string> currentStatusMessageProperty = RegisterProperty<string>(p => p.CurrentStatusMessage);
        /// <summary>
        /// CurrentStatusMessage
        /// </summary>
        public string CurrentStatusMessage { get { return GetProperty(currentStatusMessageProperty); } }

        private static readonly PropertyInfo<bool> enabledProperty = RegisterProperty<bool>(p => p.Enabled);
        /// <summary>
        /// Enabled
        /// </summary>
        public bool Enabled
        {
            get { return GetProperty(enabledProperty); }
            set { SetProperty(enabledProperty, value); }
        }

        private static readonly PropertyInfo<bool> inServiceProperty = RegisterProperty<bool>(p => p.InService);
        /// <summary>
        /// In Service mode
        /// </summary>
        public bool InService
        {
            get { return GetProperty(inServiceProperty); }
            set { SetProperty(inServiceProperty, value); }
        }

        private static readonly PropertyInfo<CalibrationStatus> CalibrationStateProperty = RegisterProperty<CalibrationStatus>(p => p.CalibrationState);
        public CalibrationStatus CalibrationState
        {
            get { return GetProperty(CalibrationStateProperty); }
        }

        private static readonly PropertyInfo<ValidationStatus> ValidationStateProperty = RegisterProperty<ValidationStatus>(p => p.ValidationState);
        public ValidationStatus ValidationState
        {
            get { return GetProperty(ValidationStateProperty); }
        }
        #endregion

        /// <summary>
        /// Kept from Child_Fetch for the sequence lookups. Because it is not serialized, a
        /// deserialized copy cannot resolve sequences, so those properties return their cached
        /// value or null.
        /// </summary>
        [NotUndoable]
        [NonSerialized]
        private GcApplicationInfo _applicationInfo;

        #endregion

        #region Factory Methods

        /// <summary>
        /// Gets the GC application state.
        /// </summary>
        /// <param name="analyzer">The analyzer.</param>
        /// <param name="appInfo">The application info.</param>
        /// <returns></returns>
        public static GcApplicationState GetGcApplicationState(GcAnalyzer analyzer, GcApplicationInfo appInfo)
        {
            // The CSLA data portal creates the instance through the private constructor and calls
            // Child_Fetch with these two arguments.
            return DataPortal.FetchChild<GcApplicationState>(analyzer, appInfo);
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="GcApplicationState"/> class from being created.
        /// </summary>
        private GcApplicationState() { /* require use of factory method */ }

        #endregion

        #region Data Access

        /// <summary>
        /// Supplies the initial DTO and later update events. It is kept so that Refresh can reach
        /// its Analyzer and Release can dispose it.
        /// </summary>
        private ActiveDataSource<IDtoGcApplicationState, IDtoGcApplicationStateAccessor, DtoGcApplicationStateCriteria> _ads;

        /// <summary>
        /// Loads a GcApplicationState object from the database, based on given criteria
        /// </summary>
        /// <param name="analyzer"></param>
        /// <param name="appInfo"></param>
        private void Child_Fetch(GcAnalyzer analyzer,GcApplicationInfo appInfo)
        {
            // Each instance creates and owns its own data source, which Release disposes.
            _ads = new ActiveDataSource<IDtoGcApplicationState, IDtoGcApplicationStateAccessor, 
                DtoGcApplicationStateCriteria>(analyzer);

            DtoGcApplicationStateCriteria criteria = new DtoGcApplicationStateCriteria();
            criteria.Id = appInfo.Id;
            IDtoGcApplicationState dto = _ads.ReadActiveObject(criteria);
            _applicationId = dto.Id;

            _applicationInfo = appInfo;
            // load the values in the object
            LoadProperty(modeProperty, dto.Mode);
            // LoadProperty sets values without raising change notifications, which suits the first
            // load; Refresh uses SetProperty for later changes.
            LoadProperty(sneModeProperty, dto.SneMode);
            LoadProperty(cyclePosProperty, dto.CyclePos);
            LoadProperty(cycleLengthProperty, dto.CycleLength);
            // GetValueOrDefault(0) turns a null id into 0 before it is stored.
            LoadProperty(currentSequenceIdProperty, dto.CurrentSequenceId.GetValueOrDefault(0));
            LoadProperty(currentSequenceEntryIdProperty, dto.CurrentSequenceEntryId.GetValueOrDefault(0));
            LoadProperty(currentErrorProperty, dto.CurrentError);
            LoadProperty(currentWarningProperty, dto.CurrentWarning);
            // Both derived values are computed from the same DTO, so the level and the text agree
            // on whether an error or a warning applies.
            LoadProperty(applicationAlarmLevelProperty, getApplicationAlarmType(dto));
            LoadProperty(currentErrorWarningsInfoProperty, GetCurrentErrorWarningInfo(analyzer, dto));
            LoadProperty(currentStatusProperty, dto.CurrentStatus);
            LoadProperty(currentStatusMessageProperty, dto.CurrentStatusMsg);
            LoadProperty(nextSequenceIdProperty, dto.NextSequenceId.GetValueOrDefault(0));
            LoadProperty(nextSequenceEntryIdProperty, dto.NextSequenceEntryId.GetValueOrDefault(0));
            LoadProperty(enabledProperty, dto.Enabled);
            LoadProperty(inServiceProperty, dto.InService);
            LoadProperty(CalibrationStateProperty, dto.CalibrationState);
            LoadProperty(ValidationStateProperty, dto.ValidationState);
            // Subscribed after the initial load; from here on, each update event reaches Refresh
            // through accessor_UpdateEvent.
            _ads.UpdateEvent += new EventHandler<GenericEventArgs<IDtoGcApplicationState>>(accessor_UpdateEvent);
        }

        /// <summary>
        /// An error takes precedence over a warning. CurrentError 12 with CurrentWarning 4 gives
        /// Error, 0 with 4 gives Warning, and 0 with 0 (or negative values) gives OK.
        /// </summary>
        private GcAlarmType getApplicationAlarmType(IDtoGcApplicationState dto)
        {
            GcAlarmType alarmType = GcAlarmType.OK;

            if (dto.CurrentError > 0)
            {
                alarmType = GcAlarmType.Error;
            }
            else if (dto.CurrentWarning > 0)
            {
                alarmType = GcAlarmType.Warning;
            }

            return alarmType;
        }

		/// <summary>
        /// Constructs a formatted string containing the PID, error or warning text and ID 
		/// of the current application specific error/warning
        /// </summary>
        /// <param name="analyzer"></param>
        /// <param name="dto"></param>
        /// <returns></returns>
        private string GetCurrentErrorWarningInfo(GcAnalyzer analyzer, IDtoGcApplicationState dto)
        {
            // Uses the same error-over-warning precedence as getApplicationAlarmType. For example,
            // CurrentError 12 yields the localized error heading, then " #12", then the completed
            // alarm text in parentheses.
            string result = "OK";
            int currentError = 0;
            int currentWarning = 0;

            if (dto.CurrentError > 0)
            {
                currentError = dto.CurrentError;
                string dtoCurrentErrorText = analyzer.AlarmText.GetText(currentError);
                // The application Id fills the first value of the alarm text, and "..." is passed
                // for each of the remaining eight values.
                result = analyzer.AlarmText.CompleteText(dtoCurrentErrorText, dto.Id.ToString(), "...","...","...","...","...","...","...","...");
                // BuildMessage receives a message key and "Error" as the default text for the
                // heading.
                result = MessageBuilder.BuildMessage("steDialog_Heading_Error", "Error") + " #" + currentError + " (" + result + ")";
            }
            else if (dto.CurrentWarning > 0)
            {
                currentWarning = dto.CurrentWarning;
                string dtoCurrentWarningText = analyzer.AlarmText.GetText(currentWarning);
                result = analyzer.AlarmText.CompleteText(dtoCurrentWarningText, dto.Id.ToString(), "...","...","...","...","...","...","...","...");
                // Same format as the error case, using the warning heading key with "Warning" as
                // its default text.
                result = MessageBuilder.BuildMessage("steDialog_Heading_Warning", "Warning") + " #" + currentWarning + " (" + result + ")";
            }

            return result;
        }

        void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcApplicationState> e)
        {
            // Events without a value object are ignored, so the state keeps its last values.
            if (e.ValueObject != null)
            {
                this.Refresh(e.ValueObject);
            }
        }

        /// <summary>
        /// Sets every property with SetProperty, so each changed value raises PropertyChanged,
        /// which OnPropertyChanged extends to the dependent sequence properties. Alarm text is
        /// rebuilt with the analyzer of the data source created in Child_Fetch.
        /// </summary>
        public void Refresh(IDtoGcApplicationState dto)
        {
            this.SetProperty(modeProperty, dto.Mode);
            this.SetProperty(sneModeProperty, dto.SneMode);
            this.SetProperty(cyclePosProperty, dto.CyclePos);
            this.SetProperty(cycleLengthProperty, dto.CycleLength);
            this.SetProperty(currentSequenceIdProperty, dto.CurrentSequenceId.GetValueOrDefault(0));
            this.SetProperty(currentSequenceEntryIdProperty, dto.CurrentSequenceEntryId.GetValueOrDefault(0));
            this.SetProperty(currentErrorProperty, dto.CurrentError);
            this.SetProperty(currentWarningProperty, dto.CurrentWarning);
            this.SetProperty(applicationAlarmLevelProperty, getApplicationAlarmType(dto));
            this.SetProperty(currentErrorWarningsInfoProperty, GetCurrentErrorWarningInfo(_ads.Analyzer, dto));
            this.SetProperty(currentStatusProperty, dto.CurrentStatus);
            this.SetProperty(currentStatusMessageProperty, dto.CurrentStatusMsg);
            this.SetProperty(nextSequenceIdProperty, dto.NextSequenceId.GetValueOrDefault(0));
            this.SetProperty(nextSequenceEntryIdProperty, dto.NextSequenceEntryId.GetValueOrDefault(0));
            this.SetProperty(enabledProperty, dto.Enabled);
            this.SetProperty(inServiceProperty, dto.InService);
            this.SetProperty(CalibrationStateProperty, dto.CalibrationState);
            this.SetProperty(ValidationStateProperty, dto.ValidationState);
        }

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected override void OnPropertyChanged(string propertyName)
        {
            // The base notification for the raw property goes out before the notifications for its
            // dependents.
            base.OnPropertyChanged(propertyName);
            if (propertyName == currentSequenceIdProperty.Name)
            {
                // A new sequence id also changes the resolved sequence and its entry, so both
                // names are raised here. Raising the entry id's name re-enters this method, which
                // then raises CurrentSequenceEntry.
                this.OnPropertyChanged("CurrentSequence");
                this.OnPropertyChanged(currentSequenceEntryIdProperty.Name);
            }
            if (propertyName == currentSequenceEntryIdProperty.Name)
            {
                this.OnPropertyChanged("CurrentSequenceEntry");
            }
            if (propertyName == nextSequenceIdProperty.Name)
            {
                // Mirrors the current-sequence case for the next sequence and its entry.
                this.OnPropertyChanged("NextSequence");
                this.OnPropertyChanged(nextSequenceEntryIdProperty.Name);
            }
            if (propertyName == nextSequenceEntryIdProperty.Name)
            {
                this.OnPropertyChanged("NextSequenceEntry");
            }
        }

        /// <summary>
        /// After the base release, disposes the data source created in Child_Fetch. The null check
        /// covers an instance that was never fetched.
        /// </summary>
        public override void Release()
        {
            base.Release();
            if (_ads != null)
            {
                _ads.Dispose();
            }
        }

        #endregion
    }
}
