/*
 * Holds a country code, a numeric code, a type and a text, each in a private backing field. Every
 * setter stores its value and records the lowercase column name through AddUsedField, so only
 * properties that were assigned are marked used. A property that is never set keeps its default of
 * 0 or null and stays unmarked.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcTextAlarm : DaoGcBase
    {
        #region Properties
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

        #region Code
        private int _code;
        public int Code
        {
            get { return _code; }
            set
            {
                _code = value;
                AddUsedField("code");
            }
        }
        #endregion

        #region Type
        private string _type;
        public string Type
        {
            get { return _type; }
            set
            {
                _type = value;
                AddUsedField("type");
            }
        }
        #endregion

        #region Text
        private string _text;
        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                AddUsedField("text");
            }
        }
        #endregion
        #endregion

        #region ToString
        /// <summary>
        /// The string lists only countrycode and code; type and text are not included.
        /// </summary>
        public override string ToString()
        {
            return "DaoGcTextAlarm: " + "countrycode=" + _countrycode.ToString() + ", " + "code=" + _code.ToString() + ", ";
        }
        #endregion
    }
}
