/*
 * Holds one analysis cycle's application, stream, run time and result states for a report, and
 * during construction pulls that cycle's chromatograms from the application's chromatogram array.
 * The constructor assigns the identifiers before calling LoadChromatograms, because the load reads
 * AppId, StreamId and CycleRuntime. A failed load is logged as a warning and not rethrown. If the
 * array then has no chromatogram list, ChromDataHeader, Chromatograms and Source stay null and
 * COUNT stays 0.
 */
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.MelveTra.GC.Reporting
{
    /// <summary>
    /// represents an analysis result for report for a cycle
    /// </summary>
    public class CycleResult
    {
        public CycleResult(string appName, int appId, string streamName, int streamId, DateTime cycleRuntime, IEnumerable<GcResultState> results)
        { 
            AppName = appName;
            StreamName = streamName;
            AppId = appId;
            StreamId = streamId;
            CycleRuntime = cycleRuntime;           
            // ToList takes a snapshot, so later changes to the caller's sequence do not affect
            // Results; a null sequence throws ArgumentNullException.
            Results = results.ToList();
            // Must stay after the assignments above, since it queries by AppId, StreamId and
            // CycleRuntime.
            LoadChromatograms();
            
        }

        public string AppName { get; set; }
        public int AppId { get; set; }
        public string StreamName { get; set; }
        public int StreamId { get; set; }
        public DateTime CycleRuntime { get; set; }
        public List<GcResultState> Results { get; set; }

        /// <summary>
        /// Number of Chromatograms
        /// </summary>
        public int COUNT { get; set; }
        public string Source { get; set; }
        public ChromDataHeader ChromDataHeader { get; set; }
        public List<Chromatogram> Chromatograms { get;set; }

        void LoadChromatograms()
        {
            CS3Trace trace = this.CS3Trace();
            trace.Info(appId=> AppId, streamId=> StreamId, cycleRuntime=>CycleRuntime);

            GcModel.GcApplication app = AnalyzerContext.GetApplication(AppId);
            ChromatogramArray chromarr = app.ChromatogramArray;
            try
            {
                // Exceptions are caught here so a missing cycle still yields a CycleResult with
                // empty chromatogram data.
                chromarr.LoadChromatogramsFromAnalyzer(StreamId, CycleRuntime, false, false, false);
            }
            catch (Exception exp)
            {
                trace.Warn(Msg => exp.Message, stack => exp.StackTrace);
            }

            // This check runs whether or not the load threw, so the properties reflect whatever
            // list the array holds at this point.
            if (chromarr.ChromatogramList != null)
            {
                ChromDataHeader = chromarr.ChromDataHeader;
                Chromatograms = chromarr.ChromatogramList.ToList();
                Source = chromarr.Source.ToString();
                COUNT = Chromatograms.Count();
            }

            trace.Info(appId=>AppId, streamId => StreamId, cycleRuntime => CycleRuntime, chromatograms => COUNT);
        }

    }
}
