/*
 * Wraps one row of the method table, with typed properties over its columns, including several raw
 * byte blobs. Child records, namely channels, stream-method pairs and chrompeak results, are found
 * by matching both the application id and the method id. Delete removes the channels and
 * stream-method pairs before the row itself. GetBinCfg borrows the parent application's
 * configuration bytes. CalcMd5 hashes those bytes together with the method's own blobs and its
 * channels' blobs, in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Siemens.MelveTra.GC.CommonUtilities;
using Brimetia.PolyProvider;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
    public class MxMethod : BOBase<MxMethod>
    {
        public static string TableName = "method";
        public static string FieldNames = "*";

        static MxMethod()
        {
            Property2FieldMap = new Dictionary<string, string>
            {
                { "ApplicationId", "application_id" },
                { "Id", "method_id" },
                { "MethodType", "method_type" },
                { "CycleLength", "cycle_length" },
                { "InjectionLag", "injection_lag" },
                { "MethodName", "method_name" },
                { "FlaggedForDownload", "flagged_for_download" },
                { "AmountArea", "amount_area" },
                { "AcqAllChan", "acq_all_chan" },
                { "AutoUpdate", "auto_update" },
                { "CurrCal", "curr_cal" },
                { "RunType", "run_type" },
                { "BinRun", "bin_run" },
                { "BinCyc", "bin_cyc" },
                { "Enable", "enable" },
                { "BinBlh", "bin_blh" },
                { "BinBlf", "bin_blf" },
                { "CycleLengthTimeout", "cycle_length_timeout" }
            };
        }

        public int ApplicationId
        {
            get { return Field<int>("application_id"); }
            set { SetField<int>("application_id", value); }
        }

        /// <summary>
        /// Exposed as Id but stored in the method_id column, so both the map and these accessors
        /// use method_id.
        /// </summary>
        public int Id
        {
            get { return Field<int>("method_id"); }
            set { SetField<int>("method_id", value); }
        }

        public int? MethodType
        {
            get { return Field<int?>("method_type"); }
            set { SetField<int?>("method_type", value); }
        }

        public double? CycleLength
        {
            get { return Field<double?>("cycle_length"); }
            set { SetField<double?>("cycle_length", value); }
        }

        public double? InjectionLag
        {
            get { return Field<double?>("injection_lag"); }
            set { SetField<double?>("injection_lag", value); }
        }

        public string MethodName
        {
            get { return Field<string>("method_name"); }
            set { SetField<string>("method_name", value); }
        }

        public bool? FlaggedForDownload
        {
            get { return Field<bool?>("flagged_for_download"); }
            set { SetField<bool?>("flagged_for_download", value); }
        }

        public bool? AmountArea
        {
            get { return Field<bool?>("amount_area"); }
            set { SetField<bool?>("amount_area", value); }
        }

        public bool? AcqAllChan
        {
            get { return Field<bool?>("acq_all_chan"); }
            set { SetField<bool?>("acq_all_chan", value); }
        }

        public bool? AutoUpdate
        {
            get { return Field<bool?>("auto_update"); }
            set { SetField<bool?>("auto_update", value); }
        }

        public int? CurrCal
        {
            get { return Field<int?>("curr_cal"); }
            set { SetField<int?>("curr_cal", value); }
        }

        public int? RunType
        {
            get { return Field<int?>("run_type"); }
            set { SetField<int?>("run_type", value); }
        }

        public byte[] BinRun
        {
            get { return Field<byte[]>("bin_run"); }
            set { SetField<byte[]>("bin_run", value); }
        }

        public byte[] BinCyc
        {
            get { return Field<byte[]>("bin_cyc"); }
            set { SetField<byte[]>("bin_cyc", value); }
        }

        public bool? Enable
        {
            get { return Field<bool?>("enable"); }
            set { SetField<bool?>("enable", value); }
        }

        public byte[] BinBlh
        {
            get { return Field<byte[]>("bin_blh"); }
            set { SetField<byte[]>("bin_blh", value); }
        }

        public byte[] BinBlf
        {
            get { return Field<byte[]>("bin_blf"); }
            set { SetField<byte[]>("bin_blf", value); }
        }

        public double? CycleLengthTimeout
        {
            get { return Field<double?>("cycle_length_timeout"); }
            set { SetField<double?>("cycle_length_timeout", value); }
        }

        public MxApplication Parent()
            => All<MxApplication>().First(bo => bo.Id == ApplicationId);

        /// <summary>
        /// Deletes dependants first: every matching channel, then every stream-method pair, and
        /// only then this record through the base class. Channels and StreamMethodPairs return
        /// arrays built by ToArray, so deleting items does not alter the sequence being walked.
        /// </summary>
        public override void Delete()
        {
            Channels().ForEach(bo => bo.Delete());
            StreamMethodPairs().ForEach(bo => bo.Delete());
            base.Delete();
        }

        /// <summary>
        /// Matches on both ApplicationId and MethodId, so a channel from another application with
        /// the same method id is left out. Returns an empty array when nothing matches.
        /// </summary>
        public MxChannel[] Channels()
        {
            return All<MxChannel>().Where(c => c.ApplicationId == ApplicationId && c.MethodId == Id).ToArray();
        }

        public MxStreamMethod[] StreamMethodPairs()
        {
            return All<MxStreamMethod>().Where(mx => mx.ApplicationId == ApplicationId && mx.MethodId == Id).ToArray();
        }

        public MxEzchromResultChrompeak[] EzchromResultChrompeak()
        {
            return All<MxEzchromResultChrompeak>().Where(mx => mx.ApplicationId == ApplicationId && mx.MethodId == Id).ToArray();
        }

        /// <summary>
        /// Delegates to the parent application, so it throws just as Parent does when the
        /// application record is missing.
        /// </summary>
        public byte[] GetBinCfg()
        {
            return Parent().GetBinCfg();
        }

        /// <summary>
        /// Builds the list to hash in a fixed order: the application's configuration bytes, then
        /// BinCyc, BinRun and BinBlf, then for each channel, in Channels order, its nine blobs from
        /// BinInt to BinBln. With two channels the list holds 4 + 2 × 9 = 22 arrays. Reordering or
        /// adding entries changes the input handed to MD5Helper.
        /// </summary>
        public byte[] CalcMd5()
        {
            var args = new List<byte[]>() { GetBinCfg(), BinCyc, BinRun, BinBlf };
            args.AddRange(Channels().SelectMany(c => new byte[][] { c.BinInt, c.BinMif, c.BinNpk, c.BinGrp, c.BinPrf, c.BinMap, c.BinSmo, c.BinSds, c.BinBln }));
            return MD5Helper.CalcMd5(args);
        }
    }
}
