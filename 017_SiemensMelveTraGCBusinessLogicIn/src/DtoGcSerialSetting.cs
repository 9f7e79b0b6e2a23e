/*
 * Defines a serial port's settings as get-only properties, plus an accessor that adds one
 * operation to the generic accessor contract: building a list of default settings.
 */
using System.Collections.Generic;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcSerialSetting
    {
        PortId PortNumber { get; }
        SerialPortDefaultUsage DefaultUsage { get; }
        BaudrateType BaudRate { get; }
        SerialParity Parity { get; }
        SerialDataBits DataBits { get; }
        SerialStopBits StopBits { get; }
        SerialFlowControl FlowControl { get; }
        SerialCommunicationStandard Standard { get; }
    }

    public interface IDtoGcSerialSettingAccessor : IDtoAccessor<IDtoGcSerialSetting, object>
    {
        /// <summary>
        /// Returns a List&lt;T&gt;, so callers can add or remove entries in the list they receive.
        /// </summary>
        List<IDtoGcSerialSetting> CreateDefaultList();
    }
}
