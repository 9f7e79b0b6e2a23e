/*
 * Shows a Method model object as a tree node. The node text is the method's name and id, and a
 * fixed set of section nodes is built as its children the first time they are loaded. A context
 * menu, built on first read, offers save, reload and delete actions, and most of these go through
 * services taken from ServiceManager. The constructor subscribes to the method's PropertyChanged
 * event, and OnMethodPropertyChanged turns model changes into Name and IsModified notifications. A
 * reload swaps ObjectInfo for a new Method, so the handler is moved from the old object to the new
 * one before the node is reselected, and Dispose unsubscribes from whichever Method is current.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;

using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Common;
using Siemens.MelveTra.GC.GcModel;
using UiCommon;

namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView
{
    //11/14/2015: Refactoring - New Node... added
    // Cycle Node is added under Method Node.
    //New Cycle Node: v 2.15.l
    public class MethodNodeVm : TreeNodeVm
    {

        /// <summary>
        /// These two items are kept as fields, unlike the other menu items, because the ContextMenu
        /// getter resets their IsEnabled on every read, after the menu itself has been built once.
        /// </summary>
        private MenuItem _miReloadFromBinaryFile = new MenuItem();
        private MenuItem _miReloadFromAnalyzer = new MenuItem();

        public MethodNodeVm(string name, Type objectType, object objInfo, TreeNodeVm parent, bool lazyLoadChildren)
            : base(name, objectType, objInfo, parent, lazyLoadChildren)
        {
            // ObjectInfo must hold a Method here, since both the node text and the subscription
            // dereference the result of the cast.
            Method method = ObjectInfo as Method;
            Text = GetNodeText(method);
            method.PropertyChanged += OnMethodPropertyChanged;
        }

        /// <summary>
        /// lazyLoadChildren has three states: null or true builds the section children lazily, and
        /// false builds them eagerly and then also loads the grandchildren.
        /// </summary>
        public override void LoadChildren(bool? lazyLoadChildren)
        {
            if (IsLoaded)
            {
                // Only false passes this test, so true or null leaves children that are already
                // loaded untouched.
                if (lazyLoadChildren != true && lazyLoadChildren != null)
                    LoadGrandChildren();
                return;
            }

            Children.Clear();

            // For example, a null argument gives lazyLoad true, so the first five sections defer
            // their own children.
            bool lazyLoad = (lazyLoadChildren == null || lazyLoadChildren == true);
            
            // Each section receives the Method itself as its object, not the sub-list it shows, so
            // every child node reaches its data through the Method.
            Children.Add(new CycleNodeVm                        ("Cycle Events",                typeof(Cycle),                  ObjectInfo, this, lazyLoad));
            Children.Add(new SmoothingListNodeVm                ("Chromatogram Preprocessing",  typeof(SmoothItemList),         ObjectInfo, this, lazyLoad));
            Children.Add(new NamedPeakArrayListNodeVm          ("Peaks",                       typeof(NamedPeakArrayList),     ObjectInfo, this, lazyLoad));
            Children.Add(new GroupArrayListNodeVm               ("Groups",                      typeof(GroupArrayList),         ObjectInfo, this, lazyLoad));

            // '13-07-01 Added IntEvent list
            Children.Add(new IntEventTableListNodeVm            ("Integration Events",          typeof(IntEventTableList),      ObjectInfo, this, lazyLoad));
            
            // '13-08-16 Added
            lazyLoad = (lazyLoadChildren == true);
                     
            //***********************************************
            // Enable Simulated Distillation only if licensed
            //***********************************************
            if (ServiceManager.IsSimDisLicensed)
                Children.Add(new SimDisNodeVm ("Simulated Distillation", typeof(SimDisSetup), ObjectInfo, this, lazyLoad));

            //if laziness of loading children was disabled, load grand children now
            if (lazyLoadChildren != true && lazyLoadChildren != null)
                LoadGrandChildren();
        }

        /// <summary>
        /// The menu is built once and cached in _contextMenu, but the enabled state of the reload
        /// items is recomputed from the current method each time the property is read.
        /// </summary>
        public override System.Windows.Controls.ContextMenu ContextMenu
        {
            get
            {
                if (_contextMenu == null)
                {
                    _contextMenu = new ContextMenu();

                    MenuItem m = new MenuItem();
                    m.Header = "Save To _MBM (Binary) File...";
                    m.Click += OnSaveAsBinaryFile;
                    _contextMenu.Items.Add(m);

                    m = new MenuItem();
                    m.Header = "Save To _XML (Text) File...";
                    m.Click += OnSaveAsXmlFile;
                    _contextMenu.Items.Add(m);

                    m = new MenuItem();
                    m.Header = "Save To _Analyzer...";
                    m.Click += OnSaveToAnalyzer;
                    _contextMenu.Items.Add(m);

                    _contextMenu.Items.Add(new Separator());

                    _miReloadFromBinaryFile.Header = "_Reload From MBM (Binary) File";
                    // The reload asks for confirmation, asks the owning MethodList to reload, and
                    // then rebinds this node to the returned Method.
                    _miReloadFromBinaryFile.Click += (o, s) =>
                    {
                        Method method = ObjectInfo as Method;
                        if (method != null)
                        {
                            string msg = string.Format("All changes made in {0}({1}) will be lost after reload.", method.Name, method.Id);
                            if (MessageBox.Show(msg, "Reload Method From MBM (Binary) File",
                                MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.Cancel)
                                return;

                            // If there is no MethodList ancestor, or the reload returns null,
                            // nothing changes and ObjectInfo keeps the old method.
                            MethodList methodList = method.GetAncestor(typeof(MethodList)) as MethodList;
                            if (methodList != null)
                            {
                                Method newMethod = methodList.ReloadMethodFromBinaryFile(method);
                                if (newMethod != null)
                                {
                                    // The handler is detached from the old method first so it
                                    // stops updating this node, and attached to the new one so
                                    // that a later Dispose unsubscribes from the right object.
                                    method.PropertyChanged -= OnMethodPropertyChanged;
                                    ObjectInfo = newMethod;
                                    newMethod.PropertyChanged += OnMethodPropertyChanged;
                                    IAppNavService appNavService = ServiceManager.GetAppNavService();
                                    // Selection uses the same key as NodeId: the Method type, the
                                    // application id and the method id.
                                    appNavService.SelectNavigationNode(typeof(Method), newMethod.ApplicationId, newMethod.Id);
                                }
                            }
                        }
                    };
                    _contextMenu.Items.Add(_miReloadFromBinaryFile);

                    _miReloadFromAnalyzer.Header = "R_eload From Analyzer";
                    // This follows the same confirm, reload and rebind steps as the binary-file
                    // item, but the data comes from the analyzer.
                    _miReloadFromAnalyzer.Click += (o, s) =>
                    {
                        Method method = ObjectInfo as Method;
                        if (method != null)
                        {
                            string msg = string.Format("All changes made in {0}({1}) will be lost after reload.", method.Name, method.Id);
                            if (MessageBox.Show(msg, "Reload Method From Analyzer",
                                MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.Cancel)
                                return;

                            MethodList methodList = method.GetAncestor(typeof(MethodList)) as MethodList;
                            if (methodList != null)
                            {
                                Method newMethod = methodList.ReloadMethodFromAnalyzer(method);
                                if (newMethod != null)
                                {
                                    method.PropertyChanged -= OnMethodPropertyChanged;
                                    ObjectInfo = newMethod;
                                    newMethod.PropertyChanged += OnMethodPropertyChanged;
                                    IAppNavService appNavService = ServiceManager.GetAppNavService();
                                    appNavService.SelectNavigationNode(typeof(Method), newMethod.ApplicationId, newMethod.Id);
                                }
                            }
                        }
                    };
                    _contextMenu.Items.Add(_miReloadFromAnalyzer);

                    _contextMenu.Items.Add(new Separator());

                    m = new MenuItem();
                    m.Header = "_Delete...";
                    m.Click += OnDelete;
                    _contextMenu.Items.Add(m);
                }

                Method method = ObjectInfo as Method;
                if (method != null)
                {
                    // Source is tested as bit flags. For example, a Source with both File and
                    // Database set enables both items, and one with neither bit disables both. If
                    // ObjectInfo is not a Method, the previous enabled states are kept.
                    _miReloadFromBinaryFile.IsEnabled = ((method.Source & ObjectSource.File) != ObjectSource.None);
                    _miReloadFromAnalyzer.IsEnabled = ((method.Source & ObjectSource.Database) != ObjectSource.None);
                }

                return _contextMenu;
            }
        }

        /// <summary>
        /// The method counts as modified when it is dirty or when its Source is exactly Memory. A
        /// non-Method ObjectInfo reports false.
        /// </summary>
        public override bool IsModified
        {
            get
            {
                bool isModified = false;
                Method method = ObjectInfo as Method;
                if (method != null)
                    isModified = method.IsDirty || method.Source == ObjectSource.Memory;

                return isModified;
            }
        }

        public override string NodeId
        {
            get
            {
                // The navigation id is computed once into _path and then reused, so later changes
                // to the ids do not change it.
                if (string.IsNullOrEmpty(_path))
                {
                    Method method = (Method)ObjectInfo;
                    _path = UiNavigationHelper.GetUiNavigationId(typeof(Method), method.ApplicationId, method.Id);
                }

                return base.NodeId;
            }
        }

        /// <summary>
        /// The confirm flag is not read here. The result is whatever the method service returns, or
        /// false when ObjectInfo is not a Method.
        /// </summary>
        public override bool Delete(bool confirm)
        {
            bool ret = false;
            Method method = ObjectInfo as Method;
            if (method != null)
            {
                IMethodService methodService = ServiceManager.GetMethodService();
                ret = methodService.DeleteMethod(method.ApplicationId, method.Id);
            }

            return ret;
        }

        /// <summary>
        /// Both accessors pass straight through to the base class, with no side effects of their
        /// own.
        /// </summary>
        public override bool IsSelected
        {
            get
            {
                return base.IsSelected;
            }
            set
            {
                base.IsSelected = value;
            }
        }

        /// <summary>
        /// The event delegate holds a reference to this node, so unsubscribing from the current
        /// Method stops the method from keeping the node alive or calling into it after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Method method = ObjectInfo as Method;
            method.PropertyChanged -= OnMethodPropertyChanged;
            base.Dispose(disposing);
        }

        #region Private methods

        /// <summary>
        /// An empty property name is the INotifyPropertyChanged signal that all properties changed,
        /// so it raises both notifications. Id and Name also rebuild Text, while IsDirty, Source
        /// and Cycle only affect IsModified.
        /// </summary>
        private void OnMethodPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Method method = sender as Method;
            switch (e.PropertyName)
            {
                case "":
                    OnPropertyChanged("Name");
                    OnPropertyChanged("IsModified");
                    break;
                case "Id":
                case "Name":
                    // For example, an empty name with Id 3 gives the text "Unnamed(3)".
                    Text = GetNodeText(method);
                    OnPropertyChanged("Name");
                    break;
                case "IsDirty":
                case "Source":
                case "Cycle":
                    OnPropertyChanged("IsModified");
                    break;
                default:
                    //don't notify about any other properties
                    break;
            }
        }

        void OnSaveToAnalyzer(object sender, RoutedEventArgs e)
        {
            // The node is taken from the clicked item's DataContext, not from this, and its
            // ObjectInfo is cast directly to Method, so any other object type throws.
            TreeNodeVm node = ((MenuItem)sender).DataContext as TreeNodeVm;
            Method method = (Method)node.ObjectInfo;
            IMethodService methodService = ServiceManager.GetMethodService();
            // The application's main window is passed along with the ids for the service to use
            // during the save.
            methodService.SaveMethodToAnalyzer(method.ApplicationId, method.Id, Application.Current.MainWindow);
        }

        void OnSave(object sender, RoutedEventArgs e)
        {
            TreeNodeVm node = ((MenuItem)sender).DataContext as TreeNodeVm;
            Method method = (Method)node.ObjectInfo;
            // The write goes back to the method's own FilePath, and only when one is set.
            if (method != null && !string.IsNullOrEmpty(method.FilePath))
                method.SaveMbmFile(method.FilePath);
        }

        void OnSaveAsBinaryFile(object sender, RoutedEventArgs e)
        {
            TreeNodeVm node = ((MenuItem)sender).DataContext as TreeNodeVm;
            Method method = (Method)node.ObjectInfo;
            IMethodService methodService = ServiceManager.GetMethodService();
            methodService.SaveMethodToMbmFile(method.ApplicationId, method.Id);
        }

        void OnSaveAsXmlFile(object sender, RoutedEventArgs e)
        {
            TreeNodeVm node = ((MenuItem)sender).DataContext as TreeNodeVm;
            Method method = (Method)node.ObjectInfo;
            IMethodService methodService = ServiceManager.GetMethodService();
            methodService.SaveMethodToXmlFile(method.ApplicationId, method.Id);
        }

        void OnDelete(object sender, RoutedEventArgs e)
        {
            // Passes true for confirm, which Delete does not read.
            Delete(true);
        }

        /// <summary>
        /// A null or empty name is shown as "Unnamed", and the id always follows in parentheses.
        /// </summary>
        private string GetNodeText(Method method)
        {
            return string.Format("{0}({1})", string.IsNullOrEmpty(method.Name) ? "Unnamed" : method.Name, method.Id);
        }

        #endregion
    }
}
