/*
 * Supplies a fixed catalogue of hardware submodule types and three ready-made HWFilter presets
 * that share the same eleven types. The presets are an unrestricted view, an include-only view of
 * those types, and an exclude view of them. Both properties build fresh objects on every read.
 * Callers that keep instances, such as HWFilter.Global, keep their own copies.
 */
using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class HWFilterManager
    {
       
        /// <summary>
        /// A new array is returned on each read, so callers may change it without affecting later
        /// reads.
        /// </summary>
        public static HardwareSubmoduleType[] SubmoduleTypesTemplate { get { return new[] { 
            HardwareSubmoduleType.SerialPortDevice,
            HardwareSubmoduleType.DigitalOutput,
            HardwareSubmoduleType.SerialPortInput,
            HardwareSubmoduleType.AnalogInput,
            HardwareSubmoduleType.DigitalInput,
            HardwareSubmoduleType.SerialPortOutput,
            HardwareSubmoduleType.DigitalNegInput,
            HardwareSubmoduleType.DigitalNegOutput,
            HardwareSubmoduleType.AnalogProbeMulti,
            HardwareSubmoduleType.SampleSystem,
            HardwareSubmoduleType.BarcodeScanner
            }; } }



        /// <summary>
        /// Index order matters: HWFilter.Global takes entry 2. Entry 0 uses an empty set in exclude
        /// mode, so match is always false and false != true accepts every item that the train
        /// filter accepts. Every read creates three new HWFilter instances, each subscribing to
        /// TrainFilter.Global.
        /// </summary>
        public static List<HWFilter> Filters { get { return new List<HWFilter>{
           new HWFilter() { Name = "", ExcludeMode = true, SubmoduleTypes = new HardwareSubmoduleType[0] },    

            new HWFilter() { Name = "Controllers", ExcludeMode = false, SubmoduleTypes = new[] { 
                HardwareSubmoduleType.AnalogInput,
                HardwareSubmoduleType.DigitalInput,
                HardwareSubmoduleType.DigitalOutput,
                HardwareSubmoduleType.DigitalNegInput,
                HardwareSubmoduleType.DigitalNegOutput,
                HardwareSubmoduleType.AnalogProbeMulti,
                HardwareSubmoduleType.SerialPortDevice,
                HardwareSubmoduleType.SerialPortInput,
                HardwareSubmoduleType.SerialPortOutput,
                HardwareSubmoduleType.SampleSystem,
                HardwareSubmoduleType.BarcodeScanner
            }},


            new HWFilter() { Name = "NotControllerOwned", ExcludeMode = true, SubmoduleTypes = new[] { 
                HardwareSubmoduleType.AnalogInput,
                HardwareSubmoduleType.DigitalInput,
                HardwareSubmoduleType.DigitalOutput,
                HardwareSubmoduleType.DigitalNegInput,
                HardwareSubmoduleType.DigitalNegOutput,
                HardwareSubmoduleType.AnalogProbeMulti,
                HardwareSubmoduleType.SerialPortDevice,
                HardwareSubmoduleType.SerialPortInput,
                HardwareSubmoduleType.SerialPortOutput,
                HardwareSubmoduleType.SampleSystem,
                HardwareSubmoduleType.BarcodeScanner
            }},
        };}}
    }
}
