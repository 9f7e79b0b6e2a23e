using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.Model;
using System;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// Read-only snapshot of one analog output, filled from a DTO and refreshed in place when the
    /// data source reports a change.
    /// </summary>
    [Serializable]
    public class GcAnalogOutputState : GcBindableReadOnlyBase<GcAnalogOutputState>
    {
        static PropertyInfo<int> applicationIdProperty = RegisterProperty<int>(typeof(GcAnalogOutputState), new PropertyInfo<int>("ApplicationId", "ApplicationId"));
        static PropertyInfo<bool?> enableProperty = RegisterProperty<bool?>(typeof(GcAnalogOutputState), new PropertyInfo<bool?>("Enable", "Enable"));
        static PropertyInfo<int> idProperty = RegisterProperty<int>(typeof(GcAnalogOutputState), new Csla.PropertyInfo<int>("Id", "Id"));
        static PropertyInfo<string> nameProperty = RegisterProperty<string>(typeof(GcAnalogOutputState), new Csla.PropertyInfo<string>("Name", "Name"));
        static PropertyInfo<IoStatus> ioStatusProperty = RegisterProperty<IoStatus>(typeof(GcAnalogOutputState), new Csla.PropertyInfo<IoStatus>("IoStatus", "IoStatus"));
        static PropertyInfo<string> unitTextProperty = RegisterProperty<string>(typeof(GcAnalogOutputState), new Csla.PropertyInfo<string>("UnitText", "UnitText"));
        static PropertyInfo<double?> readbackProperty = RegisterProperty<double?>(typeof(GcAnalogOutputState), new Csla.PropertyInfo<double?>("Readback", "Readback"));
        static PropertyInfo<double?> fullScaleProperty = RegisterProperty<double?>(typeof(GcAnalogOutputState), new Csla.PropertyInfo<double?>("FullScale", "FullScale"));
        static PropertyInfo<double?> zeroProperty = RegisterProperty<double?>(typeof(GcAnalogOutputState), new Csla.PropertyInfo<double?>("Zero", "Zero"));
        static PropertyInfo<bool?> useStartupValueProperty = RegisterProperty<bool?>(o => o.UseStartupValue);
        static PropertyInfo<double?> startupValueProperty = RegisterProperty<double?>(o => o.StartupValue);
        static PropertyInfo<string> belongsToProperty = RegisterProperty<string>(o => o.BelongsTo);
        static PropertyInfo<bool> supportsUnitTextModificationProperty = RegisterProperty<bool>(o => o.SupportsUnitTextModification);
        #region Business Properties
        /// <summary>
        /// Identifies the application to which the analog output belongs.
        /// </summary>
        public int ApplicationId
        {
            get { return GetProperty(applicationIdProperty); }
        }

        /// <summary>
        /// Defines the activation of the analog output. 
        /// If it is not defined the analyzer does not care about it.
        /// Otherwise it is defined as active or inactive.
        /// </summary>
        public bool? Enable
        {
            get { return GetProperty(enableProperty); }
        }

        /// <summary>
        /// Defines the id of the analog output.
        /// </summary>
        public int Id
        {
            get { return GetProperty(idProperty); }
        }

        /// <summary>
        /// Defines the name of the analog output.
        /// Unique within each application.
        /// </summary>
        public string Name
        {
            get { return GetProperty(nameProperty); }
            set { SetProperty(nameProperty, value); }
        }

        /// <summary>
        /// Defines the state of the analog output.
        /// This is the fundamental state property.
        /// </summary>
        public IoStatus IoStatus
        {
            get { return GetProperty(ioStatusProperty); }
        }

        /// <summary>
        /// Defines the state of the analog output.
        /// Same as IoStatus, but renamed like in GC7 CS.
        /// </summary>
        public IoStatus Status
        {
            get { return GetProperty(ioStatusProperty); }
        }

        /// <summary>
        /// Defines the technical unit the value is in
        /// </summary>
        public string UnitText
        {
            get { return GetProperty(unitTextProperty); }
        }

        /// <summary>
        /// Defines the Readback value in TW units
        /// </summary>
        public double? Readback
        {
            get { return GetProperty(readbackProperty); }
        }

        /// <summary>
        /// Defines the value representing the TW number for 100% of the read data amount.
        /// </summary>
        public double? FullScale
        {
            get { return GetProperty(fullScaleProperty); }
            set { SetProperty(fullScaleProperty, value); }
        }

        /// <summary>
        /// Defines the lower end value in TW units for the read data amount.
        /// </summary>
        public double? Zero
        {
            get { return GetProperty(zeroProperty); }
            set { SetProperty(zeroProperty, value); }
        }

        /// <summary>
        /// If this is true the output is using the startup value.
        /// Otherwise it's using the system value.
        /// </summary>
        public bool? UseStartupValue
        {
            get { return GetProperty(useStartupValueProperty); }
        }

        /// <summary>
        /// Defines the startup value that is used during measurement mode when UseStartupValue is set.
        /// </summary>
        public double? StartupValue
        {
            get { return GetProperty(startupValueProperty); }
        }

        /// <summary>
        /// Defines which hardware has this analog output.
        /// </summary>
        public string BelongsTo
        {
            get { return GetProperty<string>(belongsToProperty); }
            set { SetProperty(belongsToProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the analog output supports unit text modifications.
        /// </summary>
        /// <value>
        /// true if unit text modifications are supported; otherwise, false.
        /// </value>
        public bool SupportsUnitTextModification
        {
            get { return GetProperty(supportsUnitTextModificationProperty); }
            set { SetProperty(supportsUnitTextModificationProperty, value); }
        }
        #endregion
        #region Business Methods

        /// <summary>
        /// The list argument is not passed on; only the analyzer and the DTO reach Child_Fetch.
        /// </summary>
        internal static GcAnalogOutputState BuildAnalogOutputState(GcAnalyzer analyzer, GcAnalogOutputStateList gcAnalogOutputStateList, IDtoGcAnalogOutputState dto)
        {
            return Csla.DataPortal.FetchChild<GcAnalogOutputState>(analyzer, dto);
        }
        #endregion // Business Methods

        #region Data Access

        public GcAnalogOutputState()
        {
        }

        /// <summary>
        /// Nullable startup fields become concrete values here: a missing UseStartupValue loads as
        /// false and a missing StartupValue as 0.
        /// </summary>
        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcAnalogOutputState dto)
        {
            EH eh = new EH(Logging.GetInstance());
            LoadProperty(applicationIdProperty, dto.ApplicationId);
            LoadProperty(idProperty, dto.Id);
            LoadProperty(nameProperty, dto.Name);
            LoadProperty(enableProperty, dto.Enable);
            LoadProperty(ioStatusProperty, dto.IoStatus);
            LoadProperty(readbackProperty, dto.Readback);
            LoadProperty(unitTextProperty, dto.UnitText);
            LoadProperty(zeroProperty, dto.Zero);
            LoadProperty(fullScaleProperty, dto.FullScale) ;
            LoadProperty(useStartupValueProperty, dto.UseStartupValue.GetValueOrDefault(false));
            LoadProperty(startupValueProperty, dto.StartupValue.GetValueOrDefault(0));
            // BelongsTo holds a hardware name resolved from the DTO's numeric id, not the id
            // itself.
            LoadProperty(belongsToProperty, ExtractBelongsTo(analyzer, dto));
            LoadProperty(supportsUnitTextModificationProperty, dto.SupportsUnitTextModification);
            eh.Exit();
        }

        /// <summary>
        /// Returns an empty string when there is no analyzer or the DTO has no BelongsTo id.
        /// Otherwise the name is looked up in the hardware of the application given by
        /// dto.ApplicationId; that application info is dereferenced without a null check.
        /// </summary>
        private string ExtractBelongsTo(GcAnalyzer analyzer, IDtoGcAnalogOutputState dto)
        {
            if (analyzer == null)
            {
                return string.Empty;
            }
            string belongsTo = string.Empty;
            if (dto.BelongsTo != null)
            {
                int belongsToId = dto.BelongsTo.Value;
                GcApplicationInfo gcApplicationInfo = analyzer.ApplicationInfoList.GetApplicationInfoById(dto.ApplicationId);
                belongsTo = gcApplicationInfo.Application.ApplicationHardware.GetNameById(belongsToId);
            }
            return belongsTo;
        }

        private void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcAnalogOutputState> e)
        {
            if (e.ValueObject != null)
            {
                Refresh(e.ValueObject);
            }
        }

        /// <summary>
        /// Uses SetProperty rather than LoadProperty, so each changed value raises property-change
        /// notifications for bound views.
        /// </summary>
        internal void Refresh(IDtoGcAnalogOutputState dto)
        {
            SetProperty(applicationIdProperty, dto.ApplicationId);
            SetProperty(idProperty, dto.Id);
            SetProperty(nameProperty, dto.Name);
            SetProperty(enableProperty, dto.Enable);
            SetProperty(ioStatusProperty, dto.IoStatus);
            SetProperty(readbackProperty, dto.Readback);
            SetProperty(unitTextProperty, dto.UnitText);
            SetProperty(zeroProperty, dto.Zero);
            SetProperty(fullScaleProperty, dto.FullScale);
            SetProperty(useStartupValueProperty, dto.UseStartupValue.GetValueOrDefault(false));
            SetProperty(startupValueProperty, dto.StartupValue.GetValueOrDefault(0));
            // ParentAnalyzer is used here where Child_Fetch was given the analyzer directly; a
            // null ParentAnalyzer leaves BelongsTo empty.
            SetProperty(belongsToProperty, ExtractBelongsTo(ParentAnalyzer, dto));
            SetProperty(supportsUnitTextModificationProperty, dto.SupportsUnitTextModification);
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
        }

        protected override void OnPropertyChanging(string propertyName)
        {
            base.OnPropertyChanging(propertyName);
        }
        #endregion // Data Access
    }
}
