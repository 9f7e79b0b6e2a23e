using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace
Siemens.MelveTra.GC.DataAccess.Maxum.Ver41.DataMapper
{
    /// <summary>
    /// Pressure controller state data transfer object
    /// </summary>
    public class DtoGcPressureControllerState : IDtoGcPressureControllerState
    {
        /// <summary>
        /// Gets or sets the application id.
        /// </summary>
        /// <value>
        /// The application id.
        /// </value>
        public int ApplicationId { get; set; }

        /// <summary>
        /// Gets or sets the logical identifier.
        /// </summary>
        /// <value>
        /// The logical identifier.
        /// </value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the pwmenread.
        /// </summary>
        /// <value>
        /// The pwmenread.
        /// </value>
        public bool? Pwmenread { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public double? Value { get; set; }

        /// <summary>
        /// Gets or sets the setread.
        /// </summary>
        /// <value>
        /// The setread.
        /// </value>
        public double? Setread { get; set; }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        public ControllerStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the out of control.
        /// </summary>
        /// <value>
        /// The out of control.
        /// </value>
        public bool? OutOfControl { get; set; }

        /// <summary>
        /// Gets or sets the run hold.
        /// </summary>
        /// <value>
        /// The run hold.
        /// </value>
        public RunHoldType RunHold { get; set; }

        /// <summary>
        /// Gets or sets the wait enabled.
        /// </summary>
        /// <value>
        /// The wait enabled.
        /// </value>
        public bool? WaitEnabled { get; set; }

        /// <summary>
        /// Gets or sets the 'Pressure' Controller
        /// </summary>
        /// <value>
        /// The type of the pressure control.
        /// </value>
        public PressureControllerType PressureCtrlType { get; set; }

        /// <summary>
        /// Gets or sets the type of the units.
        /// </summary>
        /// <value>
        /// The type of the units.
        /// </value>
        public UnitsTypePressure UnitsType { get; set; }

        /// <summary>
        /// Gets or sets the power meter.
        /// </summary>
        /// <value>
        /// The power meter.
        /// </value>
        public double? PowerMeter { get; set; }

        /// <summary>
        /// Gets or sets the maximum deviation ai value.
        /// </summary>
        /// <value>
        /// The maximum deviation ai value.
        /// </value>
        public double? MaximumDeviationAIValue { get; set; }

        /// <summary>
        /// Gets or sets the maximum pressure ai value.
        /// </summary>
        /// <value>
        /// The maximum pressure ai value.
        /// </value>
        public double? MaximumPressureAIValue { get; set; }
    }
}
