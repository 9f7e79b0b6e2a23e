/*
 * Defines the two row types named in the regions: a selection key with setters only, and a data
 * class. Each key setter passes a capitalized column name and the assigned value to the base
 * class's AddProperty. Each data-class setter stores the value in a private field and passes a
 * lowercase column name to AddUsedField. A property that is never assigned is never passed to the
 * base class.
 */
using System;
using System.Data.SqlTypes;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	#region TADA_GCSysDvi_Ai PrimaryKeyClass



    /// <summary>
    /// Values can be assigned but never read back, because there are no getters; assigning one
    /// property twice calls AddProperty twice with the same name, and the base class decides what
    /// that does.
    /// </summary>
    internal class DaoGcSysDviAiPrimaryKey: SelectionKeyBase
    {
        public string Hrdwr_id
        {
            // A null value is passed through too, so assigning null still hands the name to
            // AddProperty.
            set { AddProperty("Hrdwr_id", value); }
        }

        public Int32? Adhref
        {
            set { AddProperty("Adhref", value); }
        }

        public Int32? Status
        {
            set { AddProperty("Status", value); }
        }

        public bool? Exclusive
        {
            set { AddProperty("Exclusive", value); }
        }

        public Int32? Type
        {
            set { AddProperty("Type", value); }
        }

        public Int32? Chanformat
        {
            set { AddProperty("Chanformat", value); }
        }

        public DateTime? Timestamp
        {
            set { AddProperty("Timestamp", value); }
        }

        public Double? Fracfs_value
        {
            set { AddProperty("Fracfs_value", value); }
        }

        public Int32? Rawvalue
        {
            set { AddProperty("Rawvalue", value); }
        }

        public Int32? Datatype
        {
            set { AddProperty("Datatype", value); }
        }

        /// <summary>
        /// Scanenable and Scanrate exist only on this key and have no counterpart in the data class
        /// below.
        /// </summary>
        public bool? Scanenable
        {
            set { AddProperty("Scanenable", value); }
        }

        public Int32? Scanrate
        {
            set { AddProperty("Scanrate", value); }
        }

        public Int32? Dvi_id
        {
            set { AddProperty("Dvi_id", value); }
        }

    }
    #endregion



    #region TADA_GCSysDvi_Ao Data Class

    /// <summary>
    /// Every property keeps its own backing field and also reports its column name, so the getters
    /// return the stored values.
    /// </summary>
    internal class DaoGcSysDviAo : DaoGcBase
    {
        public string Hrdwr_id
        {
            get { return _hrdwr_id; }
            // The field is written before the name is reported, and the name is reported even when
            // the new value is null or equals the old one.
            set { _hrdwr_id = value; AddUsedField("hrdwr_id"); }
        }

        public Int32? Adhref
        {
            get { return _adhref; }
            set { _adhref = value; AddUsedField("adhref"); }
        }

        public Int32? Status
        {
            get { return _status; }
            set { _status = value; AddUsedField("status"); }
        }

        public bool? Exclusive
        {
            get { return _exclusive; }
            set { _exclusive = value; AddUsedField("exclusive"); }
        }

        public Int32? Type
        {
            get { return _type; }
            set { _type = value; AddUsedField("type"); }
        }

        public Int32? Chanformat
        {
            get { return _chanformat; }
            set { _chanformat = value; AddUsedField("chanformat"); }
        }

        public DateTime? Timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; AddUsedField("timestamp"); }
        }

        public Double? Fracfs_value
        {
            get { return _fracfs_value; }
            set { _fracfs_value = value; AddUsedField("fracfs_value"); }
        }

        public Int32? Rawvalue
        {
            get { return _rawvalue; }
            set { _rawvalue = value; AddUsedField("rawvalue"); }
        }

        /// <summary>
        /// Rampable appears only in this class and not in the key above.
        /// </summary>
        public bool? Rampable
        {
            get { return _rampable; }
            set { _rampable = value; AddUsedField("rampable"); }
        }

        public Int32? Datatype
        {
            get { return _datatype; }
            set { _datatype = value; AddUsedField("datatype"); }
        }

        public Int32? Dvi_id
        {
            get { return _dvi_id; }
            set { _dvi_id = value; AddUsedField("dvi_id"); }
        }

        public override string ToString()
		{
			// Only hrdwr_id is included; with its default, the result is "DaoGcSysDviAo:
			// hrdwr_id=, " including the trailing comma and space.
			return "DaoGcSysDviAo: hrdwr_id=" +  _hrdwr_id.ToString() + ", " ;
		}

        /// <summary>
        /// This field starts as an empty string, while every other field starts as null.
        /// </summary>
        private string _hrdwr_id = "";
        private Int32? _adhref = null;
        private Int32? _status = null;
        private bool? _exclusive = null;
        private Int32? _type = null;
        private Int32? _chanformat = null;
        private DateTime? _timestamp = null;
        private Double? _fracfs_value = null;
        private Int32? _rawvalue = null;
        private bool? _rampable = null;
        private Int32? _datatype = null;
        private Int32? _dvi_id = null;
   }
    #endregion

}
