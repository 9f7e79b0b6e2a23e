/*
 * Holds one row keyed by screen id and country code, as read and written by DaoGcTextAccessor.
 * Each setter stores the value and records the lowercase column name through AddUsedField. The
 * accessor checks those names with IsFieldUsed to decide which columns an update or insert writes,
 * so a property never assigned is left out.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcText : DaoGcBase
    {
        #region Properties
        #region Screenid
        private int _screenid;
        public int Screenid
        {
            get { return _screenid; }
            set
            {
                _screenid = value;
                AddUsedField("screenid");
            }
        }
        #endregion

        #region Countrycode
        private int _countrycode;
        public int Countrycode
        {
            get { return _countrycode; }
            set
            {
                _countrycode = value;
                AddUsedField("countrycode");
            }
        }
        #endregion
        #endregion

        #region ToString
        public override string ToString()
        {
            return "DaoGcText: " + "screenid=" + _screenid.ToString() + ", " + "countrycode=" + _countrycode.ToString() + ", ";
        }
        #endregion
    }
}
