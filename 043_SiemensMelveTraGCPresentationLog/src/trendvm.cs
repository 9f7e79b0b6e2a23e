/*
 * View model for one result trend. It holds the serialized selection of analyzer serial number,
 * application, stream, result ids and names, export columns and a date window ending at
 * SelectedDate. CreateCharts lazily builds one ResultTrend per result id, and the view shows their
 * charts. The ExportTrend command raises ExportFilenameEvent so the view can pick a file, then
 * writes every trend's results, sorted by time, as tab-separated text. Changes to name, layout and
 * export columns are saved through the owning TrendsVM, and the commands exist only after TrendsVM
 * is assigned.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Network.DataLogger.Contracts;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Viewmodel for a result trend. This is the logic behind the GUI.
    /// </summary>
    [DataContractAttribute]
    public class TrendVM : INPC, IRefreshOnActivate, IDisposable
    {
        /// <summary>
        /// The owning collection view model; it receives delete requests and persists the settings.
        /// </summary>
        private TrendsVM trendsVM;

        [DataMember]
        private bool isGridTileChecked = false;
        private string _name;

        #region Activate & Dispose

        public bool NeedRefresh { get; set; }

        /// <summary>
        /// Refreshes only when a refresh was flagged while the trend was inactive, then clears the
        /// flag.
        /// </summary>
        public void Activate()
        {
            if (this.NeedRefresh)
                this.Refresh();

            this.NeedRefresh = false;
        }

        public void Dispose() { }

        private void Refresh()
        {
            // Refreshing means asking each ResultTrend to update its data and chart.
            if( this.ResultTrends != null )
                this.ResultTrends.ToList().ForEach(rt => rt.Update());
        }

        #endregion

        #region Commands: DeleteTrend, ExportTrend, ExportConfiguration, RefreshTrend
        public DelegateCommand DeleteTrend { get; set; }

        public DelegateCommand ExportTrend { get; set; }

        public DelegateCommand ExportConfiguration { get; set; }

        public DelegateCommand RefreshTrend { get; set; }

        public event System.EventHandler ExportFilenameEvent;

        public TrendsVM TrendsVM
        {
            get
            {
                return this.trendsVM;
            }
            set
            {
                // The commands are recreated on every assignment and stay null until a parent is
                // set. DeleteTrend forwards this trend to the parent's delete command.
                this.trendsVM = value;
                this.DeleteTrend = new DelegateCommand((param) =>
                {
                    this.TrendsVM.DeleteTrend.Execute(this);
                });
                this.ExportTrend = new DelegateCommand((param) =>
                {
                    ExportTrendImpl();
                });
                this.ExportConfiguration = new DelegateCommand((param) =>
                {
                    ShowExportDialog();
                });
                this.RefreshTrend = new DelegateCommand((param) =>
                {
                    Refresh();
                });
            }
        }

        private void ShowExportDialog()
        {
            var dlg = new TrendExportConfigDialog();

            // The dialog edits a config built from this trend; the config's string form is stored
            // and persisted only when the user confirms.
            var exportConfig = ExportConfig.Build(this);
            dlg.DataContext = exportConfig;

            bool? ok = dlg.ShowDialog();
            if (ok.HasValue && ok.Value)
            {
                ExportConfigElements = exportConfig.ToStringArray();
                if (this.TrendsVM != null)
                    this.TrendsVM.Persist();
            }
        }

        private void ExportTrendImpl()
        {
            #region Sanity
            if (ResultTrends == null || ResultTrends.Count == 0)
                return;
            // ExportFilename is cleared before the event so that a cancelled dialog leaves it
            // empty and the export stops. With no subscriber, the current ExportFilename is used
            // unchanged.
            if (ExportFilenameEvent != null)
            {
                ExportFilename = String.Empty;
                ExportFilenameEvent(this, new EventArgs());
                if (string.IsNullOrWhiteSpace(ExportFilename))
                    return;
            }

            #endregion

            var exportConfig = ExportConfig.Build(this);

            var all = new List<ResultData>();
            foreach (ResultTrend rt in resultTrends)
                all.AddRange(rt.ResultData);

            // Results from all trends are merged into one list ordered by cycle time, and by
            // result index within the same cycle.
            var items = all.OrderBy(p => p.CycleRuntime.LocalTime).ThenBy(p => p.ResultIndex).ToList();

            // Nothing is written when the trends hold no results, so an existing file is not
            // overwritten by a header alone.
            if (items.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                var csv = new CsvEncoder();

                sb.AppendLine(exportConfig.HeaderLine);

                foreach (var item in items)
                    sb.AppendLine(EncodeResultData(item, exportConfig));

                WriteResultExport(SerialNumber, ApplicationId, StreamId, sb.ToString());
            }
        }

        /// <summary>
        /// Columns appear in a fixed order, each enabled one followed by a tab. The trailing tab is
        /// removed by the trim in RemoveUnsupportedCharacters.
        /// </summary>
        private string EncodeResultData(ResultData item, ExportConfig exportConfig)
        {
            StringBuilder sb = new StringBuilder();

            if (exportConfig.ResultIndex)
            {
                sb.Append(item.ResultIndex);
                sb.Append("\t");
            }

            if (exportConfig.ResultName)
            {
                sb.Append(item.ResultName);
                sb.Append("\t");
            }

            if (exportConfig.BufferedValue)
            {
                string s = FormatDoubleForLog(item.BufferedValue);
                sb.Append(s);
                sb.Append("\t");
            }

            if (exportConfig.CycleRuntime)
            {
                // Invariant culture gives English month abbreviations, which are then upper-cased.
                // FF shows at most two fraction digits and drops trailing zeros.
                string s = String.Format(CultureInfo.InvariantCulture, "{0:dd}-{0:MMM}-{0:yyyy} {0:HH:mm:ss.FF}", item.CycleRuntime.LocalTime).ToUpper();
                sb.Append(s);
                sb.Append("\t");
            }

            if (exportConfig.SavedValue)
            {
                string s = FormatDoubleForLog(item.SavedValue);
                sb.Append(s);
                sb.Append("\t");
            }

            if (exportConfig.PeakHeight)
            {
                string s = FormatDoubleForLogIfNotNull(item.PeakHeight);
                sb.Append(s);
                sb.Append("\t");
            }

            if (exportConfig.RetentionTime)
            {
                string s = FormatDoubleForLogIfNotNull(item.RetentionTime);
                sb.Append(s);
                sb.Append("\t");
            }

            if (exportConfig.Resolution)
            {
                string s = FormatDoubleForLogIfNotNull(item.Resolution);
                sb.Append(s);
                sb.Append("\t");
            }

            if (exportConfig.PeakArea)
            {
                string s = FormatDoubleForLogIfNotNull(item.PeakArea);
                sb.Append(s);
                sb.Append("\t");
            }

            string line = RemoveUnsupportedCharacters(sb.ToString());
            return line;
        }

        private static string FormatDoubleForLog(double? value)
        {
            // A missing value prints as "0.0000", and 1.23456 prints as "1.2346".
            return String.Format(CultureInfo.InvariantCulture, "{0:0.0000}", value.GetValueOrDefault(0));
        }

        private static string FormatDoubleForLogIfNotNull(double? value)
        {
            // A missing value leaves an empty cell, and the tab after it still keeps the following
            // columns in place.
            if (value == null)
                return string.Empty;
            else
                return String.Format(CultureInfo.InvariantCulture, "{0:0.0000}", value.Value);
        }

        /// <summary>
        /// Trims the line and removes characters that are not supported in the export file.
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        public static string RemoveUnsupportedCharacters(string line)
        {
            line = line.Trim();
            line = line.Replace("°", "");
            line = line.Replace("§", "");
            return line;
        }

        private void WriteResultExport(string analyzerName, int applicId, int streamId, string exportData)
        {
            string fileName = ExportFilename;

            // The path comes from the view's save dialog, and WriteAllText replaces any existing
            // file.
            File.WriteAllText(fileName, exportData);
            this.CS3Trace().Info(msg => "Written to file: " + fileName);
        }

        #endregion

        #region Properties

        public bool IsGridTileChecked
        {
            get { return this.isGridTileChecked; }
            set
            {
                SetField(ref this.isGridTileChecked, value, "IsGridTileChecked");
                // The layout choice is saved through the parent immediately.
                this.TrendsVM.Persist();
            }
        }
        public bool IsCloseable { get { return true; } }

        [DataMember]
        public string Name
        {
            get { return this._name; }
            set
            {
                SetField(ref this._name, value, "Name");
                if (this.TrendsVM != null)
                    this.TrendsVM.Persist();
            }
        }

        [DataMember]
        public string SerialNumber { get; set; }
        [DataMember]
        public string ApplicationName { get; set; }
        [DataMember]
        public int ApplicationId { get; set; }
        [DataMember]
        public string StreamName { get; set; }
        [DataMember]
        public int StreamId { get; set; }
        [DataMember]
        public string[] ResultNames { get; set; }
        [DataMember]
        public int[] ResultIds { get; set; }

        [DataMember]
        public string[] ExportConfigElements { get; set; }

        /// <summary>
        /// The window ends at midnight after the selected day, for example the day after
        /// SelectedDate.
        /// </summary>
        public DateTime DateTimeTo { get { return this.SelectedDate.Value.AddDays(1); } }
        /// <summary>
        /// With TimeSpanInDays 3, From is SelectedDate minus 2 days, so From to To covers three
        /// whole days. Both properties require SelectedDate to have a value.
        /// </summary>
        public DateTime DateTimeFrom { get { return this.SelectedDate.Value.AddDays(((-this.TimeSpanInDays) + 1)); } }

        private DateTime? selectedDate;
        private int timeSpanInDays;

        [DataMember]
        public DateTime? SelectedDate
        {
            get { return this.selectedDate; }
            set
            {
                // Changing the date or span reloads all trends at once.
                SetField(ref this.selectedDate, value, "SelectedDate");
                this.Refresh();
            }
        }

        [DataMember]
        public int TimeSpanInDays
        {
            get { return this.timeSpanInDays; }
            set
            {
                SetField(ref this.timeSpanInDays, value, "TimeSpanInDays");
                this.Refresh();
            }
        }

        #endregion

        #region Charts
        /// <summary>
        /// Creates (and initializes) one or serveral charts.
        /// </summary>
        private bool initialized = false;
        public void CreateCharts()
        {
            // Trends are built only once per view model, so later calls, such as on reload, keep
            // the existing charts.
            if (this.initialized)
                return;
            this.initialized = true;

            // Names and ids are paired by index, so ResultNames needs at least as many entries as
            // ResultIds.
            this.ResultTrends = System.Linq.Enumerable.Range(0, this.ResultIds.Count()).Select(idx => new ResultTrend(this, this.ResultNames[idx], this.ResultIds[idx])).ToList();
            this.Refresh();
        }

        private List<ResultTrend> resultTrends = new List<ResultTrend>();
        private List<ResultTrend> ResultTrends
        {
            get { return this.resultTrends; }
            set { this.resultTrends = value; }
        }

        public ChartControl.Chart[] Charts
        {
            // One chart per trend, in the order of ResultIds.
            get { return this.ResultTrends.Select(rt => rt.Chart).ToArray(); }
        }
        #endregion

        /// <summary>
        /// Set by the view's save dialog during ExportTrendImpl, and read by WriteResultExport as
        /// the target path.
        /// </summary>
        public string ExportFilename { get; set; }
    }
}
