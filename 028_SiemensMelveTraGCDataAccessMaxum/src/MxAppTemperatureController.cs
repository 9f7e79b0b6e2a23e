/*
 * Wraps one row of the app_tempctl table as a temperature controller that belongs to an
 * application. Every property reads or writes its column through Field and SetField, passing the
 * column name directly. The static map pairs the same property names with those columns. Related
 * records are found by scanning All for the matching type: the parent application by id, the
 * system controller by hardware id, and analog and digital input and output records by
 * application, SubModuleType and PicNumber. WriteCfgBinary writes a fixed sequence of fields into
 * a configuration stream and uses TempTypeToString to turn the numeric type into a label.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Siemens.MelveTra.GC.CommonUtilities;
using Brimetia.PolyProvider;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
    public class MxAppTemperatureController : BOHardwareBase<MxAppTemperatureController>
    {
        /// <summary>
        /// Static table name and column selector for this record type, where "*" selects every
        /// column. Both are plain public static fields, so they can be reassigned at run time.
        /// </summary>
        public static string TableName = "app_tempctl";
        public static string FieldNames = "*";

        /// <summary>
        /// Runs once, before the type is first used, and fills Property2FieldMap.
        /// </summary>
        static MxAppTemperatureController()
        {
            // Pairs each property name with its column. Most columns are simply the lowercased
            // property name, but ApplicationId, HrdwrId, HeaterOn and SneMaster map to snake_case
            // columns. A new property must add its pair here and also use the same column string
            // in its own accessors, because the accessors do not consult this map.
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
                { "Temptype", "temptype" },
                { "Unitstype", "unitstype" },
                { "Setread", "setread" },
                { "Setwrite", "setwrite" },
                { "Setaoapp", "setaoapp" },
                { "Setaoref", "setaoref" },
                { "Rampread", "rampread" },
                { "Rampwrite", "rampwrite" },
                { "Rampaoapp", "rampaoapp" },
                { "Rampaoref", "rampaoref" },
                { "Devread", "devread" },
                { "Devwrite", "devwrite" },
                { "Devaoapp", "devaoapp" },
                { "Devaoref", "devaoref" },
                { "Gainread", "gainread" },
                { "Gainwrite", "gainwrite" },
                { "Gainaoapp", "gainaoapp" },
                { "Gainaoref", "gainaoref" },
                { "Enable", "enable" },
                { "Runread", "runread" },
                { "Rundoapp", "rundoapp" },
                { "Rundoref", "rundoref" },
                { "Maxread", "maxread" },
                { "Maxwrite", "maxwrite" },
                { "Maxaoapp", "maxaoapp" },
                { "Maxaoref", "maxaoref" },
                { "Pwm", "pwm" },
                { "Pwmaiapp", "pwmaiapp" },
                { "Pwmairef", "pwmairef" },
                { "Targetai", "targetai" },
                { "Targetaiapp", "targetaiapp" },
                { "Targetairef", "targetairef" },
                { "Dev", "dev" },
                { "Devaiapp", "devaiapp" },
                { "Devairef", "devairef" },
                { "HeaterOn", "heater_on" },
                { "Ondiapp", "ondiapp" },
                { "Ondiref", "ondiref" },
                { "Tlimit", "tlimit" },
                { "Limdiapp", "limdiapp" },
                { "Limdiref", "limdiref" },
                { "Ots", "ots" },
                { "Otsdiapp", "otsdiapp" },
                { "Otsdiref", "otsdiref" },
                { "Rampable", "rampable" },
                { "Equilibrate", "equilibrate" },
                { "SneMaster", "sne_master" },
                { "Devicemin", "devicemin" },
                { "Devicemax", "devicemax" },
                { "Maxwait", "maxwait" },
                { "Waitdelta", "waitdelta" },
                { "Params", "params" }
            };
        }

        /// <summary>
        /// Overrides the base hardware id with the hrdwr_id column. Buddy matches system
        /// controllers against this value.
        /// </summary>
        public override string HrdwrId
        {
            get { return Field<string>("hrdwr_id"); }
            set { SetField<string>("hrdwr_id", value); }
        }

        /// <summary>
        /// Key of the owning application. Parent, AnalogInputs and the other owned input and output
        /// lookups all filter on it.
        /// </summary>
        public int ApplicationId
        {
            get { return Field<int>("application_id"); }
            set { SetField<int>("application_id", value); }
        }

        /// <summary>
        /// Non-nullable, so the column is read as int. Its decimal text, for example "12", is
        /// written into the configuration stream.
        /// </summary>
        public int Id
        {
            get { return Field<int>("id"); }
            set { SetField<int>("id", value); }
        }

        /// <summary>
        /// Written as a 32-bit int at the very end of the configuration record, with null written
        /// as 0.
        /// </summary>
        public int? Ezid
        {
            get { return Field<int?>("ezid"); }
            set { SetField<int?>("ezid", value); }
        }

        /// <summary>
        /// A null name is written to the configuration stream as an empty string, which produces
        /// just the zero terminator.
        /// </summary>
        public string Name
        {
            get { return Field<string>("name"); }
            set { SetField<string>("name", value); }
        }

        public int? Type
        {
            get { return Field<int?>("type"); }
            set { SetField<int?>("type", value); }
        }

        public string Ezname
        {
            get { return Field<string>("ezname"); }
            set { SetField<string>("ezname", value); }
        }

        /// <summary>
        /// Declared nullable so that a missing value stays distinct from zero. Keep the type
        /// argument of Field and SetField in step with the property type, as every accessor in this
        /// class does.
        /// </summary>
        public double? Meas
        {
            get { return Field<double?>("meas"); }
            set { SetField<double?>("meas", value); }
        }

        public int? Measapp
        {
            get { return Field<int?>("measapp"); }
            set { SetField<int?>("measapp", value); }
        }

        public int? Measref
        {
            get { return Field<int?>("measref"); }
            set { SetField<int?>("measref", value); }
        }

        public int? Status
        {
            get { return Field<int?>("status"); }
            set { SetField<int?>("status", value); }
        }

        /// <summary>
        /// Numeric controller type. TempTypeToString turns it into the label written to the
        /// configuration stream. A null value is treated as 0, which has no case there and so is
        /// written as "Unknown".
        /// </summary>
        public int? Temptype
        {
            get { return Field<int?>("temptype"); }
            set { SetField<int?>("temptype", value); }
        }

        public int? Unitstype
        {
            get { return Field<int?>("unitstype"); }
            set { SetField<int?>("unitstype", value); }
        }

        public double? Setread
        {
            get { return Field<double?>("setread"); }
            set { SetField<double?>("setread", value); }
        }

        public double? Setwrite
        {
            get { return Field<double?>("setwrite"); }
            set { SetField<double?>("setwrite", value); }
        }

        public int? Setaoapp
        {
            get { return Field<int?>("setaoapp"); }
            set { SetField<int?>("setaoapp", value); }
        }

        public int? Setaoref
        {
            get { return Field<int?>("setaoref"); }
            set { SetField<int?>("setaoref", value); }
        }

        public double? Rampread
        {
            get { return Field<double?>("rampread"); }
            set { SetField<double?>("rampread", value); }
        }

        public double? Rampwrite
        {
            get { return Field<double?>("rampwrite"); }
            set { SetField<double?>("rampwrite", value); }
        }

        public int? Rampaoapp
        {
            get { return Field<int?>("rampaoapp"); }
            set { SetField<int?>("rampaoapp", value); }
        }

        public int? Rampaoref
        {
            get { return Field<int?>("rampaoref"); }
            set { SetField<int?>("rampaoref", value); }
        }

        public double? Devread
        {
            get { return Field<double?>("devread"); }
            set { SetField<double?>("devread", value); }
        }

        public double? Devwrite
        {
            get { return Field<double?>("devwrite"); }
            set { SetField<double?>("devwrite", value); }
        }

        public int? Devaoapp
        {
            get { return Field<int?>("devaoapp"); }
            set { SetField<int?>("devaoapp", value); }
        }

        public int? Devaoref
        {
            get { return Field<int?>("devaoref"); }
            set { SetField<int?>("devaoref", value); }
        }

        public double? Gainread
        {
            get { return Field<double?>("gainread"); }
            set { SetField<double?>("gainread", value); }
        }

        public double? Gainwrite
        {
            get { return Field<double?>("gainwrite"); }
            set { SetField<double?>("gainwrite", value); }
        }

        public int? Gainaoapp
        {
            get { return Field<int?>("gainaoapp"); }
            set { SetField<int?>("gainaoapp", value); }
        }

        public int? Gainaoref
        {
            get { return Field<int?>("gainaoref"); }
            set { SetField<int?>("gainaoref", value); }
        }

        public bool? Enable
        {
            get { return Field<bool?>("enable"); }
            set { SetField<bool?>("enable", value); }
        }

        public bool? Runread
        {
            get { return Field<bool?>("runread"); }
            set { SetField<bool?>("runread", value); }
        }

        public int? Rundoapp
        {
            get { return Field<int?>("rundoapp"); }
            set { SetField<int?>("rundoapp", value); }
        }

        public int? Rundoref
        {
            get { return Field<int?>("rundoref"); }
            set { SetField<int?>("rundoref", value); }
        }

        public double? Maxread
        {
            get { return Field<double?>("maxread"); }
            set { SetField<double?>("maxread", value); }
        }

        public double? Maxwrite
        {
            get { return Field<double?>("maxwrite"); }
            set { SetField<double?>("maxwrite", value); }
        }

        public int? Maxaoapp
        {
            get { return Field<int?>("maxaoapp"); }
            set { SetField<int?>("maxaoapp", value); }
        }

        public int? Maxaoref
        {
            get { return Field<int?>("maxaoref"); }
            set { SetField<int?>("maxaoref", value); }
        }

        public double? Pwm
        {
            get { return Field<double?>("pwm"); }
            set { SetField<double?>("pwm", value); }
        }

        public int? Pwmaiapp
        {
            get { return Field<int?>("pwmaiapp"); }
            set { SetField<int?>("pwmaiapp", value); }
        }

        public int? Pwmairef
        {
            get { return Field<int?>("pwmairef"); }
            set { SetField<int?>("pwmairef", value); }
        }

        public double? Targetai
        {
            get { return Field<double?>("targetai"); }
            set { SetField<double?>("targetai", value); }
        }

        public int? Targetaiapp
        {
            get { return Field<int?>("targetaiapp"); }
            set { SetField<int?>("targetaiapp", value); }
        }

        public int? Targetairef
        {
            get { return Field<int?>("targetairef"); }
            set { SetField<int?>("targetairef", value); }
        }

        public double? Dev
        {
            get { return Field<double?>("dev"); }
            set { SetField<double?>("dev", value); }
        }

        public int? Devaiapp
        {
            get { return Field<int?>("devaiapp"); }
            set { SetField<int?>("devaiapp", value); }
        }

        public int? Devairef
        {
            get { return Field<int?>("devairef"); }
            set { SetField<int?>("devairef", value); }
        }

        public bool? HeaterOn
        {
            get { return Field<bool?>("heater_on"); }
            set { SetField<bool?>("heater_on", value); }
        }

        public int? Ondiapp
        {
            get { return Field<int?>("ondiapp"); }
            set { SetField<int?>("ondiapp", value); }
        }

        public int? Ondiref
        {
            get { return Field<int?>("ondiref"); }
            set { SetField<int?>("ondiref", value); }
        }

        public bool? Tlimit
        {
            get { return Field<bool?>("tlimit"); }
            set { SetField<bool?>("tlimit", value); }
        }

        public int? Limdiapp
        {
            get { return Field<int?>("limdiapp"); }
            set { SetField<int?>("limdiapp", value); }
        }

        public int? Limdiref
        {
            get { return Field<int?>("limdiref"); }
            set { SetField<int?>("limdiref", value); }
        }

        public bool? Ots
        {
            get { return Field<bool?>("ots"); }
            set { SetField<bool?>("ots", value); }
        }

        public int? Otsdiapp
        {
            get { return Field<int?>("otsdiapp"); }
            set { SetField<int?>("otsdiapp", value); }
        }

        public int? Otsdiref
        {
            get { return Field<int?>("otsdiref"); }
            set { SetField<int?>("otsdiref", value); }
        }

        /// <summary>
        /// Written to the configuration stream as Int32 1 or 0, with null counting as 0.
        /// Equilibrate below is written the same way.
        /// </summary>
        public bool? Rampable
        {
            get { return Field<bool?>("rampable"); }
            set { SetField<bool?>("rampable", value); }
        }

        public bool? Equilibrate
        {
            get { return Field<bool?>("equilibrate"); }
            set { SetField<bool?>("equilibrate", value); }
        }

        public int? SneMaster
        {
            get { return Field<int?>("sne_master"); }
            set { SetField<int?>("sne_master", value); }
        }

        /// <summary>
        /// Written to the configuration stream as an 8-byte double, with null as 0.0. Devicemax
        /// below is handled the same way.
        /// </summary>
        public double? Devicemin
        {
            get { return Field<double?>("devicemin"); }
            set { SetField<double?>("devicemin", value); }
        }

        public double? Devicemax
        {
            get { return Field<double?>("devicemax"); }
            set { SetField<double?>("devicemax", value); }
        }

        public int? Maxwait
        {
            get { return Field<int?>("maxwait"); }
            set { SetField<int?>("maxwait", value); }
        }

        public double? Waitdelta
        {
            get { return Field<double?>("waitdelta"); }
            set { SetField<double?>("waitdelta", value); }
        }

        /// <summary>
        /// Raw byte column passed through unchanged. WriteCfgBinary does not include it in the
        /// configuration record.
        /// </summary>
        public byte[] Params
        {
            get { return Field<byte[]>("params"); }
            set { SetField<byte[]>("params", value); }
        }

        /// <summary>
        /// Scans all application records for the one whose Id equals ApplicationId. First throws
        /// InvalidOperationException if none matches, and returns the earliest one if several
        /// match.
        /// </summary>
        public MxApplication Parent()
            => All<MxApplication>().First(bo => bo.Id == ApplicationId);

        /// <summary>
        /// Finds the system-level controller that shares this record's hardware id, using ordinal
        /// string equality. Like Parent, it throws when nothing matches.
        /// </summary>
        public MxSysController Buddy()
            => All<MxSysController>().First(bo => bo.HrdwrId == HrdwrId);
        
        /// <summary>
        /// Appends one configuration record to bw. A reader must consume the fields in exactly this
        /// order: Int32 version 5, the class tag, a UInt32 count of 1, then name, type label and id
        /// as zero-terminated strings, two doubles, two Int32 flags and the Int32 Ezid. For
        /// example, Name null, Temptype 1 and Id 12 produce the strings "", "Oven" and "12", each
        /// followed by a zero.
        /// </summary>
        public void WriteCfgBinary(System.IO.BinaryWriter bw)
        {
            var version = 5;
            var mclass = "[CConfigTemperature]";
            // Declared uint so that Write emits four unsigned bytes right after the class tag. The
            // value is fixed at 1 here.
            uint length = 1;
            bw.Write(version);
            bw.WriteString(mclass);
            bw.Write(length);
            bw.WriteString(Name ?? "");
            bw.WriteString(TempTypeToString(Temptype ?? 0));
            bw.WriteString(Id.ToString());
            bw.Write(Devicemin ?? 0.0);
            bw.Write(Devicemax ?? 0.0);
            // Flags go through ToInt32 so they are written as four-byte integers rather than as
            // BinaryWriter's one-byte bool.
            bw.Write(ToInt32(Rampable));
            bw.Write(ToInt32(Equilibrate));
            bw.Write(Ezid ?? 0);
        }

        /// <summary>
        /// Maps null and false to 0 and true to 1. Because Convert has no bool? overload, the call
        /// binds to Convert.ToInt32(object) and receives the boxed bool.
        /// </summary>
        private Int32 ToInt32(bool? value)
        {
            if(!value.HasValue) return 0;
            return Convert.ToInt32(value);
        }

        /// <summary>
        /// Public static lookup from a numeric type code to its display label. Codes 2 and 8 share
        /// "Methanator". Any code without a case, such as 0 or 12, keeps the initial "Unknown".
        /// </summary>
        public static string TempTypeToString(int tempType)
        {
            var type = "Unknown";

            switch (tempType)
            {
                case 1:
                    type = "Oven";
                    break;
                case 2:
                case 8:
                    type = "Methanator";
                    break;
                case 3:
                    type = "FID Block";
                    break;
                case 4:
                    type = "Dual Oven";
                    break;
                case 5:
                    type = "PTGC";
                    break;
                case 6:
                    type = "SLIV";
                    break;
                case 7:
                    type = "Generic";
                    break;
                case 9:
                    type = "Airless Oven";
                    break;
                case 10:
                    type = "Maxum II Methanator";
                    break;
                case 11:
                    type = "MicroSAM Oven";
                    break;
                case 33:
                    type = "Advance+";
                    break;
                case 155:
                    type = "Advance+ TC3";
                    break;
                case 156:
                    type = "Advance+ TC4";
                    break;
                case 99:
                    type = "Custom";
                    break;
            }

            return type;
        }

        /// <summary>
        /// Returns the analog inputs of the same application that share this controller's
        /// SubModuleType and PicNumber, as a new array. An empty array means none matched. The
        /// three methods below apply the same three-part filter to other input and output kinds.
        /// </summary>
        public MxAppAnalogInput[] AnalogInputs()
        {
            return All<MxAppAnalogInput>().Where(ai =>
                        ai.ApplicationId == ApplicationId &&
                        ai.SubModuleType == SubModuleType &&
                        ai.PicNumber == PicNumber).ToArray();
        }

        public MxAppAnalogOutput[] AnalogOutputsOwned()
        {
            return All<MxAppAnalogOutput>().Where(ai =>
                        ai.ApplicationId == ApplicationId &&
                        ai.SubModuleType == SubModuleType &&
                        ai.PicNumber == PicNumber).ToArray();
        }
        
        public MxAppDigitalInput[] DigitalInputsOwned()
        {
            return All<MxAppDigitalInput>().Where(ai =>
                        ai.ApplicationId == ApplicationId &&
                        ai.SubModuleType == SubModuleType &&
                        ai.PicNumber == PicNumber).ToArray();
        }

        
        /// <summary>
        /// Same filter as AnalogInputs, applied to digital output records.
        /// </summary>
        public MxAppDigitalOutput[] DigitalOutputsOwned()
        {
            return All<MxAppDigitalOutput>().Where(ai =>
                        ai.ApplicationId == ApplicationId &&
                        ai.SubModuleType == SubModuleType &&
                        ai.PicNumber == PicNumber).ToArray();
        }
    }
}
