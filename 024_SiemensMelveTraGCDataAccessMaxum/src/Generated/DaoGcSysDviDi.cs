namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    using System;

    /// <summary>
    /// Data access object for table gc_sys_dvi_di.
    /// </summary>
    internal class DaoGcSysDviDi : DaoGcBase
    {
        #region available persistent properties (attributes) in this DAO
        /// <summary> Gets/sets the hrdwr_id property true if it is queried in the selection part. </summary>
        public String Hrdwr_id
        {
            // Reading a property never marks its field as used; only assignment does.
            get { return _hrdwr_id; }
            // Any assignment marks hrdwr_id as used, even null or an empty string, so the field
            // takes part in the query or update from then on. The other setters follow the same
            // rule.
            set { _hrdwr_id = value; base.AddUsedField("hrdwr_id"); }
        }

        /// <summary> Gets/sets the adhref property true if it is queried in the selection part. </summary>
        public Nullable<Int32> Adhref
        {
            get { return _adhref; }
            set { _adhref = value; base.AddUsedField("adhref"); }
        }

        /// <summary> Gets/sets the status property true if it is queried in the selection part. </summary>
        public Nullable<Int32> Status
        {
            get { return _status; }
            set { _status = value; base.AddUsedField("status"); }
        }

        /// <summary> Gets/sets the exclusive property true if it is queried in the selection part. </summary>
        public Nullable<Boolean> Exclusive
        {
            get { return _exclusive; }
            set { _exclusive = value; base.AddUsedField("exclusive"); }
        }

        /// <summary> Gets/sets the type property true if it is queried in the selection part. </summary>
        public Nullable<Int32> Type
        {
            get { return _type; }
            set { _type = value; base.AddUsedField("type"); }
        }

        /// <summary> Gets/sets the chanformat property true if it is queried in the selection part. </summary>
        public Nullable<Int32> Chanformat
        {
            get { return _chanformat; }
            set { _chanformat = value; base.AddUsedField("chanformat"); }
        }

        /// <summary> Gets/sets the timestamp property true if it is queried in the selection part. </summary>
        public Nullable<DateTime> Timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; base.AddUsedField("timestamp"); }
        }

        /// <summary> Gets/sets the value property true if it is queried in the selection part. </summary>
        public Nullable<Boolean> Value
        {
            get { return _value; }
            // Setting Value to null still marks the field as used, so the null goes into the query
            // or update instead of being left out.
            set { _value = value; base.AddUsedField("value"); }
        }

        /// <summary> Gets/sets the scanenable property true if it is queried in the selection part. </summary>
        public Nullable<Boolean> Scanenable
        {
            get { return _scanenable; }
            set { _scanenable = value; base.AddUsedField("scanenable"); }
        }

        /// <summary> Gets/sets the scanrate property true if it is queried in the selection part. </summary>
        public Nullable<Int32> Scanrate
        {
            get { return _scanrate; }
            set { _scanrate = value; base.AddUsedField("scanrate"); }
        }

        /// <summary> Gets/sets the dvi_id property true if it is queried in the selection part. </summary>
        public Nullable<Int32> Dvi_id
        {
            get { return _dvi_id; }
            set { _dvi_id = value; base.AddUsedField("dvi_id"); }
        }

        #endregion


        /// <summary>
        /// ToString calls ToString on this field, so it starts as an empty string. Assigning null
        /// through Hrdwr_id makes ToString throw a NullReferenceException.
        /// </summary>
        private String _hrdwr_id = "";
        /// <summary>
        /// These initial values bypass the setters, so a new instance has no field marked as used
        /// until a property is assigned.
        /// </summary>
        private Nullable<Int32> _adhref= null;
        private Nullable<Int32> _status= null;
        private Nullable<Boolean> _exclusive= null;
        private Nullable<Int32> _type= null;
        private Nullable<Int32> _chanformat= null;
        private Nullable<DateTime> _timestamp= null;
        private Nullable<Boolean> _value= null;
        private Nullable<Boolean> _scanenable= null;
        private Nullable<Int32> _scanrate= null;
        private Nullable<Int32> _dvi_id= null;

        /// <summary> Constructor. </summary>
        public DaoGcSysDviDi() {}
        /// <summary> Returns a lightweight string representation of this instance. </summary>
        public override string ToString()
        { return "DaoGcSysDviDi: hrdwr_id=" + _hrdwr_id.ToString() + ", "; }
    }
}
