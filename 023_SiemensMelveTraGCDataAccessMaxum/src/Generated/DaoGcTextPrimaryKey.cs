/*
 * Write-only selection key with two integer properties; setting either one passes its name and
 * value to AddProperty.
 */
using System;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcTextPrimaryKey : SelectionKeyBase
    {
        public int Screenid     { set { AddProperty("Screenid", value); } }
        public int Countrycode  { set { AddProperty("Countrycode", value); } }
    }
}
