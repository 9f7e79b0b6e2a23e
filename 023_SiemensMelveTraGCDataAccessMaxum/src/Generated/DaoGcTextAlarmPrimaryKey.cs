/*
 * Selection key for text_alarm queries: each write-only property passes its name and value to
 * AddProperty, and the accessor hands the key to AddKeyBase when it builds selects.
 */
using System;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcTextAlarmPrimaryKey : SelectionKeyBase
    {
        public int Countrycode  { set { AddProperty("Countrycode", value); } }
        public int Code         { set { AddProperty("Code", value); } }
        public string Type      { set { AddProperty("Type", value); } }
        public string Text      { set { AddProperty("Text", value); } }
    }
}
