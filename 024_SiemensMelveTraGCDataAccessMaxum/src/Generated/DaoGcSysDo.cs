/*
 * Wraps one row of the GcSysDo table as nullable fields, where null means the column has not been
 * given a value. Each property setter stores its value and then reports the matching lowercase
 * column name to AddUsedField, inherited from DaoGcBase. Getters only return the stored field and
 * have no side effects.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    #region Using directives

    #endregion

    /// <summary>	
    /// This class is a generated class wrapping the contents of the table &apos;GcSysDo&apos;.
    /// </summary>
    internal class DaoGcSysDo: DaoGcBase
    {
        /// <summary>
        /// Starts as an empty string rather than null, so ToString can call _hrdwr_id.ToString() on
        /// a newly created instance.
        /// </summary>
        private string _hrdwr_id = "";
        private int? _adhref = null;
        private int? _status = null;
        private bool? _exclusive = null;
        private int? _type = null;
        private int? _chanformat = null;
        private System.DateTime? _timestamp = null;
        private bool? _value = null;
        private int? _pulse_duration = null;
        private int? _pulse_polarity_neg = null;
        private int? _dotimerref = null;
        private int? _scanrate = null;
        
        public string Hrdwr_id
        {
            get { return _hrdwr_id; }
            // Every assignment reports the column, including assigning null or the value already
            // held. The reported name is the lowercase column name, not the property name.
            set { _hrdwr_id = value; AddUsedField("hrdwr_id"); }
        }
        
        public int? Adhref
        {
            get { return _adhref; }
            set { _adhref = value; AddUsedField("adhref"); }
        }
        
        public int? Status
        {
            get { return _status; }
            set { _status = value; AddUsedField("status"); }
        }
        
        public bool? Exclusive
        {
            get { return _exclusive; }
            set { _exclusive = value; AddUsedField("exclusive"); }
        }
        
        public int? Type
        {
            get { return _type; }
            set { _type = value; AddUsedField("type"); }
        }
        
        public int? Chanformat
        {
            get { return _chanformat; }
            set { _chanformat = value; AddUsedField("chanformat"); }
        }
        
        public System.DateTime? Timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; AddUsedField("timestamp"); }
        }
        
        public bool? Value
        {
            get { return _value; }
            set { _value = value; AddUsedField("value"); }
        }
        
        public int? Pulse_duration
        {
            get { return _pulse_duration; }
            // Only the value is stored here; the field has no range check, so any int or null is
            // accepted.
            set { _pulse_duration = value; AddUsedField("pulse_duration"); }
        }
        
        public int? Pulse_polarity_neg
        {
            get { return _pulse_polarity_neg; }
            set { _pulse_polarity_neg = value; AddUsedField("pulse_polarity_neg"); }
        }
        
        public int? Dotimerref
        {
            get { return _dotimerref; }
            set { _dotimerref = value; AddUsedField("dotimerref"); }
        }
        
        public int? Scanrate
        {
            get { return _scanrate; }
            set { _scanrate = value; AddUsedField("scanrate"); }
        }
        
        #region ToString
        /// <summary logmode='Off'>	
        /// The ToString method is overwritten in order to facilitate displaying the contents
        /// of the instance of any Dao class during analsysis.
        /// </summary>
        public override string ToString()
        {
            // Only the hardware id is shown, followed by a trailing separator; for example, with
            // Hrdwr_id set to "X1" this returns "DaoGcSysDo: hrdwr_id=X1, ".
            return "DaoGcSysDo: hrdwr_id="+_hrdwr_id.ToString()+", ";
        }
        #endregion
    }
}
