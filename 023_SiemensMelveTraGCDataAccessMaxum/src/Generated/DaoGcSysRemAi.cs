/*
 * Holds the column values for one record of table GC_SYS_REM_AI as typed properties. Each setter
 * stores the value in its backing field and then passes the column's lowercase name to
 * AddUsedField, inherited from DaoGcBase. Reading a property has no side effects and never calls
 * AddUsedField, so only assigned columns are reported. Nullable types let a column carry no value.
 */
using System;
using System.Data.SqlClient;
using DbAccess;
using DbAccess.Attributes;
using Siemens.MelveTra.GC.BL.DataTypes;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GcUtilities.CommonUtilities;
using Siemens.MelveTra.GC.HostedServices.CommonUtilities;

// *** DAO CLASS FOR TABLE GC_SYS_REM_AI ***
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    // ***********************************
    //  Dao class for table GC_SYS_REM_AI
    // ***********************************
    internal class DaoGcSysRemAi : DaoGcBase
    {
	
        #region TABLE FIELDS

        /// <summary>
        /// The backing field starts as an empty string, while the other string columns start as
        /// null; ToString calls ToString directly on this field.
        /// </summary>
        public string Hrdwr_id 
        {
            get { return _hrdwr_id; }
            set { _hrdwr_id = value; AddUsedField("hrdwr_id"); }
        }
        string _hrdwr_id = "";

        public Int32? Adhref 
        {
            get { return _adhref; }
            // Assigning null still calls AddUsedField, so a null that was set is reported the same
            // way as a real value, while a column never assigned stays unreported.
            set { _adhref = value; AddUsedField("adhref"); }
        }
        Int32? _adhref = null;

        public Int32? Status 
        {
            get { return _status; }
            set { _status = value; AddUsedField("status"); }
        }
        Int32? _status = null;

        public bool? Exclusive 
        {
            // Exclusive and Scanenable are tri-state: true, false, or null for no value.
            get { return _exclusive; }
            set { _exclusive = value; AddUsedField("exclusive"); }
        }
        bool? _exclusive = null;

        public Int32? Type 
        {
            get { return _type; }
            set { _type = value; AddUsedField("type"); }
        }
        Int32? _type = null;

        public Int32? Chanformat 
        {
            get { return _chanformat; }
            set { _chanformat = value; AddUsedField("chanformat"); }
        }
        Int32? _chanformat = null;

        public double? Fracfs_value 
        {
            get { return _fracfs_value; }
            // This is the only floating-point column; the other numeric columns are Int32?.
            set { _fracfs_value = value; AddUsedField("fracfs_value"); }
        }
        double? _fracfs_value = null;

        public Int32? Rawvalue 
        {
            get { return _rawvalue; }
            set { _rawvalue = value; AddUsedField("rawvalue"); }
        }
        Int32? _rawvalue = null;

        public Int32? Datatype 
        {
            get { return _datatype; }
            set { _datatype = value; AddUsedField("datatype"); }
        }
        Int32? _datatype = null;

        public bool? Scanenable 
        {
            get { return _scanenable; }
            set { _scanenable = value; AddUsedField("scanenable"); }
        }
        bool? _scanenable = null;

        public Int32? Scanrate 
        {
            get { return _scanrate; }
            set { _scanrate = value; AddUsedField("scanrate"); }
        }
        Int32? _scanrate = null;

        /// <summary>
        /// Rem_hrdwr_id and Linkref are strings that default to null, unlike Hrdwr_id.
        /// </summary>
        public string Rem_hrdwr_id 
        {
            get { return _rem_hrdwr_id; }
            set { _rem_hrdwr_id = value; AddUsedField("rem_hrdwr_id"); }
        }
        string _rem_hrdwr_id = null;

        public Int32? Rem_name 
        {
            get { return _rem_name; }
            set { _rem_name = value; AddUsedField("rem_name"); }
        }
        Int32? _rem_name = null;

        public Int32? Polltimer 
        {
            get { return _polltimer; }
            set { _polltimer = value; AddUsedField("polltimer"); }
        }
        Int32? _polltimer = null;

        public string Linkref 
        {
            get { return _linkref; }
            set { _linkref = value; AddUsedField("linkref"); }
        }
        string _linkref = null;
        #endregion

        #region INTERNAL STUFF
		
        /// <summary>
        /// Only the hardware id appears, with a trailing separator, for example "X1" gives
        /// "DaoGcSysRemAi: hrdwr_id=X1, ".
        /// </summary>
        public override string ToString()
        {
            return "DaoGcSysRemAi: hrdwr_id=" +  _hrdwr_id.ToString() + ", " ;
        }
        #endregion

    }	
}
