/*
 * View model for a screen that lists analyzer cycles fetched from the selected data logger for a
 * date window, filters them by application and stream, and shows a chosen cycle's chromatograms
 * and results. Changing the date or the span reloads the list through LoadCycles, which rebuilds
 * the filter choices and lets SelectedFilter narrow the loaded cycles into CycleDataList.
 * Selecting a cycle loads its chromatogram data and results. Selecting exactly one result starts
 * an asynchronous fetch of that result's history for the trend preview. Commands turn the
 * selection into a new trend or import the cycle's logged method as a new in-memory method of its
 * application.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.CustomControl;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.Network.DataLogger.Contracts;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Microsoft.Practices.Composite.Presentation.Commands;
using System.Reactive.Linq;

using System.Reactive;
using ChromData = Siemens.MelveTra.GC.PresentationLogic.CommonUtilities.ChromData;


namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class CycleViewVM : INPC, IRefreshOnActivate, IDisposable
    {
        /// <summary>
        /// Filter state is exposed for binding; LoadCycles and the cycle list use SelectedFilter
        /// instead.
        /// </summary>
        private FilterData filterData;
        public FilterData FilterData
        {
            get { return filterData; }
            set { SetField(ref filterData, value); }
        }

        /// <summary>
        /// Raised by the TrendPreviewData setter after every assignment, including when the preview
        /// is cleared to null.
        /// </summary>
        public event Action TrendPreviewDataChangedEvent;

        public DelegateCommand CreateTrend { get; set; }
        public DelegateCommand ImportMethodOfCycle { get; set; }
        public DelegateCommand RefreshCommand { get; set; }

        public TrendsVM TrendsVM { get; set; }

        /// <summary>
        /// Set once in the constructor with a GUID suffix, so each instance looks up its own
        /// chromatogram region rather than sharing one with other instances.
        /// </summary>
        private string _regionName;

        public string Name { get { return "Logged Cycle Data"; } set { } }
        public bool IsCloseable { get { return false; } }

        public string RegionName { get { return _regionName; } }

        private string lastError;

        public string LastError
        {
            get { return lastError; }
            set { SetField(ref lastError, value); }
        }


        /// <summary>
        /// Every cycle returned by the last successful LoadCycles call, newest first. CycleDataList
        /// is the filtered view of it.
        /// </summary>
        List<CycleData> AllData = new List<CycleData>();
        DateTime? selectedDate = DateTime.Today;
        int cycleTimeSpanInDays = 1;
        int trendPreviewTimeSpan = 5;

        List<ResultData> selectedCycleResults = new List<ResultData>();
        List<ResultData> selectedResults = new List<ResultData>();

        /// <summary>
        /// Read on each access, so a change of the current analyzer is picked up by the next load.
        /// </summary>
        public string SNO { get { return WindowContext.Instance.CurrentAnalyzer.SystemSettings.SystemControlSettings.SerialNumber; } }
        /// <summary>
        /// Also read on each access. Cycles take the address at selection time, not at load time.
        /// </summary>
        private string DLAddress { get { return DataloggerAccess.Instance.SelectedDatalogger; } }

        public bool NeedRefresh { get; set; }
        /// <summary>
        /// Deferred reload: a reload is done only if NeedRefresh was set while the view was
        /// inactive. The flag is reset whether or not a reload happened.
        /// </summary>
        public void Activate()
        {
            if (NeedRefresh)
                LoadCycles();
            NeedRefresh = false;
        }

        public void Dispose()
        {
        }

        public CycleViewVM()
        {
            // The GUID keeps the name unique per instance, for example
            // "CycleView_ChromContentControl_" followed by 36 characters.
            _regionName = "CycleView_ChromContentControl_" + Guid.NewGuid().ToString();

            // Runs before the commands are created. The initial load only reaches the filter and
            // cycle list setters, which do not touch the commands.
            LoadCycles();
            // Builds the trend from SelectedCycle and SelectedResults, not from the command
            // parameter. The name counts existing trends, so with two trends open the new one is
            // "Trend2".
            CreateTrend = new DelegateCommand(param => {
                var selResults = (param as System.Collections.IEnumerable).Cast<ResultData>().ToList();
                var selRes = SelectedResults; // for trace
                var trend = new TrendVM()
                {
                    TrendsVM = TrendsVM,
                    Name = string.Format("Trend{0}", TrendsVM.ViewModels.Count),
                    SerialNumber = this.SelectedCycle.SerialNumber,
                    ApplicationName = this.SelectedCycle.ApplicationName,
                    ApplicationId = this.SelectedCycle.ApplicationId,
                    StreamName = this.SelectedCycle.StreamName,
                    StreamId = this.SelectedCycle.StreamId,
                    ResultIds = SelectedResults.Select(rd => rd.ResultIndex).ToArray(),
                    ResultNames = SelectedResults.Select(rd => rd.ResultName).ToArray(),
                    SelectedDate = this.SelectedDate.Value,
                    TimeSpanInDays = TrendPreviewTimeSpan
                };
                TrendsVM.AddTrend.Execute(trend);
            },
            x => SelectedCycle != null);

            // Rebuilds the cycle's logged method from its compressed blobs. Method-level blobs are
            // stored under channel -1, and per-channel blobs under each channel's ChannelId.
            ImportMethodOfCycle = new DelegateCommand((param) => {

                var methodId = SelectedCycle.MethodId;
                var methodName = SelectedCycle.MethodName;

                var method = SelectedCycle.Method;
                var methodTime = method.LogTime;

                var maxBin = new MaxumBin();
                AddBinary(maxBin, "BLF", -1, method.CompressedBinBlf);
                AddBinary(maxBin, "BLH", -1, method.CompressedBinBlh);
                AddBinary(maxBin, "CFG", -1, method.CompressedBinCfg);
                AddBinary(maxBin, "CYC", -1, method.CompressedBinCyc);
                AddBinary(maxBin, "RUN", -1, method.CompressedBinRun);

                foreach (var ch in method.Channels)
                {
                    AddBinary(maxBin, "BLN", ch.ChannelId, ch.CompressedBinBln);
                    AddBinary(maxBin, "GRP", ch.ChannelId, ch.CompressedBinGrp);
                    AddBinary(maxBin, "INT", ch.ChannelId, ch.CompressedBinInt);
                    AddBinary(maxBin, "MAP", ch.ChannelId, ch.CompressedBinMap);
                    AddBinary(maxBin, "MIF", ch.ChannelId, ch.CompressedBinMif);
                    AddBinary(maxBin, "NPK", ch.ChannelId, ch.CompressedBinNpk);
                    AddBinary(maxBin, "PRF", ch.ChannelId, ch.CompressedBinPrf);
                    AddBinary(maxBin, "SDS", ch.ChannelId, ch.CompressedBinSds);
                    AddBinary(maxBin, "SMO", ch.ChannelId, ch.CompressedBinSmo);
                }

                var app = AnalyzerContext.GetApplication(SelectedCycle.ApplicationId);
                // If the cycle's application is not loaded in the analyzer context, the import
                // stops silently after the blobs were already decompressed.
                if (app == null) return;
                var newMethod = app.MethodList.AddNewMethod();
                newMethod.ReadBinary(maxBin);
                // Adds the Memory flag and keeps the flags already set.
                newMethod.Source |= global::Common.ObjectSource.Memory;
                newMethod.Name = string.Format("DL - {0} - {1}", method.MethodName, methodTime);
                newMethod.ApplicationId = SelectedCycle.ApplicationId;
                // Runs last, after the name and application id are set, so those assignments are
                // part of the clean state.
                newMethod.MarkAllClean();
            },
            x => SelectedCycle != null);

            RefreshCommand = new DelegateCommand((param) =>
            {
                LoadCycles();
            });
        }

        /// <summary>
        /// Blobs that are null or empty are skipped, so the bin only holds sections that were
        /// actually logged.
        /// </summary>
        private static void AddBinary(MaxumBin mBin, string id, int channelId, byte[] compressedBinaryArray)
        {
            if (compressedBinaryArray != null && compressedBinaryArray.Length > 0)
                mBin.Add(id, channelId, GZipHelper.GZipDecompress(compressedBinaryArray));
        }

        List<FilterData> filterList;
        public List<FilterData> FilterList
        {
            get { return filterList; }
            set { SetField(ref filterList, value); }
        }

        FilterData selFilter;
        /// <summary>
        /// The getter never returns null; an unset filter yields a fresh FilterData. Each
        /// assignment re-filters AllData into CycleDataList, even when the value is unchanged.
        /// </summary>
        public FilterData SelectedFilter
        {
            get { return selFilter == null ? new FilterData() : selFilter; }
            set
            {
                SetField(ref selFilter, value);
                CycleDataList = (from cd in AllData where SelectedFilter.Match(cd) select cd).ToList();
            }
        }

        /// <summary>
        /// Fetches cycles for the current serial number and date window, then sorts them newest
        /// first. A failure is logged and leaves an empty cycle list, without raising the error.
        /// </summary>
        public void LoadCycles()
        {
            
            var tr = this.CS3Trace();
            try
            {
                DateTime dtFrom = CycleDateTimeFrom;
                DateTime dtTo = CycleDateTimeTo;
                using (new WaitCursorContext())
                {
                    // The constant 30000 is passed to the service unchanged, as in
                    // SetNewTrendPreviewData.
                    AllData = (from c in Service<IDataLoggerDataContract>.Call(DLAddress, svc => svc.GetCycles(SNO, null, dtFrom, dtTo, 30000)) orderby c.LogTime descending select c).ToList();
                    // A fresh filter list is built only while the selected filter is a null
                    // filter. Otherwise the current filter is kept and re-applied to the new data.
                    if (SelectedFilter.IsNullFilter)
                    {
                        var filters = (from cd in AllData group cd by new { cd.ApplicationId, cd.ApplicationName, cd.StreamId, cd.StreamName }
                                          into g select new FilterData { App = g.Key.ApplicationName, AppId = g.Key.ApplicationId, Stream = g.Key.StreamName, StreamId = g.Key.StreamId }).ToList();
                        // Index 0 holds an empty FilterData, and it becomes the selected filter
                        // after the list is rebuilt.
                        filters.Insert(0, new FilterData());
                        FilterList = filters;
                        SelectedFilter = FilterList.First();
                    }
                    else
                        SelectedFilter = SelectedFilter;
                }
                tr.Info(Filter => string.Format("{0}-{1}=>{2} cycles", dtFrom, dtTo, CycleDataList.Count));
            }
            catch(Exception ex)
            {
                tr.Error(Msg => ex.Message);
                CycleDataList = new List<CycleData>();
            }
        }

        /// <summary>
        /// The window ends at the start of the day after SelectedDate and reaches back
        /// CycleTimeSpanInDays days. For example, with the 10th selected and a span of 3, it runs
        /// from the 8th at 00:00 to the 11th at 00:00.
        /// </summary>
        public DateTime CycleDateTimeFrom => CycleDateTimeTo.AddDays(-CycleTimeSpanInDays);
        /// <summary>
        /// Throws if SelectedDate is null, since .Value is read without a check.
        /// </summary>
        public DateTime CycleDateTimeTo => SelectedDate.Value.AddDays(1);

        public DateTime TrendPreviewDateTimeFrom => TrendPreviewDateTimeTo.AddDays(-TrendPreviewTimeSpan);
        /// <summary>
        /// Uses the same end as the cycle window, but the trend span is separate; it also uses
        /// SelectedDate.Value.
        /// </summary>
        public DateTime TrendPreviewDateTimeTo => SelectedDate.Value.AddDays(1);

        public DateTime? SelectedDate
        {
            get { return selectedDate; }
            set
            {
                // Only a real change triggers a reload, because each reload calls the data logger
                // service.
                if (selectedDate != value)
                {
                    SetField(ref selectedDate, value);
                    LoadCycles();
                }
            }
        }
        public int CycleTimeSpanInDays
        {
            get { return cycleTimeSpanInDays; }
            set
            {
                if (cycleTimeSpanInDays != value)
                {
                    // Only an upper limit of 365 days is applied. A value of 400 stores 365, and
                    // zero or negative values pass through unchanged.
                    var l = Math.Min(value, 365);
                    SetField(ref cycleTimeSpanInDays, l);
                   LoadCycles();
                }
            }
        }
        public int TrendPreviewTimeSpan
        {
            get { return trendPreviewTimeSpan; }
            set
            {
                if (trendPreviewTimeSpan != value)
                {
                    // Same 365-day cap as the cycle span. The preview code treats a span of zero
                    // or less as "no preview".
                    var l = Math.Min(value, 365);
                    SetField(ref trendPreviewTimeSpan, l);
                    SetNewTrendPreviewData();
                }
            }
        }
        private int trendPreviewVersion;
        void SetNewTrendPreviewData()
        {
            // Only the latest request may set the preview; an older, slower answer is dropped.
            var version = ++trendPreviewVersion;
            // A preview needs a selected cycle, exactly one selected result, and a positive span.
            // Otherwise the preview is cleared, and the version bump above still invalidates any
            // fetch in flight.
            if (SelectedCycle == null || SelectedResults == null || SelectedResults.Count() != 1 ||
                TrendPreviewTimeSpan <= 0)
            {
                TrendPreviewData = null;
                return;
            }

            var firstResult = SelectedResults.First();
           
            // The local window ends are converted to UTC before they are sent to the service.
            var dtFrom = TrendPreviewDateTimeFrom.ToUniversalTime();
            var dtTo = TrendPreviewDateTimeTo.ToUniversalTime();
            var tr = this.CS3Trace();
            // The service call runs off the UI thread. ObserveOnDispatcher moves the handler back
            // to the dispatcher, so TrendPreviewData and its event are set on the UI thread.
            Observable.Start(() => Service<IDataLoggerDataContract>.CallSafe(DLAddress, svc => svc.GetResults(firstResult.SerialNumber, firstResult.ApplicationId, firstResult.StreamId, firstResult.ResultIndex, dtFrom, dtTo, 30000)))
                .ObserveOnDispatcher()
                .Subscribe(r => {
                    if (version != trendPreviewVersion)
                        return;
                    if (r.Error != null)
                    {
                        TrendPreviewData = null;
                        tr.Error1(ServiceError => r.Error);
                    }
                    else
                    {
                        // History entries are ordered newest run first, like the cycle list.
                        TrendPreviewData = r.Value.OrderByDescending(res => res.CycleRuntime).ToList();
                        tr.Log(1, TrendPreviewDataCount => TrendPreviewData.Count);
                    }
                });
         }


        List<ResultData> trendPreviewData;
        public List<ResultData> TrendPreviewData
        {
            get
            {
                return trendPreviewData;
            }
            set
            {
                SetField(ref trendPreviewData, value);
                TrendPreviewDataChangedEvent?.Invoke();
            }
        }

        List<CycleData> cdl;
        public List<CycleData> CycleDataList
        {
            get { return cdl; }
            // Notifies even when the same list instance is assigned again, which the filter
            // re-apply in LoadCycles depends on.
            set { SetFieldWithoutEqualityCheck(ref cdl, value); }
        }

        CycleData selectedCycle;
        public CycleData SelectedCycle
        {
            get { return selectedCycle; }
            set
            {
                // Both commands test SelectedCycle != null, so their enabled state has to be
                // refreshed on every change.
                SetField(ref selectedCycle, value);
                ImportMethodOfCycle.RaiseCanExecuteChanged();
                CreateTrend.RaiseCanExecuteChanged();
                if (value == null)
                {
                    SelectedCycle_ChromData = null;
                    SelectedCycleResults = null;
                }
                else
                {
                    // in case only a cycle row is used, the DLAddress must be set
                    selectedCycle.DataLoggerAddress = DLAddress;
                    // Chromatogram data is loaded lazily per selected cycle. Setting the
                    // chromatogram data before the results means the chromatograms are shown by
                    // the chromatogram data setter, not by the results.
                    selectedCycle.LoadMbd();
                    SelectedCycle_ChromData = selectedCycle.ToDictionary();
                    SelectedCycleResults = SelectedCycle.Results;
                }
            }
        }
        IEnumerable<object> selectedCycles;
        public IEnumerable<object> SelectedCycles
        {
            get { return selectedCycles; }
            set
            {    
                // in case only a cycle row is used, the DLAddress must be set
                    value?.Cast<CycleData>().ToList().ForEach(cd => cd.DataLoggerAddress = DLAddress);
                SetField(ref selectedCycles, value);
            }
        }


        public List<ResultData> SelectedCycleResults
        {
            get { return selectedCycleResults; }
            set { SetField(ref selectedCycleResults, value); }
        }

        ChromData chromData;
        public ChromData SelectedCycle_ChromData
        {
            get { return chromData; }
            set
            {
                // The change notification uses the name "SelectedCycleChromData", not the
                // property's own name.
                SetField(ref chromData, value, "SelectedCycleChromData");
                var appId = value == null ? 0 : SelectedCycle.ApplicationId;
                // When there is no cycle or it has no chromatograms, the chromatogram area is
                // hidden and nothing is loaded into the service.
                if (SelectedCycle == null || SelectedCycle.Chromatograms.Count == 0)
                {
                    this.CS3Trace().Debug(Msg => "SelectedCycle is null", Chrom => chromData == null);
                    var chromSrvc = global::Common.ServiceManager.GetChromatogramService();
                    ChromatogramsVisible = Visibility.Hidden;
                    return;
                }

                ChromatogramsVisible = Visibility.Visible;
                var channels = SelectedCycle.Chromatograms.Select(c => c.ChannelId).ToList();
                // Passing chromData makes the service load this cycle's curves before it shows
                // every channel of the cycle.
                ShowChromatograms(appId, channels.Cast<int?>(), chromData);
            }
        }

        Visibility chromatogramsVisible;
        public Visibility ChromatogramsVisible
        {
            get { return chromatogramsVisible; }
            set
            {
                // Notifies on every assignment, with no equality check.
                chromatogramsVisible = value;
                RaisePropertyChanged("ChromatogramsVisible");
            }
        }


        IEnumerable<object> _selectedResults;
        /// <summary>
        /// Binding entry point for the UI's selection, which arrives as untyped objects. A null
        /// selection becomes an empty list, which clears the preview through the single-result
        /// rule.
        /// </summary>
        public IEnumerable<object> _SelectedResults
        {
            get { return _selectedResults; }
            set
            {
                SetField(ref _selectedResults, value);
                SelectedResults = value == null ? new List<ResultData>() : value.Cast<ResultData>().ToList();
            }
        }

        public List<ResultData> SelectedResults
        {
            get { return selectedResults; }
            set
            {
                var tr = this.CS3Trace();
                try
                {
                    // The order matters: the preview and the chromatograms both read the new
                    // selectedResults.
                    SetField(ref selectedResults, value);
                    SetNewTrendPreviewData();
                    ShowChromatograms();
                    tr.Info(Curr => selectedResults == null ? "<null" : Ex.join(selectedResults.Select(c => c.ResultName ?? "?"), ", "),
                        Value => value == null ? "<null>" : Ex.join(value.Select(c => c.ResultName ?? "?"), ", "));
                }
                catch(Exception ex)
                {
                    tr.Error(Msg => ex.Message);
                }
            } }

        /// <summary>
        /// Shows only the channels of the selected results. If no result is selected, it falls back
        /// to every chromatogram channel of the cycle.
        /// </summary>
        public void ShowChromatograms()
        {
            if (SelectedCycle == null) return;
            var ch = selectedResults.Select(r => r.ChannelId);
            if (!ch.Any())
                ch = SelectedCycle.Chromatograms.Select(c => c.ChannelId).Cast<int?>();
            ShowChromatograms(selectedCycle.ApplicationId, ch);
        }
        private void ShowChromatograms(int appId, IEnumerable<int?> channels, ChromData chromData = null)
        {
            var tr = this.CS3Trace();
            // Null channel ids are dropped and duplicates removed, so two results on one channel
            // show it once.
            var channelIds = channels.Where(id => id != null).Cast<int>().Distinct();

            var chSrv = global::Common.ServiceManager.GetChromatogramService();
            if (chromData != null)
                chSrv.LoadChromatograms(appId, chromData);

            var region = ChromatogramRegion;
            // Nothing is shown until a region with this instance's name has been registered.
            // Loading chromatogram data still happens without one.
            if (region != null)
            {
                var ids = channelIds.ToList();
                chSrv.ShowAllChromatograms(ChromatogramRegion, appId, ids, show: true);
            }
            tr.Info(Channels => Ex.join(channelIds, ", "));
        }

        public IRegion ChromatogramRegion
        {
            get
            {
                // Resolved on each access. The result is null until the view registers the region
                // under _regionName.
                var manager = UnityProvider.Container.Resolve<IRegionManager>();
                if (manager.Regions.ContainsRegionWithName(_regionName))
                    return manager.Regions[_regionName];
                return null;
            }
        }
    }
}
