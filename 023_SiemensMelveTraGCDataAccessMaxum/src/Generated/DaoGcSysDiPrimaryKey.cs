/*
 * Builds a selection key from optional criteria: each write-only setter passes its own property
 * name and value to AddProperty in the base class, so only the criteria a caller assigns are
 * handed on.
 */
using System;
using Siemens.MelveTra.GC.DataAccess.Framework;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcSysDiPrimaryKey : SelectionKeyBase
    {
        /// <summary>
        /// Key names keep the property's capitalization, unlike the lowercase column names that
        /// DaoGcSysDo records.
        /// </summary>
        public string Hrdwr_id { set { AddProperty("Hrdwr_id", value); } }

        public int? Adhref { set { AddProperty("Adhref", value); } }

        public int? Status { set { AddProperty("Status", value); } }

        public bool? Exclusive { set { AddProperty("Exclusive", value); } }

        public int? Type { set { AddProperty("Type", value); } }

        public int? Chanformat { set { AddProperty("Chanformat", value); } }

        public bool? Value { set { AddProperty("Value", value); } }

        public bool? Scanenable { set { AddProperty("Scanenable", value); } }

        public int? Scanrate { set { AddProperty("Scanrate", value); } }
    }
}
