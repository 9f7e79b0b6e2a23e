// Replacement for Xceed's WPF DataGrid (Xceed.Wpf.DataGrid), written from its callers in this code
// base: the grid control, handing on to WPF's own DataGrid. Its rows are DataRow containers (with
// DataCell cells and a RowSelector header), its columns are Column objects.
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Xceed.Wpf.DataGrid
{
    public delegate void DataGridCurrentChangedEventHandler(object sender, DataGridCurrentChangedEventArgs e);

    public class DataGridCurrentChangedEventArgs : RoutedEventArgs
    {
        public DataGridCurrentChangedEventArgs(object oldCurrent, object newCurrent)
        {
            OldCurrent = oldCurrent;
            NewCurrent = newCurrent;
        }

        public object OldCurrent { get; private set; }

        public object NewCurrent { get; private set; }
    }

    /// <summary>
    /// This class derives from WPF's own DataGrid, unlike Xceed's DataGridControl, which derives
    /// from ItemsControl, so WPF's row, column and editing behaviour applies here.
    /// </summary>
    public class DataGridControl : System.Windows.Controls.DataGrid, INotifyPropertyChanged
    {
        public static readonly DependencyProperty AutoCreateColumnsProperty = DependencyProperty.Register(
            "AutoCreateColumns", typeof(bool), typeof(DataGridControl),
            new PropertyMetadata(true, (d, e) => ((DataGridControl)d).AutoGenerateColumns = (bool)e.NewValue));

        public static readonly DependencyProperty ReadOnlyProperty = DependencyProperty.Register(
            "ReadOnly", typeof(bool), typeof(DataGridControl),
            new PropertyMetadata(false, (d, e) => ((DataGridControl)d).IsReadOnly = (bool)e.NewValue));

        private DataGridContext _context;

        public DataGridControl()
        {
            GroupStyle.Add(DataGridContext.CreateGroupStyle());
            Columns.CollectionChanged += (s, e) =>
            {
                if (e.NewItems == null)
                    return;
                foreach (object column in e.NewItems)
                {
                    var c = column as Column;
                    if (c != null)
                        c.BindTitleToGrid(this);
                }
            };
        }

        /// <summary>Raised when CurrentItem changes.</summary>
        public event DataGridCurrentChangedEventHandler CurrentChanged;

        /// <summary>Reports changes of CurrentItem and of the selection (GlobalSelectedItems).</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The selected items.</summary>
        public IList GlobalSelectedItems
        {
            // Gives only this grid's own selection, unlike Xceed, whose GlobalSelectedItems
            // gathers the selected items of every data grid context, detail grids included.
            get { return SelectedItems; }
        }

        public bool AutoCreateColumns
        {
            get { return (bool)GetValue(AutoCreateColumnsProperty); }
            set { SetValue(AutoCreateColumnsProperty, value); }
        }

        public bool ReadOnly
        {
            get { return (bool)GetValue(ReadOnlyProperty); }
            set { SetValue(ReadOnlyProperty, value); }
        }

        /// <summary>True while a row is in edit mode.</summary>
        public bool IsBeingEdited
        {
            get
            {
                var editable = (System.ComponentModel.IEditableCollectionView)Items;
                return editable.IsEditingItem || editable.IsAddingNew;
            }
        }

        public static DataGridContext GetDataGridContext(DependencyObject obj)
        {
            for (DependencyObject current = obj; current != null; current = System.Windows.Media.VisualTreeHelper.GetParent(current))
            {
                var grid = current as DataGridControl;
                if (grid != null)
                    return grid._context ?? (grid._context = new DataGridContext(grid));
            }
            return null;
        }

        /// <summary>Commits the row being edited.</summary>
        public void EndEdit()
        {
            CommitEdit(DataGridEditingUnit.Row, true);
        }

        /// <summary>Prints the grid as shown, on the printer the user picks.</summary>
        public void Print()
        {
            var dialog = new PrintDialog();
            if (dialog.ShowDialog() == true)
                dialog.PrintVisual(this, Name);
        }

        public DependencyObject GetContainerFromItem(object item)
        {
            return ItemContainerGenerator.ContainerFromItem(item);
        }

        public void BringItemIntoView(object item)
        {
            ScrollIntoView(item);
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new DataRow();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is DataRow;
        }

        /// <summary>Columns with a FieldName but no explicit binding bind through the view's item properties.</summary>
        protected override void OnAutoGeneratingColumn(DataGridAutoGeneratingColumnEventArgs e)
        {
            base.OnAutoGeneratingColumn(e);
            if (!e.Cancel)
                e.Column = new Column { FieldName = e.PropertyName, Title = e.Column.Header, ReadOnly = e.Column.IsReadOnly };
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == CurrentItemProperty)
            {
                DataGridCurrentChangedEventHandler handler = CurrentChanged;
                if (handler != null)
                    handler(this, new DataGridCurrentChangedEventArgs(e.OldValue, e.NewValue));
                OnPropertyChanged("CurrentItem");
            }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            OnPropertyChanged("GlobalSelectedItems");
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
