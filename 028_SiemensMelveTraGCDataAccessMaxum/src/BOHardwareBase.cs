/*
 * Works out hardware details for a data record from its hardware id string. A decoder built on
 * first use from HrdwrId supplies the module type, submodule type, pic number and channel. The
 * submodule type then decides whether the record counts as controller related. Subclasses supply
 * HrdwrId from their own column.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
    public abstract class BOHardwareBase<T>: BOBase<T>
    {
        public abstract string HrdwrId { get; set; }
       
        HardwareIdDecoder hid;
        /// <summary>
        /// The decoder is built once, from HrdwrId as it is at first use. Setting HrdwrId later
        /// does not rebuild it, so the four derived properties keep that first decoding.
        /// </summary>
        internal HardwareIdDecoder HID=>hid??(hid=new HardwareIdDecoder(HrdwrId));

        public HardwareModuleType ModuleType=>HID.ModuleType;
        public HardwareSubmoduleType SubModuleType => HID.SubmoduleType;
        public int PicNumber => HID.PicNumber;
        public int ChannelId => HID.ChannelId;
        static HashSet<HardwareSubmoduleType> controllerRelatedTypes=new HashSet<HardwareSubmoduleType>() 
            {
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

                HardwareSubmoduleType.BarcodeScanner,
            };
        /// <summary>
        /// Set lookup, so any submodule type other than the eleven listed gives false.
        /// </summary>
        public bool IsControllerRelated=>controllerRelatedTypes.Contains(SubModuleType);                   
    }
}
