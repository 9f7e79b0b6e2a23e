/*
 * Represents the read-only alarm state of one stream: current and previous error and warning
 * numbers, the alarm levels derived from them, readable error/warning texts and cycle times.
 * BuildStreamState creates an instance through the CSLA child data portal, whose Child_Fetch loads
 * every property from a DTO. Refresh later overwrites the values from a newer DTO with
 * SetProperty, so bound views are notified. Both paths derive the levels with GetAlarmType and
 * GetPreviousAlarmType, and the texts with GetErrorWarningInfo, which needs an analyzer's alarm
 * texts whenever a number is positive.
 */
namespace Siemens.MelveTra.GC.Model
{
    using Csla;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.CommonUtilities;
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class GcStreamState : GcBindableReadOnlyBase<GcStreamState>
    {
        #region Property Registration
        /// <summary>
        /// ApplicationId and Id are loaded only in Child_Fetch; Refresh never changes them.
        /// </summary>
        private static PropertyInfo<int> ApplicationIdProperty = RegisterProperty<int>(o => o.ApplicationId);
        private static PropertyInfo<int> IdProperty = RegisterProperty<int>(o => o.Id);
        private static PropertyInfo<string> NameProperty = RegisterProperty<string>(o => o.Name);
        private static PropertyInfo<GcAlarmType> AlarmLevelProperty = RegisterProperty<GcAlarmType>(o => o.AlarmLevel);
        private static PropertyInfo<string> CurrentErrorWarningInfoProperty = RegisterProperty<string>(o => o.CurrentErrorWarningInfo);
        private static PropertyInfo<string> PreviousErrorWarningInfoProperty = RegisterProperty<string>(o => o.PreviousErrorWarningInfo);
        private static PropertyInfo<GcAlarmType> PreviousAlarmLevelProperty = RegisterProperty<GcAlarmType>(o => o.PreviousAlarmLevel);
        private static PropertyInfo<int?> CurrentErrorProperty = RegisterProperty<int?>(o => o.CurrentError);
        private static PropertyInfo<int?> CurrentWarningProperty = RegisterProperty<int?>(o => o.CurrentWarning);
        private static PropertyInfo<int?> PreviousErrorProperty = RegisterProperty<int?>(o => o.PreviousError);
        private static PropertyInfo<int?> PreviousWarningProperty = RegisterProperty<int?>(o => o.PreviousWarning);
        private static PropertyInfo<DateTime?> CurrentCycletimeProperty = RegisterProperty<DateTime?>(o => o.CurrentCycletime);
        private static PropertyInfo<DateTime?> PreviousCycletimeProperty = RegisterProperty<DateTime?>(o => o.PreviousCycletime);
        #endregion

        #region Business Properties
        public int ApplicationId
        {
            get { return GetProperty(ApplicationIdProperty); }
        }
        public int Id
        {
            get { return GetProperty(IdProperty); }
        }
        
        public string Name
        {
            get { return GetProperty(NameProperty); }
        }
        public GcAlarmType AlarmLevel
        {
            get { return GetProperty(AlarmLevelProperty); }
        }

        public string CurrentErrorWarningInfo
        {
            get { return GetProperty(CurrentErrorWarningInfoProperty); }
        }

        public string PreviousErrorWarningInfo
        {
            get { return GetProperty(PreviousErrorWarningInfoProperty); }
        }

        public GcAlarmType PreviousAlarmLevel
        {
            get { return GetProperty(PreviousAlarmLevelProperty); }
        }
        public int? CurrentError
        {
            get { return GetProperty(CurrentErrorProperty); }
        }
        public int? CurrentWarning
        {
            get { return GetProperty(CurrentWarningProperty); }
        }
        public int? PreviousError
        {
            get { return GetProperty(PreviousErrorProperty); }
        }
        public int? PreviousWarning
        {
            get { return GetProperty(PreviousWarningProperty); }
        }
        /// <summary>
        /// The two cycle times are the only properties with public setters. All other values change
        /// only through Child_Fetch or Refresh.
        /// </summary>
        public DateTime? CurrentCycletime
        {
            get { return GetProperty(CurrentCycletimeProperty); }
            set { SetProperty(CurrentCycletimeProperty, value); }
        }
         
        public DateTime? PreviousCycletime
        {
            get { return GetProperty(PreviousCycletimeProperty); }
            set { SetProperty(PreviousCycletimeProperty, value); }
        }

        #endregion

        public GcStreamState()
        {
        }

        #region Factory Methods
        internal static GcStreamState BuildStreamState(GcAnalyzer analyzer, IDtoGcStreamState dto)
        {
            // FetchChild creates the object and invokes Child_Fetch with the analyzer and the DTO,
            // in that order.
            return Csla.DataPortal.FetchChild<GcStreamState>(analyzer, dto);
        }

        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcStreamState dto)
        {
            Logging log = Logging.GetInstance();
            EH eh = new EH(log);
            // LoadProperty stores values without raising change notifications, which fits initial
            // loading. Refresh uses SetProperty instead.
            LoadProperty(ApplicationIdProperty, dto.ApplicationId);
            LoadProperty(IdProperty, dto.Id);
            LoadProperty(NameProperty, dto.Name);
            LoadProperty(CurrentErrorProperty, dto.CurrentError);
            LoadProperty(CurrentWarningProperty, dto.CurrentWarning);
            LoadProperty(PreviousErrorProperty, dto.PreviousError);
            LoadProperty(PreviousWarningProperty, dto.PreviousWarning);
            LoadProperty(AlarmLevelProperty, GetAlarmType(dto));
            LoadProperty(PreviousAlarmLevelProperty, GetPreviousAlarmType(dto));
            // The analyzer is used only when the error or warning number is positive. With both
            // numbers null or zero, it is not touched.
            LoadProperty(CurrentErrorWarningInfoProperty, GetErrorWarningInfo(analyzer, dto.ApplicationId, dto.Id, dto.CurrentError, dto.CurrentWarning));
            LoadProperty(PreviousErrorWarningInfoProperty, GetErrorWarningInfo(analyzer, dto.ApplicationId, dto.Id, dto.PreviousError, dto.PreviousWarning));
            LoadProperty(CurrentCycletimeProperty, dto.CurrentCycletime);
            LoadProperty(PreviousCycletimeProperty, dto.PreviousCycletime);
            eh.Exit();
        }

        /// <summary>
        /// An error takes precedence over a warning: CurrentError 5 with CurrentWarning 3 gives
        /// Error. A comparison with null is false, so null or non-positive counts fall through, and
        /// null/null gives OK.
        /// </summary>
        GcAlarmType GetAlarmType(IDtoGcStreamState dto)
        {
            GcAlarmType result = GcAlarmType.OK;
            if (dto.CurrentError > 0)
            {
                result = GcAlarmType.Error;
            }
            else if (dto.CurrentWarning > 0)
            {
                result = GcAlarmType.Warning;
            }
            return result;
        }

        /// <summary>
        /// Null numbers count as 0, and an error number takes precedence over a warning number. For
        /// example, errorNr 12 yields the localized Error heading, then " #12 (", the completed
        /// alarm text and ")". CompleteText receives the mask, the application id, the stream id
        /// and seven "..." strings.
        /// </summary>
        string GetErrorWarningInfo(GcAnalyzer analyzer, int appId, int streamId, int? errorNrArg, int? warningNrArg)
        {
            // This text is returned when neither number is positive.
            string result = MessageBuilder.BuildMessage("steDialog_Heading_OK", "OK");

            int errorNr = errorNrArg.GetValueOrDefault(0);
            int warningNr = warningNrArg.GetValueOrDefault(0);

            if (errorNr > 0)
            {
                string maskText = analyzer.AlarmText.GetText(errorNr);
                string message = analyzer.AlarmText.CompleteText(maskText, appId.ToString(), streamId.ToString(), "...", "...", "..."
                                                                                 , "...", "...", "...", "...");

                result = MessageBuilder.BuildMessage("steDialog_Heading_Error", "Error") +
                                                                    " #" + errorNr + " (" + message + ")";
            }
            else if (warningNr > 0)
            {
                string maskText = analyzer.AlarmText.GetText(warningNr);
                string message = analyzer.AlarmText.CompleteText(maskText, appId.ToString(), streamId.ToString(), "...", "...", "..."
                                                                                 , "...", "...", "...", "...");

                result = MessageBuilder.BuildMessage("steDialog_Heading_Warning", "Warning") +
                                                                    " #" + warningNr + " (" + message + ")";
            }

            return result;
        }

        /// <summary>
        /// Uses the same precedence as GetAlarmType, applied to the previous error and warning
        /// numbers.
        /// </summary>
        GcAlarmType GetPreviousAlarmType(IDtoGcStreamState dto)
        {
            GcAlarmType result = GcAlarmType.OK;
            if (dto.PreviousError > 0)
            {
                result = GcAlarmType.Error;
            }
            else if (dto.PreviousWarning > 0)
            {
                result = GcAlarmType.Warning;
            }
            return result;
        }

        /// <summary>
        /// Updates this object from the event's DTO; a null ValueObject is ignored.
        /// </summary>
        void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcStreamState> e)
        {
            if (e.ValueObject != null)
            {
                Refresh(e.ValueObject);
            }
        }

        /// <summary>
        /// Recomputes both alarm levels from the new DTO. The two texts are rebuilt only when
        /// ParentAnalyzer is set; otherwise they keep their earlier values even if the numbers
        /// changed.
        /// </summary>
        internal void Refresh(IDtoGcStreamState dto)
        {
            SetProperty(NameProperty, dto.Name);
            SetProperty(CurrentErrorProperty, dto.CurrentError);
            SetProperty(CurrentWarningProperty, dto.CurrentWarning);
            SetProperty(AlarmLevelProperty, GetAlarmType(dto));
            SetProperty(PreviousErrorProperty, dto.PreviousError);
            SetProperty(PreviousWarningProperty, dto.PreviousWarning);
            SetProperty(PreviousAlarmLevelProperty, GetPreviousAlarmType(dto));

            if (ParentAnalyzer != null)
            {
                SetProperty(CurrentErrorWarningInfoProperty, GetErrorWarningInfo(ParentAnalyzer, dto.ApplicationId, dto.Id, dto.CurrentError, dto.CurrentWarning));
                SetProperty(PreviousErrorWarningInfoProperty, GetErrorWarningInfo(ParentAnalyzer, dto.ApplicationId, dto.Id, dto.PreviousError, dto.PreviousWarning));
            }

            SetProperty(CurrentCycletimeProperty, dto.CurrentCycletime);
            SetProperty(PreviousCycletimeProperty, dto.PreviousCycletime);
        }


        #endregion

        #region Root's methods Implementation

        /// <summary>
        /// Both overrides pass straight to the base implementation and add no behavior.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged (propertyName);
        }

        protected override void OnPropertyChanging(string propertyName)
        {
            base.OnPropertyChanging (propertyName);

        }

        #endregion

    }
}
