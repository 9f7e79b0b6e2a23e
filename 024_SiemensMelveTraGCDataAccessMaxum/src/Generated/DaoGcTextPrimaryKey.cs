
/*
 * Selection key whose write-only Screenid and Countrycode properties record values through
 * AddProperty.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    #region Primary Key
    class DaoGcTextPrimaryKey : SelectionKeyBase
    {
        public int Screenid { set { AddProperty("Screenid", value); } } 
        public int Countrycode { set { AddProperty("Countrycode", value); } } 
    }

    #endregion
}
