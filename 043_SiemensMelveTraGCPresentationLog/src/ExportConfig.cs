/*
 * Holds which columns of a trend's result export are switched on, as nine boolean flags. Build
 * turns a TrendVM's list of option names into flags, and ToStringArray turns the flags back into
 * the same names, so the two round-trip. HeaderLine renders the enabled flags as a tab-separated
 * header row using export column names. A new instance enables result index, result name, buffered
 * value and cycle runtime, and leaves the other five off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class ExportConfig
    {
        /// <summary>
        /// These defaults apply to new ExportConfig() and to Build when the trend has no option
        /// list.
        /// </summary>
        private bool _resultIndex = true;
        private bool _resultName = true;
        private bool _bufferedValue = true;
        private bool _cycleRuntime = true;
        private bool _savedValue;
        private bool _peakHeight;
        private bool _retentionTime;
        private bool _resolution;
        private bool _peakArea;

        public static ExportConfig Build(TrendVM trendDefinition)
        {
            ExportConfig cfg = new ExportConfig();

            // A null list means no stored choice, so the defaults stay. An empty list reaches the
            // loop below and leaves every flag off.
            if (trendDefinition.ExportConfigElements == null)
                return cfg;

            // Every flag is cleared first so that only names listed in ExportConfigElements end up
            // enabled.
            cfg.BufferedValue = false;
            cfg.CycleRuntime = false;
            cfg.PeakArea = false;
            cfg.PeakHeight = false;
            cfg.Resolution = false;
            cfg.ResultIndex = false;
            cfg.ResultName = false;
            cfg.RetentionTime = false;
            cfg.SavedValue = false;

            foreach (var exportOption in trendDefinition.ExportConfigElements)
            {
                // Matching is exact and case-sensitive, unknown names are skipped, and repeated
                // names change nothing. For example, {"PeakArea", "ResultName"} enables just those
                // two flags.
                if (exportOption == "BufferedValue") cfg.BufferedValue = true;
                if (exportOption == "CycleRuntime") cfg.CycleRuntime = true;
                if (exportOption == "PeakArea") cfg.PeakArea = true;
                if (exportOption == "PeakHeight") cfg.PeakHeight = true;
                if (exportOption == "Resolution") cfg.Resolution = true;
                if (exportOption == "ResultIndex") cfg.ResultIndex = true;
                if (exportOption == "ResultName") cfg.ResultName = true;
                if (exportOption == "RetentionTime") cfg.RetentionTime = true;
                if (exportOption == "SavedValue") cfg.SavedValue = true;
                    
            }
            return cfg;
        }

        internal string[] ToStringArray()
        {
            // Names are emitted in this fixed order whatever order they arrived in, and they are
            // exactly the strings Build recognises.
            List<string> optc = new List<string>();

            if (BufferedValue) optc.Add("BufferedValue");
            if (CycleRuntime) optc.Add("CycleRuntime");
            if (PeakArea) optc.Add("PeakArea");
            if (PeakHeight) optc.Add("PeakHeight");
            if (Resolution) optc.Add("Resolution");
            if (ResultIndex) optc.Add("ResultIndex");
            if (ResultName) optc.Add("ResultName");
            if (RetentionTime) optc.Add("RetentionTime");
            if (SavedValue) optc.Add("SavedValue");

            return optc.ToArray();
        }

        public bool ResultIndex
        {
            get { return _resultIndex; }
            set { _resultIndex = value; }
        }

        public bool ResultName
        {
            get { return _resultName; }
            set { _resultName = value; }
        }

        public bool BufferedValue
        {
            get { return _bufferedValue; }
            set { _bufferedValue = value; }
        }

        public bool CycleRuntime
        {
            get { return _cycleRuntime; }
            set { _cycleRuntime = value; }
        }

        public bool SavedValue
        {
            get { return _savedValue; }
            set { _savedValue = value; }
        }

        public bool PeakHeight
        {
            get { return _peakHeight; }
            set { _peakHeight = value; }
        }

        public bool RetentionTime
        {
            get { return _retentionTime; }
            set { _retentionTime = value; }
        }

        public bool Resolution
        {
            get { return _resolution; }
            set { _resolution = value; }
        }

        public bool PeakArea
        {
            get { return _peakArea; }
            set { _peakArea = value; }
        }

        /// <summary>
        /// Column order here differs from ToStringArray. With the defaults the result is
        /// result_index, result_name, buffered_value and cycle_runtime joined by tabs; with nothing
        /// enabled it is an empty string.
        /// </summary>
        public string HeaderLine        
        {
            get
            {
                var sb = new StringBuilder();
                if (ResultIndex)
                    AppendHeaderField(sb, "result_index");
                if (ResultName)
                    AppendHeaderField(sb, "result_name");
                if (BufferedValue)
                    AppendHeaderField(sb, "buffered_value");
                if (CycleRuntime)
                    AppendHeaderField(sb, "cycle_runtime");
                if (SavedValue)
                    AppendHeaderField(sb, "saved_value");
                if (PeakHeight)
                    AppendHeaderField(sb, "peak_height");
                if (RetentionTime)
                    AppendHeaderField(sb, "retention_time");
                if (Resolution)
                    AppendHeaderField(sb, "resolution");
                // The PeakArea flag is written under the column name corrected_area.
                if (PeakArea)
                    AppendHeaderField(sb, "corrected_area");

                return sb.ToString();
            }
        }

        /// <summary>
        /// Puts a tab before every field except the first, judged by whether the builder already
        /// holds text. A null builder is ignored.
        /// </summary>
        public static void AppendHeaderField(StringBuilder sb, string fieldname)
        {
            if (sb == null)
                return;

            if (sb.Length > 0)
                sb.Append("\t");
            sb.Append(fieldname);
        }
    }
}
