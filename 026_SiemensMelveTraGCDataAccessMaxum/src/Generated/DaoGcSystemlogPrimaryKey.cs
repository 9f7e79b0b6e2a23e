using System;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Primary Key with search criteria.
    /// </summary>
    internal class DaoGcSystemlogPrimaryKey:SelectionKeyBase
    {
        /// <summary>
        /// The properties are set-only; each assignment adds a search criterion, so only assigned
        /// properties filter the query.
        /// </summary>
        public int Id   //Type of Id: int
        {
            // Assigning a property adds it to the key under its property name.
            set { AddProperty("Id", value); }
        }

        public int? Nextid   //Type of Nextid: int?
        {
            set { AddProperty("Nextid", value); }
        }

        public int? Type   //Type of Type: int?
        {
            set { AddProperty("Type", value); }
        }

        public DateTime? Timestamp   //Type of Timestamp: DateTime?
        {
            set { AddProperty("Timestamp", value); }
        }

        public bool? Permanent   //Type of Permanent: bool?
        {
            set { AddProperty("Permanent", value); }
        }

        public String Logentry   //Type of Logentry: String
        {
            set { AddProperty("Logentry", value); }
        }


	    /// <summary>
	    /// Create a new DaoGcSystemlogPrimaryKey object with the appropriate primary keys set.
            /// </summary>
	    public DaoGcSystemlogPrimaryKey()
	    {
	    }

    }
}
