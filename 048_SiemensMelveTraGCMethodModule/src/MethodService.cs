/*
 * Provides the method-related user actions of the application and keeps the main "Method" menu in
 * step with the current selection. The constructor subscribes to four events. Three of them
 * (application changed, method changed, view mode changed) rebuild the menu through
 * UpdateMethodMenu. The fourth can veto a database disconnect while any method has unsaved
 * changes. The public methods show the method list, load a method from an MBM (binary) file, save
 * a method to an MBM file, an XML file or the analyzer, and delete a method. They all find their
 * objects through AnalyzerContext by application and method id. The menu items built by
 * UpdateMethodMenu call back into these same public methods.
 */
using Common;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Microsoft.Win32;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.PresentationLogic.ApplicationView;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using UiCommon.Views;

namespace Siemens.MelveTra.GC.MethodModule
{
    /// <summary>
    /// Methods service
    /// </summary>
    public class MethodService : IMethodService
    {
        #region Constructors
        /// <summary>
        /// Constructs a method service.
        /// </summary>
        /// <param name="container">the unity dependency injection container</param>
        /// <param name="regionManager">the region manager</param>
        public MethodService(IUnityContainer container, IRegionManager regionManager)
        {
            _container = container;
            _regionManager = regionManager;
            // Subscribing here means the handlers only run for events published after this service
            // has been constructed, so it has to exist before the application and method
            // selections start changing.
            ServiceManager.EventService.GetEvent<GenericEvent<CancelEventArgs>>().Subscribe(OnDatabaseDisconnecting);
            ServiceManager.EventService.GetEvent<GenericEvent<GcApplication>>().Subscribe(OnCurrentApplicationChanged);
            ServiceManager.EventService.GetEvent<GenericEvent<Method>>().Subscribe(OnCurrentMethodChanged);
            ServiceManager.EventService.GetEvent<ViewModeChangedEvent>().Subscribe(OnViewModeChanged);
        }

        /// <summary>
        /// Lets the user veto a database disconnect when any method in any application is dirty;
        /// vetoing sets Cancel on the shared CancelEventArgs, which the publisher of the event then
        /// sees.
        /// </summary>
        private void OnDatabaseDisconnecting(EventParameters<CancelEventArgs> e)
        {
            // The same GenericEvent<CancelEventArgs> type may carry other named events, so the
            // name is checked, and nothing is scanned when no analyzer is loaded.
            if (e.EventName == EventNames.DatabaseDisconnecting && AnalyzerContext.Analyzer != null)
            {
                bool hasDirtyMethod = false;

                // The inner break only leaves the method loop, so the flag is checked again to
                // stop scanning the remaining applications once the first dirty method is found.
                foreach (GcApplication app in AnalyzerContext.Analyzer.GcApplicationList)
                {
                    foreach (Method met in app.MethodList)
                    {
                        if (met.IsDirty)
                        {
                            hasDirtyMethod = true;
                            break;
                        }
                    }

                    if (hasDirtyMethod)
                    {
                        break;
                    }
                }

                if (hasDirtyMethod)
                {
                    bool cancel = false;
                    UnsavedMethodOptionDlg dlg = new UnsavedMethodOptionDlg();

                    // ShowDialog returns a nullable bool; false and null (closed without a choice)
                    // both count as cancel, and only an explicit true lets the disconnect go on.
                    if (dlg.ShowDialog(Application.Current.MainWindow) != true)
                    {
                        cancel = true;
                    }

                    if (cancel)
                    {
                        // Only ever set to true here; the handler never clears a Cancel that
                        // another subscriber may already have set.
                        e.EventInfo.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Several event names share the GcApplication payload type, so only
        /// CurrentApplicationChanged rebuilds the menu; other names published with this type are
        /// ignored.
        /// </summary>
        private void OnCurrentApplicationChanged(EventParameters<GcApplication> e)
        {
            if (e.EventName == EventNames.CurrentApplicationChanged)
            {
                UpdateMethodMenu();
            }
        }

        private void OnCurrentMethodChanged(EventParameters<Method> e)
        {
            if (e.EventName == EventNames.CurrentMethodChanged)
            {
                UpdateMethodMenu();
            }
        }

        /// <summary>
        /// The argument is not used; any view mode change rebuilds the whole menu from the current
        /// default application and method.
        /// </summary>
        private void OnViewModeChanged(ViewModeChangedArgument arg)
        {
            UpdateMethodMenu();
        }

        /// <summary>
        /// Shows a list view of the current application's methods in the specified region
        /// </summary>
        /// <param name="regionName">the name of the region to hold the list view</param>
        /// <param name="applicationId">the id of the application</param>
        public void ShowMethodListView(string regionName, int applicationId)
        {
            // The previous override cursor is saved and put back afterwards, rather than cleared,
            // so a wait cursor set by an outer caller is kept.
            Cursor orgCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
            IRegion region = this._regionManager.Regions[regionName];
            string viewName = typeof(MethodListView).Name;
            // The existing view is looked up by the MethodListView type name and reused, so the
            // region holds at most one list view added by this method.
            MethodListView view = region.GetView(viewName) as MethodListView;
            if (view == null)
            {
                view = new MethodListView();
                region.Add(view);
            }

            region.Activate(view);
            // The view is re-bound to the method list of the requested application on every call,
            // even when it was already showing, so switching applications reuses the same view
            // instance.
            GcApplication app = AnalyzerContext.GetApplication(applicationId);
            view.Model = app.MethodList;
            Mouse.OverrideCursor = orgCursor;
        }

        /// <summary>
        /// Opens a method from a MBM (binary) file
        /// </summary>
        /// <param name="appId">application id</param>
        /// <returns>method id</returns>
        public int OpenMbmFile(int appId)
        {
            // Create OpenFileDialog 
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = "Open MBM (Binary) File";
            dlg.Filter = "MBM (Binary) File (*.mbm)|*.mbm|All files (*.*)|*.*";
            // CheckFileExists makes the dialog refuse a name that does not exist, so the path
            // passed on below names an existing file.
            dlg.CheckFileExists = true;

            // Display OpenFileDialog by calling ShowDialog method 
            Nullable<bool> res = dlg.ShowDialog();

            // Get the selected file name 
            if (res == true)
            {
                // Returns -1 both when the dialog is cancelled and when the application id is
                // unknown; callers cannot tell these two cases apart.
                GcApplication app = AnalyzerContext.GetApplication(appId);

                if (app == null)
                {
                    return -1;
                }

                Cursor orgCursor = Mouse.OverrideCursor;
                Mouse.OverrideCursor = Cursors.Wait;
                // The new method is added to the application's list before the file is read into
                // it, so it already has an id to report and to navigate to.
                Method newMethod = app.MethodList.AddNewMethod();
                newMethod.OpenMbmFile(dlg.FileName);
                IAppNavService navService = ServiceManager.GetAppNavService();
                // The navigation key is an object array of application id then method id; the menu
                // handlers below build their keys in the same order.
                navService.SelectNavigationNode(typeof(Method), new object[] { app.Id, newMethod.Id });
                Mouse.OverrideCursor = orgCursor;
                // The id returned is the one assigned by AddNewMethod, not any id stored in the
                // file.
                return newMethod.Id;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// The save method to mbm file.
        /// </summary>
        /// <param name="appId">app id</param>
        /// <param name="metId">method id</param>
        public void SaveMethodToMbmFile(int appId, int metId)
        {
            Method item = AnalyzerContext.GetMethod(appId, metId);
            GcApplication parentApp = AnalyzerContext.GetParentApplication(item);
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Title = "Save Method To MBM (Binary) File";

            if (!string.IsNullOrEmpty(item.FilePath))
            {
                dlg.InitialDirectory = Path.GetDirectoryName(item.FilePath);
            }

            // A method already tied to a file reuses that file's name and directory; otherwise a
            // name is built, e.g. Name "Alpha", application 1, method 3 gives
            // "Alpha_app_1_met_3.mbm".
            dlg.FileName = !string.IsNullOrEmpty(item.FilePath) ? Path.GetFileName(item.FilePath) : item.Name + "_app_" + parentApp.Id + "_met_" + item.Id + ".mbm";
            dlg.DefaultExt = "mbm";
            dlg.Filter = "MBM File (*.mbm)|*.mbm|All Files (*.*)|*.*";
            dlg.ValidateNames = true;
            // OverwritePrompt asks before replacing an existing file, and DefaultExt adds ".mbm"
            // when the user types a name without an extension.
            dlg.OverwritePrompt = true;

            Nullable<bool> res = dlg.ShowDialog();

            if (res == true)
            {
                Cursor orgCursor = Mouse.OverrideCursor;
                Mouse.OverrideCursor = Cursors.Wait;
                // Nothing is written when the dialog is cancelled; the wait cursor covers only the
                // write itself.
                item.SaveMbmFile(dlg.FileName);
                Mouse.OverrideCursor = orgCursor;
            }
        }

        /// <summary>
        /// Saves a method to a XML (text) file
        /// </summary>
        /// <param name="appId">the application id</param>
        /// <param name="metId">the method id</param>
        public void SaveMethodToXmlFile(int appId, int metId)
        {
            Method item = AnalyzerContext.GetMethod(appId, metId);
            GcApplication parentApp = AnalyzerContext.GetParentApplication(item);
            // The XML name is always generated and ignores any FilePath, e.g. Name "Alpha",
            // application 1, method 3 gives "Alpha_app_1_met_3.xml", and no starting directory is
            // set.
            string defaultFileName = item.Name + "_app_" + parentApp.Id + "_met_" + item.Id + ".xml";
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Title = "Save Method To XML (Text) File";
            dlg.FileName = defaultFileName;
            dlg.DefaultExt = "xml";
            dlg.Filter = "XML File (*.xml)|*.xml|All Files (*.*)|*.*";
            dlg.ValidateNames = true;
            dlg.OverwritePrompt = true;

            Nullable<bool> res = dlg.ShowDialog();

            if (res == true)
            {
                Cursor orgCursor = Mouse.OverrideCursor;
                Mouse.OverrideCursor = Cursors.Wait;
                // The XML is written with AnalyzerContext.DefaultDatabaseVesrion as the version
                // argument.
                item.SaveXmlFile(dlg.FileName, AnalyzerContext.DefaultDatabaseVesrion);
                Mouse.OverrideCursor = orgCursor;
            }
        }

        /// <summary>
        /// Saves a method to the attached GC analyzer
        /// </summary>
        /// <param name="appId">the application id</param>
        /// <param name="metId">the method id</param>
        /// <param name="owner">the window owns the modal dialogs used in this action</param>
        public void SaveMethodToAnalyzer(int appId, int metId, Window owner)
        {
            Method item = AnalyzerContext.GetMethod(appId, metId);

            // An invalid method aborts the save only when it reports at least one error entry; an
            // invalid method with a null or empty error list carries on to the export steps.
            if (!item.IsValid)
            {
                List<MethodErrorInfo> errorInfo = item.GetErrorInfo();

                if ((errorInfo != null) && (errorInfo.Count > 0))
                {
                    MethodErrorDlg errorDlg = new MethodErrorDlg(owner, string.Format("Save Method To Analyzer - {0}({1})", item.Name, item.Id), errorInfo);
                    errorDlg.ShowDialog();
                    return;
                }
            }

            GcApplication app = AnalyzerContext.GetApplication(appId);

            // The flags collect the results over all detectors, so one message can cover both
            // kinds of duplicate found on different detectors.
            bool hasAppliedIntegrationEvents = false;
            bool needApplyIntegrationEvents = false;

            foreach (AppDetector det in app.DetectorList)
            {
                // Detectors without an integration event table in this method are skipped.
                IntEventTable intEventTable = item.IntEventTableList.GetIntEventTable(det.Id);

                if (intEventTable != null)
                {
                    // Return value mapping: true sets hasAppliedIntegrationEvents, null sets
                    // needApplyIntegrationEvents, false sets neither.
                    bool? ret = intEventTable.RemoveDuplicatedIntegrationEvents(false);

                    if ((ret == true))
                    {
                        hasAppliedIntegrationEvents = true;
                    }
                    else if (ret == null)
                    {
                        needApplyIntegrationEvents = true;
                    }
                }
            }

            string msg = string.Empty;

            // The three branches pick one message from the two flags; when both are false the
            // message stays empty and no question is asked.
            if (hasAppliedIntegrationEvents && needApplyIntegrationEvents)
            {
                msg = "Duplicate integration events detected in a repeating pattern that will be automatically removed, and also duplicate integration events detected with no clear pattern that cannot be automatically removed.";
            }
            else if (hasAppliedIntegrationEvents)
            {
                msg = "Duplicate integration events detected in a repeating pattern that will be automatically removed.";
            }
            else if (needApplyIntegrationEvents)
            {
                msg = "Duplicate integration events detected with no clear pattern that cannot be automatically removed.";
            }

            if (hasAppliedIntegrationEvents || needApplyIntegrationEvents)
            {
                msg += " Do you want to continue?";

                // Answering No stops before the export dialog opens, so nothing is sent and no
                // save events are published.
                if (MessageBox.Show(msg, "Save Method To Analyzer", MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    return;
                }
            }

            // Defaults for the export: stream chromatograms and reported results are kept, stream
            // chromatograms are created, concentration results only are reported, and the options
            // are not saved.
            MethodExportDlg dlg = new MethodExportDlg(item);
            dlg.DeleteStreamChromatograms = false;
            dlg.DeleteReportedResults = false;
            dlg.CreateStreamChromatograms = true;
            dlg.ResultsType = ResultsType.ConcentrationResultsOnly;
            dlg.SaveOptions = false;
            // The export dialog is owned by the caller's window; the MessageBox above and the wait
            // and progress dialogs below are given no owner here.
            dlg.Owner = owner;

            if (dlg.ShowDialog() == true)
            {
                // The target id comes from the export dialog and may differ from item.Id, so the
                // method can be written to the analyzer under another id.
                int id = dlg.MethodId;
                // Tests the Database bit of the flags value; any other source bits are ignored.
                bool isSaveFromSource = ((item.Source & ObjectSource.Database) == 0) ? false : true;
                bool targetExists = false;
                bool targetSourceIsCheckout = false;
                // targetMethod is null when no method with the target id is loaded in this
                // application; then both flags stay false and nothing is marked clean after the
                // export.
                Method targetMethod = AnalyzerContext.GetMethod(appId, id);

                if (targetMethod != null)
                {
                    targetExists = true;

                    if ((targetMethod.Source & ObjectSource.Database) != 0)
                    {
                        targetSourceIsCheckout = true;
                    }
                }

                // Save method
                bool reRun = false;
                // Only the returned value matters here: 3 shows a wait dialog whose RunAfterExport
                // choice sets reRun, 2 sets reRun directly, and any other value leaves it false.
                int holdRunAfterExport = app.HoldForExport(ExportObjectType.Method, id);

                if (holdRunAfterExport == 3)
                {
                    ExportWaitDlg waitDlg = new ExportWaitDlg(appId, ExportObjectType.Method, id);

                    // Closing the wait dialog without confirming aborts before ObjectSaveInfo is
                    // set, so no started event is published without a matching completed event.
                    if (waitDlg.ShowDialog() != true)
                    {
                        return;
                    }

                    reRun = waitDlg.RunAfterExport;
                }
                else if (holdRunAfterExport == 2)
                {
                    reRun = true;
                }

                // ObjectSaveInfo records the source id, target id and target type for the whole
                // save; it is set before the started event and cleared only after the completed
                // event.
                AnalyzerContext.ObjectSaveInfo = new ObjectSaveInfo(app.Id, ExportObjectType.Method, item.Id, id, ExportTargetType.Analyzer);
                ExtensionServices.PublishEvent(AnalyzerContext.ObjectSaveInfo, EventNames.MethodSaveStarted);
                // The export uses the name, target id and options as confirmed in the dialog, plus
                // the reRun flag worked out above.
                MethodExport me = item.GetMethodExport(id, dlg.MethodName, dlg.DeleteStreamChromatograms, dlg.DeleteReportedResults, dlg.CreateStreamChromatograms, dlg.ResultsType, reRun);
                // The progress dialog is given me.Export as its work, and ShowDialog blocks until
                // it is done, so the clean-marking below runs only after the export has ended.
                ProgressDlg pdlg = new ProgressDlg("Save Method to Analyzer", string.Format("Saving {0}({1}) to analyzer. Please wait...", dlg.MethodName, id), false, me.Export);
                pdlg.ShowDialog();

                // Mark it unmodifed
                if (isSaveFromSource)
                {
                    // Source method already has the Database bit: a target that also has it is
                    // marked clean (the source itself when ids match); an existing target without
                    // it first gains the bit and is then marked clean.
                    if (targetSourceIsCheckout)
                    {
                        if (item.Id == id)
                        {
                            item.MarkAllClean();
                        }
                        else
                        {
                            targetMethod.MarkAllClean();
                        }
                    }
                    else if (targetExists)
                    {
                        // Add checkout to source
                        targetMethod.Source = targetMethod.Source | ObjectSource.Database;
                        targetMethod.MarkAllClean();
                    }
                }
                else if (targetSourceIsCheckout)
                {
                    // Source method without the Database bit: a target that has it is just marked
                    // clean.
                    targetMethod.MarkAllClean();
                }
                else if (targetExists)
                {
                    // Add checkout to source
                    targetMethod.Source = targetMethod.Source | ObjectSource.Database;

                    // An existing target without the Database bit gains it; then the source method
                    // is marked clean when the ids match, otherwise the target is.
                    if (item.Id == id)
                    {
                        item.MarkAllClean();
                    }
                    else
                    {
                        targetMethod.MarkAllClean();
                    }
                }

                // The completed event is published even when the source was not marked clean, e.g.
                // when the target id does not exist locally.
                ExtensionServices.PublishEvent(AnalyzerContext.ObjectSaveInfo, EventNames.MethodSaveCompleted);
                AnalyzerContext.ObjectSaveInfo = null;
            }
        }

        /// <summary>
        /// Deletes the specified method with user interaction
        /// </summary>
        /// <param name="appId">application id</param>
        /// <param name="metId">method id</param>
        /// <returns>true - the method has been deleted; false - failed to delete</returns>
        public bool DeleteMethod(int appId, int metId)
        {
            // Returns false when the method is not found, when the dialog is not confirmed, or
            // when Delete reports failure.
            bool methodDeleted = false;
            Method met = AnalyzerContext.GetMethod(appId, metId);

            if (met != null)
            {
                GcApplication app = AnalyzerContext.GetParentApplication(met);
                // This default is replaced by the dialog's choice before it is used; it is never
                // used when the dialog is cancelled.
                ObjectSource deleteSource = ObjectSource.Memory | ObjectSource.Database;
                bool deleteSequence = false;
                MethodDeleteDlg dlg = new MethodDeleteDlg(met);

                if (dlg.ShowDialog() == true)
                {
                    deleteSource = dlg.DeleteMethodSource;
                    deleteSequence = dlg.DeleteSequenceEntries;
                    // Which copies are removed (memory, database or both) and whether sequence
                    // entries go too are both left to the user's choice in the dialog.
                    methodDeleted = met.Delete(deleteSource, deleteSequence);

                    if (methodDeleted)
                    {
                        // After a successful delete the first remaining method becomes the
                        // default, or null when none is left; UpdateMethodMenu reads this
                        // DefaultMethod on its next rebuild.
                        app.DefaultMethod = app.MethodList.Count > 0 ? app.MethodList[0] : null;
                    }
                }
            }

            return methodDeleted;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Rebuilds the "Method" menu from scratch using the analyzer's default application and its
        /// default method. The detail submenus and the save and delete items appear only when there
        /// is a default method. Create and load items appear whenever there is a default
        /// application.
        /// </summary>
        private void UpdateMethodMenu()
        {
            // Remove the former method menu item
            IMenuService menuService = this._container.Resolve<IMenuService>();
            // The container is used only to resolve the menu service; if no menu named "Method"
            // exists the rebuild is skipped and nothing changes.
            MenuItem metMenu = menuService.FindMenu("Method");

            if (metMenu == null)
            {
                return;
            }

            // Items are cleared before the application check, so with no default application the
            // menu is left enabled but empty.
            metMenu.Items.Clear();
            metMenu.IsEnabled = true;
            GcApplication app = AnalyzerContext.Analyzer.DefaultApplication;

            if (app == null)
            {
                return;
            }

            // The click handlers below capture app and met as they are now; they keep pointing at
            // these objects until the next rebuild replaces the items.
            Method met = app.DefaultMethod;

            if (met != null)
            {
                // Cycle events
                var dets = app.DetectorList.OrderBy(p => p.Id);
                MenuItem cycleMenu = new MenuItem();
                cycleMenu.Name = "CycleEventsMenu";
                cycleMenu.Header = "_Cycle Events";
                cycleMenu.ToolTip = "Show the menu for cycle events";
                metMenu.Items.Add(cycleMenu);
                MenuItem cycleAllMenu = new MenuItem();
                cycleAllMenu.Name = "AllCycleEvents";
                cycleAllMenu.Header = "All";
                cycleAllMenu.ToolTip = string.Format("Show all cycle events of {0}({1})", met.Name, met.Id);
                cycleMenu.Items.Add(cycleAllMenu);
                cycleAllMenu.Click += (s, e) =>
                {
                    // MenuItem.Click is a bubbling routed event, so each handler marks it handled
                    // to keep it from also reaching a handler on a parent menu item.
                    e.Handled = true;
                    IAppNavService navService = ServiceManager.GetAppNavService();
                    navService.SelectNavigationNode(typeof(Cycle), new object[] { app.Id, met.Id });
                };

                MenuItem detectorMenu = new MenuItem();
                detectorMenu.Name = "DetectorCycleEvents";
                detectorMenu.Header = "Detector";
                detectorMenu.ToolTip = string.Format("Show detector cycle events of {0}({1})", met.Name, met.Id);
                cycleMenu.Items.Add(detectorMenu);
                detectorMenu.Click += (s, e) =>
                {
                    e.Handled = true;
                    IAppNavService navService = ServiceManager.GetAppNavService();
                    navService.SelectNavigationNode(typeof(DetectorEventList), new object[] { app.Id, met.Id });
                };

                // Each temperature controller gets its own item, named and tagged with the
                // controller id; since C# 5 every foreach iteration has its own controller
                // variable, so each lambda uses its own controller.
                foreach (var controller in app.TemperatureControllerList)
                {
                    MenuItem tempContMenu = new MenuItem();
                    tempContMenu.Name = string.Format("TemperatureCycleEvents_{0}", controller.Id);
                    tempContMenu.Header = string.Format("Temperature {0}({1})", controller.Name, controller.Id);
                    tempContMenu.ToolTip = string.Format("Show temperature cycle events for {0}({1}) of {2}({3})", controller.Name, controller.Id, met.Name, met.Id);
                    tempContMenu.Tag = controller.Id;
                    cycleMenu.Items.Add(tempContMenu);
                    tempContMenu.Click += (s, e) =>
                    {
                        e.Handled = true;
                        IAppNavService navService = ServiceManager.GetAppNavService();
                        navService.SelectNavigationNode(typeof(TempPressEvent), new object[] { app.Id, met.Id, controller.Id });
                    };
                }

                // Pressure items use the same TempPressEvent navigation type as temperature items
                // and differ only in the controller id placed in the key.
                foreach (var controller in app.PressureControllerList)
                {
                    MenuItem pressContMenu = new MenuItem();
                    pressContMenu.Name = string.Format("PressureCycleEvents_{0}", controller.Id);
                    pressContMenu.Header = string.Format("Pressure {0}({1})", controller.Name, controller.Id);
                    pressContMenu.ToolTip = string.Format("Show pressure cycle events for {0}({1}) of {2}({3})", controller.Name, controller.Id, met.Name, met.Id);
                    pressContMenu.Tag = controller.Id;
                    cycleMenu.Items.Add(pressContMenu);
                    pressContMenu.Click += (s, e) =>
                    {
                        e.Handled = true;
                        IAppNavService navService = ServiceManager.GetAppNavService();
                        navService.SelectNavigationNode(typeof(TempPressEvent), new object[] { app.Id, met.Id, controller.Id });
                    };
                }

                MenuItem valveDoMenu = new MenuItem();
                valveDoMenu.Name = "ValveDoCycleEvents";
                valveDoMenu.Header = "Valve & DO";
                valveDoMenu.ToolTip = string.Format("Show valve & DO cycle events of {0}({1})", met.Name, met.Id);
                cycleMenu.Items.Add(valveDoMenu);
                valveDoMenu.Click += (s, e) =>
                {
                    e.Handled = true;
                    IAppNavService navService = ServiceManager.GetAppNavService();
                    navService.SelectNavigationNode(typeof(DoEventList), new object[] { app.Id, met.Id });
                };

                MenuItem programMenu = new MenuItem();
                programMenu.Name = "ProgramCycleEvents";
                programMenu.Header = "Program";
                programMenu.ToolTip = string.Format("Show program cycle events of {0}({1})", met.Name, met.Id);
                cycleMenu.Items.Add(programMenu);
                programMenu.Click += (s, e) =>
                {
                    e.Handled = true;
                    IAppNavService navService = ServiceManager.GetAppNavService();
                    navService.SelectNavigationNode(typeof(ProgramEventList), new object[] { app.Id, met.Id });
                };

                // Named peak arrays
                MenuItem peaksMenu = new MenuItem();
                peaksMenu.Name = "PeaksMenu";
                peaksMenu.Header = "_Peaks";
                peaksMenu.ToolTip = "Show the menu for peaks";
                metMenu.Items.Add(peaksMenu);

                MenuItem allPeaksMenu = new MenuItem();
                allPeaksMenu.Name = string.Format("AllPeaks");
                allPeaksMenu.Header = "All";
                allPeaksMenu.ToolTip = string.Format("Show peaks from all detectors of {0}({1})", met.Name, met.Id);
                peaksMenu.Items.Add(allPeaksMenu);
                // This handler sits on the Peaks parent item; the "All" child has no handler, so
                // its Click bubbles up to here, while detector children mark the event handled
                // before it arrives.
                peaksMenu.Click += (s, e) =>
                {
                    e.Handled = true;
                    IAppNavService navService = ServiceManager.GetAppNavService();
                    navService.SelectNavigationNode(typeof(NamedPeakArrayList), new object[] { app.Id, met.Id });
                };

                // dets is a deferred OrderBy query, so it is re-sorted by detector id each time
                // one of the three loops enumerates it; peaks, groups and integration events
                // therefore list detectors in the same order.
                foreach (var det in dets)
                {
                    MenuItem detMenu = new MenuItem();
                    detMenu.Name = string.Format("Peaks_{0}", det.Id);
                    detMenu.Header = string.Format("{0}({1})", det.Name, det.Id);
                    detMenu.ToolTip = string.Format("Show peaks from {0}({1}) of {2}({3})", det.Name, det.Id, met.Name, met.Id);
                    detMenu.Tag = det.Id;
                    peaksMenu.Items.Add(detMenu);
                    detMenu.Click += (s, e) =>
                    {
                        e.Handled = true;
                        IAppNavService navService = ServiceManager.GetAppNavService();
                        // The three-part key (application, method, detector id) picks the
                        // per-detector node; the list-level nodes above use only application and
                        // method.
                        navService.SelectNavigationNode(typeof(NamedPeakArray), new object[] { app.Id, met.Id, det.Id });
                    };
                }

                // Groups
                MenuItem groupsMenu = new MenuItem();
                groupsMenu.Name = "GroupsMenu";
                groupsMenu.Header = "_Groups";
                groupsMenu.ToolTip = "Show the menu for groups";
                metMenu.Items.Add(groupsMenu);

                foreach (var det in dets)
                {
                    MenuItem detMenu = new MenuItem();
                    detMenu.Name = string.Format("Groups_{0}", det.Id);
                    detMenu.Header = string.Format("{0}({1})", det.Name, det.Id);
                    detMenu.ToolTip = string.Format("Show groups from {0}({1}) of {2}({3})", det.Name, det.Id, met.Name, met.Id);
                    detMenu.Tag = det.Id;
                    groupsMenu.Items.Add(detMenu);
                    detMenu.Click += (s, e) =>
                    {
                        e.Handled = true;
                        IAppNavService navService = ServiceManager.GetAppNavService();
                        navService.SelectNavigationNode(typeof(GroupArray), new object[] { app.Id, met.Id, det.Id });
                    };
                }

                // Integration events
                MenuItem intEventsMenu = new MenuItem();
                intEventsMenu.Name = "IntegrationEventsMenu";
                intEventsMenu.Header = "_Integration Events";
                intEventsMenu.ToolTip = "Show the menu for integration events";
                metMenu.Items.Add(intEventsMenu);

                foreach (var det in dets)
                {
                    MenuItem detMenu = new MenuItem();
                    detMenu.Name = string.Format("IntegrationEvents_{0}", det.Id);
                    detMenu.Header = string.Format("{0}({1})", det.Name, det.Id);
                    detMenu.ToolTip = string.Format("Show integration events from {0}({1}) of {2}({3})", det.Name, det.Id, met.Name, met.Id);
                    detMenu.Tag = det.Id;
                    intEventsMenu.Items.Add(detMenu);
                    detMenu.Click += (s, e) =>
                    {
                        e.Handled = true;
                        IAppNavService navService = ServiceManager.GetAppNavService();
                        navService.SelectNavigationNode(typeof(IntEventTable), new object[] { app.Id, met.Id, det.Id });
                    };
                }

                // Sim dis
                if (ServiceManager.IsSimDisLicensed)
                {
                    // The simulated distillation item is added only when ServiceManager reports
                    // the license, and this is checked again on every rebuild.
                    MenuItem simDisMenu = new MenuItem();
                    simDisMenu.Name = "SimDis";
                    simDisMenu.Header = "Sim_ulated Distillation";
                    simDisMenu.ToolTip = string.Format("Show SimDis view of {0}({1})", met.Name, met.Id);
                    metMenu.Items.Add(simDisMenu);
                    simDisMenu.Click += (s, e) =>
                    {
                        e.Handled = true;
                        IAppNavService navService = ServiceManager.GetAppNavService();
                        navService.SelectNavigationNode(typeof(SimDisSetup), new object[] { app.Id, met.Id });
                    };
                }

                // The separator closes the detail section, so it is present only when a default
                // method exists.
                metMenu.Items.Add(new Separator());
            }

            // The create and load items are added whenever a default application exists, even with
            // no default method, so a first method can still be made.
            MenuItem newMetMenu = new MenuItem();
            newMetMenu.Name = "CreateNewMethodMenu";
            newMetMenu.Header = "_Create New Method";
            newMetMenu.ToolTip = "Create a new method";
            metMenu.Items.Add(newMetMenu);
            newMetMenu.Click += (s, e) =>
            {
                e.Handled = true;
                // The new method is added to the captured application and is then selected in
                // navigation; nothing here makes it the default method.
                Method newMet = app.MethodList.AddNewMethod();
                IAppNavService navService = ServiceManager.GetAppNavService();
                navService.SelectNavigationNode(typeof(Method), new object[] { app.Id, newMet.Id });
            };

            MenuItem loadFromMbmFileMenu = new MenuItem();
            loadFromMbmFileMenu.Name = "LoadFromMbmFileMenu";
            loadFromMbmFileMenu.Header = "_Load Method From MBM (Binary) File...";
            loadFromMbmFileMenu.ToolTip = "Load a method from a MBM (binary) file";
            metMenu.Items.Add(loadFromMbmFileMenu);
            loadFromMbmFileMenu.Click += (s, e) =>
            {
                e.Handled = true;
                // The service is taken from ServiceManager rather than this instance, and the
                // returned id is ignored because OpenMbmFile already navigates to the loaded
                // method.
                IMethodService metService = ServiceManager.GetMethodService();
                metService.OpenMbmFile(app.Id);
            };

            // The save and delete items act on a specific method, so they are built only when a
            // default method exists.
            if (met != null)
            {
                metMenu.Items.Add(new Separator());
                MenuItem saveToAnalyzerMenu = new MenuItem();
                saveToAnalyzerMenu.Name = "SaveToAnalyzerMenu";
                saveToAnalyzerMenu.Header = "_Save To Analyzer...";
                saveToAnalyzerMenu.ToolTip = string.Format("Save {0}({1}) to analyzer", met.Name, met.Id);
                metMenu.Items.Add(saveToAnalyzerMenu);
                saveToAnalyzerMenu.Click += (s, e) =>
                {
                    e.Handled = true;
                    IMethodService metService = ServiceManager.GetMethodService();
                    // These handlers pass met.ApplicationId, while the delete handler below uses
                    // the captured app.Id; the main window owns the export dialog.
                    metService.SaveMethodToAnalyzer(met.ApplicationId, met.Id, Application.Current.MainWindow);
                };

                MenuItem saveToMbmFileMenu = new MenuItem();
                saveToMbmFileMenu.Name = "SaveToMbmFileMenu";
                saveToMbmFileMenu.Header = "S_ave To MBM (Binary) File...";
                saveToMbmFileMenu.ToolTip = string.Format("Save {0}({1}) to a MBM (binary) file", met.Name, met.Id);
                metMenu.Items.Add(saveToMbmFileMenu);
                saveToMbmFileMenu.Click += (s, e) =>
                {
                    e.Handled = true;
                    IMethodService metService = ServiceManager.GetMethodService();
                    metService.SaveMethodToMbmFile(met.ApplicationId, met.Id);
                };

                MenuItem saveToXmlFileMenu = new MenuItem();
                saveToXmlFileMenu.Name = "SaveToXmlFileMenu";
                saveToXmlFileMenu.Header = "Sa_ve To XML (Text) File...";
                saveToXmlFileMenu.ToolTip = string.Format("Save {0}({1}) to a XML (text) file", met.Name, met.Id);
                metMenu.Items.Add(saveToXmlFileMenu);
                saveToXmlFileMenu.Click += (s, e) =>
                {
                    e.Handled = true;
                    IMethodService metService = ServiceManager.GetMethodService();
                    metService.SaveMethodToXmlFile(met.ApplicationId, met.Id);
                };

                metMenu.Items.Add(new Separator());
                MenuItem deleteCurrMenu = new MenuItem();
                deleteCurrMenu.Name = "DeleteCurrentMethodMenu";
                deleteCurrMenu.Header = "_Delete...";
                deleteCurrMenu.ToolTip = string.Format("Delete {0}({1})", met.Name, met.Id);
                metMenu.Items.Add(deleteCurrMenu);
                deleteCurrMenu.Click += (s, e) =>
                {
                    e.Handled = true;
                    // The result of DeleteMethod is ignored here; the menu is not rebuilt directly
                    // by this handler.
                    this.DeleteMethod(app.Id, met.Id);
                };
            }
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Used only in UpdateMethodMenu to resolve the menu service on each rebuild.
        /// </summary>
        private readonly IUnityContainer _container;
        /// <summary>
        /// Used only in ShowMethodListView to find the target region by name.
        /// </summary>
        private readonly IRegionManager _regionManager;

        #endregion
    }
}
