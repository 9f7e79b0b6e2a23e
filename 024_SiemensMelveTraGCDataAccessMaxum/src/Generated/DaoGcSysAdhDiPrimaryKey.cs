/*
 * Builds a selection key by handing each assigned value, under a fixed name, to the base class's
 * AddProperty. The properties are write-only, so a key is filled by setting just the fields it
 * should match on, and nothing can be read back through this type.
 */
using System;
using System.Data.SqlTypes;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcSysAdhDiPrimaryKey : SelectionKeyBase
    {
        /// <summary>
        /// Each setter runs AddProperty even when given null. The names passed are capitalized like
        /// the properties, unlike the lowercase names DaoGcSysAdhDo records.
        /// </summary>
        public string Hrdwr_id { set { AddProperty("Hrdwr_id", value); } }
        public int? Adhref { set { AddProperty("Adhref", value); } }
        public int? Status { set { AddProperty("Status", value); } }
        public Boolean? Exclusive { set { AddProperty("Exclusive", value); } }
        public int? Type { set { AddProperty("Type", value); } }
        public int? Chanformat { set { AddProperty("Chanformat", value); } }
        public DateTime? Timestamp { set { AddProperty("Timestamp", value); } }
        public Boolean? Value { set { AddProperty("Value", value); } }
        public Boolean? Scanenable { set { AddProperty("Scanenable", value); } }
        public int? Scanrate { set { AddProperty("Scanrate", value); } }
        public int? Loop { set { AddProperty("Loop", value); } }
        public int? Unit { set { AddProperty("Unit", value); } }
        public int? Slot { set { AddProperty("Slot", value); } }
        public int? Channel { set { AddProperty("Channel", value); } }
    }
}
