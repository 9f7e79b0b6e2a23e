/*
 * Writes a method and its binaries into the database through the given connection and reports
 * percentage progress to a BackgroundWorker. The caller sets the options in the constructor, fills
 * the method binaries and the per-detector dictionaries, and then calls Export. Export can first
 * delete chromatograms, results and the old method. It then inserts the method row and stores
 * bin_cyc and bin_run. Next it creates or updates one channel row for each detector key in
 * bin_npk_list and stores that detector's binaries. Finally it can update the application row.
 * Each step runs as a separate statement on the connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.GcModel
{
    public class MethodExport
    {
        public MethodExport(RtrdbConnection connection,
            int appId,
            int currentMethodId,
            int metId,
            string metName,
            bool deleteMethod,
            bool deleteStreamChromatograms,
            bool deleteReportedResults,
            bool createStreamChromatograms,
            Common.ResultsType resultsType,
            bool runAfterExport)
        {
            this.Connection = connection;
            this.ApplicationId = appId;
            this.CurrentMethodId = currentMethodId;
            this.MethodId = metId;
            this.MethodName = metName;
            this.DeleteMethodWithSameId = deleteMethod;
            this.DeleteStreamChromatograms = deleteStreamChromatograms;
            this.DeleteReportedResults = deleteReportedResults;
            this.CreateStreamChromatograms = createStreamChromatograms;
            this.ResultsType = resultsType;
            this.RunAfterExport = runAfterExport;

            // All nine dictionaries start empty so Export can count their keys without null
            // checks.
            this.bin_npk_list = new Dictionary<int, byte[]>();
            this.bin_grp_list = new Dictionary<int, byte[]>();
            this.bin_int_list = new Dictionary<int, byte[]>();
            this.bin_mif_list = new Dictionary<int, byte[]>();
            this.bin_prf_list = new Dictionary<int, byte[]>();
            this.bin_map_list = new Dictionary<int, byte[]>();
            this.bin_bln_list = new Dictionary<int, byte[]>();
            this.bin_smo_list = new Dictionary<int, byte[]>();
            this.bin_sds_list = new Dictionary<int, byte[]>();
        }

        #region General

        public RtrdbConnection Connection { get; private set; }
        public int ApplicationId { get; private set; }
        public int CurrentMethodId { get; private set; }
        public int MethodId { get; private set; }
        public string MethodName { get; private set; }
        public bool DeleteMethodWithSameId { get; private set; }
        public bool DeleteStreamChromatograms { get; private set; }
        public bool DeleteReportedResults { get; private set; }
        public bool CreateStreamChromatograms { get; private set; }
        public Common.ResultsType ResultsType { get; private set; }
        public bool RunAfterExport { get; private set; }

        #endregion

        #region Binaries

        public byte[] bin_cyc { get; set; }
        public byte[] bin_run { get; set; }
        public byte[] bin_blh { get; set; }
        public byte[] bin_blf { get; set; }
        /// <summary>
        /// Keys of bin_npk_list decide which channels are written. bin_grp_list through
        /// bin_bln_list are indexed with those same keys, so each must contain every one of them.
        /// bin_smo_list and bin_sds_list are optional per detector.
        /// </summary>
        public Dictionary<int, byte[]> bin_npk_list { get; set; }
        public Dictionary<int, byte[]> bin_grp_list { get; set; }
        public Dictionary<int, byte[]> bin_int_list { get; set; }
        public Dictionary<int, byte[]> bin_mif_list { get; set; }
        public Dictionary<int, byte[]> bin_prf_list { get; set; }
        public Dictionary<int, byte[]> bin_map_list { get; set; }
        public Dictionary<int, byte[]> bin_bln_list { get; set; }
        public Dictionary<int, byte[]> bin_smo_list { get; set; }
        public Dictionary<int, byte[]> bin_sds_list { get; set; }

        #endregion

        #region Operations

        /// <summary>
        /// Progress counters used by ReportProgress; Export sets both before reporting anything.
        /// </summary>
        private int _totalSteps;
        private int _currentStep = 0;

        public void Export(BackgroundWorker worker, DoWorkEventArgs e)
        {
            // delete existing data
            _totalSteps = 8;
            // The estimate matches the number of ReportProgress calls when all dictionaries share
            // the same keys. There are 8 fixed calls, 8 per detector, and one more for each
            // bin_smo or bin_sds entry. For example, with two detectors that have all nine
            // binaries, the total is 8 + 2 * 2 + 7 * 2 = 28 and the last call reports 100.
            _totalSteps += bin_npk_list.Keys.Count * 2;
            _totalSteps += bin_grp_list.Keys.Count;
            _totalSteps += bin_int_list.Keys.Count;
            _totalSteps += bin_mif_list.Keys.Count;
            _totalSteps += bin_prf_list.Keys.Count;
            _totalSteps += bin_map_list.Keys.Count;
            _totalSteps += bin_bln_list.Keys.Count;
            _totalSteps += bin_smo_list.Keys.Count;
            _totalSteps += bin_sds_list.Keys.Count;
            // Reset so a repeated Export starts again from zero.
            _currentStep = 0;
            if (DeleteStreamChromatograms)
            {
                DeleteChromatograms();
            }
            // Progress is reported whether or not the optional step ran, so the step count stays
            // fixed.
            ReportProgress(worker);
            if (DeleteReportedResults)
            {
                DeleteResults();
            }
            ReportProgress(worker);
            if (DeleteMethodWithSameId)
            {
                DeleteMethod();
            }
            // insert new method data
            ReportProgress(worker);
            // The inserted row holds only the ids and the name; the binaries are added afterwards
            // by separate updates.
            InsertMethod();
            ReportProgress(worker);
            UpdateMethodBinary("bin_cyc", bin_cyc);
            ReportProgress(worker);
            UpdateMethodBinary("bin_run", bin_run);
            ReportProgress(worker);
            // populate channel table
            foreach (int detId in bin_npk_list.Keys)
            {
                InsertOrUpdateChannel(detId);
                ReportProgress(worker);
                UpdateChannelBinary("bin_npk", bin_npk_list[detId], detId);
                ReportProgress(worker);
                UpdateChannelBinary("bin_grp", bin_grp_list[detId], detId);
                ReportProgress(worker);
                UpdateChannelBinary("bin_int", bin_int_list[detId], detId);
                ReportProgress(worker);
                UpdateChannelBinary("bin_mif", bin_mif_list[detId], detId);
                ReportProgress(worker);
                UpdateChannelBinary("bin_prf", bin_prf_list[detId], detId);
                ReportProgress(worker);
                UpdateChannelBinary("bin_map", bin_map_list[detId], detId);
                ReportProgress(worker);
                UpdateChannelBinary("bin_bln", bin_bln_list[detId], detId);
                ReportProgress(worker);
                // These two binaries are optional; when one is absent no progress step is taken,
                // matching the total, which counted only present keys.
                if (bin_smo_list.Keys.Contains(detId))
                {
                    UpdateChannelBinary("bin_smo", bin_smo_list[detId], detId);
                    ReportProgress(worker);
                }
                if (bin_sds_list.Keys.Contains(detId))
                {
                    UpdateChannelBinary("bin_sds", bin_sds_list[detId], detId);
                    ReportProgress(worker);
                }
            }
            // update application table
            if (CurrentMethodId > 0 && CurrentMethodId == MethodId)
            {
                UpdateApplicationCurrentMethod();
            }
            ReportProgress(worker);
            if (RunAfterExport)
            {
                UpdateApplicationMode();
            }
            ReportProgress(worker);
        }

        private void DeleteChromatograms()
        {
            SqlDeleteBuilder sqlBuilder = new SqlDeleteBuilder("chromatogram");
            sqlBuilder.AddValueArgument("application_id", ApplicationId);
            sqlBuilder.AddValueArgument("method_id", MethodId);
            Connection.ExecuteNonQuery(sqlBuilder);
        }

        private void DeleteResults()
        {
            SqlDeleteBuilder sqlBuilder = new SqlDeleteBuilder("result");
            sqlBuilder.AddValueArgument("application_id", ApplicationId);
            sqlBuilder.AddValueArgument("method_id", MethodId);
            Connection.ExecuteNonQuery(sqlBuilder);
        }

        private void DeleteMethod()
        {
            Method.Delete(Connection, ApplicationId, MethodId);
        }

        private void InsertMethod()
        {
            SqlInsertBuilder sqlBuilder = new SqlInsertBuilder("method");
            sqlBuilder.AddValueField("application_id", ApplicationId);
            sqlBuilder.AddValueField("method_id", MethodId);
            sqlBuilder.AddValueField("method_name", MethodName);
            Connection.ExecuteNonQuery(sqlBuilder);
        }

        private void UpdateMethodBinary(string binaryName, byte[] binary)
        {
            SqlUpdateBuilder sqlBuilder = new SqlUpdateBuilder("method");
            sqlBuilder.AddValueField("application_id", ApplicationId, true);
            sqlBuilder.AddValueField("method_id", MethodId, true);
            sqlBuilder.AddValueField(binaryName, binary);
            Connection.ExecuteNonQuery(sqlBuilder);
        }

        private void InsertOrUpdateChannel(int detId)
        {
            int channel = 0;
            // Channel is always 0, so the trace id is the detector id times 100; detector 3 gives
            // 300.
            int traceId = detId * 100 + channel;
            bool exists = false;
            string sqlText = 
                string.Format("select application_id from channel where application_id={0} and method_id={1} and channel={2}", 
                ApplicationId, MethodId, detId);
            try
            {
                // Only integer ids are formatted into the query text.
                var scalar = Connection.ExecuteScalar(sqlText);
                // A query that returns a row counts as an existing row. Any exception counts as absent
                // and leads to an insert.
                exists = scalar != null && scalar != DBNull.Value;
            }
            catch (Exception)
            {
            }
            // The update path sets trace_id, xmit_enable and full_results. The insert path sets
            // trace_id and devtype but neither xmit_enable nor full_results.
            if (exists)
            {
                SqlUpdateBuilder sqlBuilder = new SqlUpdateBuilder("channel");
                sqlBuilder.AddValueField("application_id", ApplicationId, true);
                sqlBuilder.AddValueField("method_id", MethodId, true);
                sqlBuilder.AddValueField("channel", detId, true);
                sqlBuilder.AddValueField("trace_id", traceId);
                sqlBuilder.AddValueField("xmit_enable", (CreateStreamChromatograms ? 1 : 0));
                sqlBuilder.AddValueField("full_results", (int)ResultsType);
                Connection.ExecuteNonQuery(sqlBuilder);
            }
            else
            {
                SqlInsertBuilder sqlBuilder = new SqlInsertBuilder("channel");
                sqlBuilder.AddValueField("application_id", ApplicationId);
                sqlBuilder.AddValueField("method_id", MethodId);
                sqlBuilder.AddValueField("channel", detId);
                sqlBuilder.AddValueField("trace_id", traceId);
                // The detector type is looked up through AnalyzerContext, not through Connection.
                // The detector id must be in that application's DetectorList, or det is null when
                // DetectorTypeText is read.
                var application = AnalyzerContext.GetApplication(ApplicationId);
                var det = application.DetectorList.FirstOrDefault(p => p.Id == detId);
                sqlBuilder.AddValueField("devtype", det.DetectorTypeText);
                Connection.ExecuteNonQuery(sqlBuilder);
            }
        }

        private void UpdateChannelBinary(string binaryName, byte[] binary, int detId)
        {
            SqlUpdateBuilder sqlBuilder = new SqlUpdateBuilder("channel");
            sqlBuilder.AddValueField("application_id", ApplicationId, true);
            sqlBuilder.AddValueField("method_id", MethodId, true);
            sqlBuilder.AddValueField("channel", detId, true);
            sqlBuilder.AddValueField(binaryName, binary);
            Connection.ExecuteNonQuery(sqlBuilder);
        }

        private void UpdateApplicationCurrentMethod()
        {
            SqlUpdateBuilder sqlBuilder = new SqlUpdateBuilder("application");
            sqlBuilder.AddValueField("application_id", ApplicationId, true);
            sqlBuilder.AddValueField("cm_app", ApplicationId);
            sqlBuilder.AddValueField("curr_method_id", MethodId);
            Connection.ExecuteNonQuery(sqlBuilder);
        }

        private void UpdateApplicationMode()
        {
            SqlUpdateBuilder sqlBuilder = new SqlUpdateBuilder("application");
            sqlBuilder.AddValueField("application_id", ApplicationId, true);
            sqlBuilder.AddValueField("mode", 7);
            Connection.ExecuteNonQuery(sqlBuilder);
        }

        private void ReportProgress(BackgroundWorker worker)
        {
            _currentStep++;
            // Integer division truncates: step 7 of 28 gives 25. _totalSteps is at least 8, so
            // there is no division by zero.
            int progess = (100 * _currentStep) / _totalSteps;
            // BackgroundWorker.ReportProgress throws InvalidOperationException if the worker's
            // WorkerReportsProgress is false.
            worker.ReportProgress(progess);
        }

        #endregion

    }
}
