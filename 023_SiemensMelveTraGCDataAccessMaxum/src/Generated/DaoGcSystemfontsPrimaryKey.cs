/*
 * Collects the selection values for the systemfonts queries: each write-only setter records its
 * value under a property name through AddProperty, and the accessor hands the whole key to
 * AddKeyBase when building a select.
 */
using Siemens.MelveTra.GC.DbAccess;
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcSystemfontsPrimaryKey : SelectionKeyBase
    {

        public String System
        {
            set { AddProperty("System", value); }
        }

        public String Name
        {
            set { AddProperty("Name", value); }
        }

        public String Typeface
        {
            set { AddProperty("Typeface", value); }
        }

        public Double? Height
        {
            set { AddProperty("Height", value); }
        }

    }

}
