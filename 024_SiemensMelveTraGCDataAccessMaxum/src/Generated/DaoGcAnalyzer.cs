/*
 * Holds one analyzer record as a data object. Each property keeps its value in a private backing
 * field and, on every assignment, also reports its lower-case column name to the inherited
 * AddUsedField. This lets the base class tell which columns were assigned from those left
 * untouched, even when a value is set to null or to the value already held. Getters only return
 * the field, so an unassigned property reads as null, or as 0 for Anlz_id.
 */
using System;
 

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	#region "data object"

	internal class DaoGcAnalyzer : DaoGcBase
    {
         
        private Int32 _anlz_id;

        /// <summary>
        /// Anlz_id is the only non-nullable value here, so an unassigned instance reads 0 rather
        /// than null. The field is written before AddUsedField is called.
        /// </summary>
        public Int32 Anlz_id {
            get { return _anlz_id; }
            set { _anlz_id = value; this.AddUsedField("anlz_id"); }
        }
        
         
        /// <summary>
        /// As with the other string fields, this stays null until it is assigned, and nothing trims
        /// or validates it.
        /// </summary>
        private string _anlz_name;

        public string Anlz_name {
            get { return _anlz_name; }
            set { _anlz_name = value; this.AddUsedField("anlz_name"); }
        }
        
         
        private Int32? _type;

        public Int32? Type {
            get { return _type; }
            set { _type = value; this.AddUsedField("type"); }
        }
        
        /// <summary>
        /// Only the id is reported, and the text ends with a comma and a space. For example, an id
        /// of 7 gives "DaoGcAnalyzer: anlz_id=7, ". Other fields never appear in the result.
        /// </summary>
        public override string ToString()
        {
            return "DaoGcAnalyzer: anlz_id=" + _anlz_id.ToString() + ", ";
        }
        
         
        private string _ip_address;

        public string Ip_address {
            get { return _ip_address; }
            set { _ip_address = value; this.AddUsedField("ip_address"); }
        }
        
         
        private Int32? _loop;

        public Int32? Loop {
            get { return _loop; }
            set { _loop = value; this.AddUsedField("loop"); }
        }
        
         
        private Int32? _unit;

        public Int32? Unit {
            get { return _unit; }
            set { _unit = value; this.AddUsedField("unit"); }
        }
        
         
        private Int32? _status;

        public Int32? Status {
            get { return _status; }
            set { _status = value; this.AddUsedField("status"); }
        }
        
         
        /// <summary>
        /// This is held as a nullable integer, not as text like Ip_address, so the two columns
        /// cannot be assigned to each other without a conversion.
        /// </summary>
        private Int32? _local_ip;

        public Int32? Local_ip {
            get { return _local_ip; }
            set { _local_ip = value; this.AddUsedField("local_ip"); }
        }
        
         
        private Int32? _adhref;

        public Int32? Adhref {
            get { return _adhref; }
            set { _adhref = value; this.AddUsedField("adhref"); }
        }
        
         
        private string _remref;

        public string Remref {
            get { return _remref; }
            set { _remref = value; this.AddUsedField("remref"); }
        }
        
         
        private Int32? _hae_app;

        public Int32? Hae_app {
            get { return _hae_app; }
            set { _hae_app = value; this.AddUsedField("hae_app"); }
        }
        
         
        private Int32? _hae_strm;

        public Int32? Hae_strm {
            get { return _hae_strm; }
            set { _hae_strm = value; this.AddUsedField("hae_strm"); }
        }
        
         
        private Int32? _hae_evt;

        public Int32? Hae_evt {
            get { return _hae_evt; }
            set { _hae_evt = value; this.AddUsedField("hae_evt"); }
        }
        
         
        private string _version;

        public string Version {
            get { return _version; }
            set { _version = value; this.AddUsedField("version"); }
        }
        
         
        private DateTime? _last_broadcast;

        /// <summary>
        /// Assigning null still marks last_broadcast as used. So clearing this value is recorded
        /// differently from never setting it.
        /// </summary>
        public DateTime? Last_broadcast {
            get { return _last_broadcast; }
            set { _last_broadcast = value; this.AddUsedField("last_broadcast"); }
        }
    }


    #endregion
}
