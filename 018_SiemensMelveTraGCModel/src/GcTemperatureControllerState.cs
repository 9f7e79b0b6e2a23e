/*
 * Holds a read-only snapshot of one analyzer temperature controller's settings and readings as
 * CSLA managed properties, each registered once as a static PropertyInfo and exposed through a
 * getter-only property. An instance is created through BuildTemperatureControllerState, which asks
 * the CSLA data portal for a child object; the portal then runs Child_Fetch, and Child_Fetch
 * copies every field of the DTO in with LoadProperty. Later updates arrive as a new DTO passed to
 * Refresh, either directly or through accessor_UpdateEvent, and Refresh writes the same fields
 * again with SetProperty. Within this class, no other code changes the values.
 */
namespace Siemens.MelveTra.GC.Model
{
    using System;
    using Csla;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.CommonUtilities;

    /// <summary>Analyzer temperature controller status.</summary>
    [Serializable]
    public class GcTemperatureControllerState : GcBindableReadOnlyBase<GcTemperatureControllerState>
    {
        /// <summary>The application id property.</summary>
        private static readonly PropertyInfo<int> applicationIdProperty = RegisterProperty<int>(o => o.ApplicationId);

        /// <summary>The maximum deviation Ai property.</summary>
        private static readonly PropertyInfo<double?> maximumDeviationAIProperty = RegisterProperty<double?>(o => o.MaximumDeviationAI);

        /// <summary>The enable property.</summary>
        private static readonly PropertyInfo<bool?> enableProperty = RegisterProperty<bool?>(o => o.Enable);

        /// <summary>The wait enabled property.</summary>
        private static readonly PropertyInfo<bool?> waitEnabledProperty = RegisterProperty<bool?>(o => o.WaitEnabled);

        /// <summary>The gain read Ai property.</summary>
        private static readonly PropertyInfo<double?> gainReadAIProperty = RegisterProperty<double?>(o => o.GainReadAI);

        /// <summary>The heater on property.</summary>
        private static readonly PropertyInfo<bool?> heaterOnProperty = RegisterProperty<bool?>(o => o.HeaterOn);

        /// <summary>The id property.</summary>
        private static readonly PropertyInfo<int> idProperty = RegisterProperty<int>(o => o.Id);

        /// <summary>The value property.</summary>
        private static readonly PropertyInfo<double?> valueProperty = RegisterProperty<double?>(o => o.Value);

        /// <summary>The setread property.</summary>
        private static readonly PropertyInfo<double?> setreadProperty = RegisterProperty<double?>(o => o.Setread);

        /// <summary>The name property.</summary>
        private static readonly PropertyInfo<string> nameProperty = RegisterProperty<string>(o => o.Name);

        /// <summary>The over temperature shutoff DI property.</summary>
        private static readonly PropertyInfo<bool?> overTemperatureShutoffDIProperty = RegisterProperty<bool?>(o => o.OverTemperatureShutoffDI);

        /// <summary>The power meter property.</summary>
        private static readonly PropertyInfo<double?> powerMeterProperty = RegisterProperty<double?>(o => o.PowerMeter);

        /// <summary>The rampable property.</summary>
        private static readonly PropertyInfo<bool?> rampableProperty = RegisterProperty<bool?>(o => o.Rampable);

        /// <summary>The temperature ramp read Ai property.</summary>
        private static readonly PropertyInfo<double?> temperatureRampReadAIProperty = RegisterProperty<double?>(o => o.TemperatureRampReadAI);

        /// <summary>The status property.</summary>
        private static readonly PropertyInfo<ControllerStatus> statusProperty = RegisterProperty<ControllerStatus>(o => o.Status);

        /// <summary>The maximum temperature Ai property.</summary>
        private static readonly PropertyInfo<double?> maximumTemperatureAIProperty = RegisterProperty<double?>(o => o.MaximumTemperatureAI);

        /// <summary>The temperature ctrl type property.</summary>
        private static readonly PropertyInfo<TemperatureControllerType> temperatureCtrlTypeProperty = RegisterProperty<TemperatureControllerType>(o => o.TemperatureCtrlType);

        /// <summary>The temperature limit DI property.</summary>
        private static readonly PropertyInfo<bool?> temperatureLimitDIProperty = RegisterProperty<bool?>(o => o.TemperatureLimitDI);

        /// <summary>The units type property.</summary>
        private static readonly PropertyInfo<UnitsTypeTemperature> unitsTypeProperty = RegisterProperty<UnitsTypeTemperature>(o => o.UnitsType);

        /// <summary>Gets the application id.</summary>
        public int ApplicationId
        {
            get
            {
                // GetProperty reads the value the CSLA field manager holds for the registered
                // PropertyInfo. There is no setter, so outside this class the value can only be
                // read.
                return this.GetProperty(applicationIdProperty);
            }
        }

        /// <summary>Gets the maximum deviation ai.</summary>
        public double? MaximumDeviationAI
        {
            get
            {
                // Nullable readings such as this one pass a null from the DTO through unchanged.
                // If the property was never loaded, the getter returns default(double?), which is
                // null.
                return this.GetProperty(maximumDeviationAIProperty);
            }
        }

        /// <summary>Gets a value indicating whether enable.</summary>
        public bool? Enable
        {
            get
            {
                return this.GetProperty(enableProperty);
            }
        }

        /// <summary>Gets the wait enabled.</summary>
        public bool? WaitEnabled
        {
            get
            {
                return this.GetProperty(waitEnabledProperty);
            }
        }

        /// <summary>Gets the gain read AI.</summary>
        public double? GainReadAI
        {
            get
            {
                return this.GetProperty(gainReadAIProperty);
            }
        }

        /// <summary>Gets the heater on.</summary>
        public bool? HeaterOn
        {
            get
            {
                return this.GetProperty(heaterOnProperty);
            }
        }

        /// <summary>Gets the id.</summary>
        public int Id
        {
            get
            {
                return this.GetProperty(idProperty);
            }
        }

        /// <summary>Gets the value.</summary>
        public double? Value
        {
            get
            {
                // Like the other double? readings, this holds whatever the DTO carried on the last
                // load or refresh, with no range check or unit conversion in this class.
                return this.GetProperty(valueProperty);
            }
        }

        /// <summary>Gets the setread.</summary>
        public double? Setread
        {
            get
            {
                return this.GetProperty(setreadProperty);
            }
        }

        /// <summary>Gets the name.</summary>
        public string Name
        {
            get
            {
                // May be null, both when the DTO carries a null name and before any load, because
                // string defaults to null.
                return this.GetProperty(nameProperty);
            }
        }

        /// <summary>Gets the over temperature shutoff DI.</summary>
        public bool? OverTemperatureShutoffDI
        {
            get
            {
                return this.GetProperty(overTemperatureShutoffDIProperty);
            }
        }

        /// <summary>Gets the power meter.</summary>
        public double? PowerMeter
        {
            get
            {
                return this.GetProperty(powerMeterProperty);
            }
        }

        /// <summary>Gets the rampable.</summary>
        public bool? Rampable
        {
            get
            {
                return this.GetProperty(rampableProperty);
            }
        }

        /// <summary>Gets the temperature ramp read AI.</summary>
        public double? TemperatureRampReadAI
        {
            get
            {
                return this.GetProperty(temperatureRampReadAIProperty);
            }
        }

        /// <summary>Gets the status.</summary>
        public ControllerStatus Status
        {
            get
            {
                // Status is a non-nullable enum, so before any load it reads as the enum's zero
                // value rather than null.
                return this.GetProperty(statusProperty);
            }
        }

        /// <summary>Gets the maximum temperature AI.</summary>
        public double? MaximumTemperatureAI
        {
            get
            {
                return this.GetProperty(maximumTemperatureAIProperty);
            }
        }

        /// <summary>Gets the type of the temperature ctrl.</summary>
        public TemperatureControllerType TemperatureCtrlType
        {
            get
            {
                return this.GetProperty(temperatureCtrlTypeProperty);
            }
        }

        /// <summary>Gets the temperature limit DI.</summary>
        public bool? TemperatureLimitDI
        {
            get
            {
                return this.GetProperty(temperatureLimitDIProperty);
            }
        }

        /// <summary>Gets the type of the units.</summary>
        public UnitsTypeTemperature UnitsType
        {
            get
            {
                return this.GetProperty(unitsTypeProperty);
            }
        }

        #region Factory Methods

        /// <summary>Builds the temperature controller state.</summary>
        /// <param name="analyzer">The analyzer.</param>
        /// <param name="gcTemperatureControllerStateList">The gc temperature controller state list.</param>
        /// <param name="dto">The dto.</param>
        /// <returns>GcTemperatureControllerState.</returns>
        internal static GcTemperatureControllerState BuildTemperatureControllerState(GcAnalyzer analyzer, GcTemperatureControllerStateList gcTemperatureControllerStateList, IDtoGcTemperatureControllerState dto)
        {
            // Hands the analyzer and the DTO to DataPortal.FetchChild, which creates the instance
            // and calls the matching Child_Fetch(GcAnalyzer, IDtoGcTemperatureControllerState)
            // overload. The list argument is not passed on. The argument types must stay in step
            // with that overload, or the data portal will find no matching method at run time.
            return DataPortal.FetchChild<GcTemperatureControllerState>(analyzer, dto);
        }

        /// <summary>The fetch.</summary>
        /// <param name="analyzer">The analyzer.</param>
        /// <param name="dto">The dto.</param>
        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcTemperatureControllerState dto)
        {
            // The shared logging instance is handed to the helper object. The helper's Exit call
            // comes only after all loads; with no try/finally, an exception thrown by a load skips
            // it.
            Logging log = Logging.GetInstance();
            EH exceptionHelper = new EH(log);

            // LoadProperty stores each DTO value as it is, without the authorization checks and
            // change notifications that CSLA applies on SetProperty. That suits first-time
            // population. A null dto throws NullReferenceException here, before any property is
            // loaded.
            this.LoadProperty(applicationIdProperty, dto.ApplicationId);
            this.LoadProperty(maximumDeviationAIProperty, dto.MaximumDeviationAI);
            this.LoadProperty(enableProperty, dto.Enable);
            this.LoadProperty(waitEnabledProperty, dto.WaitEnabled);
            this.LoadProperty(gainReadAIProperty, dto.GainReadAI);
            this.LoadProperty(heaterOnProperty, dto.HeaterOn);
            // Id and ApplicationId are copied straight from the DTO; nothing here checks them for
            // uniqueness or validity.
            this.LoadProperty(idProperty, dto.Id);
            this.LoadProperty(valueProperty, dto.Value);
            this.LoadProperty(setreadProperty, dto.Setread);
            this.LoadProperty(nameProperty, dto.Name);
            this.LoadProperty(overTemperatureShutoffDIProperty, dto.OverTemperatureShutoffDI);
            this.LoadProperty(powerMeterProperty, dto.PowerMeter);
            this.LoadProperty(rampableProperty, dto.Rampable);
            this.LoadProperty(temperatureRampReadAIProperty, dto.TemperatureRampReadAI);
            // The enum values Status, TemperatureCtrlType and UnitsType are copied as they are,
            // with no mapping; a value outside the defined members would still be stored.
            this.LoadProperty(statusProperty, dto.Status);
            this.LoadProperty(maximumTemperatureAIProperty, dto.MaximumTemperatureAI);
            this.LoadProperty(temperatureCtrlTypeProperty, dto.TemperatureCtrlType);
            this.LoadProperty(temperatureLimitDIProperty, dto.TemperatureLimitDI);
            this.LoadProperty(unitsTypeProperty, dto.UnitsType);

            // Reached only when all nineteen loads above have succeeded.
            exceptionHelper.Exit();
        }

        /// <summary>Accessors the update event.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GenericEventArgs{IDtoGcTemperatureControllerState}" /> instance containing the event data.</param>
        private void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcTemperatureControllerState> e)
        {
            // An event whose ValueObject is null is ignored, so the current values stay as they
            // are rather than being cleared.
            if (e.ValueObject != null)
            {
                // Updates this same instance in place, so anything already holding a reference to
                // it sees the new values.
                this.Refresh(e.ValueObject);
            }
        }

        /// <summary>Refreshes the specified dto.</summary>
        /// <param name="dto">The dto.</param>
        internal void Refresh(IDtoGcTemperatureControllerState dto)
        {
            // Writes the same nineteen properties, in the same order, as Child_Fetch, but through
            // SetProperty. When a property is added, it must be added both here and in
            // Child_Fetch; if it were added only in Child_Fetch, it would keep its first value
            // after every refresh. A null dto throws NullReferenceException on this first access.
            this.SetProperty(applicationIdProperty, dto.ApplicationId);
            this.SetProperty(maximumDeviationAIProperty, dto.MaximumDeviationAI);
            this.SetProperty(enableProperty, dto.Enable);
            this.SetProperty(waitEnabledProperty, dto.WaitEnabled);
            this.SetProperty(gainReadAIProperty, dto.GainReadAI);
            this.SetProperty(heaterOnProperty, dto.HeaterOn);
            // Id and ApplicationId are overwritten as well, so refreshing with a DTO for a
            // different controller changes which controller this instance describes.
            this.SetProperty(idProperty, dto.Id);
            this.SetProperty(valueProperty, dto.Value);
            this.SetProperty(setreadProperty, dto.Setread);
            this.SetProperty(nameProperty, dto.Name);
            this.SetProperty(overTemperatureShutoffDIProperty, dto.OverTemperatureShutoffDI);
            this.SetProperty(powerMeterProperty, dto.PowerMeter);
            this.SetProperty(rampableProperty, dto.Rampable);
            this.SetProperty(temperatureRampReadAIProperty, dto.TemperatureRampReadAI);
            this.SetProperty(statusProperty, dto.Status);
            this.SetProperty(maximumTemperatureAIProperty, dto.MaximumTemperatureAI);
            this.SetProperty(temperatureCtrlTypeProperty, dto.TemperatureCtrlType);
            this.SetProperty(temperatureLimitDIProperty, dto.TemperatureLimitDI);
            // Each SetProperty runs on its own. If one throws partway through, the properties set
            // before it keep their new values and the ones after it keep their old ones.
            this.SetProperty(unitsTypeProperty, dto.UnitsType);
        }

        #endregion Factory Methods

        #region Property Change

        /// <summary>Handles property change</summary>
        /// <param name="propertyName">The property name.</param>
        protected override void OnPropertyChanged(string propertyName)
        {
            // Forwards to the base implementation unchanged, so any notification behavior for the
            // SetProperty calls in Refresh is the base class's.
            base.OnPropertyChanged(propertyName);
        }

        /// <summary>Handles property changing</summary>
        /// <param name="propertyName">The property name.</param>
        protected override void OnPropertyChanging(string propertyName)
        {
            // Also a pure pass-through to the base; per-property handling for a change that is
            // about to happen would go here, before or after this call.
            base.OnPropertyChanging(propertyName);
        }
        #endregion Property Change
    }
}
