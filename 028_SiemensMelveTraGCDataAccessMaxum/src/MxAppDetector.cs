/*
 * Maps one row of the app_detector table to a typed object. The static constructor registers the
 * property-to-column map for the type, and each property reads or writes its own column through
 * Field and SetField, keyed by the column name. Parent and Buddy find the related application and
 * system controller among all records of those types. The Used… methods collect the analog and
 * digital I/O records that share this detector's SubModuleType and PicNumber. WriteCfgBinary
 * writes a fixed subset of the columns to a binary stream, replaces nulls with defaults and turns
 * the detector type number into text through DetTypeToText.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Siemens.MelveTra.GC.CommonUtilities;


namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
    /// <summary>
    /// A hardware-backed record. HrdwrId is overridden here, and SubModuleType and PicNumber, used
    /// by the Used… methods, are not declared in this class, so they come from BOHardwareBase or
    /// one of its bases.
    /// </summary>
    public class MxAppDetector : BOHardwareBase<MxAppDetector>
    {
        
        /// <summary>
        /// Public, static and not readonly, so any code can reassign it, and the change applies to
        /// every MxAppDetector.
        /// </summary>
        public static string TableName = "app_detector";
        /// <summary>
        /// Public, static and mutable like TableName; it holds the single value "*".
        /// </summary>
        public static string FieldNames = "*";

        /// <summary>
        /// Runs once, before the first use of MxAppDetector. A static field of a generic type
        /// exists separately for each closed type, so BOBase&lt;MxAppDetector&gt;.Property2FieldMap
        /// does not touch the maps that other record classes set for themselves.
        /// </summary>
        static MxAppDetector()
        {
            // The keys are property names and the values are column names. Each value must match
            // the literal string passed to Field and SetField in the matching property, for
            // example "BridgeCurrentAiref" maps to "bridge_current_airef". Renaming a column means
            // changing it both here and in the accessor.
            BOBase<MxAppDetector>.Property2FieldMap = new Dictionary<string, string>()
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
                { "Dettype", "dettype" },
                { "Minsamp", "minsamp" },
                { "Maxsamp", "maxsamp" },
                { "ChromStatus", "chrom_status" },
                { "Yunits", "yunits" },
                { "Ymult", "ymult" },
                { "Dobalance", "dobalance" },
                { "Dobalancelimit", "dobalancelimit" },
                { "Flame", "flame" },
                { "Flamediapp", "flamediapp" },
                { "Flamediref", "flamediref" },
                { "Manigwrite", "manigwrite" },
                { "Manigread", "manigread" },
                { "Mandoapp", "mandoapp" },
                { "Mandoref", "mandoref" },
                { "Disablewrite", "disablewrite" },
                { "Disableread", "disableread" },
                { "Disdoapp", "disdoapp" },
                { "Disdoref", "disdoref" },
                { "BalanceSig", "balance_sig" },
                { "Balaiapp", "balaiapp" },
                { "Balairef", "balairef" },
                { "Balanceread", "balanceread" },
                { "Balancewrite", "balancewrite" },
                { "Balaoapp", "balaoapp" },
                { "Balaoref", "balaoref" },
                { "Gainwrite", "gainwrite" },
                { "Gainread", "gainread" },
                { "Gaindoapp", "gaindoapp" },
                { "Gaindoref", "gaindoref" },
                { "Invertwrite", "invertwrite" },
                { "Invertread", "invertread" },
                { "Invertdoapp", "invertdoapp" },
                { "Invertdoref", "invertdoref" },
                { "GainDiApp", "gain_di_app" },
                { "GainDiRef", "gain_di_ref" },
                { "GainEn", "gain_en" },
                { "GainEnDiApp", "gain_en_di_app" },
                { "GainEnDiRef", "gain_en_di_ref" },
                { "FlameEn", "flame_en" },
                { "FlameEnDiApp", "flame_en_di_app" },
                { "FlameEnDiRef", "flame_en_di_ref" },
                { "BiasEn", "bias_en" },
                { "BiasEnDiApp", "bias_en_di_app" },
                { "BiasEnDiRef", "bias_en_di_ref" },
                { "BridgeVoltRead", "bridge_volt_read" },
                { "BridgeVoltWrite", "bridge_volt_write" },
                { "BridgeVoltAoapp", "bridge_volt_aoapp" },
                { "BridgeVoltAoref", "bridge_volt_aoref" },
                { "BridgeCurrentRead", "bridge_current_read" },
                { "BridgeCurrentAiapp", "bridge_current_aiapp" },
                { "BridgeCurrentAiref", "bridge_current_airef" },
                { "BridgeEnableWrite", "bridge_enable_write" },
                { "BridgeEnableRead", "bridge_enable_read" },
                { "BridgeEnableDoapp", "bridge_enable_doapp" },
                { "BridgeEnableDoref", "bridge_enable_doref" },
                { "BridgeGainWrite", "bridge_gain_write" },
                { "BridgeGainRead", "bridge_gain_read" },
                { "BridgeGainAoapp", "bridge_gain_aoapp" },
                { "BridgeGainAoref", "bridge_gain_aoref" },
                { "BridgeVoltaiRead", "bridge_voltai_read" },
                { "BridgeVoltAiapp", "bridge_volt_aiapp" },
                { "BridgeVoltAiref", "bridge_volt_airef" },
                { "BridgePowerRead", "bridge_power_read" },
                { "BridgePowerAiapp", "bridge_power_aiapp" },
                { "BridgePowerAiref", "bridge_power_airef" },
                { "BridgeCarrier", "bridge_carrier" },
                { "BridgeSetcarrier", "bridge_setcarrier" }
            };
        }
        
        /// <summary>
        /// Overrides the base member. Buddy compares this value with the controller's HrdwrId to
        /// pair the two records.
        /// </summary>
        override public string HrdwrId
        {
            get { return Field<string>("hrdwr_id"); }
            set { SetField("hrdwr_id", value); }
        }
        /// <summary>
        /// A non-nullable int, unlike most columns here. Parent uses it to find the owning
        /// MxApplication by its Id.
        /// </summary>
        public int ApplicationId
        {
            get { return Field<int>("application_id"); }
            set { SetField("application_id", value); }
        }
        /// <summary>
        /// A non-nullable int. WriteCfgBinary writes it as decimal text rather than as a binary
        /// integer, so Id 12 becomes the string "12".
        /// </summary>
        public int Id
        {
            get { return Field<int>("id"); }
            set { SetField("id", value); }
        }
        /// <summary>
        /// WriteCfgBinary writes a null as the integer 0.
        /// </summary>
        public int? Ezid
        {
            get { return Field<int?>("ezid"); }
            set { SetField("ezid", value); }
        }
        public string Name
        {
            get { return Field<string>("name"); }
            set { SetField("name", value); }
        }
        public int? Type
        {
            get { return Field<int?>("type"); }
            set { SetField("type", value); }
        }
        public string Ezname
        {
            get { return Field<string>("ezname"); }
            set { SetField("ezname", value); }
        }
        public double? Meas
        {
            get { return Field<double?>("meas"); }
            set { SetField("meas", value); }
        }
        public int? Measapp
        {
            get { return Field<int?>("measapp"); }
            set { SetField("measapp", value); }
        }
        public int? Measref
        {
            get { return Field<int?>("measref"); }
            set { SetField("measref", value); }
        }
        public int? Status
        {
            get { return Field<int?>("status"); }
            set { SetField("status", value); }
        }
        /// <summary>
        /// WriteCfgBinary does not write this number directly. DetTypeToText turns it into text
        /// first, and a null is passed as -1, which gives "Unknown".
        /// </summary>
        public int? Dettype
        {
            get { return Field<int?>("dettype"); }
            set { SetField("dettype", value); }
        }
        /// <summary>
        /// Minsamp and Maxsamp are each written as a double, with 0.0 in place of null.
        /// </summary>
        public double? Minsamp
        {
            get { return Field<double?>("minsamp"); }
            set { SetField("minsamp", value); }
        }
        public double? Maxsamp
        {
            get { return Field<double?>("maxsamp"); }
            set { SetField("maxsamp", value); }
        }
        public int? ChromStatus
        {
            get { return Field<int?>("chrom_status"); }
            set { SetField("chrom_status", value); }
        }
        /// <summary>
        /// WriteCfgBinary writes a null as the empty string.
        /// </summary>
        public string Yunits
        {
            get { return Field<string>("yunits"); }
            set { SetField("yunits", value); }
        }
        /// <summary>
        /// Unlike the other numeric fields, a null is written as 1 rather than 0.
        /// </summary>
        public double? Ymult
        {
            get { return Field<double?>("ymult"); }
            set { SetField("ymult", value); }
        }
        /// <summary>
        /// Nullable bool, so null stays distinct from false. The other read/write flag columns
        /// below are typed the same way.
        /// </summary>
        public bool? Dobalance
        {
            get { return Field<bool?>("dobalance"); }
            set { SetField("dobalance", value); }
        }
        public double? Dobalancelimit
        {
            get { return Field<double?>("dobalancelimit"); }
            set { SetField("dobalancelimit", value); }
        }
        public bool? Flame
        {
            get { return Field<bool?>("flame"); }
            set { SetField("flame", value); }
        }
        public int? Flamediapp
        {
            get { return Field<int?>("flamediapp"); }
            set { SetField("flamediapp", value); }
        }
        public int? Flamediref
        {
            get { return Field<int?>("flamediref"); }
            set { SetField("flamediref", value); }
        }
        public bool? Manigwrite
        {
            get { return Field<bool?>("manigwrite"); }
            set { SetField("manigwrite", value); }
        }
        public bool? Manigread
        {
            get { return Field<bool?>("manigread"); }
            set { SetField("manigread", value); }
        }
        public int? Mandoapp
        {
            get { return Field<int?>("mandoapp"); }
            set { SetField("mandoapp", value); }
        }
        public int? Mandoref
        {
            get { return Field<int?>("mandoref"); }
            set { SetField("mandoref", value); }
        }
        public bool? Disablewrite
        {
            get { return Field<bool?>("disablewrite"); }
            set { SetField("disablewrite", value); }
        }
        public bool? Disableread
        {
            get { return Field<bool?>("disableread"); }
            set { SetField("disableread", value); }
        }
        public int? Disdoapp
        {
            get { return Field<int?>("disdoapp"); }
            set { SetField("disdoapp", value); }
        }
        public int? Disdoref
        {
            get { return Field<int?>("disdoref"); }
            set { SetField("disdoref", value); }
        }
        public double? BalanceSig
        {
            get { return Field<double?>("balance_sig"); }
            set { SetField("balance_sig", value); }
        }
        public int? Balaiapp
        {
            get { return Field<int?>("balaiapp"); }
            set { SetField("balaiapp", value); }
        }
        public int? Balairef
        {
            get { return Field<int?>("balairef"); }
            set { SetField("balairef", value); }
        }
        public double? Balanceread
        {
            get { return Field<double?>("balanceread"); }
            set { SetField("balanceread", value); }
        }
        public double? Balancewrite
        {
            get { return Field<double?>("balancewrite"); }
            set { SetField("balancewrite", value); }
        }
        public int? Balaoapp
        {
            get { return Field<int?>("balaoapp"); }
            set { SetField("balaoapp", value); }
        }
        public int? Balaoref
        {
            get { return Field<int?>("balaoref"); }
            set { SetField("balaoref", value); }
        }
        public bool? Gainwrite
        {
            get { return Field<bool?>("gainwrite"); }
            set { SetField("gainwrite", value); }
        }
        public bool? Gainread
        {
            get { return Field<bool?>("gainread"); }
            set { SetField("gainread", value); }
        }
        public int? Gaindoapp
        {
            get { return Field<int?>("gaindoapp"); }
            set { SetField("gaindoapp", value); }
        }
        public int? Gaindoref
        {
            get { return Field<int?>("gaindoref"); }
            set { SetField("gaindoref", value); }
        }
        public bool? Invertwrite
        {
            get { return Field<bool?>("invertwrite"); }
            set { SetField("invertwrite", value); }
        }
        public bool? Invertread
        {
            get { return Field<bool?>("invertread"); }
            set { SetField("invertread", value); }
        }
        public int? Invertdoapp
        {
            get { return Field<int?>("invertdoapp"); }
            set { SetField("invertdoapp", value); }
        }
        public int? Invertdoref
        {
            get { return Field<int?>("invertdoref"); }
            set { SetField("invertdoref", value); }
        }
        public int? GainDiApp
        {
            get { return Field<int?>("gain_di_app"); }
            set { SetField("gain_di_app", value); }
        }
        public int? GainDiRef
        {
            get { return Field<int?>("gain_di_ref"); }
            set { SetField("gain_di_ref", value); }
        }
        public bool? GainEn
        {
            get { return Field<bool?>("gain_en"); }
            set { SetField("gain_en", value); }
        }
        public int? GainEnDiApp
        {
            get { return Field<int?>("gain_en_di_app"); }
            set { SetField("gain_en_di_app", value); }
        }
        public int? GainEnDiRef
        {
            get { return Field<int?>("gain_en_di_ref"); }
            set { SetField("gain_en_di_ref", value); }
        }
        public bool? FlameEn
        {
            get { return Field<bool?>("flame_en"); }
            set { SetField("flame_en", value); }
        }
        public int? FlameEnDiApp
        {
            get { return Field<int?>("flame_en_di_app"); }
            set { SetField("flame_en_di_app", value); }
        }
        public int? FlameEnDiRef
        {
            get { return Field<int?>("flame_en_di_ref"); }
            set { SetField("flame_en_di_ref", value); }
        }
        public bool? BiasEn
        {
            get { return Field<bool?>("bias_en"); }
            set { SetField("bias_en", value); }
        }
        public int? BiasEnDiApp
        {
            get { return Field<int?>("bias_en_di_app"); }
            set { SetField("bias_en_di_app", value); }
        }
        public int? BiasEnDiRef
        {
            get { return Field<int?>("bias_en_di_ref"); }
            set { SetField("bias_en_di_ref", value); }
        }
        public double? BridgeVoltRead
        {
            get { return Field<double?>("bridge_volt_read"); }
            set { SetField("bridge_volt_read", value); }
        }
        public double? BridgeVoltWrite
        {
            get { return Field<double?>("bridge_volt_write"); }
            set { SetField("bridge_volt_write", value); }
        }
        public int? BridgeVoltAoapp
        {
            get { return Field<int?>("bridge_volt_aoapp"); }
            set { SetField("bridge_volt_aoapp", value); }
        }
        public int? BridgeVoltAoref
        {
            get { return Field<int?>("bridge_volt_aoref"); }
            set { SetField("bridge_volt_aoref", value); }
        }
        public double? BridgeCurrentRead
        {
            get { return Field<double?>("bridge_current_read"); }
            set { SetField("bridge_current_read", value); }
        }
        public int? BridgeCurrentAiapp
        {
            get { return Field<int?>("bridge_current_aiapp"); }
            set { SetField("bridge_current_aiapp", value); }
        }
        public int? BridgeCurrentAiref
        {
            get { return Field<int?>("bridge_current_airef"); }
            set { SetField("bridge_current_airef", value); }
        }
        public bool? BridgeEnableWrite
        {
            get { return Field<bool?>("bridge_enable_write"); }
            set { SetField("bridge_enable_write", value); }
        }
        public bool? BridgeEnableRead
        {
            get { return Field<bool?>("bridge_enable_read"); }
            set { SetField("bridge_enable_read", value); }
        }
        public int? BridgeEnableDoapp
        {
            get { return Field<int?>("bridge_enable_doapp"); }
            set { SetField("bridge_enable_doapp", value); }
        }
        public int? BridgeEnableDoref
        {
            get { return Field<int?>("bridge_enable_doref"); }
            set { SetField("bridge_enable_doref", value); }
        }
        public double? BridgeGainWrite
        {
            get { return Field<double?>("bridge_gain_write"); }
            set { SetField("bridge_gain_write", value); }
        }
        public double? BridgeGainRead
        {
            get { return Field<double?>("bridge_gain_read"); }
            set { SetField("bridge_gain_read", value); }
        }
        public int? BridgeGainAoapp
        {
            get { return Field<int?>("bridge_gain_aoapp"); }
            set { SetField("bridge_gain_aoapp", value); }
        }
        public int? BridgeGainAoref
        {
            get { return Field<int?>("bridge_gain_aoref"); }
            set { SetField("bridge_gain_aoref", value); }
        }
        /// <summary>
        /// Backed by bridge_voltai_read, a different column from BridgeVoltRead's bridge_volt_read.
        /// Both are nullable doubles, so it is easy to mix them up.
        /// </summary>
        public double? BridgeVoltaiRead
        {
            get { return Field<double?>("bridge_voltai_read"); }
            set { SetField("bridge_voltai_read", value); }
        }
        public int? BridgeVoltAiapp
        {
            get { return Field<int?>("bridge_volt_aiapp"); }
            set { SetField("bridge_volt_aiapp", value); }
        }
        public int? BridgeVoltAiref
        {
            get { return Field<int?>("bridge_volt_airef"); }
            set { SetField("bridge_volt_airef", value); }
        }
        public double? BridgePowerRead
        {
            get { return Field<double?>("bridge_power_read"); }
            set { SetField("bridge_power_read", value); }
        }
        public int? BridgePowerAiapp
        {
            get { return Field<int?>("bridge_power_aiapp"); }
            set { SetField("bridge_power_aiapp", value); }
        }
        public int? BridgePowerAiref
        {
            get { return Field<int?>("bridge_power_airef"); }
            set { SetField("bridge_power_airef", value); }
        }
        /// <summary>
        /// Nullable int, while the similarly named BridgeSetcarrier just below is a nullable bool.
        /// </summary>
        public int? BridgeCarrier
        {
            get { return Field<int?>("bridge_carrier"); }
            set { SetField("bridge_carrier", value); }
        }
        public bool? BridgeSetcarrier
        {
            get { return Field<bool?>("bridge_setcarrier"); }
            set { SetField("bridge_setcarrier", value); }
        }

        /// <summary>
        /// Searches every MxApplication for the one whose Id equals this ApplicationId.
        /// Enumerable.First throws InvalidOperationException if none matches, and the first match
        /// wins if several share the Id.
        /// </summary>
        public MxApplication Parent()
        {
            return All<MxApplication>().First(bo => bo.Id == ApplicationId);
        }

        /// <summary>
        /// Pairs this detector with the MxSysController whose HrdwrId is equal as a string. If both
        /// values are null they also match, because string == treats two nulls as equal. First
        /// throws if no controller matches.
        /// </summary>
        public MxSysController Buddy()
        {
            return All<MxSysController>().First(bo => bo.HrdwrId == HrdwrId);
        }

          
        /// <summary>
        /// Writes a header (type 4, the name "[CConfigDetector]" and version 1) and then nine
        /// fields in a fixed order, with no length or field count. A reader must consume them in
        /// exactly this order and with these types. Reordering, adding or retyping a write breaks
        /// every existing reader of the format.
        /// </summary>
        public void WriteCfgBinary(BinaryWriter bw)
        {
            // The header values are hard-coded. EntityType is an int and EntityVersion a UInt32,
            // so each one takes four bytes through BinaryWriter.Write.
            int EntityType = 4;
            string EntityName = "[CConfigDetector]";
            UInt32 EntityVersion = (UInt32)1;

            bw.Write(EntityType);
            // WriteString is not a BinaryWriter method here but comes from an extension, so its
            // byte layout is set there. Every string field below goes through it as well.
            bw.WriteString(EntityName); 
            bw.Write(EntityVersion);

            // FIELDS
            bw.WriteString(Name == null ? "" : Name);
            // Id is sent as text, unlike Ezid, which is written as a binary int.
            bw.WriteString(Id.ToString());  
            // The conditional mixes the literal 0 with a double, so its type is double and
            // Write(double) is chosen. A null Minsamp therefore still takes eight bytes as 0.0.
            bw.Write(Minsamp == null ? 0 : (double)Minsamp);                   
            bw.Write(Maxsamp == null ? 0 : (double)Maxsamp);
            bw.WriteString(Ezname == null ? "" : Ezname);
            // Here the conditional's type is int, so Write(int) writes four bytes, and a null Ezid
            // becomes 0.
            bw.Write(Ezid == null ? 0 : (int)Ezid);
            bw.WriteString(Yunits == null ? "" : Yunits);
            // The default is 1, so with no Ymult set a reader sees a multiplier of 1.0.
            bw.Write(Ymult == null ? 1 : (double)Ymult);
            // The last field is always a string. A null or unlisted Dettype gives "Unknown".
            bw.WriteString(DetTypeToText(Dettype == null ? -1 : (int)Dettype)); 
        }

        /// <summary>
        /// Maps a detector type number to a label in two steps. The outer switch handles 0, 1, 255
        /// and 256, and every other value drops to an inner switch. Any number that neither switch
        /// lists keeps the starting value "Unknown".
        /// </summary>
        private string DetTypeToText(int number)
        {
            string ret = "Unknown";
            switch (number)
            {
                // Tested first. For example, 1 returns "FID" and never reaches the inner switch.
                case (0): ret = "TCD"; break;
                    case (1): ret = "FID"; break;
                    case (255):ret = "TCD/ITC"; break;
                    case (256):ret = "FID/FPD"; break;
                    // Only values other than 0, 1, 255 and 256 get here. The inner switch may
                    // overwrite ret, and the outer break then ends the method.
                    default: 
                    switch (number)
                    {
                        // Both 7 and 8 break without assigning, so they give "Unknown", the same
                        // as any unlisted value.
                        case (7) :
                        case (8): break;
                        // Several numbers share a label: 0, 6 and 65 all give "TCD", and 1 and 5
                        // both give "FID".
                        case (6):  ret = "TCD"; break;
                        case (5):   ret = "FID"; break;
                        case (9):  ret = "Filament"; break;
                        case (10):  ret = "FPD"; break;
                        case (11):   ret = "Universal"; break;
                        case (65): ret = "TCD"; break;
                        default: break;
                    }
                    break;
            }
            return ret;
        }



          /// <summary>
          /// Returns every analog input record whose SubModuleType and PicNumber both equal this
          /// detector's. The result is a new array built on each call, and it is empty when none
          /// match.
          /// </summary>
          public MxAppAnalogInput[] UsedAnalogInput()
        {
            return All<MxAppAnalogInput>().Where(ai => (ai.SubModuleType == this.SubModuleType) && (ai.PicNumber == this.PicNumber)).ToArray();
        }

          /// <summary>
          /// Applies the same SubModuleType and PicNumber match to analog outputs.
          /// </summary>
          public MxAppAnalogOutput[] UsedAnalogOutput()
          {
              return All<MxAppAnalogOutput>().Where(ai => (ai.SubModuleType == this.SubModuleType) && (ai.PicNumber == this.PicNumber)).ToArray();
          }

          /// <summary>
          /// Applies the same SubModuleType and PicNumber match to digital inputs.
          /// </summary>
          public MxAppDigitalInput[] UsedDigitalInput()
        {
            return All<MxAppDigitalInput>().Where(ai => (ai.SubModuleType == this.SubModuleType) && (ai.PicNumber == this.PicNumber)).ToArray();
        }

          /// <summary>
          /// Applies the same SubModuleType and PicNumber match to digital outputs.
          /// </summary>
          public MxAppDigitalOutput[] UsedDigitalOutput()
          {
              return All<MxAppDigitalOutput>().Where(ai => (ai.SubModuleType == this.SubModuleType) && (ai.PicNumber == this.PicNumber)).ToArray();
          }

          
    }
}
