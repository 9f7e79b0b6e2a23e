using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary> Class modelling the content of a row in table <c> GcText </c>.</summary>
    internal class DaoGcText : DaoGcBase
    {
        private int _screenid;
        private int _countrycode;

        public int Screenid   //Type of Screenid: int
        {
            get { return _screenid; }
            set
            {
                _screenid = value;
                // The setter records the field as used, so assignment alone decides what counts as
                // set, even with the default 0.
                AddUsedField("screenid");
            }
        }

        public int Countrycode   //Type of Countrycode: int
        {
            get { return _countrycode; }
            set
            {
                _countrycode = value;
                AddUsedField("countrycode");
            }
        }
        /// <summary>
        /// Returns all elements as string. Used for logging purposes.
        /// </summary>
        /// <returns>
        ///  { values }.
        /// </returns>
        public override string ToString()
        {
            // Used for logging, so it shows both key fields with a trailing separator.
            return
            "DaoGcText: screenid=" + _screenid.ToString() + ", countrycode=" + _countrycode.ToString() + ", " ;
        }
    }
}
