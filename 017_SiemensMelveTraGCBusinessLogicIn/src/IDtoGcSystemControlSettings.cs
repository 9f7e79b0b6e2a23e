/*
 * Settings record for system control. It holds identity, logical id, language, device type, serial
 * number, FaultDo and WarningDo strings, startup delay and analyzer capabilities.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces.Capabilities;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcSystemControlSettings
    {
        int Id { get; }
        string Name { get; }
        Int32? LogicalId { get; }
        LanguageCountryCodeType LanguageCountryCode { get; }
        AnalyzerDeviceType AnalyzerDeviceType { get; }
        string SerialNumber { get; }
        string FaultDo { get; }
        string WarningDo { get; }
        Int32? StartupDelay { get; }
        /// <summary>
        /// This is the only member with a setter, so callers can change the Modbus TCP switch
        /// directly on this object.
        /// </summary>
        Boolean EnableModbusTcp { get; set; }
        IAnalyzerCapabilities AnalyzerCapabilities { get; }
    }
}
