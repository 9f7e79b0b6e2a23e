/*
 * Builds a selection key for a serial device record from write-only properties. Each setter hands
 * a fixed name and the assigned value to the inherited AddProperty. A caller therefore assigns
 * only the columns it wants to match on, and what happens to the collected pairs is left to
 * SelectionKeyBase. No property has a getter, so nothing can be read back here.
 */
#region

using System;

#endregion

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcDviSerialDevicePrimaryKey : SelectionKeyBase
    {
        #region Constructors

        public DaoGcDviSerialDevicePrimaryKey()
        {
        }

        #endregion

        /// <summary>
        /// The names passed to AddProperty are capitalised like the property itself, for example
        /// "Devicename". DaoGcDviSerialNetwork records lowercase names such as "networkname"
        /// instead.
        /// </summary>
        public string Devicename { set { AddProperty("Devicename", value); } }
        public string Networkname { set { AddProperty("Networkname", value); } }
        public string Deviceaddress { set { AddProperty("Deviceaddress", value); } }
        /// <summary>
        /// Assigning null to a nullable setter still calls AddProperty, with null as the value, so
        /// the null is passed on rather than skipped.
        /// </summary>
        public bool? Disable { set { AddProperty("Disable", value); } }
        public DateTime? Checkperiod { set { AddProperty("Checkperiod", value); } }
        public bool? Noscheduler { set { AddProperty("Noscheduler", value); } }
        public int? Status { set { AddProperty("Status", value); } }
        public int? Pollsdone { set { AddProperty("Pollsdone", value); } }
        public int? Writesdone { set { AddProperty("Writesdone", value); } }
        public int? Pollsfailed { set { AddProperty("Pollsfailed", value); } }
        public int? Writesfailed { set { AddProperty("Writesfailed", value); } }
        public DateTime? Lastheardfrom { set { AddProperty("Lastheardfrom", value); } }
        public DateTime? Statstimestamp { set { AddProperty("Statstimestamp", value); } }
        public string Type { set { AddProperty("Type", value); } }
        public string Preamble { set { AddProperty("Preamble", value); } }
        public string Prompt { set { AddProperty("Prompt", value); } }
        public string Terminator { set { AddProperty("Terminator", value); } }
        public string Prod { set { AddProperty("Prod", value); } }
        public string Crc { set { AddProperty("Crc", value); } }
        public int? Timeout { set { AddProperty("Timeout", value); } }
        public bool? Forcetx { set { AddProperty("Forcetx", value); } }
        /// <summary>
        /// Properties never assigned make no AddProperty call at all.
        /// </summary>
        public int? Total { set { AddProperty("Total", value); } }
    }
}
