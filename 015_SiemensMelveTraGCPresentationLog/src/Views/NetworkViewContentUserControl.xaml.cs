/*
 * Hosts the network view: a grid of analyzer entries (NetworkViewGridX) with routed commands to
 * refresh, add, delete, connect, back up, restore, upgrade, open an operator program, and
 * configure a filter. The constructor binds each command to an execute handler and a CanExecute
 * test, and most tests read the grid's current row. While the control is loaded, a two-second
 * timer re-evaluates network states through ApplicationContext and forces WPF to re-run every
 * CanExecute test, so buttons follow state changes without user input. Edits go to the shared
 * ApplicationContext analyzer list, and opening an analyzer or applying a filter goes through a
 * NetworkGroupVM DataContext.
 */
namespace Siemens.MelveTra.GC.PresentationLogic.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;

    using Siemens.MelveTra.GC.CommonUtilities;
    using Siemens.MelveTra.GC.Model;
    using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
    using Siemens.MelveTra.GC.PresentationLogic.UiBase;

    using Xceed.Wpf.DataGrid;
    using System.Windows.Threading;
    using Siemens.MelveTra.GC.Upgrade;
    using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;

    public partial class NetworkViewContentUserControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Static commands shared by all instances; buttons in the XAML reach the handlers bound
        /// below only when they sit inside this control's element tree.
        /// </summary>
        public static RoutedCommand RefreshCommand = new RoutedCommand("RefreshCommand", typeof(NetworkViewContentUserControl));
        public static RoutedCommand AddCommand = new RoutedCommand("AddCommand", typeof(NetworkViewContentUserControl));
        public static RoutedCommand DeleteCommand = new RoutedCommand("DeleteCommand", typeof(NetworkViewContentUserControl));
        public static RoutedCommand ConfigureCommand = new RoutedCommand("ConfigureCommand", typeof(NetworkViewContentUserControl));
        public static RoutedCommand ConnectCommand = new RoutedCommand("ConnectCommand", typeof(NetworkViewContentUserControl));
        public static RoutedCommand HmiCommand = new RoutedCommand("HmiCommand", typeof(NetworkViewContentUserControl));
        public static RoutedCommand BackupCommand = new RoutedCommand("BackupCommand", typeof(NetworkViewContentUserControl));
        public static RoutedCommand RestoreCommand = new RoutedCommand("RestoreCommand", typeof(NetworkViewContentUserControl));
        public static RoutedCommand SwUpgradeCommand = new RoutedCommand("SwUpgradeCommand", typeof(NetworkViewContentUserControl));

        /// <summary>
        /// Created on Loaded and discarded on Unloaded, so it only runs while the control is in a
        /// visual tree.
        /// </summary>
        private DispatcherTimer _timer;

        public NetworkViewContentUserControl()
        {
            using (EH eh = new EH(Logging.GetInstance()))
            {
                InitializeComponent();

                this.Loaded += new RoutedEventHandler(NetworkViewContentUserControl_Loaded);
                this.Unloaded += new RoutedEventHandler(NetworkViewContentUserControl_Unloaded);
            }

            // Configure is always enabled; the filter dialog's result is applied in
            // OpenConfigureCustomizationNetworkDialog.
            this.CommandBindings.Add(new CommandBinding(ConfigureCommand, (sender, e) =>
            {
                OpenConfigureCustomizationNetworkDialog();
            }
                , (sender, e) =>
                {
                    e.CanExecute = true;
                }));

            // Re-adds each selected analyzer's address to the context so its information is
            // fetched again; loopback entries are skipped, and each selected item is cast to
            // GcAnalyzerInfo.
            this.CommandBindings.Add(new CommandBinding(RefreshCommand, (sender, e) =>
                {
                    ApplicationContext context = ApplicationContext.Instance;

                    foreach (var item in NetworkViewGridX.SelectedItems)
                    {
                        var analyzerInfo = item as GcAnalyzerInfo;

                        if (!analyzerInfo.Address.IsLoopback)
                        {
                            context.AddAnalyzerInfo(analyzerInfo.Address);
                        }
                    }
                }
               , (sender, e) =>
               {
                   e.CanExecute = true;
               }));

            this.CommandBindings.Add(new CommandBinding(AddCommand, (sender, e) =>
            {
                WindowContext windower = WindowContext.Instance;

                var dialog = new AddAnalyzerInfoDialog();
                string defaultAddress = FindDefaultAddress();
                var dialogModel = new AddAnalyzerInfoViewModel(defaultAddress);
                dialogModel.DialogTitle = MessageBuilder.BuildMessage("steCaption_AddAnalyzerInfoDialog_Title");
                dialogModel.DialogHelpKeyword = "GCP_GCPSw_GCPrtlNtwk_ActnBtns_Add";

                // The handler removes itself before closing the dialog so the view model keeps no
                // reference to it after the dialog is gone.
                EventHandler handler = null;
                handler = delegate { dialogModel.RequestClose -= handler; dialog.Close(); };

                dialogModel.RequestClose += handler;

                dialog.DataContext = dialogModel;

                var shell = WindowContextHelper.GetShell();
                // ShowDialog blocks until RequestClose closes the dialog, so Ok and Address are
                // final when read below.
                dialog.ShowDialog(shell);

                if (dialogModel.Ok)
                {
                    var ipAddress = dialogModel.Address;
                    ApplicationContext context = ApplicationContext.Instance;
                    // Only a confirmed dialog adds an entry; the typed address is wrapped in an
                    // AdhAwareAddress before it goes to the shared list.
                    context.AddAnalyzerInfo(new AdhAwareAddress(ipAddress));
                }
            }
                , (sender, e) =>
                {
                    e.CanExecute = true;
                }));

            this.CommandBindings.Add(new CommandBinding(DeleteCommand, (sender, e) =>
            {
                ApplicationContext context = ApplicationContext.Instance;

                var dataSource = NetworkViewGridX.SelectedItems;

                // Snapshot of the selection, taken so removals below never iterate over the grid's
                // live SelectedItems.
                List<GcAnalyzerInfo> toRemove = new List<GcAnalyzerInfo>();

                foreach (GcAnalyzerInfo item in dataSource)
                {
                    toRemove.Add(item);
                }

                // Before removing anything, the view's current item is advanced past every
                // selected row, so after deletion the row that followed them can be selected.
                // Example: rows A, B, C, D, current B, selected B and C: next gives C (selected),
                // then D, which is kept.
                var collectionView = System.Windows.Data.CollectionViewSource.GetDefaultView(NetworkViewGridX.ItemsSource);
                if (collectionView != null)
                {
                    collectionView.MoveCurrentToNext();
                    while (NetworkViewGridX.SelectedItems.Contains(collectionView.CurrentItem) && !collectionView.IsCurrentAfterLast)
                    {
                        collectionView.MoveCurrentToNext();
                    }
                }

                foreach (var elem in toRemove)
                {
                    context.RemoveAnalyzerInfo(elem);
                }

                // When the deleted rows were at the end, the view ran past the last row and
                // CurrentItem is null, so it falls back to the last remaining row. Example: rows A
                // to D, current C, selected C and D, after removal B becomes current.
                if (collectionView.CurrentItem == null)
                {
                    collectionView.MoveCurrentToLast();
                }

                if (collectionView.CurrentItem != null)
                {
                    NetworkViewGridX.SelectedItems.Add(collectionView.CurrentItem);
                }
            }
                , (sender, e) =>
                {
                    // Delete is offered only when at least one row is selected.
                    e.CanExecute = NetworkViewGridX.SelectedItems.Count > 0;
                }));

            // Connect opens the current row, not every selected row, through the view model.
            this.CommandBindings.Add(new CommandBinding(ConnectCommand, (sender, e) =>
            {
                var row = NetworkViewGridX.CurrentItem as GcAnalyzerInfo;

                if (row != null)
                {
                    this.invokeGoToAnalyzer(row);
                }
            }
                , (sender, e) =>
                {
                    // Starts disabled and enables only for a supported type whose network state is
                    // known.
                    e.CanExecute = false;
                    var row = NetworkViewGridX.CurrentItem as GcAnalyzerInfo;

                    if (row != null)
                    {
                        if (IsGcpSupportedType(row) && row.NetworkState != AnalyzerNetworkStates.Unknown)
                        {
                            e.CanExecute = true;
                        }
                    }
                })
                );


            this.CommandBindings.Add(new CommandBinding(BackupCommand, (sender, e) =>
            {
                // One selected row backs up the current row; several selected rows back up every
                // selected address in one call. Zero selected does nothing.
                if (NetworkViewGridX.SelectedItems.Count == 1)
                {
                    var analyzerInfo = NetworkViewGridX.CurrentItem as GcAnalyzerInfo;
                    var main = new MainProc();
                    main.BackupProcedure(analyzerInfo.Address.IPPart);
                }
                else if (NetworkViewGridX.SelectedItems.Count > 1)
                {
                    List<System.Net.IPAddress> addresses = new List<System.Net.IPAddress>();
                    foreach (var item in NetworkViewGridX.SelectedItems)
                    {
                        addresses.Add((item as GcAnalyzerInfo).Address.IPPart);
                    }
                    var main = new MainProc();
                    main.MultipleBackupProcedure(addresses);
                }
            }
                , (sender, e) =>
                {
                    // The test only checks the current row, even when several rows are selected
                    // for a multiple backup.
                    var analyzerInfo = NetworkViewGridX.CurrentItem as GcAnalyzerInfo;
                    // Backup and Restore require a non-loopback address, a type the operator
                    // program supports, and a network state other than Unknown.
                    if ((analyzerInfo != null) && (analyzerInfo.Address != null) && !analyzerInfo.Address.IsLoopback && IsGcpSupportedType(analyzerInfo) && analyzerInfo.NetworkState != AnalyzerNetworkStates.Unknown)
                    {
                        e.CanExecute = true;
                    }
                    else
                    {
                        e.CanExecute = false;
                    }
                })
                            );

            this.CommandBindings.Add(new CommandBinding(RestoreCommand, (sender, e) =>
            {
                // Restore acts on the current row alone, whatever else is selected.
                var analyzerInfo = NetworkViewGridX.CurrentItem as GcAnalyzerInfo;
                var main = new MainProc();
                main.RestoreProcedure(analyzerInfo.Address.IPPart);
            }
                , (sender, e) =>
                {
                    var analyzerInfo = NetworkViewGridX.CurrentItem as GcAnalyzerInfo;
                    if ((analyzerInfo != null) && (analyzerInfo.Address != null) && !analyzerInfo.Address.IsLoopback && IsGcpSupportedType(analyzerInfo) && analyzerInfo.NetworkState != AnalyzerNetworkStates.Unknown)
                    {
                        e.CanExecute = true;
                    }
                    else
                    {
                        e.CanExecute = false;
                    }
                })
                            );

            // Upgrade acts on the current row's IP part.
            this.CommandBindings.Add(new CommandBinding(SwUpgradeCommand, (sender, e) =>
            {
                var analyzerInfo = NetworkViewGridX.CurrentItem as GcAnalyzerInfo;
                var main = new MainProc();
                main.UpgradeProcedure(analyzerInfo.Address.IPPart);
            }
                , (sender, e) =>
                {
                    // Unlike Backup and Restore, no network-state check applies here, and the type
                    // test is IsUpgradeSupportedType, which also takes Unknown analyzers.
                    e.CanExecute = false;
                    var analyzerInfo = NetworkViewGridX.CurrentItem as GcAnalyzerInfo;
                    if ((analyzerInfo != null) && (analyzerInfo.Address != null) && !analyzerInfo.Address.IsLoopback &&
                        IsUpgradeSupportedType(analyzerInfo))
                    {
                        e.CanExecute = true;
                    }
                })
                            );

            this.CommandBindings.Add(new CommandBinding(HmiCommand, (sender, e) =>
            {
                var analyzerInfo = NetworkViewGridX.CurrentItem as GcAnalyzerInfo;

                if (analyzerInfo != null)
                {
                    // GCP-supported types open the operator program for that analyzer's address.
                    // AstraPITrain opens a separate program with no arguments. All other types do
                    // nothing.
                    if (IsGcpSupportedType(analyzerInfo))
                    {
                        ExternalExecutables.LaunchProgram(LaunchProgramType.Hmi, analyzerInfo.Address.ToString());
                    }
                    else if (analyzerInfo.Type == NetworkAnalyzerType.AstraPITrain)
                    {
                        ExternalExecutables.LaunchProgram(LaunchProgramType.PiaUiApp, string.Empty);
                    }
                }
            }
                , (sender, e) =>
                {
                    // Mirrors the execute branches: a GCP-supported row also needs a known network
                    // state and an available operator program, while AstraPITrain needs only its
                    // own program to be available. Any other type stays disabled.
                    e.CanExecute = false;
                    var analyzerInfo = NetworkViewGridX.CurrentItem as GcAnalyzerInfo;

                    if (analyzerInfo != null)
                    {
                        if (IsGcpSupportedType(analyzerInfo))
                        {
                            if (analyzerInfo.NetworkState != AnalyzerNetworkStates.Unknown)
                            {
                                if (ExternalExecutables.IsExecutableAvailable(LaunchProgramType.Hmi))
                                {
                                    e.CanExecute = true;
                                }
                            }
                        }
                        else if (analyzerInfo.Type == NetworkAnalyzerType.AstraPITrain)
                        {
                            if (ExternalExecutables.IsExecutableAvailable(LaunchProgramType.PiaUiApp))
                            {
                                e.CanExecute = true;
                            }
                        }
                    }
                })
            );
        }

        /// <summary>
        /// Accepts Maxum, MicroSAM, NAU and Unknown; AdhAttachedAnalyzer and AstraPIMicro return
        /// false.
        /// </summary>
        private static bool IsUpgradeSupportedType(GcAnalyzerInfo current)
        {
            if (current.Type == NetworkAnalyzerType.Maxum || current.Type == NetworkAnalyzerType.MicroSAM || current.Type == NetworkAnalyzerType.NAU ||
                current.Type == NetworkAnalyzerType.Unknown)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// AstraPIMicro counts as supported only once it reports a non-blank DbVersion.
        /// AdhAttachedAnalyzer is accepted here, but it is not accepted for upgrade.
        /// </summary>
        private static bool IsGcpSupportedType(GcAnalyzerInfo current)
        {
            if (current.Type == NetworkAnalyzerType.Maxum || current.Type == NetworkAnalyzerType.MicroSAM ||
                current.Type == NetworkAnalyzerType.NAU || current.Type == NetworkAnalyzerType.AdhAttachedAnalyzer
                || (current.Type == NetworkAnalyzerType.AstraPIMicro && !string.IsNullOrWhiteSpace(current.DbVersion)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Suggests the network part shared by the most analyzers in the shared list, as text for
        /// the Add dialog. Example: parts X, X, Y group to X=2 and Y=1; ascending order gives Y, X,
        /// and Last returns X. OrderBy keeps the first-seen order for equal counts, so a tie goes
        /// to the group seen last. An empty list returns an empty string.
        /// </summary>
        private string FindDefaultAddress()
        {
            var addresses = ApplicationContext.Instance.AnalyzerInfoList.Select(p => new
                {
                    Address = p.Address.GetNetworkAddressPart()
                });

            var grouped = addresses.GroupBy(p => p.Address).Select(g => new
                {
                    g.Key,
                    Count = g.Count()
                });

            var ordered = grouped.OrderBy(p => p.Count);

            if (ordered.Count() > 0)
            {
                return ordered.Last().Key.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Loaded can fire again after Unloaded; a new timer is created only when none exists.
        /// </summary>
        void NetworkViewContentUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (this._timer == null)
            {
                _timer = new DispatcherTimer();
                _timer.Interval = new TimeSpan(0, 0, 2);
                _timer.Start();
                // Attaching Tick after Start is enough, because ticks are raised later on this
                // dispatcher.
                _timer.Tick += new EventHandler(_timer_Tick);
            }
        }

        /// <summary>
        /// Updates network states before requerying, so the CanExecute tests that read NetworkState
        /// see current values.
        /// </summary>
        void _timer_Tick(object sender, EventArgs e)
        {
            ApplicationContext.Instance.EvalNetworkStates();
            System.Windows.Input.CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Stopping and clearing the timer ends the polling; the next Loaded builds a new one.
        /// </summary>
        void NetworkViewContentUserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            _timer.Stop();
            _timer = null;
        }

        /// <summary>
        /// List of analyzers exposed for binding; defaults to null.
        /// </summary>
        public static readonly DependencyProperty AnalyzerListProperty =
            DependencyProperty.Register("AnalyzerList", typeof(List<GcAnalyzerInfo>), typeof(NetworkViewContentUserControl),
            new UIPropertyMetadata(null));

        public List<GcAnalyzerInfo> AnalyzerList
        {
            get
            {
                return (List<GcAnalyzerInfo>)GetValue(AnalyzerListProperty);
            }
            set
            {
                SetValue(AnalyzerListProperty, value);
            }
        }

        /// <summary>
        /// Bindable flag; defaults to false.
        /// </summary>
        public static readonly DependencyProperty AllowFilterProperty =
            DependencyProperty.Register("AllowFilter", typeof(bool), typeof(NetworkViewContentUserControl),
            new UIPropertyMetadata(false));

        public bool AllowFilter
        {
            get
            {
                return (bool)GetValue(AllowFilterProperty);
            }
            set
            {
                SetValue(AllowFilterProperty, value);
            }
        }

        /// <summary>
        /// Address list passed to the configure dialog as the current filter; defaults to null.
        /// </summary>
        public static readonly DependencyProperty FilterProperty =
            DependencyProperty.Register("Filter", typeof(List<AdhAwareAddress>), typeof(NetworkViewContentUserControl),
                new UIPropertyMetadata(null));

        public List<AdhAwareAddress> Filter
        {
            get
            {
                return (List<AdhAwareAddress>)GetValue(FilterProperty);
            }
            set
            {
                SetValue(FilterProperty, value);
            }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
        }

        private void OpenConfigureCustomizationNetworkDialog()
        {
            // The dialog gets the full analyzer list and the current Filter to show the choices.
            var dialog = new ConfigureUserNetworkViewDialog(ApplicationContext.Instance.AnalyzerInfoList, this.Filter);

            var shell = BaseUserControls.WindowContextHelper.GetShell();

            // ShowDialog returns a nullable bool; only an explicit true applies the result.
            var result = dialog.ShowDialog(shell);

            if (result != null && result.Value)
            {
                // The new filter is written to the view model, not to this control's Filter
                // property; without a NetworkGroupVM DataContext the result is dropped.
                var model = this.DataContext as NetworkGroupVM;

                if (model != null)
                {
                    model.Filter = dialog.GetResultList();
                }
            }
        }

        private void DataCell_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            var dataCell = sender as DataCell;

            if (dataCell != null)
            {
                // Double-clicks on the Polling column are marked handled and ignored, so they
                // never open the analyzer.
                if(dataCell.FieldName == "Polling")
                {
                    e.Handled = true;
                    return;
                }
                if (dataCell.ParentRow != null)
                {
                    GcAnalyzerInfo info = dataCell.ParentRow.DataContext as GcAnalyzerInfo;

                    if (info != null)
                    {
                        // Only an Unknown analyzer on a loopback address is refused, with a
                        // message. Other rows open here without the type and network-state tests
                        // that Connect applies.
                        if (info.Type == NetworkAnalyzerType.Unknown)
                        {
                            if (info.Address.IsLoopback)
                            {
                                MessageDialog.Show(MessageDialog.MessageDialogType.Information, "steMessage_Info_CanNotOpenUnknownAnalyzer", string.Empty);
                                return;
                            }
                        }
                        this.invokeGoToAnalyzer(info);
                    }
                }
            }
        }

        /// <summary>
        /// Opening is delegated to the NetworkGroupVM DataContext; with any other DataContext
        /// nothing happens.
        /// </summary>
        private void invokeGoToAnalyzer(GcAnalyzerInfo info)
        {
            var model = this.DataContext as NetworkGroupVM;

            if (model != null)
            {
                model.OpenAnaylzer(info);
            }
        }
    }
}
