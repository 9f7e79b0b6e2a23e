/*
 * Shows every method of every GC application in a grouped data grid, with a right-click menu on
 * each row to save that method to a binary MBM file or to the analyzer. The constructor walks the
 * applications, wraps each method in a MethodVm and subscribes to each application's method list
 * so that later additions and deletions reach OnMethodListChanged. The wrappers feed
 * MethodCollectionViewSource, which sorts by application Id and then method Id and groups rows by
 * application. Each context menu item stores the Method in its Tag, and the click handlers read it
 * back from there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;

using System.Windows;
using System.Windows.Controls;

using Xceed.Wpf.DataGrid;

using Common;
using Csla.Wpf;

using Siemens.MelveTra.GC.GcModel;

namespace Siemens.MelveTra.GC.MethodModule
{
    /// <summary>
    /// Interaction logic for UnsavedMethodOptionDlg.xaml
    /// </summary>
    public partial class UnsavedMethodOptionDlg : PresentationLogic.UiBase.BaseDialog
    {
        #region Fields
        /// <summary>
        /// The grid's rows; being observable, its adds and removes reach the view source without a
        /// rebuild.
        /// </summary>
        private ObservableCollection<MethodVm> _methodVmList;
        /// <summary>
        /// The applications being watched, which are checked after a deletion to tell which methods
        /// still exist.
        /// </summary>
        private List<GcApplication> _appList;
        #endregion

        public UnsavedMethodOptionDlg()
        {
            InitializeComponent();

            _appList = new List<GcApplication>();
            _methodVmList = new ObservableCollection<MethodVm>();
            
            // Ordering here only sets the order in which wrappers are inserted, because the view
            // source sorts them again.
            foreach (GcApplication app in AnalyzerContext.Analyzer.GcApplicationList.OrderBy(a => a.Id))
            {
                _appList.Add(app);

                // Keep the method view models in step with the application's method list
                app.MethodList.ListChanged += OnMethodListChanged;

                foreach (Method method in app.MethodList.OrderBy(m => m.Id))
                {
                    _methodVmList.Add(new MethodVm(method));
                }
            }

            // For example, methods (app 2, id 1) and (app 1, id 5) show as the app 1 group first,
            // then the app 2 group.
            MethodCollectionViewSource = new Xceed.Wpf.DataGrid.DataGridCollectionViewSource();
            MethodCollectionViewSource.Source = _methodVmList;
            MethodCollectionViewSource.SortDescriptions.Add(new SortDescription("Model.ApplicationId", ListSortDirection.Ascending));
            MethodCollectionViewSource.SortDescriptions.Add(new SortDescription("Model.Id", ListSortDirection.Ascending));
            MethodCollectionViewSource.GroupDescriptions.Add(new Xceed.Wpf.DataGrid.DataGridGroupDescription("Model.ApplicationId"));

            // These expose the wrapped model's fields to the grid under short column names.
            DataGridItemProperty itemProperty;
            itemProperty = new DataGridItemProperty("ApplicationId", "Model.ApplicationId", typeof(int));
            MethodCollectionViewSource.ItemProperties.Add(itemProperty);
            itemProperty = new DataGridItemProperty("Name", "Model.Name", typeof(string));
            MethodCollectionViewSource.ItemProperties.Add(itemProperty);
            itemProperty = new DataGridItemProperty("Id", "Model.Id", typeof(int));
            MethodCollectionViewSource.ItemProperties.Add(itemProperty);

            // Lets bindings in the dialog resolve against its own properties, such as
            // MethodCollectionViewSource.
            this.DataContext = this;

            this.Loaded += UnsavedMethodOptionDlg_Loaded;
        }

        void UnsavedMethodOptionDlg_Loaded(object sender, RoutedEventArgs e)
        {

        }

        void DataRow_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // A new menu is built each time it opens; rows that are not DataRows, or whose data is
            // not a MethodVm, get none.
            DataRow dataRow = sender as DataRow;
            if (dataRow == null)
            {
                return;
            }

            MethodVm methodVm = dataRow.DataContext as MethodVm;
            if (methodVm == null)
            {
                return;
            }

            // Create new context menu
            var contextMenu = new ContextMenu();

            // Save method to mbd (mbm)
            MenuItem menuItem;
            menuItem = new MenuItem();
            menuItem.Tag = methodVm.Model;
            menuItem.Header = "Save Method to MBM (Binary) File";
            menuItem.Click += new RoutedEventHandler(SaveToMbdFile_Click);
            contextMenu.Items.Add(menuItem);

            // Save to analyzer software.
            menuItem = new MenuItem();
            menuItem.Tag = methodVm.Model;
            menuItem.Header = "Save Method to Analyzer";
            menuItem.Click += new RoutedEventHandler(SaveToAnalyzer_Click);
            contextMenu.Items.Add(menuItem);

            contextMenu.IsOpen = true;

            // Handling the event stops WPF from opening any context menu set on the row itself.
            e.Handled = true;
        }

        void SaveToMbdFile_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            // The cast relies on the Tag set when the menu was built; the service is given only
            // the application Id and method Id.
            Method method = (Method)menuItem.Tag;

            // Save file to .mbm file
            IMethodService methodService = ServiceManager.GetMethodService();

            methodService.SaveMethodToMbmFile(method.ApplicationId, method.Id);
        }

        void SaveToAnalyzer_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            Method method = (Method)menuItem.Tag;

            // Save method to the analyzer
            IMethodService methodService = ServiceManager.GetMethodService();

            // Unlike the file save, this also hands the dialog itself to the service.
            methodService.SaveMethodToAnalyzer(method.ApplicationId, method.Id, this);
        }

        void OnMethodListChanged(object sender, ListChangedEventArgs e)
        {
            // The sender is the MethodList whose change fired, which is the list that NewIndex
            // points into.
            MethodList methodList = sender as MethodList;

            switch (e.ListChangedType)
            {
                // A new method was added to the method list of the corresponding gc application
                case ListChangedType.ItemAdded:
                    // The new wrapper is appended at the end; the view source's sorting puts it in
                    // its place.
                    MethodVm methodVm = new MethodVm(methodList[e.NewIndex]);
                    _methodVmList.Add(methodVm);
                    break;

                // A method was deleted from the method list of the corresponding gc application
                case ListChangedType.ItemDeleted:
                    // Determine what was deleted
                    int count = this._methodVmList.Count;

                    // The event does not carry the removed method, so every wrapper is checked
                    // against all watched lists. The index advances only when nothing was removed,
                    // because RemoveAt shifts the next item into slot i. For example, with [A,B,C]
                    // and B deleted, i=1 removes B, count drops to 2, and C is checked at i=1.
                    // Other change kinds leave the rows unchanged.
                    for (int i = 0; i < count; )
                    {
                        Method method = _methodVmList[i].Model;

                        if (_appList.Any(a => a.MethodList.Contains(method)) == false)
                        {
                            _methodVmList.RemoveAt(i);
                            count = count - 1;
                        }
                        else
                        {
                            i = i + 1;
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Set once in the constructor and bound by the grid through the dialog's DataContext.
        /// </summary>
        public DataGridCollectionViewSource MethodCollectionViewSource { get; set; }

        #region Event Handlers
        void _btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Closes a dialog shown with ShowDialog and returns true to the caller.
            this.DialogResult = true;
        }
        #endregion


    }
}
