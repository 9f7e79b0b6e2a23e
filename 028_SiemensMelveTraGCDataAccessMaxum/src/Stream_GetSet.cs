/*
 * Represents rows of the stream and stream_method tables as typed objects, and supplies a
 * converter from analyzer device-type codes to AnalyzerDeviceType values. MxStream and
 * MxStreamMethod follow one pattern: a static map from property names to column names, properties
 * that go through Field<T>/SetField<T>, and navigation methods that filter All<T>() by shared key
 * columns. Both override Delete to remove dependent rows first and only then call base.Delete. The
 * calls nest: deleting a stream deletes each stream-method pair, and each pair first deletes its
 * chrom peak rows. AnalyzerDeviceTypeMap resolves three exact codes and otherwise keeps only bits
 * 4 to 7 of the code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Dynamic;
using System.Linq;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
    #region stream Business Object
    /// <summary>
    /// A stream is identified by ApplicationId plus StreamId, both non-nullable Int32. The
    /// dependent lookups below match children on exactly this pair, while Parent uses ApplicationId
    /// alone.
    /// </summary>
    public class MxStream : BOBase<MxStream>
    {
        public static string TableName = "stream";
        public static string FieldNames = "*";

        /// <summary>
        /// Each key is a property name spelled exactly as declared below, for example
        /// CurrentCyctime to current_cyctime. Each value must equal the string that property passes
        /// to Field and SetField. A key listed twice throws during type initialization.
        /// </summary>
        static MxStream()
        {
            Property2FieldMap = new Dictionary<string, string>
            {
                
                {"ApplicationId","application_id"},
                {"StreamId","stream_id"},
                {"SvApp","sv_app"},
                {"SvId","sv_id"},
                {"Sv2App","sv2_app"},
                {"Sv2Id","sv2_id"},
                {"Sv3App","sv3_app"},
                {"Sv3Id","sv3_id"},
                {"Sv4App","sv4_app"},
                {"Sv4Id","sv4_id"},
                {"Sv5App","sv5_app"},
                {"Sv5Id","sv5_id"},
                {"Sv6App","sv6_app"},
                {"Sv6Id","sv6_id"},
                {"StreamName","stream_name"},
                {"Calibrate","calibrate"},
                {"PurgeTime","purge_time"},
                {"CurrError","curr_error"},
                {"PrevError","prev_error"},
                {"CurrWarning","curr_warning"},
                {"PrevWarning","prev_warning"},
                {"CurrErrorType","curr_error_type"},
                {"PrevErrorType","prev_error_type"},
                {"ClearResults","clear_results"},
                {"CurrentCyctime","current_cyctime"},
                {"PreviousCyctime","previous_cyctime"},
                {"BinHdr","bin_hdr"},
                {"CompleteFlag","complete_flag"},
                {"CompleteTime","complete_time"},
                {"StreamStatus","stream_status"},
                {"StreamStatusMsg","stream_status_msg"},
                {"EocReadme","eoc_readme"},
                {"ReadmeSec","readme_sec"},
                {"Runevent","runevent"},
                {"Setalarm","setalarm"},
                
            };
        }

        #region Column Properties
        public Int32 ApplicationId
        { 
            get {return Field<Int32>("application_id");}
            set { SetField<Int32>("application_id", value);} 
        }
        public Int32 StreamId
        { 
            get {return Field<Int32>("stream_id");}
            set { SetField<Int32>("stream_id", value);} 
        }
        /// <summary>
        /// The sv through sv6 columns come in app/id pairs, each half a separate nullable int.
        /// Nothing in this class resolves them to other rows, so they are carried as plain numbers.
        /// </summary>
        public Int32? SvApp
        { 
            get {return Field<Nullable<Int32>>("sv_app");}
            set { SetField<Nullable<Int32>>("sv_app", value);} 
        }
        public Int32? SvId
        { 
            get {return Field<Nullable<Int32>>("sv_id");}
            set { SetField<Nullable<Int32>>("sv_id", value);} 
        }
        public Int32? Sv2App
        { 
            get {return Field<Nullable<Int32>>("sv2_app");}
            set { SetField<Nullable<Int32>>("sv2_app", value);} 
        }
        public Int32? Sv2Id
        { 
            get {return Field<Nullable<Int32>>("sv2_id");}
            set { SetField<Nullable<Int32>>("sv2_id", value);} 
        }
        public Int32? Sv3App
        { 
            get {return Field<Nullable<Int32>>("sv3_app");}
            set { SetField<Nullable<Int32>>("sv3_app", value);} 
        }
        public Int32? Sv3Id
        { 
            get {return Field<Nullable<Int32>>("sv3_id");}
            set { SetField<Nullable<Int32>>("sv3_id", value);} 
        }
        public Int32? Sv4App
        { 
            get {return Field<Nullable<Int32>>("sv4_app");}
            set { SetField<Nullable<Int32>>("sv4_app", value);} 
        }
        public Int32? Sv4Id
        { 
            get {return Field<Nullable<Int32>>("sv4_id");}
            set { SetField<Nullable<Int32>>("sv4_id", value);} 
        }
        public Int32? Sv5App
        { 
            get {return Field<Nullable<Int32>>("sv5_app");}
            set { SetField<Nullable<Int32>>("sv5_app", value);} 
        }
        public Int32? Sv5Id
        { 
            get {return Field<Nullable<Int32>>("sv5_id");}
            set { SetField<Nullable<Int32>>("sv5_id", value);} 
        }
        public Int32? Sv6App
        { 
            get {return Field<Nullable<Int32>>("sv6_app");}
            set { SetField<Nullable<Int32>>("sv6_app", value);} 
        }
        public Int32? Sv6Id
        { 
            get {return Field<Nullable<Int32>>("sv6_id");}
            set { SetField<Nullable<Int32>>("sv6_id", value);} 
        }
        public String StreamName
        { 
            get {return Field<String>("stream_name");}
            set { SetField<String>("stream_name", value);} 
        }
        public Boolean? Calibrate
        { 
            get {return Field<Nullable<Boolean>>("calibrate");}
            set { SetField<Nullable<Boolean>>("calibrate", value);} 
        }
        public Double? PurgeTime
        { 
            get {return Field<Nullable<Double>>("purge_time");}
            set { SetField<Nullable<Double>>("purge_time", value);} 
        }
        public Int32? CurrError
        { 
            get {return Field<Nullable<Int32>>("curr_error");}
            set { SetField<Nullable<Int32>>("curr_error", value);} 
        }
        public Int32? PrevError
        { 
            get {return Field<Nullable<Int32>>("prev_error");}
            set { SetField<Nullable<Int32>>("prev_error", value);} 
        }
        public Int32? CurrWarning
        { 
            get {return Field<Nullable<Int32>>("curr_warning");}
            set { SetField<Nullable<Int32>>("curr_warning", value);} 
        }
        public Int32? PrevWarning
        { 
            get {return Field<Nullable<Int32>>("prev_warning");}
            set { SetField<Nullable<Int32>>("prev_warning", value);} 
        }
        public String CurrErrorType
        { 
            get {return Field<String>("curr_error_type");}
            set { SetField<String>("curr_error_type", value);} 
        }
        public String PrevErrorType
        { 
            get {return Field<String>("prev_error_type");}
            set { SetField<String>("prev_error_type", value);} 
        }
        public Boolean? ClearResults
        { 
            get {return Field<Nullable<Boolean>>("clear_results");}
            set { SetField<Nullable<Boolean>>("clear_results", value);} 
        }
        /// <summary>
        /// The getter reads the column as DateTime? and converts it to DateTimeUnit through an
        /// explicit cast, which relies on a conversion operator defined on DateTimeUnit. The setter
        /// hands the DateTimeUnit to SetField unchanged, so the two directions use different type
        /// arguments.
        /// </summary>
        public DateTimeUnit CurrentCyctime
        { 
            get {return (DateTimeUnit)Field<Nullable<DateTime>>("current_cyctime");}
            set { SetField<DateTimeUnit>("current_cyctime", value);} 
        }
        /// <summary>
        /// Same read and write pairing as CurrentCyctime, against the previous_cyctime column. A
        /// change to one of the two should normally be mirrored in the other.
        /// </summary>
        public DateTimeUnit PreviousCyctime
        { 
            get {return (DateTimeUnit)Field<Nullable<DateTime>>("previous_cyctime");}
            set { SetField<DateTimeUnit>("previous_cyctime", value);} 
        }
        /// <summary>
        /// Raw header bytes are returned as Field gives them. No decoding is done here.
        /// </summary>
        public Byte[] BinHdr
        { 
            get {return Field<Byte[]>("bin_hdr");}
            set { SetField<Byte[]>("bin_hdr", value);} 
        }
        public Boolean? CompleteFlag
        { 
            get {return Field<Nullable<Boolean>>("complete_flag");}
            set { SetField<Nullable<Boolean>>("complete_flag", value);} 
        }
        public DateTime? CompleteTime
        { 
            get {return Field<Nullable<DateTime>>("complete_time");}
            set { SetField<Nullable<DateTime>>("complete_time", value);} 
        }
        public Int32? StreamStatus
        { 
            get {return Field<Nullable<Int32>>("stream_status");}
            set { SetField<Nullable<Int32>>("stream_status", value);} 
        }
        public String StreamStatusMsg
        { 
            get {return Field<String>("stream_status_msg");}
            set { SetField<String>("stream_status_msg", value);} 
        }
        public Boolean? EocReadme
        { 
            get {return Field<Nullable<Boolean>>("eoc_readme");}
            set { SetField<Nullable<Boolean>>("eoc_readme", value);} 
        }
        public Int32? ReadmeSec
        { 
            get {return Field<Nullable<Int32>>("readme_sec");}
            set { SetField<Nullable<Int32>>("readme_sec", value);} 
        }
        public Int32? Runevent
        { 
            get {return Field<Nullable<Int32>>("runevent");}
            set { SetField<Nullable<Int32>>("runevent", value);} 
        }
        public Int32? Setalarm
        { 
            get {return Field<Nullable<Int32>>("setalarm");}
            set { SetField<Nullable<Int32>>("setalarm", value);} 
        }
 
        #endregion
        
        #region Navigation Properties

        /// <summary>
        /// Parent() - gets object parent BO
        /// </summary>
        public MxApplication Parent()
        {
            // Looks the owner up in DAL.Applications instead of through All<T>(), comparing only
            // ApplicationId with the application's Id. First throws InvalidOperationException when
            // no application carries that Id.
            return DAL.Applications.First(mx => mx.Id == this.ApplicationId);
        }


        /// <summary>
        /// StreamMethodPairs() - gets object dependent BO
        /// </summary>
        public MxStreamMethod[] StreamMethodPairs()
        {
            // Filters on both key columns and materializes the result with ToArray. The caller
            // therefore gets a new array, which is empty rather than null when the stream has no
            // pairs.
            return this.All<MxStreamMethod>().Where(mx => mx.ApplicationId == this.ApplicationId 
            	&& mx.StreamId == this.StreamId).ToArray();
        }

        /// <summary>
        /// Latest_Results() - gets object dependent BO
        /// </summary>
        public MxResult[] Latest_Results()
        {
            // Same filter applied to results. A stream with ApplicationId 1 and StreamId 3 returns
            // every result with ApplicationId 1 and StreamId 3, and none from stream 3 of another
            // application.
            return this.All<MxResult>().Where(mx => mx.ApplicationId == this.ApplicationId 
            	&& mx.StreamId == this.StreamId).ToArray();
        }

        /// <summary>
        /// Latest_Chromatograms() - gets object dependent BO
        /// </summary>
        public MxChromatogram[] Latest_Chromatograms()
        {
            // Same filter applied to chromatograms, again returning an empty array when nothing
            // matches.
            return this.All<MxChromatogram>().Where(mx => mx.ApplicationId == this.ApplicationId 
            	&& mx.StreamId == this.StreamId).ToArray();
        }


        #endregion

        /// <summary>
        /// Deletes children in a fixed order before the stream row: stream-method pairs (each of
        /// which first removes its chrom peak rows), then results, then chromatograms. This way no
        /// rows keyed by this stream's ApplicationId and StreamId are left behind when base.Delete
        /// runs.
        /// </summary>
        public override void Delete()
        {
            // Each lookup has already been copied into an array by ToArray before the first Delete
            // call, so deleting children cannot change the sequence being walked.
            this.StreamMethodPairs().ForEach((Action<MxStreamMethod>)(bo => bo.Delete()));
            this.Latest_Results().ForEach((Action<MxResult>)(bo => bo.Delete()));
            this.Latest_Chromatograms().ForEach((Action<MxChromatogram>)(bo => bo.Delete()));

            // Reached only if every child deletion above returned normally. An exception from any
            // of them stops the method there: this stream row stays, and children deleted before
            // the failure are not restored by this code.
            base.Delete();
        }
    }
    #endregion
    
    #region stream_method Business Object
    /// <summary>
    /// One row per stream and method combination, identified by ApplicationId, StreamId and
    /// MethodId, all non-nullable. TableName and FieldNames use the new modifier, so they hide any
    /// same-named static inherited from the base rather than replacing it. Code that reads the name
    /// through the base type does not see these values.
    /// </summary>
    public class MxStreamMethod : BOBase<MxStreamMethod>
    {
        public new static string TableName = "stream_method";
        public new static string FieldNames = "*";

        static MxStreamMethod()
        {
            Property2FieldMap = new Dictionary<string, string>
            {
                
                {"ApplicationId","application_id"},
                {"StreamId","stream_id"},
                {"MethodId","method_id"},
                {"Enable","enable"},
                {"Automvr","automvr"},
                {"Autolog","autolog"},
                {"Mvrpgm","mvrpgm"},
                {"Status","status"},
                {"Autotrt","autotrt"},
                {"Lognow","lognow"},
                {"Mvrnow","mvrnow"},
                {"Trtnow","trtnow"},
                {"Hostref","hostref"},
                
            };
        }

        #region Column Properties
        public Int32 ApplicationId
        { 
            get {return Field<Int32>("application_id");}
            set { SetField<Int32>("application_id", value);} 
        }
        public Int32 StreamId
        { 
            get {return Field<Int32>("stream_id");}
            set { SetField<Int32>("stream_id", value);} 
        }
        /// <summary>
        /// Non-nullable here, unlike the MethodId of MxSequenceEntry. A pair therefore always
        /// carries a concrete method number.
        /// </summary>
        public Int32 MethodId
        { 
            get {return Field<Int32>("method_id");}
            set { SetField<Int32>("method_id", value);} 
        }
        public Boolean? Enable
        { 
            get {return Field<Nullable<Boolean>>("enable");}
            set { SetField<Nullable<Boolean>>("enable", value);} 
        }
        public Boolean? Automvr
        { 
            get {return Field<Nullable<Boolean>>("automvr");}
            set { SetField<Nullable<Boolean>>("automvr", value);} 
        }
        public Boolean? Autolog
        { 
            get {return Field<Nullable<Boolean>>("autolog");}
            set { SetField<Nullable<Boolean>>("autolog", value);} 
        }
        public Int32? Mvrpgm
        { 
            get {return Field<Nullable<Int32>>("mvrpgm");}
            set { SetField<Nullable<Int32>>("mvrpgm", value);} 
        }
        public String Status
        { 
            get {return Field<String>("status");}
            set { SetField<String>("status", value);} 
        }
        public Boolean? Autotrt
        { 
            get {return Field<Nullable<Boolean>>("autotrt");}
            set { SetField<Nullable<Boolean>>("autotrt", value);} 
        }
        public Boolean? Lognow
        { 
            get {return Field<Nullable<Boolean>>("lognow");}
            set { SetField<Nullable<Boolean>>("lognow", value);} 
        }
        public Int32? Mvrnow
        { 
            get {return Field<Nullable<Int32>>("mvrnow");}
            set { SetField<Nullable<Int32>>("mvrnow", value);} 
        }
        public Boolean? Trtnow
        { 
            get {return Field<Nullable<Boolean>>("trtnow");}
            set { SetField<Nullable<Boolean>>("trtnow", value);} 
        }
        public Int32? Hostref
        { 
            get {return Field<Nullable<Int32>>("hostref");}
            set { SetField<Nullable<Int32>>("hostref", value);} 
        }
 
        #endregion
        
        #region Navigation Properties

        /// <summary>
        /// Stream() - gets object dependent BO
        /// </summary>
        public MxStream Stream()
        {
            // Both sides are non-nullable Int32, so a match needs equal ApplicationId and
            // StreamId. First throws if the owning stream row is not among All<MxStream>().
            return this.All<MxStream>().First(mx => mx.ApplicationId == this.ApplicationId 
            	&& mx.StreamId == this.StreamId);
        }

        /// <summary>
        /// Method() - gets object dependent BO
        /// </summary>
        public MxMethod Method()
        {
            // Compares this pair's MethodId with MxMethod.Id within the same application, and
            // throws through First when no method matches.
            return this.All<MxMethod>().First(mx => mx.ApplicationId == this.ApplicationId 
            	&& mx.Id == this.MethodId);
        }

        /// <summary>
        /// EzchromResultChrompeak() - gets object dependent BO
        /// </summary>
        public MxEzchromResultChrompeak[] EzchromResultChrompeak()
        {
            // Matches all three key columns, so chrom peak rows for the same method on a different
            // stream, or for another method on this stream, are left out.
            return this.All<MxEzchromResultChrompeak>().Where(mx => mx.ApplicationId == this.ApplicationId 
            	&& mx.StreamId == this.StreamId
            	&& mx.MethodId == this.MethodId).ToArray();
        }


        #endregion
        
        /// <summary>
        /// Removes this pair's chrom peak rows before the pair row itself. When called from
        /// MxStream.Delete, this runs once per pair, before that stream's results and chromatograms
        /// are removed.
        /// </summary>
        public override void Delete()
        {
            this.EzchromResultChrompeak().ForEach((Action<MxEzchromResultChrompeak>)(bo => bo.Delete()));

            base.Delete();
        }
    }
    #endregion
}

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{

    /// <summary>
    /// Pairs each AnalyzerDeviceType with an int? code. It overrides ToEnum to normalize a raw code
    /// before passing it to the base lookup.
    /// </summary>
    public class AnalyzerDeviceTypeMap : EnumMap<AnalyzerDeviceType, int?>
    {
        public AnalyzerDeviceTypeMap()
        {
            // Class constructor defines the map property values
            this.DefaultEnum = AnalyzerDeviceType.Unknown;
            // Apart from 145 to 147, every value is a multiple of 16 with its low four bits clear,
            // which is the form the mask in ToEnum produces. DefaultEnum, set just above, is
            // Unknown, the same enum mapped to code 0.
            this.Map = new Dictionary<AnalyzerDeviceType, int?>()
            { 
              {AnalyzerDeviceType.Unknown, 0},
              {AnalyzerDeviceType.Maxum,     16},
              {AnalyzerDeviceType.AdhAttachedAnalyzer,      32},
              {AnalyzerDeviceType.NAU,   64},
              {AnalyzerDeviceType.MicroSAM,      96},
              {AnalyzerDeviceType.CGA,      112},
              {AnalyzerDeviceType.Quantra,      128},
              {AnalyzerDeviceType.PGC302, 145 },
              {AnalyzerDeviceType.PGC202, 146 },
              {AnalyzerDeviceType.PGC102, 147 }
            };
        }

        /// <summary>
        /// The three exact checks must stay ahead of the mask. Both 145 &amp; 0xF0 and 147 &amp;
        /// 0xF0 give 144, which has no entry in Map, so masking first would never yield a PGC
        /// value.
        /// </summary>
        public override AnalyzerDeviceType ToEnum(int? val)
        {
            if(val == 145)
                return AnalyzerDeviceType.PGC302;
            if (val == 146)
                return AnalyzerDeviceType.PGC202;
            if (val == 147)
                return AnalyzerDeviceType.PGC102;
            // Clears every bit except 4 to 7: 19 becomes 16 (Maxum in Map) and 130 becomes 128
            // (Quantra). Null is passed on as null. Codes of 256 and above also lose their higher
            // bits, so 272 & 0xF0 is 16.
            return base.ToEnum(val == null ? (int?)null : val & 0xF0);
        }

        /// <summary>
        /// Created once, when the type is initialized, and shared by every caller that uses X. It
        /// is an ordinary static field, so assigning it replaces the instance for all of them.
        /// </summary>
        public static AnalyzerDeviceTypeMap X = new AnalyzerDeviceTypeMap();
    }
}
