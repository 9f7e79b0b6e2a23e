//
// This file is part of the Generated Data Access Code (V5.20.15.407)
//

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.DbAccess;

using System;
using System.Data.Odbc;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Each setter both stores the value and calls AddUsedField with the lowercase column name. The
    /// accessor's UpdateObject and InsertObject write only the columns that IsFieldUsed reports, so
    /// a column counts only once its property has been assigned, even to null or to the value it
    /// already had.
    /// </summary>
    internal class DaoGcSerialSettings : DaoGcBase
    {
        private int _portnum;

        public int Portnum
        {
            get { return _portnum; }

            set
            {
                _portnum = value;
                AddUsedField("portnum");
            }
        }

        private string _default_use = null;

        public string Default_use
        {
            get { return _default_use; }

            set
            {
                _default_use = value;
                AddUsedField("default_use");
            }
        }

        private string _configuration = null;

        public string Configuration
        {
            get { return _configuration; }

            set
            {
                _configuration = value;
                AddUsedField("configuration");
            }
        }

        /// <summary>
        /// Shows only portnum, the value DeleteObject uses; Default_use and Configuration are left
        /// out, and the text ends with a trailing comma.
        /// </summary>
        public override string ToString()
        {
            return string.Format("DaoGcSerialSettings: portnum={0}, ",_portnum);
        }
    }
}
