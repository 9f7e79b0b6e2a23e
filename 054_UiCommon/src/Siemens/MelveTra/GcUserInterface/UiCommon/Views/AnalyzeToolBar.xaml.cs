/*
 * A WPF toolbar lets the user pick a method, run analysis or calibration on it, and announce the
 * results through published events. Selecting a Method in the combo box publishes
 * CurrentMethodChanged. The analyze and calibrate buttons both find the method's parent
 * application and go on only if chromatograms are loaded. After a successful run, each publishes
 * AnalysisCompleted with an AnalysisInfo. Moving the toolbar to another band or band index asks
 * the shell service, if it can be resolved, to store the toolbar positions.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.CommonUtilities;
using Common;
using Microsoft.Practices.Composite.UnityExtensions;

namespace UiCommon.Views
{
    public partial class AnalyzeToolBar : ToolBar
    {
        public AnalyzeToolBar()
        {
            // InitializeComponent must run first, because it creates the named controls that the
            // handlers below are attached to.
            InitializeComponent();

            // Register for allthe events.
            _cboMethodList.SelectionChanged += new SelectionChangedEventHandler(_cboMethodList_SelectionChanged);
            _btnAnalze.Click += new RoutedEventHandler(_btnAnalyze_Click);
            _btnCalibrate.Click += new RoutedEventHandler(_btnCalibrate_Click);
        }

        #region EventHandlers

        /// <summary>
        /// Does nothing unless the selected item is a Method. The wait cursor is shown during the
        /// check and the analysis, and the previous override cursor is then put back on both
        /// branches.
        /// </summary>
        void _btnAnalyze_Click(object sender, RoutedEventArgs e)
        {
            Method method = _cboMethodList.SelectedItem as Method;
            if(method != null)
            {
                Cursor tmpCursor = Mouse.OverrideCursor;
                Mouse.OverrideCursor = Cursors.Wait;
                GcApplication app = AnalyzerContext.GetParentApplication(method);
                if (app.ChromatogramArray.HasChromatograms)
                {
                    if (method.Analyze())
                    {
                        // The third value is 0 here, whereas calibration passes the level chosen
                        // in the dialog.
                        AnalysisInfo info = new AnalysisInfo(app.Id, method.Id, 0);
                        ExtensionServices.PublishEvent(info, EventNames.AnalysisCompleted);
                    }
                }
                else
                {
                    MessageBox.Show(Application.Current.MainWindow, "Please load chromatograms for chromatogram analysis.", "Chromatogram Analysis");
                }
                Mouse.OverrideCursor = tmpCursor;
            }
        }

        void _btnCalibrate_Click(object sender, RoutedEventArgs e)
        {
            Method method = (Method)_cboMethodList.SelectedItem;
            if(method != null)
            {
                GcApplication app = AnalyzerContext.GetParentApplication(method);
                if (app.ChromatogramArray.HasChromatograms)
                {
                    // Owning the dialog by the main window keeps it above that window. Because
                    // ShowDialog returns a nullable bool, only an explicit true leads to
                    // calibration.
                    CalibrationDlg dlg = new CalibrationDlg(method);
                    dlg.Owner = Application.Current.MainWindow;
                    if (dlg.ShowDialog() == true)
                    {
                        Cursor tmpCursor = Mouse.OverrideCursor;
                        Mouse.OverrideCursor = Cursors.Wait;
                        // The dialog's level and its clear and average flags go straight into
                        // Calibrate, and the event is published only when Calibrate returns true.
                        if (method.Calibrate(dlg.CalibrationLevel,
                                               dlg.ClearAllCalibrationLevels,
                                               dlg.ClearThisCalibrationLevel,
                                               dlg.ClearReplicates,
                                               dlg.AverageReplicates))
                        {
                            AnalysisInfo info = new AnalysisInfo(app.Id, method.Id, dlg.CalibrationLevel);
                            ExtensionServices.PublishEvent(info, EventNames.AnalysisCompleted);
                        }
                        Mouse.OverrideCursor = tmpCursor;
                    }
                }
                else
                {
                    MessageBox.Show(Application.Current.MainWindow, "Please load chromatograms for method calibration.", "Method Calibration");
                }
            }
        }

        /// <summary>
        /// Only Method selections are published, so clearing the selection publishes nothing.
        /// </summary>
        void _cboMethodList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Method method = _cboMethodList.SelectedItem as Method;
            if(method != null)
            {
                ExtensionServices.PublishEvent(method, EventNames.CurrentMethodChanged);
            }
        }

        #endregion EventHandlers

        /// <summary>
        /// Store toolbar position on changes via IExtendedShellService
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // Only the band and band index properties trigger storing; other property changes are
            // ignored.
            if (e.Property == BandProperty || e.Property == BandIndexProperty)
            {
                // If TryResolve returns null, the toolbar still works and no position is stored.
                IExtendedShellService extendedShellService = UnityContainerHelper.TryResolve<IExtendedShellService>(UnityProvider.Container);
                if (extendedShellService != null)
                {
                    extendedShellService.ToolBarService.StoreToolBarPosition();
                }
            }
        }
    }
}
