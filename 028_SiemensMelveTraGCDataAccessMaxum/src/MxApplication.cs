/*
 * Wraps one row of the application table as a business object. A static constructor registers
 * property-to-column names with the base class, and each property reads or writes its column
 * through the inherited Field, DoubleField and SetField helpers. Relation methods such as Streams,
 * Methods and the hardware lookups take every record of a type from All<T>() and keep those linked
 * to this Id, returning a new array on each call. RunningStream and RunningMethod combine Mode,
 * SneMode and the current stream or method id to find what is active. Delete removes dependants
 * before the row itself, and GetBinCfg writes selected child records into one binary block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.IO;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
    /// <summary>
    /// Business object for one application; child records refer back to it through its Id.
    /// </summary>
    public class MxApplication : BOBase<MxApplication>
    {

        /// <summary>
        /// Table name for application rows.
        /// </summary>
        public static string TableName = "application";

        /// <summary>
        /// A single "*" rather than a column list; the property accessors below still name each
        /// column themselves.
        /// </summary>
        public static string FieldNames = "*";

        /// <summary>
        /// Runs once for the type and fills Property2FieldMap with property name to column name
        /// pairs; the accessors pass column literals directly, so a renamed column must be changed
        /// both here and in its accessor.
        /// </summary>
        static MxApplication() {
            Property2FieldMap = new Dictionary<string, string>() { 
            {"Id", "application_id"}, 
            {"Name", "application_name"}, 
            {"Mode", "mode"}, 
            {"SneMode", "sne_mode"}, 
            {"ActiveApp", "active_app"}, 
            {"ActiveSequence", "active_sequence"}, 
            {"PausedApp", "paused_app"}, 
            {"PausedSequence", "paused_sequence"}, 
            {"EzchromReload", "ezchrom_reload"}, 
            {"CurrApp", "curr_app"}, 
            {"CurrSeq", "curr_seq"}, 
            {"CurrSeqPos", "curr_seq_pos"}, 
            {"NextApp", "next_app"}, 
            {"NextSeq", "next_seq"}, 
            {"NextSeqPos", "next_seq_pos"}, 
            {"IntApp", "int_app"}, 
            {"IntSeq", "int_seq"}, 
            {"IntSeqPos", "int_seq_pos"}, 
            {"CurrStreamId", "curr_stream_id"}, 
            {"CmApp", "cm_app"}, 
            {"CurrMethodId", "curr_method_id"}, 
            {"StreamPurgeClock", "stream_purge_clock"}, 
            {"Waitclock", "waitclock"}, 
            {"TotalCycle", "total_cycle"}, 
            {"InjectionLag", "injection_lag"}, 
            {"ClockTime", "clock_time"}, 
            {"CurrError", "curr_error"}, 
            {"CurrWarning", "curr_warning"}, 
            {"CurrErrorType", "curr_error_type"}, 
            {"Manualcalrun", "manualcalrun"}, 
            {"Autocal", "autocal"}, 
            {"AutocalApp", "autocal_app"}, 
            {"AutocalSeq", "autocal_seq"}, 
            {"MaxCalReps", "max_cal_reps"}, 
            {"Autoclear", "autoclear"}, 
            {"Inservice", "inservice"}, 
            {"Enable", "enable"}, 
            {"Master", "master"}, 
            {"SimClock", "sim_clock"}, 
            {"SynchSec", "synch_sec"}, 
            {"Continuouscycle", "continuouscycle"}, 
            {"AppStatus", "app_status"}, 
            {"AppStatusMsg", "app_status_msg"}, 
            {"NextStreamId", "next_stream_id"}, 
            {"CalStatus", "cal_status"}, 
            {"FaultDo", "fault_do"}, 
            {"WarningDo", "warning_do"}, 
            {"ApplicationType", "application_type"}, 
            {"StreamstepFlag", "streamstep_flag"}, 
            {"AutovalApp", "autoval_app"}, 
            {"AutovalSeq", "autoval_seq"}, 
            {"ValStatus", "val_status"}, 
            {"RemAnlzref", "rem_anlzref"}, 
            {"RemMaster", "rem_master"}, 
            {"MasterslaveDelay", "masterslave_delay"}, 
            {"MsWaitclock", "ms_waitclock"}, 
            {"Enabletrt", "enabletrt"}
            };
        }
        /// <summary>
        /// Non-nullable key; every relation method below filters child records against this value.
        /// </summary>
        public int Id {
            get { 
                return Field<int>("application_id");
            }
            set { 
                SetField<int>("application_id",value);
            }
        }
        public String Name {
            get { 
                return Field<String>("application_name");
            }
            set { 
                SetField<String>("application_name",value);
            }
        }
        /// <summary>
        /// Unlike the other Double? properties, the getter goes through DoubleField with an extra
        /// argument of 0 instead of Field&lt;Double?&gt;, while the setter still writes a nullable
        /// double.
        /// </summary>
        public Double? ClockTime {
            get { 
                return DoubleField("clock_time",0);
            }
            set { 
                SetField<Double?>("clock_time",value);
            }
        }
        /// <summary>
        /// Nullable; RunningStream and RunningMethod treat the application as idle only when this
        /// and SneMode both equal 0.
        /// </summary>
        public Int32? Mode {
            get { 
                return Field<Int32?>("mode");
            }
            set { 
                SetField<Int32?>("mode",value);
            }
        }
        /// <summary>
        /// IsRunning checks this column for the value 1.
        /// </summary>
        public Int32? SneMode {
            get { 
                return Field<Int32?>("sne_mode");
            }
            set { 
                SetField<Int32?>("sne_mode",value);
            }
        }
        public Int32? ActiveApp {
            get { 
                return Field<Int32?>("active_app");
            }
            set { 
                SetField<Int32?>("active_app",value);
            }
        }
        public Int32? ActiveSequence {
            get { 
                return Field<Int32?>("active_sequence");
            }
            set { 
                SetField<Int32?>("active_sequence",value);
            }
        }
        public Int32? PausedApp {
            get { 
                return Field<Int32?>("paused_app");
            }
            set { 
                SetField<Int32?>("paused_app",value);
            }
        }
        public Int32? PausedSequence {
            get { 
                return Field<Int32?>("paused_sequence");
            }
            set { 
                SetField<Int32?>("paused_sequence",value);
            }
        }
        /// <summary>
        /// Stored as a nullable DateTime, so an empty column reads as null.
        /// </summary>
        public DateTime? EzchromReload {
            get { 
                return Field<DateTime?>("ezchrom_reload");
            }
            set { 
                SetField<DateTime?>("ezchrom_reload",value);
            }
        }
        public Int32? CurrApp {
            get { 
                return Field<Int32?>("curr_app");
            }
            set { 
                SetField<Int32?>("curr_app",value);
            }
        }
        public Int32? CurrSeq {
            get { 
                return Field<Int32?>("curr_seq");
            }
            set { 
                SetField<Int32?>("curr_seq",value);
            }
        }
        public Int32? CurrSeqPos {
            get { 
                return Field<Int32?>("curr_seq_pos");
            }
            set { 
                SetField<Int32?>("curr_seq_pos",value);
            }
        }
        public Int32? NextApp {
            get { 
                return Field<Int32?>("next_app");
            }
            set { 
                SetField<Int32?>("next_app",value);
            }
        }
        public Int32? NextSeq {
            get { 
                return Field<Int32?>("next_seq");
            }
            set { 
                SetField<Int32?>("next_seq",value);
            }
        }
        public Int32? NextSeqPos {
            get { 
                return Field<Int32?>("next_seq_pos");
            }
            set { 
                SetField<Int32?>("next_seq_pos",value);
            }
        }
        public Int32? IntApp {
            get { 
                return Field<Int32?>("int_app");
            }
            set { 
                SetField<Int32?>("int_app",value);
            }
        }
        public Int32? IntSeq {
            get { 
                return Field<Int32?>("int_seq");
            }
            set { 
                SetField<Int32?>("int_seq",value);
            }
        }
        public Int32? IntSeqPos {
            get { 
                return Field<Int32?>("int_seq_pos");
            }
            set { 
                SetField<Int32?>("int_seq_pos",value);
            }
        }
        /// <summary>
        /// Id of the stream RunningStream resolves through StreamFromId; null means no current
        /// stream.
        /// </summary>
        public Int32? CurrStreamId {
            get { 
                return Field<Int32?>("curr_stream_id");
            }
            set { 
                SetField<Int32?>("curr_stream_id",value);
            }
        }
        public Int32? CmApp {
            get { 
                return Field<Int32?>("cm_app");
            }
            set { 
                SetField<Int32?>("cm_app",value);
            }
        }
        /// <summary>
        /// Id of the method RunningMethod resolves through MethodFromId; null means no current
        /// method.
        /// </summary>
        public Int32? CurrMethodId {
            get { 
                return Field<Int32?>("curr_method_id");
            }
            set { 
                SetField<Int32?>("curr_method_id",value);
            }
        }
        public Double? StreamPurgeClock {
            get { 
                return Field<Double?>("stream_purge_clock");
            }
            set { 
                SetField<Double?>("stream_purge_clock",value);
            }
        }
        public Double? Waitclock {
            get { 
                return Field<Double?>("waitclock");
            }
            set { 
                SetField<Double?>("waitclock",value);
            }
        }
        public Double? TotalCycle {
            get { 
                return Field<Double?>("total_cycle");
            }
            set { 
                SetField<Double?>("total_cycle",value);
            }
        }
        public Double? InjectionLag {
            get { 
                return Field<Double?>("injection_lag");
            }
            set { 
                SetField<Double?>("injection_lag",value);
            }
        }
        public Int32? CurrError {
            get { 
                return Field<Int32?>("curr_error");
            }
            set { 
                SetField<Int32?>("curr_error",value);
            }
        }
        public Int32? CurrWarning {
            get { 
                return Field<Int32?>("curr_warning");
            }
            set { 
                SetField<Int32?>("curr_warning",value);
            }
        }
        /// <summary>
        /// Text column, unlike the numeric CurrError and CurrWarning.
        /// </summary>
        public String CurrErrorType {
            get { 
                return Field<String>("curr_error_type");
            }
            set { 
                SetField<String>("curr_error_type",value);
            }
        }
        /// <summary>
        /// Flag columns like this are Boolean?, so an empty column reads as null, not false.
        /// </summary>
        public Boolean? Manualcalrun {
            get { 
                return Field<Boolean?>("manualcalrun");
            }
            set { 
                SetField<Boolean?>("manualcalrun",value);
            }
        }
        public Boolean? Autocal {
            get { 
                return Field<Boolean?>("autocal");
            }
            set { 
                SetField<Boolean?>("autocal",value);
            }
        }
        public Int32? AutocalApp {
            get { 
                return Field<Int32?>("autocal_app");
            }
            set { 
                SetField<Int32?>("autocal_app",value);
            }
        }
        public Int32? AutocalSeq {
            get { 
                return Field<Int32?>("autocal_seq");
            }
            set { 
                SetField<Int32?>("autocal_seq",value);
            }
        }
        public Int32? MaxCalReps {
            get { 
                return Field<Int32?>("max_cal_reps");
            }
            set { 
                SetField<Int32?>("max_cal_reps",value);
            }
        }
        public Boolean? Autoclear {
            get { 
                return Field<Boolean?>("autoclear");
            }
            set { 
                SetField<Boolean?>("autoclear",value);
            }
        }
        public Boolean? Inservice {
            get { 
                return Field<Boolean?>("inservice");
            }
            set { 
                SetField<Boolean?>("inservice",value);
            }
        }
        public Boolean? Enable {
            get { 
                return Field<Boolean?>("enable");
            }
            set { 
                SetField<Boolean?>("enable",value);
            }
        }
        /// <summary>
        /// Integer column, not a Boolean? flag like Enable and Inservice.
        /// </summary>
        public Int32? Master {
            get { 
                return Field<Int32?>("master");
            }
            set { 
                SetField<Int32?>("master",value);
            }
        }
        public Boolean? SimClock {
            get { 
                return Field<Boolean?>("sim_clock");
            }
            set { 
                SetField<Boolean?>("sim_clock",value);
            }
        }
        public Int32? SynchSec {
            get { 
                return Field<Int32?>("synch_sec");
            }
            set { 
                SetField<Int32?>("synch_sec",value);
            }
        }
        public Boolean? Continuouscycle {
            get { 
                return Field<Boolean?>("continuouscycle");
            }
            set { 
                SetField<Boolean?>("continuouscycle",value);
            }
        }
        public Int32? AppStatus {
            get { 
                return Field<Int32?>("app_status");
            }
            set { 
                SetField<Int32?>("app_status",value);
            }
        }
        /// <summary>
        /// Free text paired with the numeric AppStatus column.
        /// </summary>
        public String AppStatusMsg {
            get { 
                return Field<String>("app_status_msg");
            }
            set { 
                SetField<String>("app_status_msg",value);
            }
        }
        public Int32? NextStreamId {
            get { 
                return Field<Int32?>("next_stream_id");
            }
            set { 
                SetField<Int32?>("next_stream_id",value);
            }
        }
        public Int32? CalStatus {
            get { 
                return Field<Int32?>("cal_status");
            }
            set { 
                SetField<Int32?>("cal_status",value);
            }
        }
        /// <summary>
        /// Text column, like WarningDo below, not an integer id.
        /// </summary>
        public String FaultDo {
            get { 
                return Field<String>("fault_do");
            }
            set { 
                SetField<String>("fault_do",value);
            }
        }
        public String WarningDo {
            get { 
                return Field<String>("warning_do");
            }
            set { 
                SetField<String>("warning_do",value);
            }
        }
        public Int32? ApplicationType {
            get { 
                return Field<Int32?>("application_type");
            }
            set { 
                SetField<Int32?>("application_type",value);
            }
        }
        public Boolean? StreamstepFlag {
            get { 
                return Field<Boolean?>("streamstep_flag");
            }
            set { 
                SetField<Boolean?>("streamstep_flag",value);
            }
        }
        public Int32? AutovalApp {
            get { 
                return Field<Int32?>("autoval_app");
            }
            set { 
                SetField<Int32?>("autoval_app",value);
            }
        }
        public Int32? AutovalSeq {
            get { 
                return Field<Int32?>("autoval_seq");
            }
            set { 
                SetField<Int32?>("autoval_seq",value);
            }
        }
        public Int32? ValStatus {
            get { 
                return Field<Int32?>("val_status");
            }
            set { 
                SetField<Int32?>("val_status",value);
            }
        }
        public Int32? RemAnlzref {
            get { 
                return Field<Int32?>("rem_anlzref");
            }
            set { 
                SetField<Int32?>("rem_anlzref",value);
            }
        }
        public Int32? RemMaster {
            get { 
                return Field<Int32?>("rem_master");
            }
            set { 
                SetField<Int32?>("rem_master",value);
            }
        }
        public Int32? MasterslaveDelay {
            get { 
                return Field<Int32?>("masterslave_delay");
            }
            set { 
                SetField<Int32?>("masterslave_delay",value);
            }
        }
        public Int32? MsWaitclock {
            get { 
                return Field<Int32?>("ms_waitclock");
            }
            set { 
                SetField<Int32?>("ms_waitclock",value);
            }
        }
        /// <summary>
        /// Last entry mapped in the static constructor.
        /// </summary>
        public Boolean? Enabletrt {
            get { 
                return Field<Boolean?>("enabletrt");
            }
            set { 
                SetField<Boolean?>("enabletrt",value);
            }
        }

        /// <summary>
        /// Uses a lifted comparison: SneMode of null gives null == 1, which is false, so an empty
        /// column counts as not running; only the exact value 1 counts as running.
        /// </summary>
        public bool IsRunning
        {
            get { return SneMode == 1; }
        }

        /// <summary>
        /// Label for display: with Name "A" and a running stream named "S" it returns "A/S"; with
        /// no running stream it returns just Name.
        /// </summary>
        public String AppName_StreamName { get {
            // Any exception from the stream lookup, such as First finding no stream with
            // CurrStreamId, is caught so the label still falls back to Name.
            try {
             var strem = RunningStream();
             if (strem == null) {
                 return Name;
             }
             return Name + "/" + strem.StreamName;
            }catch(Exception ex){
                var x = ex.Message;
            }
            // Reached only when the try block threw.
            return Name;
        } }

        /// <summary>
        /// Loads every method of this application and returns the first with that Id; First throws
        /// InvalidOperationException when none matches.
        /// </summary>
        public MxMethod MethodFromId(int methId)
        {
            return Methods().First(mx => mx.Id == methId);
        }
    
        /// <summary>
        /// Same lookup over Streams(), matched on StreamId; throws InvalidOperationException when
        /// no stream has that id.
        /// </summary>
        public MxStream StreamFromId(int streamId)
        {
            return Streams().First(mx => mx.StreamId == streamId);
        }
    
        /// <summary>
        /// Returns null early only when Mode and SneMode are both exactly 0; with Mode null and
        /// SneMode 0, null == 0 is false, so the lookup still goes ahead. A CurrStreamId with no
        /// matching stream makes StreamFromId throw rather than return null.
        /// </summary>
        public MxStream RunningStream()
        {
            if (Mode == 0 && SneMode == 0) return null;
            if (CurrStreamId != null)
                return StreamFromId(CurrStreamId.Value);

            return null;
        }

        /// <summary>
        /// Same rules as RunningStream, but resolves CurrMethodId through MethodFromId; an unknown
        /// method id throws.
        /// </summary>
        public MxMethod RunningMethod()
        {
            if (Mode == 0 && SneMode == 0) return null;
            if (CurrMethodId != null)
                return MethodFromId(CurrMethodId.Value);
            return null;
        }

        /// <summary>
        /// Reads every digital input record and keeps those whose ApplicationId equals Id; each
        /// call queries again and builds a new array. GetBinCfg does not write these.
        /// </summary>
        public MxAppDigitalInput[] DigitalInputs()
        {
            return All<MxAppDigitalInput>().Where(di => di.ApplicationId == Id).ToArray();
        }
        /// <summary>
        /// Same filter over digital output records; GetBinCfg writes these.
        /// </summary>
        public MxAppDigitalOutput[] DigitalOutputs()
        {
            return All<MxAppDigitalOutput>().Where(di => di.ApplicationId == Id).ToArray();
        }

        /// <summary>
        /// Filtered by ApplicationId; GetBinCfg does not write analog inputs.
        /// </summary>
        public MxAppAnalogInput[] AnalogInputs() {
            return All<MxAppAnalogInput>().Where(di => di.ApplicationId == Id).ToArray();
        }
        /// <summary>
        /// Filtered by ApplicationId; GetBinCfg does not write analog outputs.
        /// </summary>
        public MxAppAnalogOutput[] AnalogOutputs() {
            return All<MxAppAnalogOutput>().Where(di => di.ApplicationId == Id).ToArray();
        }
        /// <summary>
        /// Filtered by ApplicationId; written third in GetBinCfg.
        /// </summary>
        public MxAppTemperatureController[] TemperatureControllers() {
            return All<MxAppTemperatureController>().Where(di => di.ApplicationId == Id).ToArray();
        }
        /// <summary>
        /// Filtered by ApplicationId; written second in GetBinCfg.
        /// </summary>
        public MxAppPressureController[] PressureControllers() {
            return All<MxAppPressureController>().Where(di => di.ApplicationId == Id).ToArray();
        }
        /// <summary>
        /// Filtered by ApplicationId; written first in GetBinCfg.
        /// </summary>
        public MxAppDetector[] Detectors() {
            return All<MxAppDetector>().Where(di => di.ApplicationId == Id).ToArray();
        }

        /// <summary>
        /// Programs link to the application through Appcontext rather than ApplicationId.
        /// </summary>
        public MxProgram[] Programs() {
            return All<MxProgram>().Where(di => di.Appcontext == Id).ToArray();
        }

        public MxSequence[] Sequences()
        {
            return All<MxSequence>().Where(mx=> mx.ApplicationId == Id).ToArray();
        }

        /// <summary>
        /// MethodFromId searches this array.
        /// </summary>
        public MxMethod[] Methods() {
            return All<MxMethod>().Where(mx => mx.ApplicationId == Id).ToArray();
        }

        /// <summary>
        /// StreamFromId searches this array.
        /// </summary>
        public MxStream[] Streams() {
            return All<MxStream>().Where(mx => mx.ApplicationId == Id).ToArray();
        }

        /// <summary>
        /// Deletes the dependants it names (alarm log entries, sequences, streams) one by one, then
        /// the application row through base.Delete(); an exception from a child delete stops the
        /// rest, so the row is kept.
        /// </summary>
        public override void Delete()
        {
            All<MxAlarmLog>().Where(bo => bo.ApplicationId == Id).ForEach(bo => bo.Delete());
            Sequences().ForEach(bo => bo.Delete());
            Streams().ForEach(bo => bo.Delete());
            base.Delete();
        }

        /// <summary>
        /// Builds the binary configuration as a header string, a uint version of 1, an int item
        /// count, and then each item's own WriteCfgBinary output in the order detectors, pressure
        /// controllers, temperature controllers, digital outputs, programs. A reader must take the
        /// fields in that order.
        /// </summary>
        public byte[] GetBinCfg()
        {
            using (MemoryStream strm = new MemoryStream()) {
                using (var bw = new BinaryWriter(strm))
                {
                    // Marks the start of the block.
                    var Header = "[CConfig]";       // eine Überschrift und ...
                    const uint ConfigVersion = 1;      
                    // These arrays are used only to count items; the writes below fetch each
                    // collection again.
                    var items = new List<Array>() { Detectors(),PressureControllers(),
                        TemperatureControllers(),DigitalOutputs(),Programs()};
                    // Total over the five categories; with 2 detectors, 1 pressure controller, 3
                    // temperature controllers, 0 digital outputs and 4 programs this is 10.
                    int numCfgItems = items.Sum(a=>a.Length);

                    bw.WriteString(Header);
                    // BinaryWriter writes the uint and the int that follows as 4 bytes each,
                    // little-endian.
                    bw.Write(ConfigVersion);
                    bw.Write(numCfgItems);

                    // Category order here must stay the same as in the items list above so the
                    // header matches the records that follow.
                    Detectors().ForEach(x=>x.WriteCfgBinary(bw) );
                    PressureControllers().ForEach(x=>x.WriteCfgBinary(bw) );
                    TemperatureControllers().ForEach(x=>x.WriteCfgBinary(bw) );

                    DigitalOutputs().ForEach(x=>x.WriteCfgBinary(bw) );
                    Programs().ForEach(x=>x.WriteCfgBinary(bw) );
                    
                    // Flush pushes any buffered bytes into the MemoryStream before its contents
                    // are copied.
                    bw.Flush();
                    // ToArray copies the bytes while both using blocks are still open; disposing
                    // the writer then closes the stream.
                    return strm.ToArray();
                }

            }

        }




    }
}
