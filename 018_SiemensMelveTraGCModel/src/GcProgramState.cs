using System;
using Csla;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.Model
{
    #region ProgramState
    /// <summary>
    /// Implements a gas chromatography program state.
    /// </summary>
    [Serializable]
    public class GcProgramState : GcBindableReadOnlyBase<GcProgramState>
    {
        #region Father class
        /// <summary>
        /// The analyzer is passed on but Child_Fetch does not store it.
        /// </summary>
        internal static GcProgramState BuildProgramState(GcAnalyzer analyzer, IDtoGcProgramState dto)
        {
            return DataPortal.FetchChild<GcProgramState>(analyzer, dto);
        }

        /// <summary>
        /// Prevent external instantiation of this class.
        /// </summary>
        private GcProgramState()
        {
        }

        #region Properties
        /// <summary>
        /// Defines the property for the application id.
        /// </summary>
        private static PropertyInfo<int> applicationIdProperty = RegisterProperty<int>(new PropertyInfo<int>("ApplicationId", "ApplicationId"));
        /// <summary>
        /// The getter and setter for the application id.
        /// </summary>
        public Int32 ApplicationId
        {
            get { return GetProperty(applicationIdProperty); }
            // Setters go through SetProperty and so raise change notifications even though the
            // base class is read-only bindable.
            set { SetProperty(applicationIdProperty, value); }
        }

        /// <summary>
        /// The property definition for the id.
        /// </summary>
        private static PropertyInfo<int> idProperty = RegisterProperty<int>(new PropertyInfo<int>("Id", "Id"));
        /// <summary>
        /// The getter and setter for the id.
        /// </summary>
        public Int32 Id
        {
            get { return GetProperty(idProperty); }
            set { SetProperty(idProperty, value); }
        }

        /// <summary>
        /// The instance property.
        /// </summary>
        private static PropertyInfo<int> instanceProperty = RegisterProperty<int>(new PropertyInfo<int>("Instance", "Instance"));
        /// <summary>
        /// The getter and setter for teh instance.
        /// </summary>
        public Int32 Instance
        {
            get { return GetProperty(instanceProperty); }
            set { SetProperty(instanceProperty, value); }
        }
        /// <summary>
        /// The status property
        /// </summary>
        private static PropertyInfo<ProgramStatusType> statusProperty = RegisterProperty<ProgramStatusType>(new PropertyInfo<ProgramStatusType>("Status", "Status"));
        /// <summary>
        /// The getter and setter for the status.
        /// </summary>
        public ProgramStatusType Status
        {
            get { return GetProperty(statusProperty); }
            set { SetProperty(statusProperty, value); }
        }

        /// <summary>
        /// Timestamp property of state.
        /// </summary>
        private static PropertyInfo<DateTime?> timeStampProperty = RegisterProperty<DateTime?>(new PropertyInfo<DateTime?>("Timestamp", "Timestamp"));
        /// <summary>
        /// The getter and setter for the timestamp.
        /// </summary>
        public DateTime? Timestamp
        {
            get { return GetProperty(timeStampProperty); }
            set { SetProperty(timeStampProperty, value); }
        }
        #endregion
        #region Service methods
        /// <summary>
        /// Loads values quietly with LoadProperty; the analyzer argument is only there to match the
        /// FetchChild call.
        /// </summary>
        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcProgramState dto)
        {
            CS3Trace log = OBJECT.CS3Trace(this);
            log.Debug(msg => "Begin");
            LoadProperty<int>(applicationIdProperty, dto.ApplicationId);
            LoadProperty<int>(idProperty, dto.Id);
            LoadProperty<int>(instanceProperty, dto.Instance);
            LoadProperty<ProgramStatusType>(statusProperty, dto.Status);
            LoadProperty<DateTime?>(timeStampProperty, dto.Timestamp);
            log.Debug(msg => "End");
        }
        #endregion
        #region Service methods
        /// <summary>
        /// Nothing in this class subscribes this handler; list-level updates arrive through
        /// GcProgramStateList instead.
        /// </summary>
        private void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcProgramState> e)
        {
            // Notifications without a payload are ignored.
            if (e.ValueObject != null)
            {
                Refresh(e.ValueObject);
            }
        }
        #endregion

        /// <summary>
        /// Id, ApplicationId and Instance are overwritten too, although the list found this entry
        /// by those same three values.
        /// </summary>
        internal void Refresh(IDtoGcProgramState dto)
        {
            // SetProperty raises PropertyChanged per field so bound views update without a reload.
            SetProperty(applicationIdProperty, dto.ApplicationId);
            SetProperty(idProperty, dto.Id);
            SetProperty(instanceProperty, dto.Instance);
            SetProperty(statusProperty, dto.Status);
            SetProperty(timeStampProperty, dto.Timestamp);
        }
		
        /// <summary>
        /// Overrides only call the base; they are hooks for breakpoints or later handling.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
        }

        protected override void OnPropertyChanging(string propertyName)
        {
            base.OnPropertyChanging(propertyName);
        }
    }
    #endregion
    #endregion
}
