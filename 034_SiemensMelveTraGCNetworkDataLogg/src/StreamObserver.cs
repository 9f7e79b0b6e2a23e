/*
 * Watches analyzer database tables and turns row changes into trace output and alarm handling.
 * Assigning Config starts or stops live queries on the application, stream, method, alarm log and
 * alarm handler tables. Start opens these five active tables, hooks handlers for stream and alarm
 * log row changes, and then starts the queries. Stop ends the queries and clears at_stream, whose
 * null state marks the observer as stopped. Each stream row change is traced as a cycle start,
 * using the current method taken from the matching application row.
 */
namespace Siemens.MelveTra.GC.Network.DataLogger
{
    using System;
    using System.Collections.Concurrent;
    using System.Data;
    using System.Linq;
    using GC.CommonUtilities;
    using GC.DataAccess.Maxum;
    using Contracts;
    public partial class StreamObserver
    {
        ActiveDataTable2 at_application, at_stream, at_method, at_alarm_log, at_alarmhandler;
        BinCfgBuilder _builder;
        public AnalyzerObserver AnalyzerObserver { get; private set; }
        public MaxumDB MDB => AnalyzerObserver.MDB;
        /// <summary>
        /// Built on first access and then reused for later calls.
        /// </summary>
        BinCfgBuilder BinCfgBuilder => _builder ?? (_builder = new BinCfgBuilder(AnalyzerObserver));

        ConcurrentDictionary<Tuple<int, int>, Cycle> CurrCycleDict = new ConcurrentDictionary<Tuple<int, int>, Cycle>();

        #region Table Columns
        string[] APPLICATION = new string[] { "application_id", "application_name", "curr_stream_id", "curr_method_id", "total_cycle" };
        string[] STREAM = new string[] { "application_id", "stream_id", "stream_name", "complete_flag", "complete_time", "current_cyctime", "curr_error", "prev_error", "curr_warning", "bin_hdr" };
        /// <summary>
        /// A single "*" selects every column of the table.
        /// </summary>
        string[] METHOD = new string[] { "*" };
        string[] ALARM_LOG = new string[] { "*" };
        string[] ALARM_HANDLER = new string[] { "application_id", "alarm_code", "text" };
        #endregion

        public StreamObserver(AnalyzerObserver analyzerObserver)
        {
            AnalyzerObserver = analyzerObserver;
        }

        ObserverConfig config;
        public ObserverConfig Config
        {
            get { return config; }
            set
            {
                config = value;
                // Start runs only for a non-null config with results enabled, any chromatogram
                // entry, or alarm logging enabled. For example, results disabled, an empty
                // chromatogram list and alarm logging disabled lead to Stop.
                if (config != null && (config.ResultConfig.Enabled || config.ChromatogramConfig.Any() || config.AlarmLogConfig.Enabled))
                    Start();
                else
                    Stop();
            }
        }

        void Stop()
        {
            var t = this.CS3Trace();
            // Only at_stream is set to null here, so it alone tells Start whether queries are
            // running; the other fields keep their stopped tables.
            if (at_stream != null)
            {
                at_alarm_log.StopActiveQuery();
                at_alarmhandler.StopActiveQuery();
                at_method.StopActiveQuery();
                at_stream.StopActiveQuery();
                at_application.StopActiveQuery();
                at_stream = null;
                t.Info(AO => AnalyzerObserver.Ident, Stop => "StreamObserver", ObserverConfig => config == null);
            }
        }

        void Start()
        {
            var t = this.CS3Trace();
            // A repeated Start returns here, so the row-change handlers are not attached a second
            // time.
            if (at_stream != null)
                return;
            t.Info(AO => AnalyzerObserver.Ident, Start => "StreamObserver");
            at_application = ((Table)MDB.Tables.application).Select(APPLICATION).ActiveTable;
            at_stream = ((Table)MDB.Tables.stream).Select(STREAM).ActiveTable;
            at_method = ((Table)MDB.Tables.method).Select(METHOD).ActiveTable;
            at_alarm_log = ((Table)MDB.Tables.alarm_log).Select(ALARM_LOG).ActiveTable;
            at_alarmhandler = ((Table)MDB.Tables.alarmhandler).Select(ALARM_HANDLER).ActiveTable;
            at_stream.RowChanged += (sender, e) => CycleStartTrigger(e.Row);
            at_alarm_log.RowChanged += (sender, e) => AlarmTrigger(e.Row as GcDaDataSet.alarm_logRow);
            // CycleStartTrigger reads at_application rows, so the application query is started
            // ahead of the stream query.
            at_application.StartActiveQuery();
            at_method.StartActiveQuery();
            at_stream.StartActiveQuery();
            at_alarmhandler.StartActiveQuery();
            at_alarm_log.StartActiveQuery();
        }

        /// <summary>
        /// Columns are resolved at runtime through dynamic, so a missing column fails only when
        /// this handler runs.
        /// </summary>
        void CycleStartTrigger(dynamic streamRow)
        {
            var t = this.CS3Trace();
            int appId = streamRow.application_id;
            DateTime cycleRuntime = streamRow.current_cyctime;
            int streamId = streamRow.stream_id;
            // First throws when no application row matches appId.
            int currMethId = at_application.Rows2().First(a => a.application_id == appId).curr_method_id;
            // For application 1, stream 2 and method 3 at 14:05:09, the text is
            // "[14:05:09]->1/2/3".
            t.InfoHigh2(IP => AnalyzerObserver.IpAddress, Cycle => $"[{cycleRuntime.ToString("HH:mm:ss")}]->{appId}/{streamId}/{currMethId}");
        }
    }
}
