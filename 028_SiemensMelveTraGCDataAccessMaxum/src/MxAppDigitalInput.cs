/*
 * Maps one row of the appdi table to a typed object. A static constructor registers the
 * property-to-column map, and each property reads or writes its column through Field and SetField
 * by the column's name. Parent finds the owning MxApplication by ApplicationId, and Buddy finds
 * the MxSysDigitalInput with the same HrdwrId.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
    public class MxAppDigitalInput: BOHardwareBase<MxAppDigitalInput>
    {
        public static string TableName = "appdi";
        public static string FieldNames = "*";

        /// <summary>
        /// Runs once, before the first use of the type. The map is static on the closed generic
        /// BOBase&lt;MxAppDigitalInput&gt;, so it is separate from the detector's map. Its values
        /// must match the column strings used in the accessors.
        /// </summary>
        static MxAppDigitalInput()
        {
            BOBase<MxAppDigitalInput>.Property2FieldMap = new Dictionary<string, string>()
            {
                { "ApplicationId", "application_id" },
                { "Id", "id" },
                { "Name", "name" },
                { "IoStatus", "io_status" },
                { "Enable", "enable" },
                { "HrdwrId", "hrdwr_id" },
                { "Value", "value" },
                { "Text0", "text0" },
                { "Text1", "text1" },
                { "Limitapp", "limitapp" },
                { "Limitref", "limitref" },
                { "Hrdwrapp", "hrdwrapp" },
                { "Hrdwrref", "hrdwrref" }
            };
        }
        
        override public string HrdwrId
        {
            get { return Field<string>("hrdwr_id"); }
            set { SetField("hrdwr_id", value); }
        }
        public int ApplicationId
        {
            get { return Field<int>("application_id"); }
            set { SetField("application_id", value); }
        }
        public int Id
        {
            get { return Field<int>("id"); }
            set { SetField("id", value); }
        }
        public string Name
        {
            get { return Field<string>("name"); }
            set { SetField("name", value); }
        }
        public int? IoStatus
        {
            get { return Field<int?>("io_status"); }
            set { SetField("io_status", value); }
        }
        /// <summary>
        /// Enable and Value are nullable bools, so null is kept distinct from false.
        /// </summary>
        public bool? Enable
        {
            get { return Field<bool?>("enable"); }
            set { SetField("enable", value); }
        }
        public bool? Value
        {
            get { return Field<bool?>("value"); }
            set { SetField("value", value); }
        }
        /// <summary>
        /// Text0 and Text1 are nullable strings read straight from their columns, with no default
        /// applied.
        /// </summary>
        public string Text0
        {
            get { return Field<string>("text0"); }
            set { SetField("text0", value); }
        }
        public string Text1
        {
            get { return Field<string>("text1"); }
            set { SetField("text1", value); }
        }
        public int? Limitapp
        {
            get { return Field<int?>("limitapp"); }
            set { SetField("limitapp", value); }
        }
        public int? Limitref
        {
            get { return Field<int?>("limitref"); }
            set { SetField("limitref", value); }
        }
        public int? Hrdwrapp
        {
            get { return Field<int?>("hrdwrapp"); }
            set { SetField("hrdwrapp", value); }
        }
        public int? Hrdwrref
        {
            get { return Field<int?>("hrdwrref"); }
            set { SetField("hrdwrref", value); }
        }

        /// <summary>
        /// Enumerable.First throws InvalidOperationException when no MxApplication has an Id equal
        /// to ApplicationId.
        /// </summary>
        public MxApplication Parent()
        {
            return All<MxApplication>().First(bo => bo.Id == ApplicationId);
        }

        /// <summary>
        /// Matches on string equality of HrdwrId, so two null values pair with each other. First
        /// throws if there is no match.
        /// </summary>
        public MxSysDigitalInput Buddy()
        {
            return All<MxSysDigitalInput>().First(bo => bo.HrdwrId == HrdwrId);
        }

    }
}
