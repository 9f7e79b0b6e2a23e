/*
 * Shows a MethodList in an Xceed data grid by wrapping each Method in a MethodVm held in an
 * observable collection, which a sorted collection view source exposes to the grid. Assigning
 * Model moves the ListChanged subscription to the new list and rebuilds the wrappers, and from
 * then on the list's change events keep the wrapper collection in step. The add, delete and key
 * handlers change the model directly or through the method service, and the view updates only when
 * those events arrive. The row context menu saves one method to a file or to the analyzer through
 * the same service, and validation errors come from the model.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using Siemens.MelveTra.GC.GcModel;
using Csla;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.PresentationLogic;
using Xceed.Wpf.DataGrid;
using Microsoft.Practices.Composite.Events;
using Microsoft.Win32;
using UiCommon;
using UiCommon.Views;
using Common;

namespace Siemens.MelveTra.GC.MethodModule
{
    /// <summary>
    /// Interaction logic for MethodListView.xaml
    /// </summary>
    public partial class MethodListView : UserControlBase, IDataErrorInfo
    {
        /// <summary>
        /// The wrapped method list; null means an empty grid and no event subscription.
        /// </summary>
        private MethodList _model;
        /// <summary>
        /// Holds one MethodVm per Method in _model, kept in step by OnMethodListChanged; the grid
        /// sees it only through MethodCollectionViewSource.
        /// </summary>
        private ObservableCollection<MethodVm> _methodVmList;

        #region Construction
        public MethodListView()
        {
            InitializeComponent();

            _methodVmList = new ObservableCollection<MethodVm>();

            // The view sorts by the wrapped Id in ascending order, so wrappers for Ids 3, 1, 2
            // show as 1, 2, 3 whatever their order in _methodVmList.
            MethodCollectionViewSource = new DataGridCollectionViewSource();
            MethodCollectionViewSource.SortDescriptions.Add(new SortDescription("Model.Id", ListSortDirection.Ascending));
            MethodCollectionViewSource.Source = _methodVmList;
            // The item properties map the grid columns "Id" and "Name" onto the wrapped model's
            // properties.
            DataGridItemProperty property;
            property = new DataGridItemProperty("Id", "Model.Id", typeof(int));
            MethodCollectionViewSource.ItemProperties.Add(property);
            property = new DataGridItemProperty("Name", "Model.Name", typeof(string));
            MethodCollectionViewSource.ItemProperties.Add(property);

            // Binding paths in the XAML, such as MethodCollectionViewSource, resolve against this
            // control.
            DataContext = this;
        }

        #endregion Construction

        #region Public Properties

        public MethodList Model
        {
            get { return _model; }
            set
            {
                // Order matters here: unsubscribe from the old list before replacing it, or that
                // list keeps calling OnMethodListChanged for data no longer shown. Then subscribe
                // and rebuild so the wrappers match the new list.
                if (_model != value)
                {
                    UnsubscribeModelEvents();

                    _model = value;

                    SubscribeModelEvents();

                    RefreshMethodVmList();
                }
            }
        }

        public DataGridCollectionViewSource MethodCollectionViewSource
        {
            get;
            set;
        }

        #endregion Public Properties

        #region Disposal
        protected override void Dispose(bool disposing)
        {
            // Detaches from the model's ListChanged so the list no longer calls into this view
            // after disposal.
            UnsubscribeModelEvents();

            base.Dispose(disposing);
        }

        #endregion Disposal

        #region Button Event Handlers
        private void Add_Click(object sender, RoutedEventArgs e)
        {
            if (this.Model != null)
            {
                // AddNewMethod raises ItemAdded, and OnMethodListChanged appends the wrapper
                // during that call, so the lookup below finds it by reference.
                Method met = this.Model.AddNewMethod();

                if (_methodVmList != null)
                {
                    MethodVm met2;
                    met2 = _methodVmList.FirstOrDefault(p => p.Model == met);
                    if (met2 != null)
                    {
                        _dataGrid.SelectedItem = met2;
                        _dataGrid.CurrentItem = met2;
                        // Lets the grid process the new selection first, so GetContainerFromItem
                        // can return the row and the Name cell can be put into edit mode.
                        UiHelper.DoEvents();
                        DataRow dr = _dataGrid.GetContainerFromItem(met2) as DataRow;
                        if (dr != null)
                        {
                            Cell cell = dr.Cells["Name"];
                            if (cell != null)
                            {
                                cell.Focus();
                                cell.BeginEdit();
                            }
                        }
                    }
                }
            }
        }
        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            this.DeleteSelectedMethod();

        }

        #endregion Button Event Handlers


        #region Print Event Handlers

        private void OnPrint(object sender, ExecutedRoutedEventArgs e)
        {
            _dataGrid.Print();
        }

        private void CanPrint(object sender, CanExecuteRoutedEventArgs e)
        {
            // Printing is always enabled, even when the grid is empty.
            e.CanExecute = true;
        }

        #endregion Print Event Handlers

        #region Context Menu

        /// <summary>
        /// Builds a new menu each time it opens and tags every item with the row's Method, so the
        /// click handlers know which method to save. Marking the event handled shows this menu in
        /// place of any default one.
        /// </summary>
        private void DataRow_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            DataRow row = sender as DataRow;
            if (row == null)
            {
                return;
            }

            MethodVm methodVm = row.DataContext as MethodVm;
            if (methodVm == null)
            {
                return;
            }

            ContextMenu menu = new ContextMenu();
            MenuItem item;

            item = new MenuItem();
            item.Tag = methodVm.Model;
            item.Header = "Save Method To MBM (Binary) File";
            item.Click += SaveToMbdFile_Click;
            menu.Items.Add(item);

            item = new MenuItem();
            item.Tag = methodVm.Model;
            item.Header = "Save Method To Analyzer";
            item.Click += SaveToAnalyzer_Click;
            menu.Items.Add(item);

            menu.IsOpen = true;
            e.Handled = true;
        }

        private void SaveToMbdFile_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            // The Tag was set to the row's Method when the menu was built.
            Method met = (Method)item.Tag;

            IMethodService methodService = ServiceManager.GetMethodService();
            methodService.SaveMethodToMbmFile(met.ApplicationId, met.Id);
        }

        private void SaveToAnalyzer_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            Method met = (Method)item.Tag;

            IMethodService methodService = ServiceManager.GetMethodService();
            methodService.SaveMethodToAnalyzer(met.ApplicationId, met.Id, Application.Current.MainWindow);
        }
        #endregion Context Menu

        #region Methods for handling model changed events

        private void OnMethodListChanged(object sender, ListChangedEventArgs e)
        {
            MethodList list = sender as MethodList;

            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    // Wraps the item at NewIndex; the wrapper is appended at the end, and the
                    // sorted view places it by Id.
                    MethodVm newItem = new MethodVm(list[e.NewIndex]);
                    _methodVmList.Add(newItem);
                    break;

                case ListChangedType.ItemDeleted:
                    {
                        // A deleted item is no longer in the list, so every wrapper whose Method
                        // the list no longer contains is removed. i advances only when nothing is
                        // removed, because RemoveAt shifts the next wrapper into slot i. With
                        // wrappers A, B, C and B deleted: i=0 keeps A, i=1 removes B, then C moves
                        // to slot 1 and is checked next.
                        int count = _methodVmList.Count;
                        int i = 0;
                        while (i < count)
                        {
                            Method metMdl = _methodVmList[i].Model;
                            if (!list.Contains(metMdl))
                            {
                                _methodVmList.RemoveAt(i);
                                count--;
                            }
                            else
                            {
                                i++;
                            }
                        }
                    }
                    break;

                case ListChangedType.ItemChanged:
                    // Re-applies the sort and redraws values, for example when an edited Id moves
                    // a row.
                    MethodCollectionViewSource.View.Refresh();
                    break;

                // Moves are ignored because the view's own sort decides the displayed order.
                case ListChangedType.ItemMoved:
                    break;

            }
        }
        #endregion Methods for handling model changed events

        #region Private Methods
        private void DataRow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                DeleteSelectedMethod();
            }
        }

        /// <summary>
        /// Rebuilds all wrappers from scratch; when Model is null the grid ends up empty.
        /// </summary>
        private void RefreshMethodVmList()
        {
            _methodVmList.Clear();

            if (Model != null)
            {
                MethodVm vm;
                foreach (Method spec in Model)
                {
                    vm = new MethodVm(spec);
                    _methodVmList.Add(vm);
                }
            }
        }

        private void SubscribeModelEvents()
        {
            if (_model != null)
            {
                _model.ListChanged += OnMethodListChanged;
            }
        }

        private void UnsubscribeModelEvents()
        {
            if (_model != null)
            {
                _model.ListChanged -= OnMethodListChanged;
            }
        }

        /// <summary>
        /// Deletes the view's current method through the service, which removes it from the model;
        /// ListChanged then drops its wrapper.
        /// </summary>
        private void DeleteSelectedMethod()
        {
            MethodVm metVm;
            metVm = MethodCollectionViewSource.View.CurrentItem as MethodVm;
            if (metVm != null)
            {
                // Saved before the delete, because removing the current item clears the view's
                // current position.
                int curPos = MethodCollectionViewSource.View.CurrentPosition;

                IMethodService methodService = ServiceManager.GetMethodService();
                methodService.DeleteMethod(metVm.Model.ApplicationId, metVm.Model.Id);
                // Lets pending list and view updates run, so CurrentItem reflects the removal
                // before it is checked.
                UiHelper.DoEvents();

                // Current item is removed from list, need to call
                // MoveCurrentToPosition again to restore current position
                // and update CurrentItem value
                if (MethodCollectionViewSource.View.CurrentItem == null)
                {
                    // Keeps the cursor on the same index, which now holds the row after the
                    // deleted one; deleting position 1 of 3 makes the new position 1 current. If
                    // the last row was deleted, the index is out of range, so the view moves to
                    // the first or last item depending on which side it passed.
                    if (_methodVmList.Count > curPos)
                    {
                        MethodCollectionViewSource.View.MoveCurrentToPosition(curPos);
                    }
                    else if (_methodVmList.Count > 0)
                    {
                        if (MethodCollectionViewSource.View.IsCurrentBeforeFirst)
                        {
                            MethodCollectionViewSource.View.MoveCurrentToFirst();
                        }
                        else if (MethodCollectionViewSource.View.IsCurrentAfterLast)
                        {
                            MethodCollectionViewSource.View.MoveCurrentToLast();
                        }
                    }
                }
            }
        }

        #endregion Private Methods



        #region IDataErrorInfo


        /// <summary>
        /// Passes through the model's own IDataErrorInfo and returns null when there is no model.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get
            {
                string errorText = null;

                if (Model != null)
                {
                    errorText = ((IDataErrorInfo)Model).Error;
                }

                return (errorText);
            }
        }

        /// <summary>
        /// Per-property errors also come from the model, so binding validation in the view reports
        /// the list's rules.
        /// </summary>
        string IDataErrorInfo.this[string propertyName]
        {
            get
            {
                string errorText = null;

                if (Model != null)
                {
                    errorText = ((IDataErrorInfo)Model)[propertyName];
                }

                return (errorText);
            }
        }
        #endregion IDataErrorInfo

    }
}
