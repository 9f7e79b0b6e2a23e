
/*
 * Selection key for text_alarm reads: each write-only property records its value under its name
 * through AddProperty when assigned.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    #region Primary Key
    class DaoGcTextAlarmPrimaryKey : SelectionKeyBase
    {
        public int Countrycode { set { AddProperty("Countrycode", value); } } 
        public int Code { set { AddProperty("Code", value); } } 
        public string Type { set { AddProperty("Type", value); } } 
        public string Text { set { AddProperty("Text", value); } } 
    }

    #endregion
}
