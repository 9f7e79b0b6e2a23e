/*
 * Maps one row of the app_pressctl table onto typed properties and serialises the controller's
 * configuration to a binary record. Property2FieldMap, filled once in the static constructor,
 * pairs property names with the column names that the properties use with Field/SetField. Parent
 * finds the owning application by ApplicationId, and Buddy finds the system controller with the
 * same HrdwrId. WriteCfgBinary writes a header and then a fixed sequence of text, double and
 * integer values, replacing nulls with defaults so the layout never changes. The Used* methods
 * return every analog or digital input or output row whose SubModuleType and PicNumber equal this
 * controller's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.MelveTra.GC.DbAccess;
using System.IO;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
	/// <summary>
	/// Represents the app_pressctl database table.
	/// </summary>
	public class MxAppPressureController : BOHardwareBase<MxAppPressureController>
	{
        public static string TableName = "app_pressctl";
        public static string FieldNames = "*";

        /// <summary>
        /// Runs once, before first use of the type. Each entry must agree with the column string
        /// used by the matching property; otherwise the map and the accessors refer to different
        /// columns.
        /// </summary>
        static MxAppPressureController()
        {
            Property2FieldMap = new Dictionary<string, string>
            {
                { "ApplicationId", "application_id" },
                { "Id", "id" },
                { "Ezid", "ezid" },
                { "HrdwrId", "hrdwr_id" },
                { "Name", "name" },
                { "Type", "type" },
                { "Ezname", "ezname" },
                { "Meas", "meas" },
                { "Measapp", "measapp" },
                { "Measref", "measref" },
                { "Status", "status" },
                { "Epctype", "epctype" },
                { "Unitstype", "unitstype" },
                { "Outofcontrol", "outofcontrol" },
                { "Outdiapp", "outdiapp" },
                { "Outdiref", "outdiref" },
                { "Pwmenread", "pwmenread" },
                { "Pwmenwrite", "pwmenwrite" },
                { "Pwmendoapp", "pwmendoapp" },
                { "Pwmendoref", "pwmendoref" },
                { "Setread", "setread" },
                { "Setwrite", "setwrite" },
                { "Setaoapp", "setaoapp" },
                { "Setaoref", "setaoref" },
                { "Devread", "devread" },
                { "Devwrite", "devwrite" },
                { "Devaoapp", "devaoapp" },
                { "Devaoref", "devaoref" },
                { "Maxread", "maxread" },
                { "Maxwrite", "maxwrite" },
                { "Maxaoapp", "maxaoapp" },
                { "Maxaoref", "maxaoref" },
                { "Rampable", "rampable" },
                { "Equilibrate", "equilibrate" },
                { "SneMaster", "sne_master" },
                { "Devicemin", "devicemin" },
                { "Devicemax", "devicemax" },
                { "Maxwait", "maxwait" },
                { "Waitdelta", "waitdelta" },
                { "Targetai", "targetai" },
                { "Targetaiapp", "targetaiapp" },
                { "Targetairef", "targetairef" },
                { "Dev", "dev" },
                { "Devaiapp", "devaiapp" },
                { "Devairef", "devairef" },
                { "Pwm", "pwm" },
                { "Pwmaiapp", "pwmaiapp" },
                { "Pwmairef", "pwmairef" }
            };
        }

        /// <summary>
        /// Gets the associated parent.
        /// </summary>
        /// <returns>The associated parent</returns>
        public MxApplication Parent()
        {
          // Linear search over all applications, matching on ApplicationId. First throws
          // InvalidOperationException when no application has that Id.
          return this.All<MxApplication>().First(bo => bo.Id == this.ApplicationId);
        }

        /// <summary>
        /// Gets the physical controller that implements this virtual controller
        /// </summary>
        /// <returns>The physical controller</returns>
        public MxSysController Buddy()
        {
            // Matches by string equality on HrdwrId. It throws rather than returning null when no
            // system controller shares the id.
            return All<MxSysController> ().First (bo => bo.HrdwrId == this.HrdwrId);
        }


        /// <summary>
        /// Writes, in order: version, type tag, field count, name, controller type text, Id text,
        /// Devicemin, Devicemax, Rampable, Equilibrate and Ezid. Every nullable value is replaced
        /// by a default, so the record always has the same shape and byte widths.
        /// </summary>
        public void WriteCfgBinary(BinaryWriter bw)
        {
            // The version number is stored as a 4-byte Int32 at the start of the record.
            const Int32 CONFIG_VERSION = 0x00000006;
            const string CONFIG_TYPE = "[CConfigPressure]";
            const UInt32 CONFIG_NUMFIELDS = 0x00000001;

            bw.Write(CONFIG_VERSION);
            bw.WriteString(CONFIG_TYPE);
            bw.Write(CONFIG_NUMFIELDS);
            // A null Name becomes an empty string, so the first text slot is always written.
            bw.WriteString(this.Name ?? "");
            // A null Epctype is passed as 0, and the resulting text comes from the helper in
            // MxAppTemperatureController.
            bw.WriteString(MxAppTemperatureController.TempTypeToString(this.Epctype ?? 0));
            // Id goes out as decimal text, not as an integer. For example, Id 7 is written as the
            // string "7".
            bw.WriteString(this.Id.ToString());
            // Devicemin and Devicemax are each written as 8-byte doubles, with 0.0 when the column
            // is null.
            bw.Write(this.Devicemin ?? 0.0);
            bw.Write(this.Devicemax ?? 0.0);
            // The two flags are written as 4-byte integers through ToInt32, so a reader sees 0 or
            // 1, never a byte-sized bool.
            bw.Write(ToInt32(this.Rampable));
            bw.Write(ToInt32(this.Equilibrate));
            // Ezid is written as a 4-byte integer here, with 0 when it is null.
            bw.Write(this.Ezid ?? 0);
        }

        /// <summary>
        /// Turns a nullable flag into 0 or 1: null gives 0, false gives 0 and true gives 1.
        /// </summary>
        private int ToInt32(Boolean? value)
        {
            return !value.HasValue ? 0 : Convert.ToInt32(value);
        }

        /// <summary>
        /// Returns "EPC" for 1 and "MicroSAM EPC" for 2. Any other code, for example 3 or 0, falls
        /// through the switch and keeps the initial "Unknown".
        /// </summary>
        private string EpcTypeToString(int epcType)
        {
            string strEpcType = "Unknown";

            switch (epcType)
            {
                case 1:
                    strEpcType = "EPC";
                    break;
                case 2:
                    strEpcType = "MicroSAM EPC";
                    break;
            }

            return strEpcType;
        }

        /// <summary>
        /// Filters all analog input rows down to those on the same SubModuleType and PicNumber as
        /// this controller. The result is an empty array when none match, never null.
        /// </summary>
        public MxAppAnalogInput[] UsedAnalogInput()
        {
            return All<MxAppAnalogInput>()
                       .Where(ai => ai.SubModuleType == this.SubModuleType && ai.PicNumber == this.PicNumber)
                       .ToArray();
        }

        /// <summary>
        /// Uses the same SubModuleType and PicNumber match as UsedAnalogInput, applied to analog
        /// output rows.
        /// </summary>
        public MxAppAnalogOutput[] UsedAnalogOutput()
        {
            return All<MxAppAnalogOutput>()
                       .Where(ai => ai.SubModuleType == this.SubModuleType && ai.PicNumber == this.PicNumber)
                       .ToArray();
        }

        /// <summary>
        /// Uses the same SubModuleType and PicNumber match, applied to digital input rows.
        /// </summary>
        public MxAppDigitalInput[] UsedDigitalInput()
        {
            return All<MxAppDigitalInput>()
                       .Where(ai => ai.SubModuleType == this.SubModuleType && ai.PicNumber == this.PicNumber)
                       .ToArray();
        }

        /// <summary>
        /// Uses the same SubModuleType and PicNumber match, applied to digital output rows; the
        /// result is an empty array when nothing is shared.
        /// </summary>
        public MxAppDigitalOutput[] UsedDigitalOutput()
        {
            return All<MxAppDigitalOutput>()
                       .Where(ai => ai.SubModuleType == this.SubModuleType && ai.PicNumber == this.PicNumber)
                       .ToArray();
        }

        /// <summary>
        /// Overrides the base member so that Buddy and other hardware lookups use this table's
        /// hrdwr_id column.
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

        public int? Type
        {
            get { return this.Field<int?>("type"); }
            set { this.SetField<int?>("type", value); }
        }

        public string Ezname
        {
            get { return this.Field<string>("ezname"); }
            set { this.SetField<string>("ezname", value); }
        }

        public double? Meas
        {
            get { return this.Field<double?>("meas"); }
            set { this.SetField<double?>("meas", value); }
        }

        public int? Measapp
        {
            get { return this.Field<int?>("measapp"); }
            set { this.SetField<int?>("measapp", value); }
        }

        public int? Measref
        {
            get { return this.Field<int?>("measref"); }
            set { this.SetField<int?>("measref", value); }
        }

        public int? Status
        {
            get { return this.Field<int?>("status"); }
            set { this.SetField<int?>("status", value); }
        }

        /// <summary>
        /// Nullable. WriteCfgBinary treats null as 0 before converting the value to text.
        /// </summary>
        public int? Epctype
        {
            get { return this.Field<int?>("epctype"); }
            set { this.SetField<int?>("epctype", value); }
        }

        public int? Unitstype
        {
            get { return this.Field<int?>("unitstype"); }
            set { this.SetField<int?>("unitstype", value); }
        }

        public bool? Outofcontrol
        {
            get { return this.Field<bool?>("outofcontrol"); }
            set { this.SetField<bool?>("outofcontrol", value); }
        }

        public int? Outdiapp
        {
            get { return this.Field<int?>("outdiapp"); }
            set { this.SetField<int?>("outdiapp", value); }
        }

        public int? Outdiref
        {
            get { return this.Field<int?>("outdiref"); }
            set { this.SetField<int?>("outdiref", value); }
        }

        public bool? Pwmenread
        {
            get { return this.Field<bool?>("pwmenread"); }
            set { this.SetField<bool?>("pwmenread", value); }
        }

        public bool? Pwmenwrite
        {
            get { return this.Field<bool?>("pwmenwrite"); }
            set { this.SetField<bool?>("pwmenwrite", value); }
        }

        public int? Pwmendoapp
        {
            get { return this.Field<int?>("pwmendoapp"); }
            set { this.SetField<int?>("pwmendoapp", value); }
        }

        public int? Pwmendoref
        {
            get { return this.Field<int?>("pwmendoref"); }
            set { this.SetField<int?>("pwmendoref", value); }
        }

        public double? Setread
        {
            get { return this.Field<double?>("setread"); }
            set { this.SetField<double?>("setread", value); }
        }

        public double? Setwrite
        {
            get { return this.Field<double?>("setwrite"); }
            set { this.SetField<double?>("setwrite", value); }
        }

        public int? Setaoapp
        {
            get { return this.Field<int?>("setaoapp"); }
            set { this.SetField<int?>("setaoapp", value); }
        }

        public int? Setaoref
        {
            get { return this.Field<int?>("setaoref"); }
            set { this.SetField<int?>("setaoref", value); }
        }

        public double? Devread
        {
            get { return this.Field<double?>("devread"); }
            set { this.SetField<double?>("devread", value); }
        }

        public double? Devwrite
        {
            get { return this.Field<double?>("devwrite"); }
            set { this.SetField<double?>("devwrite", value); }
        }

        public int? Devaoapp
        {
            get { return this.Field<int?>("devaoapp"); }
            set { this.SetField<int?>("devaoapp", value); }
        }

        public int? Devaoref
        {
            get { return this.Field<int?>("devaoref"); }
            set { this.SetField<int?>("devaoref", value); }
        }

        public double? Maxread
        {
            get { return this.Field<double?>("maxread"); }
            set { this.SetField<double?>("maxread", value); }
        }

        public double? Maxwrite
        {
            get { return this.Field<double?>("maxwrite"); }
            set { this.SetField<double?>("maxwrite", value); }
        }

        public int? Maxaoapp
        {
            get { return this.Field<int?>("maxaoapp"); }
            set { this.SetField<int?>("maxaoapp", value); }
        }

        public int? Maxaoref
        {
            get { return this.Field<int?>("maxaoref"); }
            set { this.SetField<int?>("maxaoref", value); }
        }

        /// <summary>
        /// Nullable flag. WriteCfgBinary writes it as a 4-byte 0 or 1, with null written as 0.
        /// </summary>
        public bool? Rampable
        {
            get { return this.Field<bool?>("rampable"); }
            set { this.SetField<bool?>("rampable", value); }
        }

        /// <summary>
        /// Serialised like Rampable: null and false both become 0, and true becomes 1.
        /// </summary>
        public bool? Equilibrate
        {
            get { return this.Field<bool?>("equilibrate"); }
            set { this.SetField<bool?>("equilibrate", value); }
        }

        public int? SneMaster
        {
            get { return this.Field<int?>("sne_master"); }
            set { this.SetField<int?>("sne_master", value); }
        }

        /// <summary>
        /// Nullable. WriteCfgBinary writes null as 0.0, so a missing minimum cannot be told apart
        /// from a stored zero in the record.
        /// </summary>
        public double? Devicemin
        {
            get { return this.Field<double?>("devicemin"); }
            set { this.SetField<double?>("devicemin", value); }
        }

        public double? Devicemax
        {
            get { return this.Field<double?>("devicemax"); }
            set { this.SetField<double?>("devicemax", value); }
        }

        public int? Maxwait
        {
            get { return this.Field<int?>("maxwait"); }
            set { this.SetField<int?>("maxwait", value); }
        }

        public double? Waitdelta
        {
            get { return this.Field<double?>("waitdelta"); }
            set { this.SetField<double?>("waitdelta", value); }
        }

        public double? Targetai
        {
            get { return this.Field<double?>("targetai"); }
            set { this.SetField<double?>("targetai", value); }
        }

        public int? Targetaiapp
        {
            get { return this.Field<int?>("targetaiapp"); }
            set { this.SetField<int?>("targetaiapp", value); }
        }

        public int? Targetairef
        {
            get { return this.Field<int?>("targetairef"); }
            set { this.SetField<int?>("targetairef", value); }
        }

        public double? Dev
        {
            get { return this.Field<double?>("dev"); }
            set { this.SetField<double?>("dev", value); }
        }

        public int? Devaiapp
        {
            get { return this.Field<int?>("devaiapp"); }
            set { this.SetField<int?>("devaiapp", value); }
        }

        public int? Devairef
        {
            get { return this.Field<int?>("devairef"); }
            set { this.SetField<int?>("devairef", value); }
        }

        public double? Pwm
        {
            get { return this.Field<double?>("pwm"); }
            set { this.SetField<double?>("pwm", value); }
        }

        public int? Pwmaiapp
        {
            get { return this.Field<int?>("pwmaiapp"); }
            set { this.SetField<int?>("pwmaiapp", value); }
        }

        public int? Pwmairef
        {
            get { return this.Field<int?>("pwmairef"); }
            set { this.SetField<int?>("pwmairef", value); }
        }
	}
}
