/*
 * Lists the stored StatMon results of the current analyzer in a picker and turns the picked
 * result's three binary blobs into value, time and status rows. These rows fill one shared list
 * that the grid, the trend chart and the CSV export all read. The first Loaded event hooks the
 * picker's current-item event, reloads the data provider resource and shows the picker's current
 * item; each later current change clears and refills the list and redraws the chart. Export and
 * refresh are routed commands that can run only while an analyzer is selected. A view model for
 * statmon rules adds and deletes rules of the current analyzer and keeps a current rule when the
 * analyzer changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.Chart;
using Siemens.MelveTra.GC.PresentationLogic.Chart.Data;
using Siemens.MelveTra.GC.PresentationLogic.Chart.RepeatabilityViewer.Data;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Xceed.Wpf.DataGrid;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public partial class StatMonResultUserControl : UserControl
    {
        /// <summary>
        /// Both commands are bound in the constructor, where CanExecute is true only while
        /// WindowContext has a current analyzer, so controls using them are disabled when no
        /// analyzer is selected.
        /// </summary>
        public static RoutedCommand ExportCommand = new RoutedCommand("ExportCommand", typeof(StatMonResultUserControl));
        public static RoutedCommand RefreshCommand = new RoutedCommand("RefreshCommand", typeof(StatMonResultUserControl));
        /// <summary>
        /// Set on the first load and on every picker change. Export reads its name for the default
        /// file name and does nothing while it is null.
        /// </summary>
        private GcStatMonResult _statMonResult;
        public ObservableCollection<StatMonResultItem> StatMonResultList
        {
            get { return _statMonResultList; }
        }
        /// <summary>
        /// The one list behind the grid, the chart and the export. It is cleared and refilled but
        /// never replaced, so bindings keep the same instance.
        /// </summary>
        private readonly ObservableCollection<StatMonResultItem> _statMonResultList = new ObservableCollection<StatMonResultItem>();
        /// <summary>
        /// Loaded minus Unloaded events. The picker handler is attached when the count reaches 1
        /// and detached when an Unloaded arrives at 1, so a control that is unloaded and loaded
        /// again subscribes only once.
        /// </summary>
        int _loadCount;

        public StatMonResultUserControl()
        {
            // http://www.codeproject.com/Articles/36216/How-to-Create-and-Use-RoutedCommand-in-C-and-XAML

            InitializeComponent();
            this.Loaded += StatMonResultUserControl_Loaded;
            this.Unloaded += new RoutedEventHandler(StatMonResultUserControl_Unloaded);

            this.CommandBindings.Add(new CommandBinding(ExportCommand,
                (sender, e) => export(),
                (sender, e) => { e.CanExecute = (WindowContext.Instance.CurrentAnalyzer != null); }));
            this.CommandBindings.Add(new CommandBinding(RefreshCommand,
                (sender, e) => Refresh(),
                (sender, e) => { e.CanExecute = (WindowContext.Instance.CurrentAnalyzer != null); }));
        }

        #region General

        /// <summary>
        /// Re-runs the ObjectDataProvider stored under that resource key, under a wait cursor. If
        /// the resource is missing or is not an ObjectDataProvider, nothing happens. It does not
        /// change _statMonResult.
        /// </summary>
        void Refresh()
        {
            using (new WaitCursorContext())
            {
                var dp = Resources["StatMonResultListDataProvider"] as ObjectDataProvider;
                if (dp != null)
                    dp.Refresh();
            }
        }


        #region Export

        void export()
        {
            var analyzer = WindowContext.Instance.CurrentAnalyzer;
            if (analyzer != null && _statMonResult != null)
            {
                // The default path is built before the dialog opens; its directory becomes the
                // dialog's start folder.
                string fileName = GetExportCsvFileName(analyzer.Name, _statMonResult.Name);

                // 2. Create SaveFileDialog window - and initialize it from the current data file location
                var sfd = new Microsoft.Win32.SaveFileDialog();
                sfd.Title = MessageBuilder.BuildMessage("steHeader_FileSelectBox_StatMonExport", "Export StatMon result data as csv-File to fileSystem");
                sfd.CheckFileExists = false;
                sfd.FileName = fileName;
                sfd.Filter = string.Format("{0} (*.csv)|*.csv|{1} (*.*)|*.*"
                    , MessageBuilder.BuildMessage("steFilter_FileSelectBox_TextFile", "Text File")
                    , MessageBuilder.BuildMessage("steFilter_FileSelectBox_AllFile", "All Files"));
                sfd.InitialDirectory = Path.GetDirectoryName(sfd.FileName);

                if (sfd.ShowDialog() == true)
                {
                    // Reassigned so that an error message names the path the user chose, not the
                    // default one.
                    fileName = sfd.FileName;
                    try
                    {
                        // Writes the rows currently in the shared list, which decoding has already
                        // sorted by time and stripped of status -1 rows.
                        exportDataToFile(sfd.FileName, _statMonResultList);
                    }
                    catch (Exception ex)
                    {
                        // Any failure, such as an IO or access error, is only shown in a message
                        // box and does not propagate.
                        var methodName = TextHelper.GetNameOf(this, "export()");
                        var errorText = String.Format("Error in {0}({1}): '{2}'", methodName, fileName, ex.Message);
                        MessageBox.Show(errorText);
                    }
                }
            }
        }

        /// <summary>
        /// Writes a localized header line and then one CSV line per row, with columns in the order
        /// result, time, status. An empty list gives a file holding only the header. WriteAllLines
        /// replaces an existing file.
        /// </summary>
        void exportDataToFile(string fileName, ObservableCollection<StatMonResultItem> dataList)
        {
            var list = new List<string>();
            var csvEnc = new CsvEncoder();
            list.Add(csvEnc.EncodeCsvLine(new object[]
                {
                    MessageBuilder.BuildMessage("steColumnCaption_GcStatMon_Result", "Result"),
                    MessageBuilder.BuildMessage("steColumnCaption_GcStatMon_Time", "DateTime"),
                    MessageBuilder.BuildMessage("steColumnCaption_GcStatMon_Status", "Status")
                }));
            foreach (var item in dataList)
            {
                list.Add(csvEnc.EncodeCsvLine(new object[]
                {
                    item.Result,
                    item.DateTime,
                    item.Status
                }));
            }

            System.IO.File.WriteAllLines(fileName, list.ToArray());
        }

        #endregion

        #endregion


        void StatMonResultUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            _loadCount++;
            var selView = this.Resources["StatMonResultDgcvs"] as DataGridCollectionViewSource;

            // The setup runs only on the first load (0 to 1). Refresh runs first, and the current
            // item is then read directly instead of waiting for a change event.
            if (_loadCount == 1)
            {
                objectPicker.CurrentChanged += objectPicker_CurrentChanged;
                Refresh();
                _statMonResult = this.objectPicker.CurrentItem as GcStatMonResult;
                ViewCurrentItem(_statMonResult);
            }
        }


        void StatMonResultUserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_loadCount == 1)
            {
                objectPicker.CurrentChanged -= objectPicker_CurrentChanged;
            }

            // Decremented on every Unloaded, after the check, so the check sees the count before
            // this unload.
            _loadCount--;
        }

        void objectPicker_CurrentChanged(object sender, DataGridCurrentChangedEventArgs e)
        {
            _statMonResult = this.objectPicker.CurrentItem as GcStatMonResult;
            ViewCurrentItem(_statMonResult);
        }

        /// <summary>
        /// Clearing first keeps rows of different results from mixing. A null result leaves the
        /// list empty, and the chart is then hidden.
        /// </summary>
        void ViewCurrentItem(GcStatMonResult statMonResult)
        {
            _statMonResultList.Clear();
            if (statMonResult != null)
            {
                _statMonResultList.AddRange(decodeStatMonBinary(statMonResult));
            }
            ShowStatMonResultChart(statMonResult);
        }

        void ShowStatMonResultChart(GcStatMonResult statMonResult)
        {
            if (statMonResult == null)
            {
                NameOfList.Text = string.Empty;
                // Hidden, not Collapsed, so the chart keeps its layout space while there is
                // nothing to show.
                TrendViewerUC.Visibility = Visibility.Hidden;
                return;
            }

            NameOfList.Text = statMonResult.Name;


            // Built before the try block so the error message names the result being charted.
            var methodName = TextHelper.GetNameOf(this, String.Format("View_CurrentChanged({0})", statMonResult.Name));

            try
            {
                var repData = new RepeatabilityData();
                repData.Results = new List<DataPointAndTime>();
                // The Y range and average come from the stored RangeLo, RangeHi and MeanValue, not
                // from the plotted points.
                repData.YValueMin = Convert.ToSingle(statMonResult.RangeLo);
                repData.YValueMax = Convert.ToSingle(statMonResult.RangeHi);
                repData.YValueAverage = Convert.ToSingle(statMonResult.MeanValue);
                repData.ChartTitle = MessageBuilder.BuildMessage("steCaption_GcStatMon_ChartTitle", "StatMon Data Graph");
                repData.Name = statMonResult.Name;
                // X values are sequence numbers of the included points, not times. For example,
                // three included rows are plotted at x = 0, 1 and 2, and each carries its DateTime
                // separately.
                int i = 0;
                //
                // the data is encoded in database BLOB fields
                //
                foreach (var item in _statMonResultList)
                {
                    if (item.Status != -1)
                    {
                        repData.Results.Add(new DataPointAndTime(Convert.ToSingle(item.Result), Convert.ToSingle(i++), item.DateTime));
                    }
                }
                // The count in the subtitle is the number of points that were plotted.
                repData.ChartSubTitle = String.Format(MessageBuilder.BuildMessage("steCaption_GcStatMon_ChartSubTitle", "{0} values of '{1}'"), repData.Results.Count.ToString(), repData.Name);
                repData.YAxisTitle = MessageBuilder.BuildMessage("steCaption_ChartYAxisResults", "Results");
                repData.XAxisTitle = MessageBuilder.BuildMessage("steCaption_ChartXAxisTime", "Time");
                repData.Colors = DataAccess.LocalDataAccess.LocalSettings.ColorSettings<ChromatogramColors>.GetCurrentColors(string.Empty);
                repData.UseExtraCoordinateDisplay = false;

                TrendViewerUC.Visibility = Visibility.Visible;
                TrendViewerUC.Show(repData, ChartingTextLocalization.DescriptionTexts);
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format("Error in '{0}': '{1}'", methodName, ex.Message));
            }
        }

        /// <summary>
        /// Decodes three parallel blobs: values as 4-byte floats, times as 8-byte values, status as
        /// 4-byte ints. The row count is the smallest element count, and trailing partial bytes are
        /// ignored. For example, values of 42 bytes (10 rows), times of 64 bytes (8) and status of
        /// 40 bytes (10) give 8 rows. The returned query is deferred and runs when the caller
        /// enumerates it.
        /// </summary>
        IOrderedEnumerable<StatMonResultItem> decodeStatMonBinary(GcStatMonResult statMonResult)
        {
            var resultList = new List<StatMonResultItem>();

            // If all three blobs are null, the block is skipped and the result is empty.
            if (statMonResult.BinaryValues != null || statMonResult.BinaryTimes != null || statMonResult.BinaryStatus != null)
            {
                var binaryResultData = statMonResult.BinaryValues;
                var binaryTimeData = statMonResult.BinaryTimes;
                var binaryStatusData = statMonResult.BinaryStatus;
                // If only some blobs are present, decoding stops and an empty sequence is
                // returned.
                if (binaryStatusData == null || binaryResultData == null || binaryTimeData == null)
                {
                    return resultList.OrderBy(p => p.DateTime);
                }
                int[] setSize = { binaryResultData.Length / 4, binaryTimeData.Length / 8, binaryStatusData.Length / 4 };
                int minimum = setSize.Min();
                using (BinaryReader binaryResultReader = new BinaryReader(new MemoryStream(binaryResultData)), 
                    binaryTimeReader = new BinaryReader(new MemoryStream(binaryTimeData)), 
                    binaryStatusReader = new BinaryReader(new MemoryStream(binaryStatusData)))
                {
                    binaryResultReader.BaseStream.Position = 0;
                    binaryTimeReader.BaseStream.Position = 0;
                    binaryStatusReader.BaseStream.Position = 0;

                    for (int p = 0; p < minimum; p++)
                    {
                        float tempResult;
                        byte[] result = binaryResultReader.ReadBytes(4);
                        // The bytes are reversed before BitConverter, so each float is stored in
                        // the opposite byte order to the machine's; on little-endian hosts that
                        // means big-endian.
                        Array.Reverse(result);
                        tempResult = BitConverter.ToSingle(result, 0);

                        byte[] t = binaryTimeReader.ReadBytes(8);
                        DateTime tempDatetime = PolyConversion.ConvToDateTimeTicks(t);

                        // BinaryReader always reads little-endian, so status values are not
                        // byte-swapped the way result values are.
                        int tempStatus = binaryStatusReader.ReadInt32();

                        StatMonResultItem statMon = new StatMonResultItem(tempResult, tempDatetime, tempStatus);
                        resultList.Add(statMon);
                    }
                }
            }
            // Rows with status -1 are dropped. OrderBy is stable, so rows with equal times keep
            // their blob order.
            return resultList.Where(dataPoint => dataPoint.Status != -1).OrderBy(dataPoint => dataPoint.DateTime);
        }


        public ObservableCollection<string> InstalledApplications
        {
            get { return (ObservableCollection<string>)GetValue(InstalledApplicationsProperty); }
            set { SetValue(InstalledApplicationsProperty, value); }
        }
        /// <summary>
        /// Registered without metadata, so the value starts as null.
        /// </summary>
        public static readonly DependencyProperty InstalledApplicationsProperty =
            DependencyProperty.Register("InstalledApplications", typeof(ObservableCollection<string>),
                typeof(StatMonResultUserControl));

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

        }

        /// ... analog "GetExportFileName" in ExportControl.xaml.cs ... 
        public string GetExportCsvFileName(string analyzer, string dataType)
        {
            string folder = AnalyzerDependentPathSettings.Instance.GetAnalyzerFolder();

            string result = string.Format("StatMon_{0}_{1}_{2}", analyzer, dataType, TextHelper.GetIsoDateTimeString(DateTime.Now, IsoDateTimeFormatType.InclusiveSeconds));
            // Only the bare name is sanitized, before the folder and extension are added, so the
            // folder separators stay intact.
            result = FileHelper.EnsureValidFileName(result);
            string fileName = FileHelper.BuildPath(folder, string.Format("{0}.csv", result));
            return fileName;
        }
    }

    /// <summary>
    /// One decoded row. The setters are internal, so code outside the assembly can only read the
    /// values.
    /// </summary>
    public class StatMonResultItem
    {
        public float Result { get; internal set; }
        public DateTime DateTime { get; internal set; }
        public int Status { get; internal set; }

        public StatMonResultItem(float res, DateTime dateTime, int sta)
        {
            this.Result = res;
            this.DateTime = dateTime;
            this.Status = sta;
        }
    }

    /// <summary>
    /// Data provider for the object data source that is used to look up the list of StatMon results.
    /// </summary>
    public class StatMonResultListProvider
    {
        /// <summary>
        /// Returns null while no analyzer is selected, so anything bound to it gets no list.
        /// </summary>
        public static GcStatMonResultList GetList()
        {
            WindowContext ctx = WindowContext.Instance;
            if (ctx.CurrentAnalyzer != null)
            {
                return GcStatMonResultList.GetStatMonResult(ctx.CurrentAnalyzer);
            }
            return null;
        }
    }

    /// ... aus DatedataWarningRuleUserControl
    public partial class StatmonRuleUserControl
    {
        public StatmonRuleUserControl()
        {
            InitializeComponent(); // ... StatmonRulesVM is defined below 
            // The control creates its own view model, and that view model reads the analyzer that
            // is current when it is constructed.
            DataContext = new StatmonRulesVM();
        }
    }

    /// ... aus DatedataWarningRulesVM
    public class StatmonRulesVM : GcViewModel
    {
        GcStatmonRule _selectedItem;
        GcStatmonRule _currentItem;

        public StatmonRulesVM()
            : base( false )
        {
            // A new rule is made both selected and current, so the editor shows it at once.
            AddCommand = new DelegateCommand(
                x =>
                {
                    OBJECT.CS3Trace(this);
                    var item = CurrentAnalyzer.StatmonRuleList.AddItem();
                    SelectedItem = item;
                    CurrentItem = item;
                },
                x => CurrentAnalyzer != null
                );

            DeleteCommand = new DelegateCommand(
                x =>
                {
                    OBJECT.CS3Trace(this);
                    // The selection is copied first, so the loop does not enumerate SelectedItems
                    // while the removals may change it.
                    var items = SelectedItems.Cast<GcStatmonRule>().ToArray();
                    foreach (var item in items)
                    {
                        CurrentAnalyzer.StatmonRuleList.Remove( item );
                    }
                },
                x => (CurrentAnalyzer != null) && (SelectedItems != null) && (SelectedItems.Any())
                );

            // Called once at construction so the view and the current rule are set for the
            // analyzer already selected.
            OnAnalyzerChanged();
        }


        protected override void OnAnalyzerChanged()
        {
            if (CurrentAnalyzer != null)
            {
                // A new view source is made for each analyzer's rule list. With no analyzer it is
                // set to null, and CurrentItem is left as it was.
                var view = new DataGridCollectionViewSource();
                view.Source = (CurrentAnalyzer.StatmonRuleList);
                CollectionViewSource = view;
                // An existing current item of this analyzer is kept. The first rule is picked when
                // nothing of this analyzer is current, and it stays null if the list is empty.
                if (CurrentItem == null || !CurrentAnalyzer.StatmonRuleList.Contains(CurrentItem))
                {
                    CurrentItem = CurrentAnalyzer.StatmonRuleList.FirstOrDefault();
                    SelectedItem = CurrentItem;
                }
            }
            else
            {
                CollectionViewSource = null;
            }
        }

        public GcStatmonRule SelectedItem
        {
            get { return _selectedItem; }
            set { SetField( ref _selectedItem, value, "SelectedItem" ); }
        }

        /// <summary>
        /// Command for Delete button
        /// </summary>
        public DelegateCommand DeleteCommand { get; private set; }

        /// <summary>
        /// Command for Add button
        /// </summary>
        public DelegateCommand AddCommand { get; private set; }


        public GcStatmonRule CurrentItem
        {
            get { return _currentItem; }
            // CurrentItemVM is computed from CurrentItem, so its change is raised here too.
            set { SetField(ref _currentItem, value, "CurrentItem"); OnPropertyChanged("CurrentItemVM"); }
        }
        IEnumerable<object> _selectedItems;
        public IEnumerable<object> SelectedItems
        {
            get { return _selectedItems; }
            // Re-evaluates Delete so that it enables only for a non-empty selection. DeleteCommand
            // must exist before this setter runs, which the constructor ensures.
            set { SetField(ref _selectedItems, value, "SelectedItems"); DeleteCommand.RaiseCanExecuteChanged(); }
        }

        /// <summary>
        /// Each get wraps CurrentItem in a new GcStatmonRuleVM, so two reads return different
        /// instances. A null CurrentItem gives null.
        /// </summary>
        public GcStatmonRuleVM CurrentItemVM
        {
            get
            {
                if (CurrentItem == null) return null;

                return new GcStatmonRuleVM
                {
                    Model = CurrentItem
                };
            }
        }
    }
}
