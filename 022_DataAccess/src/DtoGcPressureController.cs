using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace
Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Pressure controller data transfer object
    /// </summary>
    public class DtoGcPressureController : IDtoGcPressureController
    {
        /// <summary>
        /// Gets or sets the application id.
        /// </summary>
        /// <value>
        /// The application id.
        /// </value>
        public int ApplicationId { get; set; }

        /// <summary>
        /// Gets or sets the maximum pressure ezchrom.
        /// </summary>
        /// <value>
        /// The maximum pressure ezchrom.
        /// </value>
        public double? MaximumPressureEzchrom { get; set; }

        /// <summary>
        /// Gets or sets the minimum pressure ezchrom.
        /// </summary>
        /// <value>
        /// The minimum pressure ezchrom.
        /// </value>
        public double? MinimumPressureEzchrom { get; set; }

        /// <summary>
        /// Gets or sets the maximum deviation ao.
        /// </summary>
        /// <value>
        /// The maximum deviation ao.
        /// </value>
        public double? MaximumDeviationAO { get; set; }

        /// <summary>
        /// Gets or sets the 'Pressure' Controller
        /// </summary>
        /// <value>
        /// The type of the pressure control.
        /// </value>
        public PressureControllerType PressureCtrlType { get; set; }

        /// <summary>
        /// Gets or sets the pwmenwrite.
        /// </summary>
        /// <value>
        /// The pwmenwrite.
        /// </value>
        public bool? Pwmenwrite { get; set; }

        /// <summary>
        /// Gets or sets the ez id.
        /// </summary>
        /// <value>
        /// The ez id.
        /// </value>
        public int? EzId { get; set; }

        /// <summary>
        /// Gets or sets the name of the electronic zone.
        /// </summary>
        /// <value>
        /// The name of the electronic zone.
        /// </value>
        public string EzName { get; set; }

        /// <summary>
        /// Gets or sets the hardware identifier.
        /// </summary>
        /// <value>
        /// The hardware identifier.
        /// </value>
        public string HardwareId { get; set; }

        /// <summary>
        /// Gets or sets the logical identifier.
        /// </summary>
        /// <value>
        /// The logical identifier.
        /// </value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the wait maximum.
        /// </summary>
        /// <value>
        /// The wait maximum.
        /// </value>
        public int? WaitMaximum { get; set; }

        /// <summary>
        /// Gets or sets the maximum pressure ao.
        /// </summary>
        /// <value>
        /// The maximum pressure ao.
        /// </value>
        public double? MaximumPressureAO { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the rampable.
        /// </summary>
        /// <value>
        /// The rampable.
        /// </value>
        public bool? Rampable { get; set; }

        /// <summary>
        /// Gets or sets the setpoint.
        /// </summary>
        /// <value>
        /// The setpoint.
        /// </value>
        public double? Setpoint { get; set; }

        /// <summary>
        /// Gets or sets the sne master.
        /// </summary>
        /// <value>
        /// The sne master.
        /// </value>
        public int? SneMaster { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public int? Type { get; set; }

        /// <summary>
        /// Gets or sets the type of the units.
        /// </summary>
        /// <value>
        /// The type of the units.
        /// </value>
        public UnitsTypePressure UnitsType { get; set; }

        /// <summary>
        /// Gets or sets the wait delta.
        /// </summary>
        /// <value>
        /// The wait delta.
        /// </value>
        public double? WaitDelta { get; set; }

        /// <summary>
        /// Gets or sets the wait enabled.
        /// </summary>
        /// <value>
        /// The wait enabled.
        /// </value>
        public bool? WaitEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [supports maximum deviation ai value].
        /// </summary>
        /// <value>
        /// <c>true</c> if [supports maximum deviation ai value]; otherwise, <c>false</c>.
        /// </value>
        public bool SupportsMaximumDeviationAIValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [supports maximum deviation ao].
        /// </summary>
        /// <value>
        /// <c>true</c> if [supports maximum deviation ao]; otherwise, <c>false</c>.
        /// </value>
        public bool SupportsMaximumDeviationAO { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [supports maximum pressure ao].
        /// </summary>
        /// <value>
        /// <c>true</c> if [supports maximum pressure ao]; otherwise, <c>false</c>.
        /// </value>
        public bool SupportsMaximumPressureAO { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [supports value].
        /// </summary>
        /// <value>
        /// <c>true</c> if [supports value]; otherwise, <c>false</c>.
        /// </value>
        public bool SupportsValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [supports out of control].
        /// </summary>
        /// <value>
        /// <c>true</c> if [supports out of control]; otherwise, <c>false</c>.
        /// </value>
        public bool SupportsOutOfControl { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [supports power meter].
        /// </summary>
        /// <value>
        /// <c>true</c> if [supports power meter]; otherwise, <c>false</c>.
        /// </value>
        public bool SupportsPowerMeter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [supports run hold].
        /// </summary>
        /// <value>
        /// <c>true</c> if [supports run hold]; otherwise, <c>false</c>.
        /// </value>
        public bool SupportsRunHold { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [supports setpoint].
        /// </summary>
        /// <value>
        /// <c>true</c> if [supports setpoint]; otherwise, <c>false</c>.
        /// </value>
        public bool SupportsSetpoint { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [supports maximum pressure ai value].
        /// </summary>
        /// <value>
        /// <c>true</c> if [supports maximum pressure ai value]; otherwise, <c>false</c>.
        /// </value>
        public bool SupportsMaximumPressureAIValue { get; set; }
    }
}
