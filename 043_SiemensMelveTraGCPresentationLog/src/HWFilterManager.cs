using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class HWFilterManager
    {
       
        /// <summary>
        /// Returns a new array on each call, so callers may change it freely.
        /// </summary>
        public static HardwareSubmoduleType[] SubmoduleTypesTemplate { get { return new[] { 
            HardwareSubmoduleType.AnyController,
            HardwareSubmoduleType.Controller8C,
            HardwareSubmoduleType.Cpu8C3,
            HardwareSubmoduleType.ControllerConnector,
            HardwareSubmoduleType.Cpu8C,
            HardwareSubmoduleType.DongleLegacy,
            HardwareSubmoduleType.ControllerPreVt12,
            HardwareSubmoduleType.Cpu,
            HardwareSubmoduleType.Dongle,
            HardwareSubmoduleType.ControllerVt12,
            HardwareSubmoduleType.AnyCpu
            }; } }



        /// <summary>
        /// Each access creates new HWFilter objects, and each one subscribes to TrainFilter.Global.
        /// HWFilter.Global takes index 2, so keep the order stable. The first preset pairs an empty
        /// set with exclude mode, so every type passes it.
        /// </summary>
        public static List<HWFilter> Filters { get { return new List<HWFilter>{
           new HWFilter() { Name = "", ExcludeMode = true, SubmoduleTypes = new HardwareSubmoduleType[0] },    

            new HWFilter() { Name = "Controllers", ExcludeMode = false, SubmoduleTypes = new[] { 
                HardwareSubmoduleType.ControllerConnector,
                HardwareSubmoduleType.Cpu8C,
                HardwareSubmoduleType.Controller8C,
                HardwareSubmoduleType.ControllerPreVt12,
                HardwareSubmoduleType.Cpu,
                HardwareSubmoduleType.Dongle,
                HardwareSubmoduleType.Controller,
                HardwareSubmoduleType.DieselEngine,
                HardwareSubmoduleType.GasTurbine,
                HardwareSubmoduleType.Cpu2,
                HardwareSubmoduleType.Cpu8C2
            }},


            new HWFilter() { Name = "NotControllerOwned", ExcludeMode = true, SubmoduleTypes = new[] { 
                HardwareSubmoduleType.ControllerConnector,
                HardwareSubmoduleType.Cpu8C,
                HardwareSubmoduleType.Controller8C,
                HardwareSubmoduleType.ControllerPreVt12,
                HardwareSubmoduleType.Cpu,
                HardwareSubmoduleType.Dongle,
                HardwareSubmoduleType.Controller,
                HardwareSubmoduleType.DieselEngine,
                HardwareSubmoduleType.GasTurbine,
                HardwareSubmoduleType.Cpu2,
                HardwareSubmoduleType.Cpu8C2
            }},
        };}}
    }
}
