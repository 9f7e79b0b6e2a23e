/*
 * Holds one analog input's state as a CSLA read-only child object whose values come from an
 * input-state DTO. The list's fetch and insert handling call BuildAnalogInputState, which goes
 * through the data portal into Child_Fetch to load each property. Later update notifications reach
 * Refresh, which overwrites the same fifteen properties from a newer DTO. Both paths pass the
 * DTO's numeric BelongsTo through ExtractBelongsTo, which turns it into a hardware name via the
 * analyzer's application info, so the object stores the name rather than the id. Each property is
 * backed by a static PropertyInfo registered at the end of the class.
 */
using System;
using Csla;
using System.Reflection;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using System.Security.Permissions;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// Serializable is required for the CSLA data portal to pass the object across its boundary.
    /// </summary>
    [Serializable()]
    public class GcAnalogInputState : GcBindableReadOnlyBase<GcAnalogInputState>
    {
        #region  Business Properties and Methods

        /// <summary> 
        /// This is the main entity identifier. It is defined as bigint by the data storage.
        /// </summary>
        public int ApplicationId
        {
            get { return GetProperty(ApplicationIdProperty); }
        }

        public Boolean? Enable
        {
            get { return GetProperty(EnableProperty); }
        }

        public int Id
        {
            get { return GetProperty(IdProperty); }
        }

        /// <summary> 
        /// Maximum length for this value is 50.
        /// </summary>
        public string Name
        {
            get { return GetProperty(NameProperty); }
            set
            {
                SetProperty(NameProperty, value);
            }
        }

        public IoStatus IoStatus
        {
            get { return GetProperty(IoStatusProperty); }
        }

        public IoStatus Status
        {
            // Returns the same stored value as IoStatus; both read IoStatusProperty, so there is
            // no separate status field.
            get { return GetProperty(IoStatusProperty); }
        }

        /// <summary> 
        /// Maximum length for this value is 20.
        /// </summary>
        public string UnitText
        {
            get { return GetProperty(UnitTextProperty); }
        }

        public Double? Value
        {
            get { return GetProperty(ValueProperty); }
        }

        public double? FullScale
        {
            get { return GetProperty(FullScaleProperty); }
            set
            {
                SetProperty(FullScaleProperty, value);
            }
        }

        public double? Zero
        {
            get { return GetProperty(ZeroProperty); }
            set
            {
                SetProperty(ZeroProperty, value);
            }
        }

        public Boolean? RunManualAverage
        {
            get { return GetProperty(RunManualAverageProperty); }
        }

        public Double? AverageSumOfCountedValues
        {
            get { return GetProperty(AverageSumOfCountedValuesProperty); }
        }

        public int? AverageNumberOfValues
        {
            get { return GetProperty(AverageNumberOfValuesProperty); }
        }

        public Double? AverageValueLocalCalculated
        {
            get { return GetProperty(AverageValueLocalCalculatedProperty); }
        }

        public String BelongsTo
        {
            get { return GetProperty(BelongsToProperty); }
            set
            {
                SetProperty(BelongsToProperty, value);
            }
        }
        
        public Boolean SupportsUnitTextModification
        {
            get { return GetProperty(SupportsUnitTextModificationProperty); }
            set
            {
                SetProperty(SupportsUnitTextModificationProperty, value);
            }
        }

        internal static GcAnalogInputState BuildAnalogInputState(GcAnalyzer analyzer, GcAnalogInputStateList gcAnalogInputStateList, IDtoGcAnalogInputState dto)
        {
            // FetchChild creates the object and invokes Child_Fetch by matching the argument types
            // (analyzer, dto), so changing Child_Fetch's parameters breaks this call at run time
            // rather than at compile time.
            return DataPortal.FetchChild<GcAnalogInputState>(analyzer, dto);
        }

        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcAnalogInputState dto)
        {
            Logging log = Logging.GetInstance();
            EH enterExitLog = new EH(log);

            // LoadProperty writes values directly, without the authorization checks and change
            // notifications that CSLA ties to setting a property, which suits first population.
            LoadProperty(ApplicationIdProperty, dto.ApplicationId);
            LoadProperty(IdProperty, dto.Id);
            LoadProperty(NameProperty, dto.Name);
            LoadProperty(EnableProperty, dto.Enable);
            LoadProperty(IoStatusProperty, dto.IoStatus);
            LoadProperty(ValueProperty, dto.Value);
            LoadProperty(UnitTextProperty, dto.UnitText);
            LoadProperty(FullScaleProperty, dto.FullScale);
            LoadProperty(ZeroProperty, dto.Zero);
            LoadProperty(RunManualAverageProperty, dto.RunManualAverage);
            LoadProperty(AverageSumOfCountedValuesProperty, dto.AverageSumOfCountedValues);
            LoadProperty(AverageNumberOfValuesProperty, dto.AverageNumberOfValues);
            LoadProperty(AverageValueLocalCalculatedProperty, dto.AverageValueLocalCalculated);
            // BelongsTo is loaded as a resolved name, not the DTO's id; with a null analyzer or no
            // BelongsTo id it is an empty string.
            LoadProperty(BelongsToProperty, this.ExtractBelongsTo(analyzer, dto));
            LoadProperty(SupportsUnitTextModificationProperty, dto.SupportsUnitTextModification);
            enterExitLog.Exit();
        }

        private string ExtractBelongsTo(GcAnalyzer analyzer, IDtoGcAnalogInputState dto)
        {
            // Without an analyzer there is no application info to look in, so the name is empty
            // rather than the lookup failing on a null reference.
            if (analyzer == null)
            {
                return string.Empty;
            }

            string belongsTo = string.Empty;
            // A null BelongsTo in the DTO also gives an empty string. Example: ApplicationId 5 and
            // BelongsTo 3 find application 5's info and return the name its hardware maps to id 3.
            if (dto.BelongsTo.HasValue)
            {
                int belongsToId = dto.BelongsTo.Value;
                // The parent application is taken from the DTO's ApplicationId, not from this
                // object's stored value, so during Refresh the new DTO decides which application's
                // hardware is searched.
                GcApplicationInfo gcApplicationInfoParent = analyzer.ApplicationInfoList.GetApplicationInfoById(dto.ApplicationId);
                belongsTo = gcApplicationInfoParent.Application.ApplicationHardware.GetNameById(belongsToId);
            }
            return belongsTo;
        }

        void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcAnalogInputState> e)
        {
            // Notifications without a DTO are ignored; otherwise the whole state is overwritten by
            // Refresh.
            if (e.ValueObject != null)
            {
                this.Refresh(e.ValueObject);
            }
        }

        /// <summary>
        /// Called by the list's handler for Update notifications after matching on Id and
        /// ApplicationId. Every registered property is rewritten from the DTO, including the
        /// identifying ApplicationId and Id, so a DTO for another input would turn this object into
        /// that input.
        /// </summary>
        internal void Refresh(IDtoGcAnalogInputState dto)
        {
            SetProperty(ApplicationIdProperty, dto.ApplicationId);
            SetProperty(IdProperty, dto.Id);
            SetProperty(NameProperty, dto.Name);
            SetProperty(EnableProperty, dto.Enable);
            SetProperty(IoStatusProperty, dto.IoStatus);
            SetProperty(ValueProperty, dto.Value);
            SetProperty(UnitTextProperty, dto.UnitText);
            SetProperty(FullScaleProperty, dto.FullScale);
            SetProperty(ZeroProperty, dto.Zero);
            SetProperty(RunManualAverageProperty, dto.RunManualAverage);
            SetProperty(AverageSumOfCountedValuesProperty, dto.AverageSumOfCountedValues);
            SetProperty(AverageNumberOfValuesProperty, dto.AverageNumberOfValues);
            SetProperty(AverageValueLocalCalculatedProperty, dto.AverageValueLocalCalculated);
            // Unlike Child_Fetch, the analyzer comes from ParentAnalyzer; if that is null,
            // ExtractBelongsTo returns an empty name.
            SetProperty(BelongsToProperty, this.ExtractBelongsTo(this.ParentAnalyzer, dto));
            SetProperty(SupportsUnitTextModificationProperty, dto.SupportsUnitTextModification);
        }

        #region Property Changed events

        /// <summary>
        /// Both overrides only forward to the base class, so change notification behaves exactly as
        /// in GcBindableReadOnlyBase.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
        }

        protected override void OnPropertyChanging(string propertyName)
        {
            base.OnPropertyChanging(propertyName);
        }

        #endregion

        #region PropertyInfo fields

        /// <summary>
        /// Each PropertyInfo is registered once per type in a static field; the first string is the
        /// property name used for lookup and change notification, the second its friendly name.
        /// </summary>
        private static PropertyInfo<int> ApplicationIdProperty = RegisterProperty<int>(typeof(GcAnalogInputState), new PropertyInfo<int>("ApplicationId", "ApplicationId"));

        private static PropertyInfo<Boolean?> EnableProperty = RegisterProperty<Boolean?>(typeof(GcAnalogInputState), new PropertyInfo<Boolean?>("Enable", "Enable"));

        private static PropertyInfo<int> IdProperty = RegisterProperty<int>(typeof(GcAnalogInputState), new PropertyInfo<int>("Id", "Id"));

        private static PropertyInfo<string> NameProperty = RegisterProperty<string>(typeof(GcAnalogInputState), new PropertyInfo<string>("Name", "Name"));

        private static PropertyInfo<IoStatus> IoStatusProperty = RegisterProperty<IoStatus>(typeof(GcAnalogInputState), new PropertyInfo<IoStatus>("IoStatus", "IoStatus"));

        private static PropertyInfo<string> UnitTextProperty = RegisterProperty<string>(typeof(GcAnalogInputState), new PropertyInfo<string>("UnitText", "UnitText"));

        private static PropertyInfo<Double?> ValueProperty = RegisterProperty<Double?>(typeof(GcAnalogInputState), new PropertyInfo<Double?>("Value", "Value"));
        private static PropertyInfo<double?> FullScaleProperty = RegisterProperty<double?>(typeof(GcAnalogInputState), new PropertyInfo<double?>("FullScale", "FullScale"));
        private static PropertyInfo<double?> ZeroProperty = RegisterProperty<double?>(typeof(GcAnalogInputState), new PropertyInfo<double?>("Zero", "Zero"));

        private static PropertyInfo<Boolean?> RunManualAverageProperty = RegisterProperty<Boolean?>(typeof(GcAnalogInputState), new PropertyInfo<Boolean?>("RunManualAverage", "RunManualAverage"));

        private static PropertyInfo<Double?> AverageSumOfCountedValuesProperty = RegisterProperty<Double?>(typeof(GcAnalogInputState), new PropertyInfo<Double?>("AverageSumOfCountedValues", "AverageSumOfCountedValues"));

        private static PropertyInfo<int?> AverageNumberOfValuesProperty = RegisterProperty<int?>(typeof(GcAnalogInputState), new PropertyInfo<int?>("AverageNumberOfValues", "AverageNumberOfValues"));

        private static PropertyInfo<Double?> AverageValueLocalCalculatedProperty = RegisterProperty<Double?>(typeof(GcAnalogInputState), new PropertyInfo<Double?>("AverageValueLocalCalculated", "AverageValueLocalCalculated"));

        /// <summary>
        /// The lambda form reads the name from the property expression, so renaming the property
        /// keeps the registration in step, unlike the string literals above.
        /// </summary>
        private static PropertyInfo<String> BelongsToProperty = RegisterProperty<String>(o => o.BelongsTo);

        private static PropertyInfo<Boolean> SupportsUnitTextModificationProperty = RegisterProperty<Boolean>(o => o.SupportsUnitTextModification);

        #endregion
        #endregion
    }
}
