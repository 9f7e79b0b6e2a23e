/*
 * Holds one hardware row in private fields. Each setter stores its value and calls AddUsedField
 * with the lowercase column name, so the base class learns which columns were assigned, even when
 * the value is null. Getters only read the fields and register nothing.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcSysHardware : DaoGcBase
    {
        /// <summary>
        /// Starts as an empty string, unlike _module_id, which starts as null; ToString calls
        /// ToString on this field.
        /// </summary>
        private string _hrdwr_id = "";
        private int? _type = null;
        private int? _status = null;
        private string _module_id;
        private int? _channel = null;
        private int? _pic_id = null;

        // primary key
        public string Hrdwr_id
        {
            get { return _hrdwr_id; }
            set { _hrdwr_id = value; this.AddUsedField("hrdwr_id"); }
        }

        public int? Type
        {
            get { return _type; }
            set { _type = value; this.AddUsedField("type"); }
        }

        public int? Status
        {
            get { return _status; }
            set { _status = value; this.AddUsedField("status"); }
        }

        public string Module_id
        {
            get { return _module_id; }
            set { _module_id = value; this.AddUsedField("module_id"); }
        }

        public int? Channel
        {
            get { return _channel; }
            set { _channel = value; this.AddUsedField("channel"); }
        }

        public int? Pic_id
        {
            get { return _pic_id; }
            set { _pic_id = value; this.AddUsedField("pic_id"); }
        }

        /// <summary>
        /// Reports only the primary key, with a trailing comma and space: for hrdwr_id "H7" it
        /// returns "DaoGcSysHardware: hrdwr_id=H7, ".
        /// </summary>
        public override string ToString()
        {
            // samenstelling: primaire sleutel(s) en alternatieve sleutels
            return "DaoGcSysHardware: hrdwr_id=" + _hrdwr_id.ToString() + ", ";
        }
    }
}
