/*
 * Keeps one tab list per analyzer, with a cycle view always first and user-added trends after it,
 * and saves the trends to an XML file keyed by the analyzer's serial number. The add and delete
 * commands change the tabs and then save at once. When the selected datalogger changes, every tab
 * is marked for refresh and the current tab is activated again. When the analyzer changes, the
 * same serial number only refreshes the cycle view; a new one disposes the old tabs, rebuilds the
 * list and reloads saved trends.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Reporting;
using System.Runtime.Serialization;
using System.IO;
using PL = Siemens.MelveTra.GC.PresentationLogic;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Only Trends is a data member, so saving stores just the trend list and not the tabs or the
    /// cycle view.
    /// </summary>
    [DataContractAttribute]
    public class TrendsVM : BaseUserControls.GcViewModel
    {
        private object sel;

        public UiBase.DelegateCommand AddTrend { get; set; }
        public UiBase.DelegateCommand DeleteTrend { get; set; }

        public ObservableCollection<IRefreshOnActivate> ViewModels { get; set; }

        public CycleViewVM CycleViewVM { get; set; }

        public TrendsVM() : base(false)
        {
           
            ViewModels = new ObservableCollection<IRefreshOnActivate>();

            // The command parameter is the trend to add; saving right after keeps the file in step
            // with the tabs.
            AddTrend = new UiBase.DelegateCommand(x =>
                           {
                               var t = x as TrendVM;
                              ViewModels.Add(t);

                              Persist();
                           });

            DeleteTrend = new UiBase.DelegateCommand(x =>
                                {
                                    var t = x as TrendVM;    
                                 
                                    ViewModels.Remove(t);
                                    Persist();
                                });

            BaseUserControls.DataloggerAccess.Instance.PropertyChanged += (s, ev) =>
                                                                              {
                                                                                  if (ev.PropertyName == "SelectedDatalogger")
                                                                                  {
                                                                                      foreach (
                                                                                          IRefreshOnActivate vm in
                                                                                              ViewModels)
                                                                                          vm.NeedRefresh = true;
                                                                                      // Assigning the property to itself runs its setter,
                                                                                      // so the visible tab is activated now while the
                                                                                      // other tabs are only flagged.
                                                                                      SelectedTab = SelectedTab;
                                                                                  }
                                                                              };
            // Builds the first tab list; currentSNO is still null at this point.
            OnAnalyzerChanged();
        }

        private string currentSNO;

        public object SelectedTab
        {
            get { return sel; }
            set
            {
                 SetField(ref sel, value, "SelectedTab");
                // Tabs that do not implement IRefreshOnActivate are selected without being
                // activated.
                var tab = sel as IRefreshOnActivate;
                if (tab != null) tab.Activate();
                this.CS3Trace().Log(2, TabType => sel == null ? "<null>" : sel.GetType().Name);
            }
        }


        protected override void OnAnalyzerChanged()
        {
           
            
            // Any exception here, including a null on the way to the serial number, is logged as a
            // warning and the full rebuild below runs anyway.
            try
            {
                var SNO = BaseUserControls.WindowContext.Instance.CurrentAnalyzer.SystemSettings.SystemControlSettings.SerialNumber;
                // An unchanged analyzer keeps the existing tabs and refreshes only the cycle view.
                if (currentSNO == SNO)
                {
                    CycleViewVM.RefreshCommand.Execute(null);
                    return;
                }
                currentSNO = SNO;
            }
            catch (Exception xx)
            {
                this.CS3Trace().Warn2(Msg => xx.Message);
            }
            
            // The old tabs are disposed before the list is replaced.
            foreach (IRefreshOnActivate vm in ViewModels)
                vm.Dispose();

            CycleViewVM = new CycleViewVM();
            CycleViewVM.TrendsVM = this;
            ViewModels = new ObservableCollection<IRefreshOnActivate> {CycleViewVM};
            RaisePropertyChanged("ViewModels");

            var trendVmConfigPath = TrendConfigPath(CurrentAnalyzer);
            // Without an analyzer serial number or a saved file, the list holds only the cycle
            // view.
            if (trendVmConfigPath == null || !File.Exists(trendVmConfigPath)) return;

            TrendsVM t;
            try
            {
                t = Serializer.Deserialize<TrendsVM>(trendVmConfigPath);
                if (t == null ) return;
                // Loaded trends get this instance as their parent, not the temporary deserialized
                // one.
                t.Trends.ForEach(trendVM => trendVM.TrendsVM = this);
                UiBase.ObservableCollectionExtensionMethods.AddRange<IRefreshOnActivate>(ViewModels, t.Trends);
                Trends = t.Trends;
               
            }
            catch (Exception ex)
            {
                this.CS3Trace().Error(Msg => ex.Message);
                // An unreadable file is logged and deleted, so the next load finds no file and
                // shows only the cycle view.
                File.Delete(trendVmConfigPath);
            }
        }

        public void Persist()
        {
            var trendVmConfigPath = TrendConfigPath(CurrentAnalyzer);
            if (trendVmConfigPath == null)
                return;
            // Trends is rebuilt from the tabs, leaving out the cycle view, because it is the only
            // value written.
            Trends = ViewModels.Where(vm => vm is TrendVM).Cast<TrendVM>().ToList();
                Serializer.Serialize(this, trendVmConfigPath);
        }

        [DataMemberAttribute]
        public List<TrendVM> Trends { get; set; }

        /// <summary>
        /// Returns null when there is no analyzer or serial number, which makes both loading and
        /// saving skip the file.
        /// </summary>
        private string TrendConfigPath(Model.GcAnalyzer a)
        {
            if (a == null || a.SerialNumber == null)
                return null;
            var fn = a.SerialNumber.ToValidFileName();

            return String.Format("{0}\\{1}.xml", FileHelper.GetCommonDataPath("Trends"), fn);
        }
    }
}
