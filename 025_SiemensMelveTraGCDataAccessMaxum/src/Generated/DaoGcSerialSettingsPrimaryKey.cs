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
    /// The accessor hands this key to SqlSelectBuilder.AddKeyBase in QueryList and ReadObject. Each
    /// setter records its name and value through AddProperty, and unassigned properties record
    /// nothing; Portnum is an int, so assigning it records even 0.
    /// </summary>
    internal class DaoGcSerialSettingsPrimaryKey : SelectionKeyBase
    {
        public int Portnum
        {
            set { AddProperty("Portnum", value); }
        }
        public string Default_use
        {
            set { AddProperty("Default_use", value); }
        }
        public string Configuration
        {
            set { AddProperty("Configuration", value); }
        }
    }
}
