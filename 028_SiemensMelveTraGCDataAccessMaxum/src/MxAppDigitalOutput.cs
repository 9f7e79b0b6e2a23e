/*
 * Maps one row of the appdo table onto typed properties and writes it into a binary configuration
 * record. The static constructor fills Property2FieldMap with property-to-column name pairs. Each
 * property reads and writes its value through Field/SetField, keyed by the same column name.
 * Parent and Buddy look up related objects: the owning application by ApplicationId, and the
 * system digital output by HrdwrId. WriteCfgBinary emits a fixed header followed by the name and
 * Ezid, so a reader has to consume the fields in that same order.
 */
using Siemens.MelveTra.GC.DbAccess;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
	/// <summary>
	/// Represents the appdo database table.
	/// </summary>
	public class MxAppDigitalOutput : BOHardwareBase<MxAppDigitalOutput>
	{
        public static string TableName = "appdo";
        public static string FieldNames = "*";

        /// <summary>
        /// Runs once, before the type is first used. Every column name listed here must match the
        /// string that the corresponding property passes to Field/SetField, so renaming one means
        /// changing both.
        /// </summary>
        static MxAppDigitalOutput()
        {
            Property2FieldMap = new Dictionary<string, string>
            {
                { "ApplicationId", "application_id" },
                { "Id", "id" },
                { "Ezid", "ezid" },
                { "Name", "name" },
                { "IoStatus", "io_status" },
                { "Enable", "enable" },
                { "HrdwrId", "hrdwr_id" },
                { "Value", "value" },
                { "Readback", "readback" },
                { "Text0", "text0" },
                { "Text1", "text1" },
                { "Limitapp", "limitapp" },
                { "Limitref", "limitref" },
                { "Hrdwrapp", "hrdwrapp" },
                { "Hrdwrref", "hrdwrref" },
                { "AutoOfftime", "auto_offtime" },
                { "Timerref", "timerref" },
                { "Injection", "injection" }
            };
        }

        /// <summary>
        /// Gets the associated parent.
        /// </summary>
        /// <returns>The associated parent</returns>
        public MxApplication Parent()
        {
          // Scans every MxApplication for the one whose Id equals this row's ApplicationId. First
          // throws InvalidOperationException if there is no match.
          return this.All<MxApplication>().First(bo => bo.Id == this.ApplicationId);
        }

        public MxSysDigitalOutput Buddy()
        {
            // Pairs this application-level output with the system output that has the same HrdwrId
            // string. A null HrdwrId matches only a system row whose HrdwrId is also null. First
            // throws if nothing matches.
            return All<MxSysDigitalOutput> ().First (bo => bo.HrdwrId == this.HrdwrId);
        }

        /// <summary>
        /// Writes one record to bw, in order: version, type tag, field count, name, Ezid text.
        /// Anything that reads the record depends on this exact sequence.
        /// </summary>
        public void WriteCfgBinary(BinaryWriter bw)
        {
            const Int32 CONFIG_VERSION = 0x00000001;
            const string CONFIG_TYPE = "[CConfigValve]";
            const UInt32 CONFIG_NUMFIELDS = 0x00000001;

            // BinaryWriter writes an Int32 as 4 little-endian bytes, so the version takes exactly
            // 4 bytes.
            bw.Write(CONFIG_VERSION);
            bw.WriteString(CONFIG_TYPE);
            bw.Write(CONFIG_NUMFIELDS);
            // A null Name is written as an empty string, so the string slot is always present in
            // the stream.
            bw.WriteString(this.Name ?? "");
            // Ezid is written as decimal text rather than as an integer. For example, 42 becomes
            // "42", and a missing Ezid becomes an empty string.
            bw.WriteString(this.Ezid.HasValue ? this.Ezid.ToString() : "");
        }

        /// <summary>
        /// Overrides the base member so that hardware lookups such as Buddy read the hrdwr_id
        /// column of this table.
        /// </summary>
        public override string HrdwrId
        {
            get { return this.Field<string>("hrdwr_id"); }
            set { this.SetField<string>("hrdwr_id", value); }
        }

        public int ApplicationId
        {
            get { return this.Field<int>("application_id"); }
            set { this.SetField<int>("application_id", value); }
        }

        public int Id
        {
            get { return this.Field<int>("id"); }
            set { this.SetField<int>("id", value); }
        }

        public int? Ezid
        {
            get { return this.Field<int?>("ezid"); }
            set { this.SetField<int?>("ezid", value); }
        }

        public string Name
        {
            get { return this.Field<string>("name"); }
            set { this.SetField<string>("name", value); }
        }

        public int? IoStatus
        {
            get { return this.Field<int?>("io_status"); }
            set { this.SetField<int?>("io_status", value); }
        }

        public bool? Enable
        {
            get { return this.Field<bool?>("enable"); }
            set { this.SetField<bool?>("enable", value); }
        }

        public bool? Value
        {
            get { return this.Field<bool?>("value"); }
            set { this.SetField<bool?>("value", value); }
        }

        public bool? Readback
        {
            get { return this.Field<bool?>("readback"); }
            set { this.SetField<bool?>("readback", value); }
        }

        public string Text0
        {
            get { return this.Field<string>("text0"); }
            set { this.SetField<string>("text0", value); }
        }

        public string Text1
        {
            get { return this.Field<string>("text1"); }
            set { this.SetField<string>("text1", value); }
        }

        public int? Limitapp
        {
            get { return this.Field<int?>("limitapp"); }
            set { this.SetField<int?>("limitapp", value); }
        }

        public int? Limitref
        {
            get { return this.Field<int?>("limitref"); }
            set { this.SetField<int?>("limitref", value); }
        }

        public int? Hrdwrapp
        {
            get { return this.Field<int?>("hrdwrapp"); }
            set { this.SetField<int?>("hrdwrapp", value); }
        }

        public int? Hrdwrref
        {
            get { return this.Field<int?>("hrdwrref"); }
            set { this.SetField<int?>("hrdwrref", value); }
        }

        public int? AutoOfftime
        {
            get { return this.Field<int?>("auto_offtime"); }
            set { this.SetField<int?>("auto_offtime", value); }
        }

        public int? Timerref
        {
            get { return this.Field<int?>("timerref"); }
            set { this.SetField<int?>("timerref", value); }
        }

        public bool? Injection
        {
            get { return this.Field<bool?>("injection"); }
            set { this.SetField<bool?>("injection", value); }
        }
	}
}
