/*
 * Holds one result value of an analyzer application in CSLA-registered properties keyed by
 * ApplicationId, StreamId and Id. Instances are created by BuildResultState, which hands the DTO
 * to Child_Fetch through the data portal; later DTOs arrive through Refresh, which reapplies every
 * field with change notices. Several getters are computed on each read by searching the parent
 * application's or analyzer's lists with those keys, so they return null when there is no parent
 * or no match. OnPropertyChanged chains notices to the derived SavedTimeIsCurrent and SavedValue__
 * values, and AddResultToArchive passes this result's ids to an archive command.
 */
using System;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using System.Diagnostics.CodeAnalysis;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class GcResultState : GcBindableReadOnlyBase<GcResultState>, IHasIdentificationTag
    {
        #region properties

        /// <summary>
        /// SL-910
        /// </summary>
        public string IdentificationTag
        {
            get
            {
                // Builds the tag from the parent application's tag plus stream and id; for example
                // parent tag "App1", StreamId 2 and Id 5 give "App1:GcResultState-2-5".
                return string.Format("{0}:GcResultState-{1}-{2}", ParentApplication.IdentificationTag, StreamId, Id);
            }
        }

        #endregion

        #region Custom Logic

        /// <summary>
        /// sl-579
        /// </summary>
        public GcResultConfig GetConfiguration()
        {
            // A local copy of ParentAnalyzer makes the null check and the lookup use the same
            // reference.
            var analyzer = ParentAnalyzer;

            if (analyzer == null)
                return null;

            // The lookup goes through the analyzer by ApplicationId rather than through
            // ParentApplication, and a match needs both Id and StreamId, so the same Id on another
            // stream is not returned.
            var configuration = analyzer.GetApplicationById(ApplicationId);

            if (configuration != null)
                return configuration.ResultConfigList.FirstOrDefault(p => p.Id == this.Id && p.StreamId == this.StreamId);

            return null;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each PropertyInfo is a static key for a CSLA managed property; GetProperty, SetProperty
        /// and LoadProperty read and write through it, and its Name is what OnPropertyChanged
        /// compares against.
        /// </summary>
        private static readonly PropertyInfo<int> applicationIdProperty = RegisterProperty<int>(o => o.ApplicationId);

        public int ApplicationId
        {
            get { return GetProperty(applicationIdProperty); }
            set { SetProperty(applicationIdProperty, value); }
        }

        private static readonly PropertyInfo<int> streamIdProperty = RegisterProperty<int>(o => o.StreamId);

        public int StreamId
        {
            get { return GetProperty(streamIdProperty); }
            set { SetProperty(streamIdProperty, value); }
        }

        /// <summary>
        /// sl-892
        /// </summary>
        public GcStream Stream
        {
            get
            {
                // The stream is looked up again on every read from the parent application's stream
                // list, and is null when there is no parent application.
                if (ParentApplication != null)
                {
                    return this.ParentApplication.StreamList.GetStreamById(this.StreamId);
                }

                return null;
            }
        }

        private static readonly PropertyInfo<int> idProperty = RegisterProperty<int>(o => o.Id);

        public int Id
        {
            get { return GetProperty(idProperty); }
            set { SetProperty(idProperty, value); }
        }

        private static readonly PropertyInfo<int?> statusProperty = RegisterProperty<int?>(o => o.Status);

        public int? Status
        {
            get { return GetProperty(statusProperty); }
            set { SetProperty(statusProperty, value); }
        }

        private static readonly PropertyInfo<int?> methodIdProperty = RegisterProperty<int?>(o => o.MethodId);

        public int? MethodId
        {
            get { return GetProperty(methodIdProperty); }
            set { SetProperty(methodIdProperty, value); }
        }

        private static readonly PropertyInfo<int?> channelProperty = RegisterProperty<int?>(o => o.Channel);

        public int? Channel
        {
            get { return GetProperty(channelProperty); }
            set { SetProperty(channelProperty, value); }
        }

        private static readonly PropertyInfo<string> nameProperty = RegisterProperty<string>(o => o.Name);

        public string Name
        {
            get { return GetProperty(nameProperty); }
            set { SetProperty(nameProperty, value); }
        }

        private static readonly PropertyInfo<string> valueUnitsProperty = RegisterProperty<string>(o => o.ValueUnits);

        public string ValueUnits
        {
            get { return GetProperty(valueUnitsProperty); }
            set { SetProperty(valueUnitsProperty, value); }
        }

        private static readonly PropertyInfo<DateTime?> cycleRuntimeProperty = RegisterProperty<DateTime?>(o => o.CycleRuntime);

        public DateTime? CycleRuntime
        {
            get { return GetProperty(cycleRuntimeProperty); }
            set { SetProperty(cycleRuntimeProperty, value); }
        }

        /// <summary>
        /// Registered so its Name can be raised in Refresh; the getter below never reads a stored
        /// value and computes the peak instead.
        /// </summary>
        private static readonly PropertyInfo<GcEzchromResultChromPeak> ezchromChromPeakProperty = RegisterProperty<GcEzchromResultChromPeak>(o => o.EzchromChromPeak);

        //SL-1130
        public GcEzchromResultChromPeak EzchromChromPeak
        {
            get
            {
                var parent = this.ParentApplication;
                // A peak matches when its CycleRuntime, PeakIndex and StreamId equal this result's
                // CycleRuntime, Id and StreamId, so the peak returned changes as each new cycle
                // time is loaded.
                return parent == null ? null : parent.EzchromResultChromPeakList.FirstOrDefault(p => p.CycleRuntime == this.CycleRuntime && p.PeakIndex == this.Id && p.StreamId == this.StreamId);
            }
        }

        private static readonly PropertyInfo<GcEzchromResultGroup> ezchromGroupProperty = RegisterProperty<GcEzchromResultGroup>(o => o.EzchromGroup);

        public GcEzchromResultGroup EzchromGroup
        {
            get
            {
                var parent = this.ParentApplication;
                // Groups match with an offset on the id: GroupId 3 matches a result whose Id is
                // 1003, on the same stream and cycle time.
                return parent == null ? null : parent.EzchromResultGroupList.FirstOrDefault(p => p.CycleRuntime == this.CycleRuntime && p.GroupId + 1000 == this.Id && p.StreamId == this.StreamId);
            }
            }

        private static readonly PropertyInfo<double?> bufferedValueProperty = RegisterProperty<double?>(o => o.BufferedValue);

        public double? BufferedValue
        {
            get { return GetProperty(bufferedValueProperty); }
            set { SetProperty(bufferedValueProperty, value); }
        }

        private static readonly PropertyInfo<DateTime?> savedTimeProperty = RegisterProperty<DateTime?>(o => o.SavedTime);

        public DateTime? SavedTime
        {
            get { return GetProperty(savedTimeProperty); }
            set { SetProperty(savedTimeProperty, value); }
        }

        /// <summary>
        /// SL-726
        /// </summary>
        public bool SavedTimeIsCurrent
        {
            // Nullable Equals gives true when both times are null or hold the same DateTime, and
            // false when only one is null; for example CycleRuntime 10:00 with SavedTime 09:55
            // gives false.
            get { return this.CycleRuntime.Equals(this.SavedTime); }
        }

        private static readonly PropertyInfo<double?> savedValueProperty = RegisterProperty<double?>(o => o.SavedValue);

        /// <summary>
        /// There is no setter, so SavedValue changes only through LoadProperty in Child_Fetch or
        /// SetProperty in Refresh.
        /// </summary>
        public double? SavedValue
        {
            get { return GetProperty(savedValueProperty); }
        }

        /// <summary>
        /// SL-819
        /// </summary>
        public GcResultConfig ParentConfig
        {
            get
            {
                // Matches on Id alone and searches ParentApplication, unlike GetConfiguration,
                // which goes through the analyzer and also matches StreamId; the first config with
                // that Id is returned.
                return this.ParentApplication.ResultConfigList.FirstOrDefault(p => p.Id == this.Id);
            }
        }

        /// <summary>
        /// SL-819
        /// </summary>
        public string SavedValue__
        {
            get
            {
                // Falls back to 4 decimal places when no config matches or the config has no
                // DecimalPlaces; for example DecimalPlaces 2 asks TextHelper for a two-place
                // placeholder. ParentConfig is a fresh search on each access, so it can run up to
                // three times here.
                var decimalPlaces = 4;

                if (this.ParentConfig != null && this.ParentConfig.DecimalPlaces.HasValue)
                {
                    decimalPlaces = this.ParentConfig.DecimalPlaces.Value;
                }

                // A null SavedValue is passed to string.Format as a null argument, which it
                // formats as an empty string.
                var res = string.Format(TextHelper.GetFormatPlaceholder(decimalPlaces), this.SavedValue);

                return res;
            }
        }


        private static readonly PropertyInfo<double?> compareValueProperty = RegisterProperty<double?>(o => o.CompareValue);

        public double? CompareValue
        {
            get { return GetProperty(compareValueProperty); }
            set { SetProperty(compareValueProperty, value); }
        }    

        private static readonly PropertyInfo<double?> compareMarginProperty = RegisterProperty<double?>(o => o.CompareMargin);

        public double? CompareMargin
        {
            get { return GetProperty(compareMarginProperty); }
            set { SetProperty(compareMarginProperty, value); }
        }
        
        private static readonly PropertyInfo<double?> compareDevPercentProperty = RegisterProperty<double?>(o => o.CompareDevPercent);

        public double? CompareDevPercent
        {
            get { return GetProperty(compareDevPercentProperty); }
            set { SetProperty(compareDevPercentProperty, value); }
        }

        private static readonly PropertyInfo<CompareState> compareStateProperty = RegisterProperty<CompareState>(o => o.CompareState);

        public CompareState CompareState
        {
            get { return GetProperty(compareStateProperty); }
            set { SetProperty(compareStateProperty, value); }
        }

        private static readonly PropertyInfo<string> formulaProperty = RegisterProperty<string>(o => o.Formula);

        public string Formula
        {
            get { return GetProperty(formulaProperty); }
            set { SetProperty(formulaProperty, value); }
        }
                
        #endregion

        #region Factory

        /// <summary>
        /// Private, so instances come only from the data portal through BuildResultState.
        /// </summary>
        private GcResultState()
        {    

        }

        

        internal static GcResultState BuildResultState(GcAnalyzer analyzer, IDtoGcResultState dto)
        {
            // FetchChild creates the object and calls the Child_Fetch overload whose parameters
            // match the analyzer and DTO passed here.
            return DataPortal.FetchChild<GcResultState>(analyzer, dto);
        }

        /// <summary>
        /// RunLocal keeps the fetch on the calling side; LoadProperty below fills values without
        /// change notices, while Refresh uses SetProperty for the same fields.
        /// </summary>
        [RunLocal]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcResultState dto)
        {
            var trace = this.CS3Trace();

            trace.Debug(msg => "Begin");

            LoadProperty(applicationIdProperty, dto.ApplicationId);
            LoadProperty(streamIdProperty, dto.StreamId);
            LoadProperty(idProperty, dto.Id);
            LoadProperty(statusProperty, dto.Status);
            LoadProperty(methodIdProperty, dto.MethodId);
            LoadProperty(channelProperty, dto.Channel);
            LoadProperty(nameProperty, dto.Name);
            LoadProperty(valueUnitsProperty, dto.ValueUnits);
            LoadProperty(cycleRuntimeProperty, dto.CycleRuntime);      
            LoadProperty(bufferedValueProperty, dto.BufferedValue);
            LoadProperty(savedTimeProperty, dto.SavedTime);
            LoadProperty(savedValueProperty, dto.SavedValue);    
            LoadProperty(compareValueProperty, dto.CompareValue);
            LoadProperty(compareMarginProperty, dto.CompareMargin);
            LoadProperty(compareDevPercentProperty, dto.CompareDevPercent);
            LoadProperty(compareStateProperty, dto.CompareState);
            LoadProperty(formulaProperty, dto.Formula);


            trace.Debug(msg => "End");
        }

        private void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcResultState> e)
        {
            IDtoGcResultState result = e.ValueObject;
            // A null payload is ignored, so Refresh, which reads every member of the DTO, is only
            // called with data.
            if (result != null)
            {
                this.Refresh(result);
            }

        }

        /// <summary>
        /// Applies an updated DTO through SetProperty so each changed value raises its own notice.
        /// Status is copied here as in Child_Fetch, so it follows each update. dto
        /// must not be null.
        /// </summary>
        internal void Refresh(IDtoGcResultState dto)
        {            
            SetProperty(applicationIdProperty, dto.ApplicationId);
            SetProperty(streamIdProperty, dto.StreamId);
            SetProperty(idProperty, dto.Id);          
            SetProperty(statusProperty, dto.Status);
            SetProperty(methodIdProperty, dto.MethodId);
            SetProperty(channelProperty, dto.Channel);
            SetProperty(nameProperty, dto.Name);
            SetProperty(valueUnitsProperty, dto.ValueUnits);
            SetProperty(cycleRuntimeProperty, dto.CycleRuntime);    
            SetProperty(bufferedValueProperty, dto.BufferedValue);
            SetProperty(savedTimeProperty, dto.SavedTime);
            SetProperty(savedValueProperty, dto.SavedValue);
            SetProperty(compareValueProperty, dto.CompareValue);
            SetProperty(compareMarginProperty, dto.CompareMargin);
            SetProperty(compareDevPercentProperty, dto.CompareDevPercent);
            SetProperty(compareStateProperty, dto.CompareState);
            SetProperty(formulaProperty, dto.Formula);

            // The peak and group getters depend on CycleRuntime, Id, StreamId and the parent's
            // lists, none of which is reported under their names, so both notices are raised after
            // every refresh even when no field changed.
            OnPropertyChanged(ezchromChromPeakProperty.Name);
            OnPropertyChanged(ezchromGroupProperty.Name);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", 
            MessageId="0", Justification="Microsoft bug.")]
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            // A change to CycleRuntime or SavedTime also raises SavedTimeIsCurrent, and a change
            // to SavedValue raises SavedValue__; the nested call passes a name that matches
            // neither test, so the chain stops after one level.
            if (cycleRuntimeProperty.Name == propertyName || savedTimeProperty.Name == propertyName)
            {
                OnPropertyChanged("SavedTimeIsCurrent");
            }

            if (savedValueProperty.Name == propertyName)
            {
                OnPropertyChanged("SavedValue__");
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", 
            MessageId="0", Justification="Microsoft bug.")]
        protected override void OnPropertyChanging(string propertyName)
        {
            base.OnPropertyChanging(propertyName);
        }
        
        
        #endregion

        #region SL-659

        /// <summary>
        /// SL-659
        /// Defines behavior for command AddResultToArchive
        /// </summary>
        public void AddResultToArchive()
        {
            var trace = this.CS3Trace();

            trace.InfoHigh(buttonPressed => "[CmdAddResultToArchive] in BO");

            // CheckParentAnalyzer runs before ParentAnalyzer is handed to the command, which
            // receives the analyzer with this result's ApplicationId and StreamId but not its Id.
            CheckParentAnalyzer();

            GcAddResultToArchiveCommand.Execute(ParentAnalyzer, this.ApplicationId, this.StreamId);
        }

        #endregion

    }
}
