namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    using System;
    using Siemens.MelveTra.DataAccess.Orm;

    /// <summary>
    /// Property keys for entity 'DaoGcSysDviAo'.
    /// </summary>
    internal class DaoGcSysDviAoPrimaryKey : SelectionKeyBase
    {
        /// <summary> Property for field hrdwr_id. </summary>
        public string Hrdwr_id { set { base.AddProperty("Hrdwr_id", value); } }
        /// <summary> Property for field adhref. </summary>
        public Nullable<Int32> Adhref { set { base.AddProperty("Adhref", value); } }
        /// <summary> Property for field status. </summary>
        public Nullable<Int32> Status { set { base.AddProperty("Status", value); } }
        /// <summary> Property for field exclusive. </summary>
        public Nullable<bool> Exclusive { set { base.AddProperty("Exclusive", value); } }
        /// <summary> Property for field type. </summary>
        public Nullable<Int32> Type { set { base.AddProperty("Type", value); } }
        /// <summary> Property for field chanformat. </summary>
        public Nullable<Int32> Chanformat { set { base.AddProperty("Chanformat", value); } }
        /// <summary> Property for field timestamp. </summary>
        public Nullable<DateTime> Timestamp { set { base.AddProperty("Timestamp", value); } }
        /// <summary> Property for field fracfs_value. </summary>
        public Nullable<double> Fracfs_value { set { base.AddProperty("Fracfs_value", value); } }
        /// <summary> Property for field rawvalue. </summary>
        public Nullable<Int32> Rawvalue { set { base.AddProperty("Rawvalue", value); } }
        /// <summary> Property for field rampable. </summary>
        public Nullable<bool> Rampable { set { base.AddProperty("Rampable", value); } }
        /// <summary> Property for field datatype. </summary>
        public Nullable<Int32> Datatype { set { base.AddProperty("Datatype", value); } }
        /// <summary> Property for field dvi_id. </summary>
        public Nullable<Int32> Dvi_id { set { base.AddProperty("Dvi_id", value); } }
    }
}
