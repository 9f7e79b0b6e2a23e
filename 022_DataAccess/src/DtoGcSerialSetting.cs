using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace
Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Serial setting DTO.
    /// </summary>
    public class DtoGcSerialSetting : IDtoGcSerialSetting
    {
        /// <summary>
        /// Gets or sets the number of the port.
        /// </summary>
        /// <value>
        /// The number of the port.
        /// </value>
        public PortId PortNumber { get; set; }

        /// <summary>
        /// Gets or sets the default usage of the port.
        /// </summary>
        /// <value>
        /// The default usage of the port.
        /// </value>
        public SerialPortDefaultUsage DefaultUsage { get; set; }

        /// <summary>
        /// Gets or sets the type of the baud.
        /// </summary>
        /// <value>
        /// The type of the baud.
        /// </value>
        public BaudrateType BaudRate { get; set; }

        /// <summary>
        /// Gets or sets the parity.
        /// </summary>
        /// <value>
        /// The parity.
        /// </value>
        public SerialParity Parity { get; set; }

        /// <summary>
        /// Gets or sets the data bits.
        /// </summary>
        /// <value>
        /// The data bits.
        /// </value>
        public SerialDataBits DataBits { get; set; }

        /// <summary>
        /// Gets or sets the stop bits.
        /// </summary>
        /// <value>
        /// The stop bits.
        /// </value>
        public SerialStopBits StopBits { get; set; }

        /// <summary>
        /// Gets or sets the type of the flow control.
        /// </summary>
        /// <value>
        /// The type of the flow control.
        /// </value>
        public SerialFlowControl FlowControl { get; set; }

        /// <summary>
        /// Gets or sets the standard.
        /// </summary>
        /// <value>
        /// The standard.
        /// </value>
        public SerialCommunicationStandard Standard { get; set; }
    }
}
