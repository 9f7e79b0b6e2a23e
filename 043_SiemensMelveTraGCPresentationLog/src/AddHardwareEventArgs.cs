/*
 * Event data that carries the hardware channel types on offer for a new hardware entry and the I/O
 * data that results.
 */
using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class AddHardWareEventArgs : EventArgs
    {
        public List<HardwareChannelType> HardwareChannelTypes { get; set; }
        public SystemHardwareIoData Result { get; set; }
    }
}
