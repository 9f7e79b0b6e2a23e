/*
 * Holds one row's values for GC_SNE_PIC and records which columns a caller has set. Every property
 * setter stores its value in a backing field, then calls AddUsedField from DaoGcBase with the
 * lower-case column name. Only assignments made through the properties are recorded, so writing a
 * backing field directly changes the value without marking the column. Getters just return the
 * backing fields.
 */
using System;

using DbAccess;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Enthält alle Parameter, die zum Anlegen oder Ändern der Daten in dem Tabellenobjekt GC_SNE_PIC beliebige Felder gesetzt haben können.
    /// </summary>
    internal class DaoGcSnePic : DaoGcBase
    {
        /// <summary>
        /// Starts as an empty string rather than null, so ToString shows nothing for it until it is
        /// set. Name, revision and serial_number start as null instead.
        /// </summary>
        private string hrdwr_id = "";
        public string Hrdwr_id
        {
            get { return hrdwr_id; }
            set
            {
                hrdwr_id = value;
                AddUsedField("hrdwr_id");
            }
        }

        /// <summary>
        /// A plain int, so an unset address reads 0. Only the used-field record tells an unset
        /// address apart from an assigned 0.
        /// </summary>
        private int address;
        public int Address
        {
            get { return address; }
            set
            {
                address = value;
                AddUsedField("address");
            }
        }

        private int? type = default(int?);
        public int? Type
        {
            get { return type; }
            set
            {
                type = value;
                AddUsedField("type");
            }
        }

        private int? number = default(int?);
        public int? Number
        {
            get { return number; }
            set
            {
                number = value;
                AddUsedField("number");
            }
        }

        private string name;
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                AddUsedField("name");
            }
        }

        private string revision;
        public string Revision
        {
            get { return revision; }
            set
            {
                revision = value;
                AddUsedField("revision");
            }
        }

        private string serial_number;
        public string Serial_number
        {
            get { return serial_number; }
            set
            {
                serial_number = value;
                AddUsedField("serial_number");
            }
        }

        private int? status = default(int?);
        public int? Status
        {
            get { return status; }
            set
            {
                status = value;
                AddUsedField("status");
            }
        }

        /// <summary>
        /// Reports only hrdwr_id and address; the other columns do not appear in the text.
        /// </summary>
        public override string ToString()
        {
            return "DaoGcSnePic: hrdwr_id=" + hrdwr_id + ", address=" + address + ", " + 
                "";
        }
    }
}
