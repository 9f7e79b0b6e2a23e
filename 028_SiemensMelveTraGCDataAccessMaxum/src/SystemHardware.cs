/*
 * Groups an analyzer's system hardware tables behind read-only properties, each fetching the
 * table's items from MXA on every access. The controller list is split by HardwareType into
 * detectors, temperature controllers and pressure controllers, each as a new array.
 */
using System.Linq;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
    public class SystemHardware
    {
        /// <summary>
        /// Must be set before any other property is read; otherwise those properties throw
        /// NullReferenceException.
        /// </summary>
        public MxAnalyzer MXA { get; set; }

        public MxSysDigitalInput[] DigitalInputs => MXA.GetTable<MxSysDigitalInput>().Items;
        public MxSysDigitalOutput[] DigitalOutputs => MXA.GetTable<MxSysDigitalOutput>().Items;
        public MxSysAnalogInput[] AnalogInputs => MXA.GetTable<MxSysAnalogInput>().Items;
        public MxSysAnalogOutput[] AnalogOutputs => MXA.GetTable<MxSysAnalogOutput>().Items;
        public MxSysController[] Controllers => MXA.GetTable<MxSysController>().Items;

        public MxSysController[] Detectors => Controllers.Where(bo => bo.HardwareType == HardwareType.Detector).ToArray();

        public MxSysController[] TemperatureControllers => Controllers.Where(bo => bo.HardwareType == HardwareType.TemperatureController).ToArray();

        public MxSysController[] PressureControllers => Controllers.Where(bo => bo.HardwareType == HardwareType.PressureController).ToArray();
    }
}
