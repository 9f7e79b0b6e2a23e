/*
 * Manages chromatogram display for the application. It places chromatogram, chromatogram-grid and
 * cycle-graph views into regions, keeps one tile window and one realtime window per application,
 * and loads or saves an application's chromatograms from MBD or XML files, from the analyzer or
 * from in-memory binary data. Views and windows are cached in instance lists matched by region,
 * application, detector or method, so repeated show calls reuse them. Database connect events
 * rebuild the Chromatogram main menu, and disconnect events dispose the cached region views.
 * Static helpers fill WinForms charts: they draw a detector trace in a cycling default color, add
 * peak labels, retention-time windows and baselines according to the Settings flags, and rebuild
 * chart context menus whose items call back into the service. Chart tags carry the application,
 * detector and region identity that these helpers read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Composite.Regions;
using Common;
using Siemens.MelveTra.GC.GcModel;
using System.Windows.Forms;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.ChartControl;
using System.Windows.Input;
using System.Windows.Forms.Integration;
using Microsoft.Win32;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.CustomControl;
using System.ComponentModel;
using Unity;
using Siemens.MelveTra.GC.CompositeChartControl;
using Siemens.MelveTra.GC.PresentationLogic.CommonUtilities;
using Siemens.MelveTra.GC.CommonUtilities;
using HorizontalAlign = Siemens.MelveTra.GC.ChartControl.HorizontalAlign;
using VerticalAlign = Siemens.MelveTra.GC.ChartControl.VerticalAlign;
using Siemens.MelveTra.GC.ChromatogramModule.Properties;
using MessageBox = System.Windows.MessageBox;
using Application = System.Windows.Application;
using ContextMenu = System.Windows.Forms.ContextMenu;
using MenuItem = System.Windows.Controls.MenuItem;
using Control = System.Windows.Forms.Control;
using Cursor = System.Windows.Input.Cursor;
using Cursors = System.Windows.Input.Cursors;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;
using SaveFileDialog = Microsoft.Win32.SaveFileDialog;

namespace Siemens.MelveTra.GC.ChromatogramModule
{
    /// <summary>
    /// Holds per-instance caches of region views and windows. It also holds static chart helpers
    /// and a static color cursor that is shared by every chart drawn in the process.
    /// </summary>
    public class ChromatogramService : Common.IChromatogramService
    {
        #region Constructor

        /// <summary>
        /// Only the container is kept here. IMenuService is resolved from it later, each time the
        /// menu is rebuilt.
        /// </summary>
        public ChromatogramService(IUnityContainer container)
        {
            this.CS3Trace().Info();

            _container = container;

            // Database connect and disconnect events drive the menu rebuild and the cleanup of
            // cached views (see OnDatabaseEvent).
            Common.ServiceManager.EventService.GetEvent<Common.GenericEvent<Siemens.MelveTra.GC.DbAccess.RtrdbConnection>>().Subscribe(OnDatabaseEvent);

            Analyzer analyzer = AnalyzerContext.Analyzer;
            // If the analyzer is already connected when the service is created, the menu is built
            // at once instead of waiting for the next DatabaseConnected event.
            if (analyzer != null && analyzer.Connection != null && analyzer.Connection.IsConnected)
            {
                UpdateChromatogramMenu();
            }
        }

        #endregion

        #region IChromatogramService
       
        /// <summary>
        /// View single chromatogram.
        /// 
        ///     - Display a single chromatogram in the Region
        ///     
        ///_Parameters_
        /// region - Region
        /// appId - Application ID
        /// detId - Detector ID
        /// show - To show or hide
        /// </summary>
        public void ShowSingleChromatogram(IRegion region, int appId, int detId, bool show)
        {
            this.CS3Trace().Info();

            // A null region makes the call a no-op, and nothing is logged.
            if (region == null)
            {
                return;
            }
            try
            {
                // remove all chromatogram views in the Region
                string viewName = typeof(ChromView).Name;
                // The region holds at most one ChromView, stored under its type name. The previous
                // one is always taken out first, so with show false the call only hides the
                // current chromatogram.
                ChromView chromView = region.GetView(viewName) as ChromView;
                if (chromView != null)
                {
                    region.Deactivate(chromView);
                    region.Remove(chromView);
                }

                // display the selected chromatogram if needed
                if (show)
                {
                    // Views are cached per application and matched on region and detector, so
                    // switching back to a detector reuses its earlier view. For an unknown appId
                    // GetAppChromViewList returns null, the lookup then throws, and the catch
                    // block below logs a warning.
                    List<ChromView> chromViewList = GetAppChromViewList(appId);
                    chromView = chromViewList.FirstOrDefault(p => p.Region == region && p.ApplicationId == appId && p.DetectorId == detId);
                    if (chromView == null)
                    {
                        chromView = new ChromView(region, appId, detId);
                        chromViewList.Add(chromView);
                    }
                    // The view is added under the same type-name key that the removal step looks
                    // up on the next call. Without that key the old view would stay in the region.
                    region.Add(chromView, viewName);
                    region.Activate(chromView);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown. The application and detector names are
                // resolved only for the message, with placeholders when either is unknown.
                this.CS3Trace().LogException(ex);
                string appName = "unknown application";
                GcApplication application = AnalyzerContext.GetApplication(appId);
                if (application != null)
                {
                    appName = application.Name;
                }
                string detName = "unknown detector";
                // The detector lookup is skipped when the application is unknown, so the
                // placeholder name stays.
                AppDetector detector = application == null ? null : application.DetectorList.FirstOrDefault(p => p.Id == detId);
                if (detector != null)
                {
                    detName = detector.Name;
                }
                this.CS3Trace().LogInformation(string.Format("Problems while showing single chromatogram for {0}({1})-{2}({3})", appName, appId, detName, detId), LoggingSeverity.Warning);
            }
        }

        /// <summary>
        /// Show all chromatograms.
        /// 
        /// The ChromGridView is displayed in the Region.
        ///     
        ///_Parameters_
        /// region - Region
        /// appId - Application Id
        /// detIdList - Detector Id list
        /// show - To show or hide
        /// </summary>
        public void ShowAllChromatograms(IRegion region, int appId, List<int> detIdList, bool show)
        {
            this.CS3Trace().Info();

            if (region == null)
            {
                return;
            }
            try
            {
                // remove all chromatogram views in the Region
                string viewName = typeof(ChromGridView).Name;
                ChromGridView chromGridView = region.GetView(viewName) as ChromGridView;
                if (chromGridView != null)
                {
                    region.Deactivate(chromGridView);
                    region.Remove(chromGridView);
                }

                // display the selected chromatogram if needed
                if (show)
                {
                    // Grid views are cached by region and application only. One grid serves every
                    // detector selection of that application within the region.
                    chromGridView = _chromGridViewList.FirstOrDefault(p => p.Region == region && p.ApplicationId == appId);
                    if (chromGridView == null)
                    {
                        chromGridView = new ChromGridView(region, appId);
                        _chromGridViewList.Add(chromGridView);
                    }
                    // A null or empty detector list leaves the cached grid's current chart
                    // selection unchanged.
                    if (detIdList != null && detIdList.Count > 0)
                    {
                        chromGridView.TileView.SelectTaggedCharts(detIdList);
                    }
                    region.Add(chromGridView, viewName);
                    region.Activate(chromGridView);
                }
            }
            catch (Exception ex)
            {
                this.CS3Trace().LogException(ex);
                string appName = "unknown application";
                GcApplication application = AnalyzerContext.GetApplication(appId);
                if (application != null)
                {
                    appName = application.Name;
                }
                this.CS3Trace().LogInformation(string.Format("Problems while showing all chromatograms for {0}({1})", appName, appId), LoggingSeverity.Warning);
            }
        }

        public void ShowAllChromatograms(IRegion region, int appId, ChromData chromData, bool show)
        {
        }

        /// <summary>
        /// Keeps one tile window per application. updateChrom reaches only the constructor, so it
        /// has no effect when a window for appId already exists. An existing window is restored
        /// from minimized and then shown.
        /// </summary>
        public void ShowChromTileWindow(int appId, bool updateChrom)
        {
            this.CS3Trace().Info();
            try
            {
                ChromTileWnd win = _chromTileWndList.FirstOrDefault(p => p.ApplicationId == appId);
                if (win == null)
                {
                    win = new ChromTileWnd(Application.Current.MainWindow, appId, updateChrom);
                    // The Closing handler drops the window from the cache. After a close, the next
                    // call builds a fresh window instead of showing a closed one.
                    win.Closing += ChromTileWnd_Closing;
                    _chromTileWndList.Add(win);
                }
                else
                {
                    if (win.WindowState == System.Windows.WindowState.Minimized)
                    {
                        win.WindowState = System.Windows.WindowState.Normal;
                    }
                }
                win.Show();
            }
            catch (Exception ex)
            {
                this.CS3Trace().LogException(ex);
                string appName = "unknown application";
                GcApplication application = AnalyzerContext.GetApplication(appId);
                if (application != null)
                {
                    appName = application.Name;
                }
                this.CS3Trace().LogInformation(string.Format("Problems while showing chromatogram window for {0}({1}) ", appName, appId), LoggingSeverity.Warning);
            }
        }

        /// <summary>
        /// Uses the same window lookup as the two-argument overload, but without exception
        /// handling. It then optionally maximizes one detector's chart and zooms it onto a named
        /// peak. A negative detId or peakId skips those steps, and the window is shown in every
        /// case.
        /// </summary>
        public void ShowChromTileWindow(int appId, int detId, int peakId, bool updateChrom)
        {
            ChromTileWnd chromTileWnd = _chromTileWndList.FirstOrDefault(p => p.ApplicationId == appId);
            if (chromTileWnd == null)
            {
                chromTileWnd = new ChromTileWnd(Application.Current.MainWindow, appId, updateChrom);
                chromTileWnd.Closing += ChromTileWnd_Closing;
                _chromTileWndList.Add(chromTileWnd);
            }
            else
            {
                if (chromTileWnd.WindowState == System.Windows.WindowState.Minimized)
                {
                    chromTileWnd.WindowState = System.Windows.WindowState.Normal;
                }
            }

            if (detId >= 0)
            {
                // GetChromZoomView gives null for a detector without a chart. In that case neither
                // the maximize nor the zoom happens.
                ChartZoomView chart = chromTileWnd.GetChromZoomView(detId);
                if (chart != null)
                {
                    chromTileWnd.ChromTileView.Maximize(chart);
                    if (peakId >= 0)
                    {
                        GcApplication application = AnalyzerContext.GetApplication(appId);
                        if (application != null)
                        {
                            // The named peak is searched on the chromatogram of the same detector
                            // and matched by its calibration object id against peakId.
                            Chromatogram chromatogram = application.ChromatogramArray.ChromatogramList.FirstOrDefault(p => p.DetectorId == detId);
                            if (chromatogram != null)
                            {
                                NamedPeak namedPeak = chromatogram.NamedPeakArray.NamedPeakList.FirstOrDefault(p => p.CalibObject.Id == peakId);
                                if (namedPeak != null)
                                {
                                    // The zoom spans four expected-RT windows on each side of the
                                    // expected retention time. For example, ExpectedRT 100 and
                                    // ExpectedRTWindow 2 give a range of 92 to 108.
                                    float rtStart = namedPeak.ExpectedRT - namedPeak.ExpectedRTWindow * 4;
                                    float rtEnd = namedPeak.ExpectedRT + namedPeak.ExpectedRTWindow * 4;
                                    chart.ZoomChart.Zoom(rtStart, rtEnd, true);
                                }
                            }
                        }
                    }
                }
            }

            chromTileWnd.Show();
        }

        /// <summary>
        /// Loads the binary data into the application, then shows the tile window with updateChrom
        /// true. An unknown application or null data does nothing.
        /// </summary>
        public void ShowChromTileWindow(int appId, ChromData chromData)
        {
            GcApplication app = AnalyzerContext.GetApplication(appId);
            if (app != null && chromData != null)
            {
                LoadChromatograms(appId, chromData);
                bool updateChrom = true;
                ShowChromTileWindow(appId, updateChrom);
            }
        }

        public void ShowRealtimeChromTileWindow(int appId)
        {
            this.CS3Trace().Info();
            try
            {
                // One realtime window per application, reused until its Closing handler removes it
                // from the cache.
                RealtimeChromTileWnd win = _realtimeChromTileWndList.FirstOrDefault(p => p.ApplicationId == appId);
                if (win == null)
                {
                    win = new RealtimeChromTileWnd(Application.Current.MainWindow, appId);
                    win.Closing += RealtimeChromTileWnd_Closing;
                    _realtimeChromTileWndList.Add(win);
                }
                win.Show();
            }
            catch (Exception ex)
            {
                this.CS3Trace().LogException(ex);
                string appName = "unknown application";
                GcApplication application = AnalyzerContext.GetApplication(appId);
                if (application != null)
                {
                    appName = application.Name;
                }
                this.CS3Trace().LogInformation(string.Format("Problems while showing realtime chromatogram window for {0}({1})", appName, appId), LoggingSeverity.Warning);
            }
        }

        /// <summary>
        /// View cycle graph.
        /// 
        ///     - Display the cycle graph of a method in the Region
        ///     
        ///_Parameters_
        /// region - Region
        /// appId - Application ID
        /// metId - Method ID
        /// show - To show or hide
        /// </summary>
        public void ShowCycleGraph(IRegion region, int appId, int metId, 
                                 string cycleEventTypeName, string cycleEventName, 
                                 bool show, bool updateExistingCycleGraph)
        {
            this.CS3Trace().Info();

            if (region == null)
            {
                return;
            }
            try
            {
                // remove all cycle graph views in the Region
                string viewName = typeof(CycleGraphView).Name;
                // As with chromatogram views, the region holds at most one cycle graph under the
                // type name, and it is removed before anything else.
                CycleGraphView cycleGraphView = region.GetView(viewName) as CycleGraphView;
                if (cycleGraphView != null)
                {
                    region.Deactivate(cycleGraphView);
                    region.Remove(cycleGraphView);
                }

                // display the selected cycle graph if needed
                if (show)
                {
                    // Cycle graphs are cached per region, application and method. A new view takes
                    // its model from the method's Cycle. An unknown method makes the Cycle access
                    // fail, and the catch block logs it. An existing view is refreshed only when
                    // updateExistingCycleGraph is set.
                    cycleGraphView = _cycleGraphViewList.FirstOrDefault(p => p.Region == region && p.ApplicationId == appId && p.MethodId == metId);
                    if (cycleGraphView == null)
                    {
                        cycleGraphView = new CycleGraphView(region, appId, metId);
                        cycleGraphView.Model = AnalyzerContext.GetMethod(appId, metId).Cycle;
                        _cycleGraphViewList.Add(cycleGraphView);
                    }
                    else
                    {
                        if (updateExistingCycleGraph)
                        {
                            cycleGraphView.Update();
                        }
                    }

                    // Selection runs when either the event type name or the event name is given,
                    // and true is passed for exclusive selection.
                    if (!string.IsNullOrEmpty(cycleEventTypeName) ||
                        !string.IsNullOrEmpty(cycleEventName))
                    {
                        bool exclusiveEventSelection = true;
                        cycleGraphView.CycleGraph.Select(cycleEventTypeName, cycleEventName, exclusiveEventSelection);
                    }

                    region.Add(cycleGraphView, viewName);
                    region.Activate(cycleGraphView);
                }
            }
            catch (Exception ex)
            {
                this.CS3Trace().LogException(ex);
                string appName = "unknown application";
                GcApplication application = AnalyzerContext.GetApplication(appId);
                if (application != null)
                {
                    appName = application.Name;
                }
                string metName = "unknown method";
                Method method = AnalyzerContext.GetMethod(appId, metId);
                if (method != null)
                {
                    metName = method.Name;
                }
                this.CS3Trace().LogInformation(string.Format("Problems while showing cycle graph for {0}({1})-{2}({3})", appName, appId, metName, metId), LoggingSeverity.Warning);
            }
        }

        /// <summary>
        /// Zoom chromatogram.
        ///
        ///_Parameters_
        /// region - Region
        /// appId - Application ID
        /// detId - Detector ID
        /// startTime - Start time
        /// endTime - End time
        /// autoScaleYAxis - To aoto scale Y axis or not
        /// </summary>
        public void ZoomChromatogram(IRegion region, int appId, int detId, float startTime, 
                                     float endTime, bool autoScaleYAxis)
        {
            this.CS3Trace().Info();

            string viewName = typeof(ChromView).Name;
            // Acts on whichever ChromView is registered in the region under its type name. If none
            // is shown, nothing happens. region must not be null here.
            ChromView chromView = region.GetView(viewName) as ChromView;
            if (chromView != null)
            {
                chromView.Zoom(startTime, endTime, autoScaleYAxis);
            }
        }

        /// <summary>
        /// Pan chromatogram.
        ///
        ///_Parameters_
        /// region - Region
        /// appId - Application ID
        /// detId - Detector ID
        /// centerTime - Center time
        /// autoScaleYAxis - To auto scale Y axis or not
        /// </summary>
        public void PanChromatogram(IRegion region, int appId, int detId, float centerTime, 
                                    bool autoScaleYAxis)
        {
            this.CS3Trace().Info();

            string viewName = typeof(ChromView).Name;
            // Uses the same region lookup as ZoomChromatogram and passes centerTime through with
            // the auto-scale flag.
            ChromView chromView = region.GetView(viewName) as ChromView;
            if (chromView != null)
            {
                chromView.Pan(centerTime, autoScaleYAxis);
            }
        }

        /// <summary>
        /// Load chromatogram from MBD file.
        /// </summary>
        public bool LoadChromatogramFromFile(int appId, bool showChromTileWindow)
        {
            this.CS3Trace().Info();

            bool retValue = false;

            // Returns false for an unknown application, a cancelled dialog or a failed read.
            GcApplication application = AnalyzerContext.GetApplication(appId);
            if (application != null)
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Title = string.Format("Open Maxum Binary Data File for {0}({1})", application.Name, application.Id);
                dlg.Filter = "Maxum Binary Data File (*.mbd)|*.mbd|All files (*.*)|*.*";
                dlg.CheckFileExists = true;

                if (dlg.ShowDialog() == true)
                {
                    // OpenMbdFile reports success. Only then is ChromatogramLoaded published and,
                    // if requested, the tile window shown with updateChrom true. A failed read
                    // instead shows a message naming the file.
                    retValue = application.ChromatogramArray.OpenMbdFile(dlg.FileName);
                    if (retValue)
                    {
                        ExtensionServices.PublishEvent(application.Id, EventNames.ChromatogramLoaded);

                        if (showChromTileWindow)
                        {
                            this.ShowChromTileWindow(appId,true);
                        }
                    }
                    else
                    {
                        MessageBox.Show(Application.Current.MainWindow, string.Format("Fail to load chromatograms from \"{0}\"", dlg.FileName), "Load Chromatograms");
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Load chromatogram from analyzer.
        /// </summary>
        public bool LoadChromatogramFromAnalyzer(int appId, bool showChromTileWindow)
        {
            this.CS3Trace().Info();

            bool retValue = false;

            GcApplication application = AnalyzerContext.GetApplication(appId);
            if (application != null)
            {
                // The dialog is created with true here, and with false in
                // SaveChromatogramToAnalyzer, where it chooses the save target.
                ChromImportExportDlg dlg = new ChromImportExportDlg(application, true);
                if (dlg.ShowDialog() == true)
                {
                    // The current chromatograms are discarded as soon as the dialog is confirmed,
                    // before the load runs, so a failed load leaves the application with an empty
                    // list. A cancelled dialog keeps them.
                    application.ChromatogramArray.ChromatogramList.Clear();

                    // The chosen source picks the loader. Latest passes DateTime.MaxValue as the
                    // cycle time together with the dialog's stream-name, cycle-time and alarm
                    // options. Archived passes the dialog's UTC cycle time and stream. Simulation
                    // passes only the stream.
                    switch (dlg.ChromSourceTarget)
                    {
                        case ChromImportExportDlg.ChromSourceTargetType.Latest:
                            retValue = application.ChromatogramArray.LoadChromatogramsFromAnalyzer(dlg.StreamId, DateTime.MaxValue, dlg.ShowStreamName, dlg.ShowCycleTime, dlg.ShowAlarm);
                            break;
                        case ChromImportExportDlg.ChromSourceTargetType.Archived:
                            retValue = application.ChromatogramArray.LoadArchivedChromatogramsFromAnalyzer(dlg.CycleTimeUtc, dlg.StreamId);
                            break;
                        case ChromImportExportDlg.ChromSourceTargetType.Simulation:
                            retValue = application.ChromatogramArray.LoadSimulationChromatogramsFromAnalyzer(dlg.StreamId);
                            break;
                    }

                    // Publishing the event and opening the window both depend on a successful
                    // load.
                    if (retValue)
                    {
                        ExtensionServices.PublishEvent(application.Id, EventNames.ChromatogramLoaded);
                    }

                    if (retValue)
                    {
                        if (showChromTileWindow)
                        {
                            this.ShowChromTileWindow(appId,true);
                        }
                    }
                }
            }

            return retValue;
		}

        /// <summary>
        /// Load chromatogram from analyzer.
        /// </summary>
        public bool LoadChromatogramFromAnalyzer(int appId, int streamId, int detId, int peakId, DateTime cycleTime, bool showChromTileWindow)
        {
            // Loads without a dialog, does not clear the list first, and does not publish
            // ChromatogramLoaded. If a window is wanted, it is first shown with updateChrom true.
            // For a detector id of 0 or more, the second call then reuses that window to maximize
            // the detector chart and zoom to peakId.
            bool retValue = false;

            GcApplication application = AnalyzerContext.GetApplication(appId);
            if (application != null)
            {
                retValue = application.ChromatogramArray.LoadChromatogramsFromAnalyzer(streamId, cycleTime);
                if (retValue)
                {
                    if (showChromTileWindow)
                    {
                        this.ShowChromTileWindow(appId, true);
                        if(detId >= 0)
                        {
                            this.ShowChromTileWindow(appId, detId, peakId, false);
                        }
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Save chromatogram to analyzer.
        /// </summary>
        public bool SaveChromatogramToAnalyzer(int appId)
        {
            this.CS3Trace().Info();

            bool retValue = false;

            GcApplication application = AnalyzerContext.GetApplication(appId);
            if (application != null)
            {
                // Export needs loaded chromatograms. Otherwise the user gets a message box and
                // nothing is sent.
                if (application.ChromatogramArray.HasChromatograms)
                {
                    ChromImportExportDlg dlg = new ChromImportExportDlg(application, false);
                    // The dialog starts at the acquisition time of the loaded data, which the
                    // Archived target uses.
                    dlg.CycleTimeUtc = application.ChromatogramArray.ChromDataHeader.DataAcquisitionTime;
                    if (dlg.ShowDialog() == true)
                    {
                        // Any override cursor already set is saved and put back after the save, so
                        // a wait cursor set elsewhere is not lost.
                        Cursor cursor = Mouse.OverrideCursor;
                        Mouse.OverrideCursor = Cursors.Wait;

                        switch (dlg.ChromSourceTarget)
                        {
                            case ChromImportExportDlg.ChromSourceTargetType.Latest:
                                application.ChromatogramArray.SaveToAnalyzerLatest(dlg.StreamId);
                                break;
                            case ChromImportExportDlg.ChromSourceTargetType.Archived:
                                application.ChromatogramArray.SaveToAnalyzerArchive(dlg.CycleTimeUtc);
                                break;
                            case ChromImportExportDlg.ChromSourceTargetType.Simulation:
                                application.ChromatogramArray.SaveToAnalyzerSimulation(dlg.StreamId);
                                break;
                        }

                        Mouse.OverrideCursor = cursor;
                    }
                }
                else
                {
                    MessageBox.Show(Application.Current.MainWindow, "No chromatogram is loaded for this application.", "Save Chromatogram To Analyzer");
                }
            }

            return retValue;
        }

        /// <summary>
        /// Save chromatogram.
        /// </summary>
        public bool SaveChromatogram(int appId)
        {
            this.CS3Trace().Info();

            bool retValue = false;

            GcApplication application = AnalyzerContext.GetApplication(appId);
            if (application != null)
            {
                // Only chromatograms that came from a file can be saved in place. The extension,
                // compared case-insensitively, selects the MBD or the XML writer. Any other source
                // or extension returns false without writing.
                if (application.ChromatogramArray.Source == ChromatogramSource.File)
                {
                    string extension = Path.GetExtension(application.ChromatogramArray.SourceFilePath);
                    if (extension.Equals(".mbd", StringComparison.OrdinalIgnoreCase))
                    {
                        // The source file is overwritten with the current data.
                        application.ChromatogramArray.SaveMbdFile(application.ChromatogramArray.SourceFilePath);
                        retValue = true;
                    }
                    else if (extension.Equals(".xml", StringComparison.OrdinalIgnoreCase))
                    {
                        application.ChromatogramArray.SaveXmlFile(application.ChromatogramArray.SourceFilePath, AnalyzerContext.DefaultDatabaseVesrion);
                        retValue = true;
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Save chromatogram to binary (MBD) file.
        /// </summary>
        public bool SaveChromatogramToBinaryFile(int appId)
        {
            this.CS3Trace().Info();

            bool retValue = false;

            GcApplication application = AnalyzerContext.GetApplication(appId);
            if (application != null)
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Title = "Save Chromatograms To MBD (Binary) File";
                // The suggested name is the source name with characters invalid in file names
                // replaced by underscores, plus .mbd.
                dlg.FileName = StringHelper.ReplaceInvalidCharsInFileName(application.ChromatogramArray.SourceName, '_') + ".mbd";
                dlg.DefaultExt = "mbd";
                dlg.Filter = "Maxum Binary Data File (*.mbd)|*.mbd|All Files (*.*)|*.*";
                dlg.ValidateNames = true;
                // The user is asked before an existing file is replaced. A cancelled dialog
                // returns false.
                dlg.OverwritePrompt = true;

                if (dlg.ShowDialog() == true)
                {
                    application.ChromatogramArray.SaveMbdFile(dlg.FileName);
                    retValue = true;
                }
            }

            return retValue;
        }

        /// <summary>
        /// Save chromatogram to XML (text) file.
        /// </summary>
        public bool SaveChromatogramToXmlFile(int appId)
        {
            this.CS3Trace().Info();

            bool retValue = false;

            GcApplication application = AnalyzerContext.GetApplication(appId);
            if (application != null)
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Title = "Save Chromatograms To XML (Text) File";
                // Same naming rule as the binary export, with an .xml extension.
                dlg.FileName = StringHelper.ReplaceInvalidCharsInFileName(application.ChromatogramArray.SourceName, '_') + ".xml";
                dlg.DefaultExt = "xml";
                dlg.Filter = "XML File (*.xml)|*.xml|All Files (*.*)|*.*";
                dlg.ValidateNames = true;
                dlg.OverwritePrompt = true;
                if (dlg.ShowDialog() == true)
                {
                    // The XML writer is given the context's default database version.
                    application.ChromatogramArray.SaveXmlFile(dlg.FileName, AnalyzerContext.DefaultDatabaseVesrion);
                    retValue = true;
                }
            }

            return retValue;
        }

        /// <summary>
        /// To check if chromatograms are loaded for this application
        /// </summary>
        public bool ChromatogramsLoaded(int appId, int strId, int detId, DateTime cycleTime)
        {
            bool retValue = false;

            GcApplication application = AnalyzerContext.GetApplication(appId);
            if (application != null)
            {
                // Returns false for an unknown application. Otherwise the chromatogram array
                // answers for that stream, detector and cycle time.
                retValue = application.ChromatogramArray.ChromatogramsLoaded(strId, detId, cycleTime);
            }

            return retValue;
        }

        /// <summary>
        /// To check if chromatograms are available on analyzer for this application
        /// </summary>
        public bool ChromatogramsAvailableOnAnalyzer(int appId, int strId, int detId, DateTime cycleTime)
        {
            bool retValue = false;

            GcApplication application = AnalyzerContext.GetApplication(appId);
            if (application != null)
            {
                // Same pattern as ChromatogramsLoaded, but the check is made against the analyzer.
                retValue = application.ChromatogramArray.ChromatogramsAvailableOnAnalyzer(strId, detId, cycleTime);
            }

            return retValue;
        }

        #endregion

        #region Event Handler

        void OnDatabaseEvent(EventParameters<RtrdbConnection> e)
        {
            // A connect rebuilds the Chromatogram menu for the current application list. A pending
            // or completed disconnect disposes every cached region view through ClearAll.
            if (e.EventName == EventNames.DatabaseConnected)
            {
                UpdateChromatogramMenu();
            }
            else if (e.EventName == EventNames.DatabaseDisconnecting || e.EventName == EventNames.DatabaseDisconnected)
            {
                ClearAll();
            }
        }

        void ChromTileWnd_Closing(object sender, CancelEventArgs e)
        {
            // The handler is detached and the window dropped from the cache, so
            // ShowChromTileWindow creates a new window next time.
            ChromTileWnd wnd = sender as ChromTileWnd;
            wnd.Closing -= ChromTileWnd_Closing;
            _chromTileWndList.Remove(wnd);
        }

        void RealtimeChromTileWnd_Closing(object sender, CancelEventArgs e)
        {
            // Same cleanup for realtime windows, so ShowRealtimeChromTileWindow creates a new one
            // afterwards.
            RealtimeChromTileWnd wnd = sender as RealtimeChromTileWnd;
            wnd.Closing -= RealtimeChromTileWnd_Closing;
            _realtimeChromTileWndList.Remove(wnd);
        }

        /// <summary>
        /// Keeps a chromatogram's free-text annotation list in step with edits made on the chart.
        /// The chart tag supplies the application and detector. Events for non-text annotations,
        /// unknown applications or detectors without a chromatogram are ignored.
        /// </summary>
        internal static void OnChromAnnotationEvent(object sender, AnnotationEventArgs e)
        {
            Chart chart = sender as Chart;
            TextAnnotation annotation = e.Annotation as TextAnnotation;
            if(chart != null && annotation != null)
            {
                int appId = GetAppId(chart.Tag);
                int detId = GetDetId(chart.Tag);

                GcApplication app = AnalyzerContext.GetApplication(appId);
                if (app != null)
                {
                    Chromatogram chrom = app.ChromatogramArray.ChromatogramList.FirstOrDefault(p => p.DetectorId == detId);
                    if (chrom != null)
                    {
                        // Null for an annotation that is new to the model or whose Tag holds
                        // something else.
                        ChromAnnotation chromAnnotation = annotation.Tag as ChromAnnotation; 
                        switch (e.EventType)
                        {
                            case AnnotationEventType.Added:
                                // Only annotations tagged with the FreeTextAnnotation marker are
                                // adopted. A new model object is added to the chromatogram, filled
                                // from the chart annotation and stored back in the Tag. Later
                                // Changed and Removed events find it through that Tag.
                                if (annotation.Tag != null && annotation.Tag.ToString() == @"FreeTextAnnotation")
                                {
                                    chromAnnotation = ChromAnnotation.NewChromAnnotation();
                                    chrom.ChromAnnotationArray.ChromAnnotationList.Add(chromAnnotation);
                                    chromAnnotation.UpdateFromTextAnnotation(annotation);
                                    annotation.Tag = chromAnnotation;
                                    chromAnnotation.PublishEvent(EventNames.ChromAnnotationChanged);
                                }
                                break;
                            case AnnotationEventType.Changed:
                                if (chromAnnotation != null)
                                {
                                    chromAnnotation.UpdateFromTextAnnotation(annotation);
                                    chromAnnotation.PublishEvent(EventNames.ChromAnnotationChanged);
                                }
                                break;
                            case AnnotationEventType.Removed:
                                if (chromAnnotation != null)
                                {
                                    // Removal takes the model object out of the chromatogram's
                                    // list before the change is published.
                                    chrom.ChromAnnotationArray.ChromAnnotationList.Remove(chromAnnotation);
                                    chromAnnotation.PublishEvent(EventNames.ChromAnnotationChanged);
                                }
                                break;
                        }
                    }
                }
            }
        }

        internal static void OnChromChartContextMenuPopupEvent(object sender, EventArgs e)
        {
            // The sender must be a WinForms ContextMenu. Its source control is the chart the menu
            // was opened on, and the menu is rebuilt from that chart's tag on every popup.
            ContextMenu cm = sender as ContextMenu;
            Chart chart = cm.SourceControl as Chart;
            InsertChromatogramContextMenu(chart, cm);
        }

        internal static void OnTickMarkChartContextMenuPopupEvent(object sender, EventArgs e)
        {
            ContextMenu cm = sender as ContextMenu;
            Chart chart = cm.SourceControl as Chart;
            InsertTickMarkChartContextMenu(chart, cm);
        }

        #endregion

        /// <summary>
        /// Returns the cached ChromView list for an application, creating and storing an empty list
        /// on first use. For an unknown appId it returns null and stores nothing.
        /// </summary>
        private List<ChromView> GetAppChromViewList(int appId)
        {
            List<ChromView>  list = null;

            GcApplication application = AnalyzerContext.GetApplication(appId);
            if (application != null)
            {
                _chromViewListDictionary.TryGetValue(appId, out list);
                if (list == null)
                {
                    list = new List<ChromView>();
                    _chromViewListDictionary.Add(appId, list);
                }                      
            }

            return list;
        }


        /// <summary>
        /// Shared by all charts. Each read of NextChromColor hands out the color at this index and
        /// then advances the index.
        /// </summary>
        private static int _nextChromColorIndex = 0;
        private static List<Color> _defaultChromColors = new List<Color>(new Color[] { Color.Green, Color.Magenta, Color.DarkCyan, Color.DarkMagenta, Color.Olive, Color.Lime, Color.DarkRed });

        /// <summary>
        /// Cycles through the seven default colors: after DarkRed at index 6 the index wraps to 0,
        /// and Green comes next. Setting a color moves the cursor to that color, so the next read
        /// returns it. A color not in the list leaves the cursor unchanged.
        /// </summary>
        public static Color NextChromColor
        {
            get
            {
                Color color = _defaultChromColors[_nextChromColorIndex];
                _nextChromColorIndex++;
                if (_nextChromColorIndex == _defaultChromColors.Count)
                {
                    _nextChromColorIndex = 0;
                }

                return color;
            }
            set
            {
                int index = _defaultChromColors.IndexOf(value);
                if (index != -1 && index < _defaultChromColors.Count)
                {
                    _nextChromColorIndex = index;
                }

            }
        }


        /// <summary>
        /// Update chromatogram
        /// </summary>
        internal static bool UpdateChromatogram(Chart chart, int appId, int detId)
        {
            bool retValue = false;

            GcApplication app = AnalyzerContext.GetApplication(appId);

            // The application must exist. Chromatograms are walked in detector-id order so that
            // color assignment depends on each detector's place in that order.
            IEnumerable<Chromatogram> chroms = app.ChromatogramArray.ChromatogramList.OrderBy(p => p.DetectorId);

            TimeUnits timeUnit = GetDisplayTimeUnit();
            string timeUnitString = EnumValueStringConversion.EnumValueToString(timeUnit);

            // Resetting to Green and then consuming one color per chromatogram gives each detector
            // a stable color. With detectors 1, 2 and 3 and detId 2, detector 1 consumes Green, so
            // AddChromXYData draws detector 2 in Magenta.
            ChromatogramService.NextChromColor = Color.Green;
            // All earlier series, including overlays and raw traces, are cleared before the trace
            // is redrawn.
            chart.DataCollection.Clear();
            foreach (Chromatogram chrom in chroms)
            {
                // Only the requested detector is drawn, and only if it has trace info. Other
                // chromatograms still advance the color cursor.
                if (chrom.DetectorId == detId && chrom.DetTraceInfo != null)
                {
                    chart.Title = GetChromTitle(appId, detId);
                    chart.XLabel = string.Format("Retention Time ({0})", timeUnitString);
                    chart.YLabel = chrom.DetTraceInfo.TraceInfo.YTitle;

                    // update chromatogram drawing
                    AddChromXYData(chart, app.ChromatogramArray, detId);
                    chart.DataCursorType = DataCursorType.Both;
                    chart.DataCursorFollowMouse = true;

                    // update chromatogram annotations
                    UpdateChromatogramAnnotations(chart, chrom);
                    retValue = true;
                }

                Color curColor = ChromatogramService.NextChromColor;
            }

            // The title reports that no data is available when the detector has no chromatogram or
            // its trace info is missing. The return value tells whether anything was drawn.
            if (!retValue)
            {
                chart.Title = @"No chromatogram is available";
            }

            return retValue;
        }

        internal static string GetChromTitle(int appId, int detId)
        {
            GcApplication application = AnalyzerContext.GetApplication(appId);

            string detName = string.Empty;
            // The title is Name(Id), with Unnamed for an empty name, for example Unnamed(2). An
            // unknown detector yields an empty title, and the application must exist.
            AppDetector detector = application.DetectorList.FirstOrDefault(p => p.Id == detId);
            if (detector != null)
            {
                detName = string.Format("{0}({1})", string.IsNullOrEmpty(detector.Name) ? "Unnamed" : detector.Name, detector.Id);
            }

            return detName;
        }

        /// <summary>
        /// Turns a detector's stored trace into a chart series. Point i lies at delay +
        /// samplePeriod × i seconds, shown in the display unit, with height yMult × raw value. For
        /// example, delay 2, period 0.05 and i = 10 give 2.5 s, or about 0.0417 min. A detector
        /// without a chromatogram adds nothing.
        /// </summary>
        static void AddChromXYData(Chart chart, ChromatogramArray chromArray, int detId)
		{
			Chromatogram chrom = chromArray.ChromatogramList.FirstOrDefault(p => p.DetectorId == detId);
			if (chrom != null)
			{
				DetTraceInfo detTrace = chrom.DetTraceInfo;
				int pointCount = (int)detTrace.ChromStgChan.PointCount;
				float delay = detTrace.ChromStgChan.Delay;
				float samplePeriod = detTrace.TraceInfo.SamplePeriod;
				float yMult = detTrace.TraceInfo.YMult;

				List<float> xData = new List<float>(pointCount);
				List<float> yData = new List<float>(pointCount);

				TimeUnits timeUnit = GetDisplayTimeUnit();

				for (int i = 0; i < pointCount; i++)
				{
					float second = delay + samplePeriod * i;
					float y = yMult * detTrace.ChromStgChan.TraceData[i];
					xData.Add(ConvertTimeUnit(second, timeUnit));
					yData.Add(y);

				}

				var series = chart.CreateDataSeries();
				// Consumes one color from the shared cursor, so callers set the cursor beforehand
				// to control which color this series gets.
				series.LineStyle.Color = NextChromColor;
				series.XData = xData;
				series.YData = yData;
				// The unsmoothed trace is added as an extra series only in the smoothing
				// configuration region, and only when the chromatogram has an unsmoothed array.
				// GetRegionName is reached only with a non-null tag. The raw trace must hold at
				// least pointCount values.
				if(chrom.UnsmoothArray != null && (chart.Tag != null) && (GetRegionName(chart.Tag) == "SmoothingConfigurationChromatogramRegion"))
				{
					List<int> rawTrace = chrom.UnsmoothArray.GetRawTrace();

					List<float> rawYData = new List<float>(pointCount);
					for (int i = 0; i < pointCount; i++)
					{
						float y = yMult * rawTrace[i];
						rawYData.Add(y);
					}

					var rawSeries = chart.CreateDataSeries();
					// The raw series uses the main series color at half its alpha and shares the
					// same X values. It is therefore drawn more transparently over the same time
					// axis.
					rawSeries.LineStyle.Color = Color.FromArgb(series.LineStyle.Color.A / 2, System.Math.Abs( series.LineStyle.Color.R),System.Math.Abs( series.LineStyle.Color.G),System.Math.Abs( series.LineStyle.Color.B));
					rawSeries.XData = xData;
					rawSeries.YData = rawYData;
					rawSeries.Name = "Raw";
				}

				// The legend name is the detector name, with the header's sample id on a second
				// line when one is set.
				series.Name = detTrace.TraceInfo.DetName;

				// add sample id after detector name
				if (chromArray.ChromDataHeader != null && !string.IsNullOrEmpty(chromArray.ChromDataHeader.SampleID))
				{
					series.Name += string.Format("\n{0}", chromArray.ChromDataHeader.SampleID);
				}
			}
		}

        /// <summary>
        /// Rebuilds every annotation for one chromatogram from its peaks and its free-text
        /// annotations. The main trace is read as series 0, so it must already be drawn, as
        /// UpdateChromatogram does. A null chart does nothing.
        /// </summary>
        internal static void UpdateChromatogramAnnotations(Chart chart, Chromatogram chrom)
        {
            if (chart == null)
            {
                return;
            }

            // clear all annotations
            chart.ClearAllAnnotations();

            if (chrom != null && chrom.ChromPeakArray != null)
            {
			    float delay = chrom.DetTraceInfo.ChromStgChan.Delay;
			    float samplePeriod = chrom.DetTraceInfo.TraceInfo.SamplePeriod;
			    float yMult = chrom.DetTraceInfo.TraceInfo.YMult;

			    // add chrom peaks
			    chart.DefaultPenList.Clear();
			    Pen penA = new Pen(Color.Red, 1);
			    Pen penB = new Pen(Color.Blue, 1);
			    chart.DefaultPenList.Add(penA);
			    chart.DefaultPenList.Add(penB);

				// The chart's default text annotation acts as a template for every peak label. The
				// labels are vertical, red, 10-point Arial, placed in data coordinates, with a
				// screen Y offset of -15 and hit testing on.
				TextAnnotation ann = chart.DefaultTextAnnotation;
				ann.FontName = "Arial";
				ann.FontSize = 10;
                ann.FontWeight = Siemens.MelveTra.GC.ChartControl.Win32.FontWeight.FW_NORMAL;
				ann.TextColor = Color.Red;
				ann.XCoordinateType = CoordinateType.Data;
				ann.YCoordinateType = CoordinateType.Data;
				ann.Orientation = TextOrientation.Vertical;
				ann.TextHorizontalAlign = HorizontalAlign.Right;
				ann.TextVerticalAlign = VerticalAlign.Bottom;
                ann.ShowVerticalTextAtBottomIfClipped = true;
				ann.XScreenOffset = 0;
				ann.YScreenOffset = -15;
				ann.HitTestEnabled = true;

				Settings settings = Settings.Default;
				TimeUnits timeUnit = GetDisplayTimeUnit();
				foreach (ChromPeak chromPeak in chrom.ChromPeakArray.ChromPeakList)
				{
				    float peakWindowStart, peakWindowEnd;
				    // Named peaks (PeakNum 0 or more) use their expected window centered on the
				    // expected retention time. For example, ExpectedRT 120 and RTWindow 6 give 117
				    // to 123 seconds.
				    if(chromPeak.PeakNum >= 0)
				    {
				        peakWindowStart = chromPeak.ExpectedRT - chromPeak.RTWindow/2;
                        peakWindowEnd = chromPeak.ExpectedRT + chromPeak.RTWindow/2;
                    }
				    else
				    {
				        peakWindowStart = chromPeak.Peak.Start;
				        peakWindowEnd = chromPeak.Peak.End;
				    }

				    // The apex is converted to the display unit before the search, because the
				    // series X values are in that unit. The first point at or after the apex is
				    // used. An apex beyond the last point yields -1, and the peak then gets no
				    // annotations at all.
				    float apexRT = ConvertTimeUnit(chromPeak.Peak.Apex, timeUnit);
					int apexIndex = chart.DataCollection[0].XData.FindIndex(p => p >= apexRT);
					if (apexIndex >= 0)
					{
						// add named peak rt window
						float y = chart.DataCollection[0].YData[apexIndex];
						// The window line is horizontal at the trace height at the apex, offset -5
						// pixels on screen. It is drawn only when RT windows are enabled and the
						// peak was detected, or undetected named peaks are shown.
						float y2 = y;
						if (chromPeak.PeakNum >= 0)
						{
							if (settings.RtWindow)
							{
								if (chromPeak.IsDetected || settings.UndetectedNamedPeaks)
								{
									var rtWindow = new LineAnnotation(chart, ConvertTimeUnit(peakWindowStart, timeUnit),y, ConvertTimeUnit(peakWindowEnd, timeUnit), y2);
									rtWindow.Pen = penA;
									rtWindow.Cap = LineCap.Line;
									rtWindow.CapSize = 4;
									rtWindow.YScreenOffset = -5;
									rtWindow.Selectable = false;
									rtWindow.HitTestEnabled = false;
								}
							}
						}

						// add annotation
						TextAnnotation annotation = chart.CreateTextAnnotation(ann);
						// The label text depends on the Settings flags, and the label sits on the
						// trace at the apex.
						annotation.Text = GetPeakAnnotationText(chromPeak);
						annotation.X = ConvertTimeUnit(chromPeak.Peak.Apex, timeUnit);
						annotation.Y = y;
						annotation.UseDefaultAnnotationProperties = true;

						// add baseline
						if (settings.Baseline)
						{
							// Baselines are drawn only for detected peaks when the baseline
							// setting is on.
							if (chromPeak.IsDetected)
							{
                                // Baseline amplitudes are scaled by yMult, like the trace. For
                                // example, a baseline from 10 s at 100 to 20 s at 200 has a slope
                                // of 10 per second. A NaN slope, as from equal start and end times
                                // with equal amplitudes (0/0), skips the baseline, marks and drop
                                // lines.
                                float baselineStart = (float)chromPeak.Peak.BLStartAmp*yMult;
                                float baselineEnd = (float)chromPeak.Peak.BLEndAmp*yMult;
                                float baselineSlope = (baselineEnd - baselineStart)/(chromPeak.Peak.BLEndTime - chromPeak.Peak.BLStartTime);
                                if (!float.IsNaN(baselineSlope))
							    {
                                    var baseline = new LineAnnotation(chart, ConvertTimeUnit(chromPeak.Peak.BLStartTime, timeUnit), baselineStart, ConvertTimeUnit(chromPeak.Peak.BLEndTime, timeUnit), baselineEnd);
							        baseline.Pen = penA;

							        // calculate peak start and stop index
                                    int startIndex = (int)Math.Round(Math.Round((double)((chromPeak.Peak.Start - delay) / samplePeriod)));
                                    y = chart.DataCollection[0].YData[startIndex];

							        var startMark = new PointAnnotation(chart, ConvertTimeUnit(chromPeak.Peak.Start, timeUnit), y, PointShape.VerticalLine);
							        startMark.Size = 6;
							        startMark.Pen = penA;
							        startMark.VerticalAlign = VerticalAlign.Top;
							        startMark.Selectable = false;
							        startMark.HitTestEnabled = false;

							        // The drop line runs from the trace to the baseline at the
							        // peak start. With the example slope of 10 and a start of 12
							        // s, the baseline point is 100 + 10 × 2 = 120.
							        y2 = baselineSlope*(chromPeak.Peak.Start - chromPeak.Peak.BLStartTime) + baselineStart;
							        var startLine = new LineAnnotation(chart, ConvertTimeUnit(chromPeak.Peak.Start, timeUnit), y, ConvertTimeUnit(chromPeak.Peak.Start, timeUnit), y2);
							        startLine.Pen = penA;

                                    int endIndex = (int)Math.Round(Math.Round((double)((chromPeak.Peak.End - delay) / samplePeriod)));
                                    y = chart.DataCollection[0].YData[endIndex];

							        var endMark = new PointAnnotation(chart, ConvertTimeUnit(chromPeak.Peak.End, timeUnit), y, PointShape.VerticalLine);
							        endMark.Size = 6;
							        endMark.Pen = penB;
							        endMark.VerticalAlign = VerticalAlign.Center;
							        endMark.Selectable = false;
							        endMark.HitTestEnabled = false;

							        // Same calculation at the peak end. The end mark is centered
							        // and blue, while the start mark is top-aligned and red.
							        y2 = baselineSlope*(chromPeak.Peak.End - chromPeak.Peak.BLStartTime) + baselineStart;
							        var endLine = new LineAnnotation(chart, ConvertTimeUnit(chromPeak.Peak.End, timeUnit), y, ConvertTimeUnit(chromPeak.Peak.End, timeUnit), y2);
							        endLine.Pen = penA;

							    }
							}
						}
					}
				}
            }

            // add free text annotations
            if (chrom != null && chrom.ChromAnnotationArray != null)
            {
                // Free-text annotations are restored even when the chromatogram has no peaks, so
                // user notes survive a redraw.
                foreach (ChromAnnotation chromAnn in chrom.ChromAnnotationArray.ChromAnnotationList)
                {
                    TextAnnotationExtensions.AddNewTextAnnotation(chart, chromAnn);
                }
            }

            // invalidate the chart
            chart.Invalidate();
        }

        internal static void UpdateChromatogramAnnotationLegend(Chart chart)
        {
            // Joins the selected annotation names with newlines; for example, Name and Area become
            // two lines. No selection gives an empty legend.
            List<string> selectedAnnotationNames = ChromAnnotationOption.GetSelectionAnnotationNames();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < selectedAnnotationNames.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append('\n');
                }
                sb.Append(selectedAnnotationNames[i]);
            }
            chart.DataAnnotationLegend = sb.ToString();
        }

        /// <summary>
        /// Builds a peak label from the enabled Settings fields in a fixed order, each followed by
        /// a space. The text therefore ends with a space when any field is on, and is empty when
        /// none is.
        /// </summary>
        private static string GetPeakAnnotationText(ChromPeak chromPeak)
        {
            Settings settings = Settings.Default;
            StringBuilder sb = new StringBuilder();

            if (settings.Name)
            {
                if (chromPeak.IsDetected || settings.UndetectedNamedPeaks)
                {
                    // An undetected named peak's name is shown in parentheses, and only when
                    // undetected named peaks are enabled.
                    string name = chromPeak.IsDetected ? chromPeak.Name : string.Format("({0})", chromPeak.Name);
                    sb.Append(name);
                    sb.Append(" ");
                }
            }

            if (settings.EstdConcentration)
            {
                // Each numeric field builds a fixed-point format from its decimals setting. For
                // example, 3 decimals give {0:F3}, so 1.23456 prints as 1.235.
                sb.Append(string.Format(string.Concat(@"{0:F", settings.EstdConcentrationDecimals.ToString(), @"}"), chromPeak.ESTD));
                // BDL marks a concentration for an undetected peak. CAL is added when the
                // concentration error flags include the fit error.
                if (!chromPeak.IsDetected)
                {
                    sb.Append(" BDL");
                }
                if ((chromPeak.ConcErrType & ConcErrType.eFitError) != ConcErrType.eNoConcError)
                {
                    sb.Append(" CAL");
                }
                sb.Append(" ");
            }

            if (settings.Units)
            {
                sb.Append(chromPeak.Units);
                sb.Append(" ");
            }

            if (settings.PeakNumber)
            {
                sb.Append(chromPeak.PeakNum);
                sb.Append(" ");
            }

            if (settings.RetentionTime)
            {
                sb.Append(string.Format(string.Concat(@"{0:F", settings.RetentionTimeDecimals.ToString(), @"}"), chromPeak.Peak.Apex));
                sb.Append(" ");
            }

            if (settings.Area)
            {
                sb.Append(string.Format(string.Concat(@"{0:F", settings.AreaDecimals.ToString(), @"}"), chromPeak.Peak.Area));
                sb.Append(" ");
            }

            if (settings.AreaPercent)
            {
                sb.Append(string.Format(string.Concat(@"{0:F", settings.AreaPercentDecimals.ToString(), @"}"), chromPeak.AreaPerc));
                sb.Append(" ");
            }

            if (settings.Height)
            {
                sb.Append(string.Format(string.Concat(@"{0:F", settings.HeightDecimals.ToString(), @"}"), chromPeak.Peak.Height));
                sb.Append(" ");
            }

            if (settings.HeightPercent)
            {
                sb.Append(string.Format(string.Concat(@"{0:F", settings.HeightPercentDecimals.ToString(), @"}"), chromPeak.HeightPerc));
                sb.Append(" ");
            }

            if (settings.IstdConcentration)
            {
                sb.Append(string.Format(string.Concat(@"{0:F", settings.IstdConcentrationDecimals.ToString(), @"}"), chromPeak.ISTD));
                sb.Append(" ");
            }

            if (settings.NormConcentration)
            {
                sb.Append(string.Format(string.Concat(@"{0:F", settings.NormConcentrationDecimals.ToString(), @"}"), chromPeak.NORM));
                sb.Append(" ");
            }

            if (settings.Width)
            {
                sb.Append(string.Format(string.Concat(@"{0:F", settings.WidthDecimals.ToString(), @"}"), chromPeak.Peak.Width));
                sb.Append(" ");
            }

            if (settings.StartTime)
            {
                sb.Append(string.Format(string.Concat(@"{0:F", settings.StartTimeDecimals.ToString(), @"}"), chromPeak.Peak.BLStartTime));
                sb.Append(" ");
            }

            if (settings.StopTime)
            {
                sb.Append(string.Format(string.Concat(@"{0:F", settings.StopTimeDecimals.ToString(), @"}"), chromPeak.Peak.BLEndTime));
                sb.Append(" ");
            }

            if (settings.IntegrationCode)
            {
                // The start and stop flag values are each appended as a single character.
                sb.Append((char)(int)chromPeak.Peak.StartFlag);
                sb.Append((char)(int)chromPeak.Peak.StopFlag);
                sb.Append(" ");
            }

            if (settings.CurrentRf)
            {
                // The current response factor comes from the peak's parameter results, and a peak
                // without one shows 0.
                ParamResult paramResult = chromPeak.ParamResultArray.FirstOrDefault(p => p.ParamID == ParamResultID.eCurrentRF);
                double rf = (paramResult == null ? 0.0 : paramResult.ResultDouble);
                sb.Append(string.Format(string.Concat(@"{0:F", settings.CurrentRfDecimals.ToString(), @"}"), rf));
                sb.Append(" ");
            }

            if (settings.RelativeRt)
            {
                sb.Append(string.Format(string.Concat(@"{0:F", settings.RelativeRtDecimals.ToString(), @"}"), chromPeak.RelativeRT));
                sb.Append(" ");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Rebuilds the chromatogram chart menu on each popup. Existing items are set aside; the
        /// load, save, overlay and annotation items are added; then the set-aside items return
        /// after a separator. The ids read from the chart tag here are captured by the item
        /// handlers.
        /// </summary>
        private static void InsertChromatogramContextMenu(Chart chart, ContextMenu cm)
        {
            // save original context menu items
            List<System.Windows.Forms.MenuItem> miList = ClearContextMenu(cm);

            #region Common

            int appId = GetAppId(chart.Tag);
            int detId = GetDetId(chart.Tag);

            AppendLoadChromatogramsContextMenu(appId, cm);

            InsertContextMenuSeparator(cm);

            // save chromatogram
            MenuItemEx cmi = new MenuItemEx("&Save Chromatograms");
            cmi.Click += ((s, e) =>
            {
                // The service is fetched through ServiceManager at click time, since this static
                // method holds no instance reference.
                ServiceManager.GetChromatogramService().SaveChromatogram(appId);
            });
            GcApplication application = AnalyzerContext.GetApplication(appId);
            // Save in place is enabled only for file-sourced chromatograms, the same condition
            // under which SaveChromatogram writes anything.
            cmi.Enabled = (application != null && application.ChromatogramArray.Source == ChromatogramSource.File);
            cm.MenuItems.Add(cmi);

            // save chromatogram to binary file
            cmi = new MenuItemEx("Save Chromatograms To &Binary File...");
            cmi.Click += ((s, e) =>
            {
                ServiceManager.GetChromatogramService().SaveChromatogramToBinaryFile(appId);
            });
            cm.MenuItems.Add(cmi);

            // save chromatogram to xml file
            cmi = new MenuItemEx("Save Chromatograms To &XML File...");
            cmi.Click += ((s, e) =>
            {
                ServiceManager.GetChromatogramService().SaveChromatogramToXmlFile(appId);
            });
            cm.MenuItems.Add(cmi);

            // save chromatogram to analyzer
            cmi = new MenuItemEx("Save Chromatograms To A&nalyzer...");
            cmi.Click += ((s, e) =>
            {
                ServiceManager.GetChromatogramService().SaveChromatogramToAnalyzer(appId);
            });
            cm.MenuItems.Add(cmi);

            InsertContextMenuSeparator(cm);

            // overlay single chromatogram
            cmi = new MenuItemEx("Overlay &Single Chromatogram...");
            cmi.Click += ((s, e) =>
            {
            });
            cmi.Enabled = false;
            cm.MenuItems.Add(cmi);

            // overlay multiple chromatograms
            cmi = new MenuItemEx("Overlay &Multiple Chromatograms...");
            cmi.Tag = chart;
            cm.MenuItems.Add(cmi);
            cmi.Click += ((s, e) =>
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Multiselect = true;
                dlg.Title = "Open Maxum Binary Data File";
                dlg.Filter = "Maxum Binary Data File (*.mbd)|*.mbd|All files (*.*)|*.*";
                dlg.CheckFileExists = true;

                if (dlg.ShowDialog() == true)
                {
                    // Pointing the color cursor at the main series color and reading once makes
                    // the first overlay take the next color; for example, a Green main trace gives
                    // a Magenta overlay. If the main color is not a default color, the cursor
                    // stays where it was.
                    ChromatogramService.NextChromColor = chart.DataCollection[0].LineStyle.Color;
                    Color curColor = ChromatogramService.NextChromColor;
                    foreach (string path in dlg.FileNames)
                    {
                        // Each file is read into its own chromatogram array, apart from the
                        // application's data. Only the chromatogram for this chart's detector is
                        // overlaid, and files without it add nothing.
                        ChromatogramArray ca = ChromatogramArray.NewChromatogramArray();
                        ca.OpenMbdFile(path);
                        Chromatogram chrom = ca.ChromatogramList.FirstOrDefault(p => p.DetectorId == detId);
                        if (chrom != null)
                        {
                            AddChromXYData(chart, ca, detId);
                        }
                    }
                }
            });

            // clear all chromatogram overlaies
            cmi = new MenuItemEx("&Clear Overlays");
            cmi.Click += ((s, e) =>
            {
                // Series 0 is the main trace. Every later series, overlays and any raw trace
                // alike, is removed before the axis limits are recomputed.
                while (chart.DataCollection.Count > 1)
                {
                    chart.DataCollection.RemoveAt(chart.DataCollection.Count - 1);
                }
                chart.UpdateAutoAxisLimits();
            });
            cm.MenuItems.Add(cmi);

            InsertContextMenuSeparator(cm);

            // chromatogram annotation options
            cmi = new MenuItemEx("Chromatogram Annotation Options...");
            cmi.Click += ((s, e) =>
            {
                // The options are saved only when the dialog is confirmed.
                ChromAnnotationOption option = new ChromAnnotationOption();

                ChromAnnotationOptionDlg dlg = new ChromAnnotationOptionDlg(option);
				if (dlg.ShowDialog() == true)
				{
					dlg.ChromAnnotationOption.Save();
				}
            });
            cm.MenuItems.Add(cmi);
            #endregion

            // add back original context menu items
            if (miList.Count > 0)
            {
                InsertContextMenuSeparator(cm);
                foreach (System.Windows.Forms.MenuItem mi in miList)
                {
                    cm.MenuItems.Add(mi);
                }
            }
        }

        /// <summary>
        /// Tick-mark charts get only the load items, followed by their own original items after a
        /// separator.
        /// </summary>
        static void InsertTickMarkChartContextMenu(Chart chart, ContextMenu cm)
        {
            // save original context menu items
            List<System.Windows.Forms.MenuItem> miList = ClearContextMenu(cm);

            #region Common
            int appId = GetAppId(chart.Tag);
            AppendLoadChromatogramsContextMenu(appId, cm);
            #endregion

            // add back original context menu items
            if (miList.Count > 0)
            {
                InsertContextMenuSeparator(cm);
                foreach (System.Windows.Forms.MenuItem mi in miList)
                {
                    cm.MenuItems.Add(mi);
                }
            }
        }

        /// <summary>
        /// The items act on the appId read when the menu opened. The file item passes false, so no
        /// tile window opens. The latest item publishes ChromatogramLoaded only when the load
        /// succeeds.
        /// </summary>
        static void AppendLoadChromatogramsContextMenu(int appId, ContextMenu cm)
        {
            // load chromatogram from file
            MenuItemEx cmi = new MenuItemEx("Load Chromatograms From &File...");
            cmi.Click += ((s, e) =>
            {
                ServiceManager.GetChromatogramService().LoadChromatogramFromFile(appId, false);
            });
            cm.MenuItems.Add(cmi);

            // load latest chromatogram from analyzer
            cmi = new MenuItemEx("Load &Latest Chromatograms From Analyzer");
            cmi.Click += ((s, e) =>
            {
                GcApplication application = AnalyzerContext.GetApplication(appId);
                if(null != application && application.ChromatogramArray.LoadLatestChromatogramsFromAnalyzer(-1))
                {
                    ExtensionServices.PublishEvent(application.Id, EventNames.ChromatogramLoaded);
                }
            });
            cm.MenuItems.Add(cmi);

            // load chromatogram from analyzer
            cmi = new MenuItemEx("Load Chromatograms From &Analyzer...");
            cmi.Click += ((s, e) =>
            {
                ServiceManager.GetChromatogramService().LoadChromatogramFromAnalyzer(appId, false);
            });
            cm.MenuItems.Add(cmi);
        }

        /// <summary>
        /// Navigates using the application's default method and the chart's detector. An unknown
        /// application, or one without a default method, makes the click do nothing.
        /// </summary>
        internal static void InsertGoToPeakListViewContextMenu(Chart chart, ContextMenu cm)
        {
            MenuItemEx cmi = new MenuItemEx("Go To &Peak Table");
            cm.MenuItems.Add(cmi);
            cmi.Click += ((s, e) =>
            {
                int appId = GetAppId(chart.Tag);
                GcApplication application = AnalyzerContext.GetApplication(appId);
                if (application == null)
                {
                    return;
                }
                Method method = application.DefaultMethod;
                if (method == null)
                {
                    return;
                }

                int detId = GetDetId(chart.Tag);
                IAppNavService navService = ServiceManager.GetAppNavService();
                navService.SelectNavigationNode(typeof(NamedPeakArray), application.Id, method.Id, detId);
                IPeakService peakService = ServiceManager.GetPeakService();
                bool showViewRegionIfHidden = true;
                // The X data value of the last mouse-down on the chart is passed as the retention
                // time for the peak view.
                float rt = (float)chart.LastMouseDownDataX;
                peakService.ShowChromatogramView(navService.ContentRegionName, application.Id, method.Id, detId, showViewRegionIfHidden, rt);
            });
        }

        internal static void InsertGoToGroupListViewContextMenu(Chart chart, ContextMenu cm)
        {
            MenuItemEx cmi = new MenuItemEx("Go To &Group Table");
            cm.MenuItems.Add(cmi);
            cmi.Click += ((s, e) =>
            {
                int appId = GetAppId(chart.Tag);
                GcApplication application = AnalyzerContext.GetApplication(appId);
                if (application == null)
                {
                    return;
                }
                Method method = application.DefaultMethod;
                if (method == null)
                {
                    return;
                }

                int detId = GetDetId(chart.Tag);
                IAppNavService navService = ServiceManager.GetAppNavService();
                // Selects the group table node for the same application, default method and
                // detector, without opening a further view.
                navService.SelectNavigationNode(typeof(GroupArray), application.Id, method.Id, detId);
            });
        }

        internal static void InsertGoToIntEventListViewContextMenu(Chart chart, ContextMenu cm)
        {
            MenuItemEx cmi = new MenuItemEx("Go To &Integration Table");
            cm.MenuItems.Add(cmi);
            cmi.Click += ((s, e) =>
            {
                int appId = GetAppId(chart.Tag);
                GcApplication application = AnalyzerContext.GetApplication(appId);
                if (application == null)
                {
                    return;
                }
                Method method = application.DefaultMethod;
                if (method == null)
                {
                    return;
                }

                // Before navigating, this target also makes the chart's application the analyzer's
                // default application, which the peak and group targets do not do.
                if (application != AnalyzerContext.Analyzer.DefaultApplication)
                {
                    AnalyzerContext.Analyzer.DefaultApplication = application;
                }
                int detId = GetDetId(chart.Tag);
                IAppNavService navService = ServiceManager.GetAppNavService();
                navService.SelectNavigationNode(typeof(IntEventTable), application.Id, method.Id, detId);
            });
        }

        internal static void InsertContextMenuSeparator(ContextMenu cm)
        {
            // A WinForms menu item whose text is a single hyphen is shown as a separator line.
            MenuItemEx cmi = new MenuItemEx("-");
            cm.MenuItems.Add(cmi);
        }

        /// <summary>
        /// Replaces the menu with the three navigation items, then puts the original items back
        /// after a separator.
        /// </summary>
        internal static void InsertMethodNavigationContextMenu(Chart chart, ContextMenu cm)
        {
            // save original context menu items
            List<System.Windows.Forms.MenuItem> miList = ClearContextMenu(cm);

            InsertGoToPeakListViewContextMenu(chart, cm);
            InsertGoToGroupListViewContextMenu(chart, cm);
            InsertGoToIntEventListViewContextMenu(chart, cm);

            // add back original context menu items
            if (miList.Count > 0)
            {
                InsertContextMenuSeparator(cm);
                foreach (System.Windows.Forms.MenuItem mi in miList)
                {
                    cm.MenuItems.Add(mi);
                }
            }
        }

        /// <summary>
        /// The items are copied before the collection is cleared. The returned list lets callers
        /// add them back after their own items.
        /// </summary>
        internal static List<System.Windows.Forms.MenuItem> ClearContextMenu(ContextMenu cm)
        {
            List<System.Windows.Forms.MenuItem> miList = new List<System.Windows.Forms.MenuItem>();
            foreach (System.Windows.Forms.MenuItem mi in cm.MenuItems)
            {
                miList.Add(mi);
            }
            cm.MenuItems.Clear();

            return miList;
        }

        /// <summary>
        /// Deactivates and removes each cached view still present in its region, disposes every
        /// cached view, and empties the caches so later show calls build new views. Tile windows
        /// are not touched here.
        /// </summary>
        private void ClearAll()
        {
            // clear chrom grid view
            foreach (ChromGridView view in _chromGridViewList)
            {
                if (view.Region.Views.Contains(view))
                {
                    view.Region.Deactivate(view);
                    view.Region.Remove(view);
                }
                view.Dispose();
            }
            _chromGridViewList.Clear();

            // clear chrom views in the Region for all applications
            foreach (List<ChromView> chromViewList in _chromViewListDictionary.Values)
            {
                foreach (ChromView chromView in chromViewList)
                {
                    if (chromView.Region.Views.Contains(chromView))
                    {
                        chromView.Region.Deactivate(chromView);
                        chromView.Region.Remove(chromView);
                    }
                    chromView.Dispose();
                }
            }
            _chromViewListDictionary.Clear();

            // clear cycle graph views
            foreach (CycleGraphView view in _cycleGraphViewList)
            {
                if (view.Region.Views.Contains(view))
                {
                    view.Region.Deactivate(view);
                    view.Region.Remove(view);
                }
                view.Dispose();
            }
            _cycleGraphViewList.Clear();
        }

        /// <summary>
        /// A string tag is itself the region name, and a dictionary tag supplies it under
        /// RegionName. Anything else gives an empty string. The tag must not be null, because
        /// GetType is called on it.
        /// </summary>
        private static string GetRegionName(object chartTag)
        {
            string regionName = string.Empty;
            Type tagType = chartTag.GetType();
            if (tagType == typeof(string))
            {
                regionName = chartTag.ToString();
            }
            else if (tagType == typeof(Dictionary<string, object>))
            {
                Dictionary<string, object> dict = chartTag as Dictionary<string, object>;
                if (dict.Keys.Contains("RegionName"))
                {
                    regionName = dict["RegionName"].ToString();
                }
            }
            return regionName;
        }

        /// <summary>
        /// An int tag is taken as the detector id. A dictionary tag supplies DetectorId, parsed
        /// from its string form, so a non-numeric value makes int.Parse throw. Any other tag gives
        /// -1.
        /// </summary>
        internal static int GetDetId(object chartTag)
        {
            int detId = -1;
            if(chartTag != null)
            {
                Type tagType = chartTag.GetType();
                if (tagType == typeof(int))
                {
                    detId = (int)chartTag;
                }
                else if (tagType == typeof(Dictionary<string, object>))
                {
                    Dictionary<string, object> dict = chartTag as Dictionary<string, object>;
                    if (dict.Keys.Contains("DetectorId"))
                    {
                        detId = int.Parse(dict["DetectorId"].ToString());
                    }
                }
            }
            return detId;
        }

        /// <summary>
        /// Only dictionary tags carry an application id. An int tag, which GetDetId reads as a
        /// detector id, yields -1 here.
        /// </summary>
        private static int GetAppId(object chartTag)
        {
            int appId = -1;
            if (chartTag != null)
            {
                Type tagType = chartTag.GetType();
                if (tagType == typeof(Dictionary<string, object>))
                {
                    Dictionary<string, object> dict = chartTag as Dictionary<string, object>;
                    if (dict.Keys.Contains("ApplicationId"))
                    {
                        appId = int.Parse(dict["ApplicationId"].ToString());
                    }
                }
            }
            return appId;
        }

        #region Load chromatograms

        /// <summary>
        /// Load chromatograms.
        ///     
        ///_Parameters_
        /// chromData - Chromatogram data
        /// </summary>
        public void LoadChromatograms(int appId, ChromData chromData)
        {
            // Copies the chromatogram data into a binary container for ReadBinary. The source name
            // is set before reading, and ChromatogramLoaded is published afterwards. An unknown
            // application or null data does nothing.
            GcApplication app = AnalyzerContext.GetApplication(appId);
            if (app != null && chromData != null)
            {
                // convert chromData to a MaxumBin object
                MaxumBin maxumBin = new MaxumBin();

                // header
                if (chromData.BinaryData.Keys.Contains("HDR"))
                {
                    // The header block is stored with detector id -1, so it is not tied to any
                    // detector.
                    maxumBin.Add("HDR", -1, chromData.BinaryData["HDR"]);
                }

                // Every binary block of every detector item is added under its key and that item's
                // detector id.
                foreach (ChromDataItem item in chromData.DetectorData)
                {
                    foreach (string key in item.BinaryData.Keys)
                    {
                        int detectorId = item.DetectorId;
                        maxumBin.Add(key, detectorId, item.BinaryData[key]);
                    }
                }

                // keep the source name
                app.ChromatogramArray.SourceName = chromData.SourceName;

                // read the binary data
                app.ChromatogramArray.ReadBinary(maxumBin);

                // notify that chromatograms are loaded
                ExtensionServices.PublishEvent(app.Id, EventNames.ChromatogramLoaded);
            }
        }       
        #endregion

        /// <summary>
        /// Unlike chart tags, an int Tag on a menu item is the application id. Without a usable id,
        /// the analyzer's default application is used if there is one.
        /// </summary>
        private int GetAppId(MenuItem mi)
        {
            int appId = -1;
            if (mi.Tag != null)
            {
                Type type = mi.Tag.GetType();
                if (type == typeof(int))
                {
                    appId = (int)mi.Tag;
                }
                else if (type == typeof(Dictionary<string, object>))
                {
                    Dictionary<string, object> dict = mi.Tag as Dictionary<string, object>;
                    if (dict.Keys.Contains("ApplicationId"))
                    {
                        appId = int.Parse(dict["ApplicationId"].ToString());
                    }
                }
            }

            if (appId < 0 && AnalyzerContext.Analyzer.DefaultApplication != null)
            {
                appId = AnalyzerContext.Analyzer.DefaultApplication.Id;
            }

            return appId;
        }

        private void UpdateChromatogramMenu()
        {
            // The menu service is resolved on each rebuild. Only the per-application window items
            // are tracked in lists, removed and recreated here.
            IMenuService ms = _container.Resolve<IMenuService>();

            // remove menus first
            foreach (MenuItem mi in _chromTileWndMenuItemList)
            {
                ms.Remove(mi);
            }
            _chromTileWndMenuItemList.Clear();
            foreach (MenuItem mi in _realtimeChromTileWndMenuItemList)
            {
                ms.Remove(mi);
            }
            _realtimeChromTileWndMenuItemList.Clear();

            // add menu
            {
                // load from file
                MenuItem mi = new MenuItem();
                mi.Name = "LoadFromFile";
                mi.Header = "Load From MBD (Binary) _File...";
                // The fixed items act on the analyzer's default application at click time and do
                // nothing when there is none.
                mi.Click += ((s2, e2) =>
                {
                    GcApplication app = AnalyzerContext.Analyzer.DefaultApplication;
                    if (app != null)
                    {
                        this.LoadChromatogramFromFile(app.Id, true);
                    }
                });
                mi.ToolTip = "Load application chromatograms from a Maxum binary data (MBD) file";
                ms.Add("Chromatogram", mi, -1);

				// load latest from analyzer
				mi = new MenuItem();
				mi.Name = "LoadLatestChromatograms";
				mi.Header = "Load _Latest Chromatograms From Analyzer";
				mi.Click += ((s2, e2) =>
				{
					GcApplication app = AnalyzerContext.Analyzer.DefaultApplication;
					if (app != null)
					{
                        // a copy of chrom window can be opened and updating chrom
                        this.ShowChromTileWindow(app.Id, false);
                        // The window is opened with updateChrom false before the latest
                        // chromatograms are fetched. ChromatogramLoaded is published only if the
                        // load succeeds.
                        if(app.ChromatogramArray.LoadLatestChromatogramsFromAnalyzer(-1))
                        {
                            ExtensionServices.PublishEvent(app.Id, EventNames.ChromatogramLoaded);
                        }
					}
				});
				mi.ToolTip = "Load latest application chromatograms from analyzer";
				ms.Add("Chromatogram", mi);
				
                // load from analyzer
                mi = new MenuItem();
                mi.Name = "LoadFromAnalyzer";
                mi.Header = "Load From _Analyzer...";
                mi.Click += ((s2, e2) =>
                {
                    GcApplication app = AnalyzerContext.Analyzer.DefaultApplication;
                    if (app != null)
                    {
                        this.LoadChromatogramFromAnalyzer(app.Id, true);
                    }
                });
                mi.ToolTip = "Load application chromatograms from analyzer";
                ms.Add("Chromatogram", mi);

                // save
                mi = new MenuItem();
                mi.Name = "Save";
                mi.Header = "_Save";
                // Saves in place through SaveChromatogram, which writes only for file-sourced
                // data.
                mi.Click += ((s2, e2) =>
                {
                    GcApplication app = AnalyzerContext.Analyzer.DefaultApplication;
                    if (app != null)
                    {
                        this.SaveChromatogram (app.Id);
                    }
                });
                mi.ToolTip = "Save application chromatograms to the same MBD file";
                ms.Add("Chromatogram", mi, -1);
                
                // save to binary file
                mi = new MenuItem();
                mi.Name = "SaveToBinaryFile";
                mi.Header = "Save To _MBD (Binary) File...";
                mi.Click += ((s2, e2) =>
                {
                    GcApplication app = AnalyzerContext.Analyzer.DefaultApplication;
                    if (app != null)
                    {
                        this.SaveChromatogramToBinaryFile(app.Id);
                    }
                });
                mi.ToolTip = "Save application chromatograms to a different MBD file";
                ms.Add("Chromatogram", mi);

                //save to xml file
                mi = new MenuItem();
                mi.Name = "SaveToXMLFile";
                mi.Header = "Save To _XML (Text) File...";
                mi.Click += ((s2, e2) =>
                {
                    GcApplication app = AnalyzerContext.Analyzer.DefaultApplication;
                    if (app != null)
                    {
                        this.SaveChromatogramToXmlFile(app.Id);
                    }
                });
                mi.ToolTip = "Save application chromatograms to an XML file";
                ms.Add("Chromatogram", mi);
                
                // save to analyzer
                mi = new MenuItem();
                mi.Name = "SaveToAnalyzer";
                mi.Header = "Save To A_nalyzer...";
                mi.Click += ((s2, e2) =>
                {
                    GcApplication app = AnalyzerContext.Analyzer.DefaultApplication;
                    if (app != null)
                    {
                        this.SaveChromatogramToAnalyzer(app.Id);
                    }
                });
                mi.ToolTip = "Save application chromatograms to analyzer";
                ms.Add("Chromatogram", mi);

                // add a menu item for each GcApplication to display its chromatogram window
                IOrderedEnumerable<GcApplication> applicationArray = AnalyzerContext.Analyzer.GcApplicationList.OrderBy(p => p.Id);
                // Applications are listed in id order. The first item of each per-application
                // group is added at position -1 and the rest at 0.
                for (int i = 0; i < applicationArray.Count(); i++)
                {
                    int pos = i == 0 ? -1 : 0;
                    mi = new MenuItem();
                    mi.Header = string.Format("Chromatogram Window - {0}({1})", applicationArray.ElementAt(i).Name, applicationArray.ElementAt(i).Id);
                    mi.Name = string.Format("ChromatogramWindow_{0}", applicationArray.ElementAt(i).Id);
                    // The handler reads the application id from the clicked item's Tag rather than
                    // from i, because every closure created in this for loop shares the single
                    // loop variable i.
                    mi.Tag = applicationArray.ElementAt(i).Id;
                    mi.Click += new RoutedEventHandler((s2, e2) =>
                    {
                        int appId = this.GetAppId(s2 as MenuItem);
                        GcApplication app = AnalyzerContext.GetApplication(appId);
                        // load chromatogram from analyzer if not chrom is loaded for this application
                        if (app != null)
                        {
                            // If the application has no chromatograms yet, the latest ones are
                            // loaded first, without publishing ChromatogramLoaded. The window then
                            // opens with updateChrom true.
                            if (!app.ChromatogramArray.HasChromatograms)
                            {
                                app.ChromatogramArray.LoadLatestChromatogramsFromAnalyzer(-1);
                            }
                        }
                        this.ShowChromTileWindow(appId, true);
                    });
                    mi.ToolTip = string.Format("Show chromatogram window for {0}({1})", applicationArray.ElementAt(i).Name, applicationArray.ElementAt(i).Id);
                    ms.Add("Chromatogram", mi, pos);
                    _chromTileWndMenuItemList.Add(mi);
                }

                // add a menu item for each GcApplication to display its realtime chromatogram window
                for (int i = 0; i < applicationArray.Count(); i++)
                {
                    int pos = i == 0 ? -1 : 0;
                    mi = new MenuItem();
                    mi.Header = string.Format("Realtime Chromatogram Window - {0}({1})", applicationArray.ElementAt(i).Name, applicationArray.ElementAt(i).Id);
                    mi.Name = string.Format("RealtimeChromatogramWindow_{0}", applicationArray.ElementAt(i).Id);
                    mi.Tag = applicationArray.ElementAt(i).Id;
                    // Like the window items, the id comes from the clicked item's Tag, not from
                    // the shared loop variable.
                    mi.Click += new RoutedEventHandler((s2, e2) =>
                    {
                        int appId = this.GetAppId(s2 as MenuItem);
                        this.ShowRealtimeChromTileWindow(appId);
                    });
                    mi.ToolTip = string.Format("Show realtime chromatogram window for {0}({1})", applicationArray.ElementAt(i).Name, applicationArray.ElementAt(i).Id);
                    ms.Add("Chromatogram", mi, pos);
                    _realtimeChromTileWndMenuItemList.Add(mi);
                }
            }
        }

        #region Helper

        /// <summary>
        /// Sets the toolbar background and squares the corners of its image buttons. Other controls
        /// keep their look.
        /// </summary>
        internal static void ApplyChartToolBarStyle(FlowLayout toolbar, Color backColor)
        {
            toolbar.BackColor = backColor;
            foreach (Control ctrl in toolbar.Controls)
            {
                ImageButton ib = ctrl as ImageButton;
                if (ib != null)
                {
                    ib.BorderCornerRadius = 0;
                }
            }
        }

        /// <summary>
        /// Squares only the image buttons placed directly on the chart.
        /// </summary>
        internal static void SquareAllChartButtons(Chart chart)
        {
            foreach (Control ctrl in chart.Controls)
            {
                ImageButton ib = ctrl as ImageButton;
                if (ib != null)
                {
                    ib.BorderCornerRadius = 0;
                }
            }
        }

        internal static TimeUnits GetDisplayTimeUnit()
        {
            // Defaults to seconds when no settings service is available.
            TimeUnits unit = TimeUnits.Seconds;
            IBaseApplicationSettingsService appSettingsService = ServiceManager.GetApplicationSettingsService();
            if (appSettingsService != null)
            {
                unit = appSettingsService.TimeUnit;
            }
            return unit;
        }

        internal static float ConvertTimeUnit(float second, TimeUnits timeUint)
        {
            // Any unit other than Seconds is treated as minutes; for example, 90 seconds becomes
            // 1.5.
            return timeUint == TimeUnits.Seconds ? second : second/60;
        }

        #endregion

		#region Private Data

		private readonly IUnityContainer _container;
        private IBaseApplicationSettingsService _appSettingsService;
		/// <summary>
		/// The per-application Chromatogram Window items, kept so the next menu rebuild can remove
		/// them before adding new ones.
		/// </summary>
		private List<MenuItem> _chromTileWndMenuItemList = new List<MenuItem>();
        private List<MenuItem> _realtimeChromTileWndMenuItemList = new List<MenuItem>();
		/// <summary>
		/// Grid views matched by region and application, disposed and cleared by ClearAll.
		/// </summary>
		private List<ChromGridView> _chromGridViewList = new List<ChromGridView>();
		/// <summary>
		/// Open tile windows, at most one per application, removed by their Closing handler.
		/// </summary>
		private List<ChromTileWnd> _chromTileWndList = new List<ChromTileWnd>();
        private List<RealtimeChromTileWnd> _realtimeChromTileWndList = new List<RealtimeChromTileWnd>();
        /// <summary>
        /// ChromView lists by application id, filled lazily by GetAppChromViewList and emptied by
        /// ClearAll.
        /// </summary>
        private Dictionary<int, List<ChromView>> _chromViewListDictionary = new Dictionary<int, List<ChromView>>();
		/// <summary>
		/// Cycle graph views matched by region, application and method, disposed and cleared by
		/// ClearAll.
		/// </summary>
		private List<CycleGraphView> _cycleGraphViewList = new List<CycleGraphView>();

		#endregion
    }
}
