/*
 * Builds Result records for one analyzer cycle from its rows in the Maxum result table, adding
 * peak measurements from the chromatography peak table when a row has a channel. Both queries are
 * keyed by the cycle's application, stream and runtime, and each result copies the cycle's
 * identity fields plus its own row values. Peak rows are indexed once by channel and peak index,
 * so each result needs only one lookup. A failure while building any row is traced, flagged on the
 * exception and rethrown, which ends the pass.
 */
using System;
using System.Data;
using System.Linq;
using Maxum = Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.CommonUtilities;
using Contracts = Siemens.MelveTra.GC.Network.DataLogger.Contracts;
using DbAccess;

namespace Siemens.MelveTra.GC.Network.DataLogger
{
    public partial class StreamObserver
    {
        public Maxum.MaxumDB MDB { get; }

        public Contracts.ObserverConfig Config { get; set; }

        private void ProcessResultData(Cycle cyc)
        {
            // Returns before any query when result logging is switched off in this observer's
            // configuration.
            if (!Config.ResultConfig.Enabled)
                return;

            var _trace = this.CS3Trace();

            DataRowCollection resultTable =
                ((Maxum.Table)MDB.Tables.result)
                .Where(
                    application_id => cyc.ApplicationId,
                    stream_id => cyc.StreamId,
                    cycle_runtime => cyc.CycleRuntime,
                    saved_time => cyc.CycleRuntime /// the domain dataset would have saved the data before reading it
                )
                .Rows;

            // With no result rows for the cycle there is nothing to add, so the peak query is
            // skipped.
            if (resultTable.Count < 1)
                return;

            // The peak query also filters on the method. ToDictionary throws if two peak rows
            // share the same channel and peak_index, and Field<Int32> throws if either column is
            // null.
            var chromPeakTable =
                ((Maxum.Table)MDB.Tables.ezchrom_result_chrompeak)
                .Where(
                    application_id => cyc.ApplicationId,
                    stream_id => cyc.StreamId,
                    method_id => cyc.MethodId,
                    cycle_runtime => cyc.CycleRuntime
                )
                .Rows
                .OfType<DataRow>();

            /// Extend each result row with the corresponding values from the peak table

            var chromPeakDict =
                chromPeakTable
                .ToDictionary(
                    m => Tuple.Create(m.Field<Int32>("channel"), m.Field<Int32>("peak_index")));

            foreach (DataRow r in resultTable)
            {
                // Because cr is dynamic, its values are converted when assigned below, so a type
                // mismatch is raised at run time inside the try.
                dynamic cr = r.DO();

                var result = new Result();

                try
                {
                    result.SerialNumber = cyc.SerialNumber.TakeN(32);
                    result.LogTime = cyc.LogTime;
                    result.ApplicationId = cyc.ApplicationId;
                    result.MethodId = cyc.MethodId;
                    result.StreamId = cyc.StreamId;
                    result.CycleRuntime = cyc.CycleRuntime;

                    result.ChannelId = cr.channel;
                    result.ResultIndex = cr.result_index;
                    result.ResultName = cr.result_name.TakeN(60);

                    result.SavedValue = cr.saved_value;
                    result.BufferedValue = cr.buffered_value;

                    result.ValueUnits = cr.value_units.TakeN(10);

                    result.CompareValue = cr.compare_value;
                    result.CompareMargin = cr.compare_margin;
                    result.CompareDevPercent = cr.compare_dev_percent;
                    result.CompareState = cr.compare_state;

                    DataRow chromPeakRow = null;

                    // Rows without a channel keep their peak fields unset. The result index serves
                    // as the peak_index half of the key, so channel 2 with result index 5 picks
                    // peak row (2, 5).
                    if (result.ChannelId.HasValue)
                    {
                        if (chromPeakDict.TryGetValue(Tuple.Create(result.ChannelId.Value, result.ResultIndex), out chromPeakRow))
                        {
                            result.PeakHeight = chromPeakRow.Field<Double?>("peak_height");
                            result.RetentionTime = chromPeakRow.Field<Double?>("retention_time");
                            result.Resolution = chromPeakRow.Field<Double?>("resolution");
                            result.PeakArea = chromPeakRow.Field<Double?>("corrected_area");
                        }
                    }

                    // A result is added only once it is fully built, and results added before a
                    // failing row stay in cyc.Results.
                    cyc.Results.Add(result);
                }
                catch (Exception ex)
                {
                    _trace.Error(AO => AnalyzerObserver.Ident, Error => ex.Message, Result => result.ToString2(true));
                    // The flag lets callers see that this exception is already traced, and the
                    // bare throw keeps its original stack trace.
                    ex.Data["IsYetTraced"] = true;
                    throw;
                }
            };
        }
    }
}
