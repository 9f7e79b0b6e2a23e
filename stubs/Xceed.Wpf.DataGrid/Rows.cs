// Replacement for Xceed's WPF DataGrid (Xceed.Wpf.DataGrid), written from its callers in this code
// base: the grid's rows, cells and row headers, handing on to WPF's DataGridRow, DataGridCell and
// DataGridRowHeader. A DataRow lays out a RowSelector (whose data context is the row itself) and
// DataCell cells; a cell raises Cell.EditEnded when it leaves edit mode.
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;

namespace Xceed.Wpf.DataGrid
{
    /// <summary>
    /// Derives from WPF's DataGridRow, unlike Xceed's Row, which is not a WPF DataGridRow, so
    /// editing state and cell generation come from WPF's grid.
    /// </summary>
    public class Row : DataGridRow
    {
        public Row()
        {
            Cells = new CellCollection(this);
        }

        /// <summary>The row's cells by field name.</summary>
        public CellCollection Cells { get; private set; }

        public bool IsBeingEdited
        {
            get { return IsEditing; }
        }

        /// <summary>True when the row or one of its cells holds a value that failed validation.</summary>
        public bool HasValidationError
        {
            get
            {
                if (Validation.GetHasError(this))
                    return true;
                DataGridControl grid = ParentGrid;
                return grid != null && grid.Columns.Any(c =>
                {
                    FrameworkElement content = c.GetCellContent(this);
                    return content != null && Validation.GetHasError(content);
                });
            }
        }

        internal DataGridControl ParentGrid
        {
            get { return ItemsControl.ItemsControlFromItemContainer(this) as DataGridControl; }
        }

        /// <summary>Commits this row's edit.</summary>
        public void EndEdit()
        {
            DataGridControl grid = ParentGrid;
            if (grid != null && IsEditing)
                grid.CommitEdit(DataGridEditingUnit.Row, true);
        }

        /// <summary>Drops this row's edit and restores its values.</summary>
        public void CancelEdit()
        {
            DataGridControl grid = ParentGrid;
            if (grid != null && IsEditing)
                grid.CancelEdit(DataGridEditingUnit.Row);
        }
    }

    public class DataRow : Row
    {
        private static readonly ControlTemplate RowTemplate = CreateTemplate();

        public DataRow()
        {
            Template = RowTemplate;
        }

        /// <summary>Row selector on the left, the cells beside it (as WPF's own row lays them out).</summary>
        private static ControlTemplate CreateTemplate()
        {
            var border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            border.SetValue(Border.BorderBrushProperty, new TemplateBindingExtension(BorderBrushProperty));
            border.SetValue(Border.BorderThicknessProperty, new TemplateBindingExtension(BorderThicknessProperty));
            border.SetValue(UIElement.SnapsToDevicePixelsProperty, true);

            var grid = new FrameworkElementFactory(typeof(SelectiveScrollingGrid));
            var selectorColumn = new FrameworkElementFactory(typeof(ColumnDefinition));
            selectorColumn.SetValue(ColumnDefinition.WidthProperty, GridLength.Auto);
            var cellsColumn = new FrameworkElementFactory(typeof(ColumnDefinition));
            cellsColumn.SetValue(ColumnDefinition.WidthProperty, new GridLength(1, GridUnitType.Star));
            grid.AppendChild(selectorColumn);
            grid.AppendChild(cellsColumn);

            var cells = new FrameworkElementFactory(typeof(DataCellsPresenter));
            cells.SetValue(Grid.ColumnProperty, 1);
            cells.SetValue(ItemsControl.ItemsPanelProperty, new TemplateBindingExtension(ItemsPanelProperty));
            cells.SetValue(UIElement.SnapsToDevicePixelsProperty, true);
            grid.AppendChild(cells);

            var selector = new FrameworkElementFactory(typeof(RowSelector));
            selector.SetValue(SelectiveScrollingGrid.SelectiveScrollingOrientationProperty, SelectiveScrollingOrientation.Vertical);
            selector.SetBinding(VisibilityProperty, new Binding("HeadersVisibility")
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(System.Windows.Controls.DataGrid), 1),
                Converter = System.Windows.Controls.DataGrid.HeadersVisibilityConverter,
                ConverterParameter = DataGridHeadersVisibility.Row
            });
            selector.SetBinding(DataContextProperty, new Binding { RelativeSource = RelativeSource.TemplatedParent });
            grid.AppendChild(selector);

            border.AppendChild(grid);
            return new ControlTemplate(typeof(DataRow)) { VisualTree = border };
        }

        private sealed class DataCellsPresenter : DataGridCellsPresenter
        {
            protected override DependencyObject GetContainerForItemOverride()
            {
                return new DataCell();
            }

            protected override bool IsItemItsOwnContainerOverride(object item)
            {
                return item is DataCell;
            }
        }
    }

    /// <summary>The header at the start of a row; its data context is the row.</summary>
    public class RowSelector : DataGridRowHeader
    {
        public bool IsBeingEdited
        {
            get
            {
                var row = DataContext as Row;
                return row != null && row.IsBeingEdited;
            }
        }
    }

    public class Cell : DataGridCell
    {
        public static readonly RoutedEvent EditEndedEvent = EventManager.RegisterRoutedEvent(
            "EditEnded", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Cell));

        public static void AddEditEndedHandler(DependencyObject element, RoutedEventHandler handler)
        {
            ((UIElement)element).AddHandler(EditEndedEvent, handler);
        }

        public static void RemoveEditEndedHandler(DependencyObject element, RoutedEventHandler handler)
        {
            ((UIElement)element).RemoveHandler(EditEndedEvent, handler);
        }

        public string FieldName
        {
            get
            {
                var column = Column as Column;
                return column != null ? column.FieldName : null;
            }
        }

        public bool ReadOnly
        {
            get { return IsReadOnly; }
        }

        public DataGridColumn ParentColumn
        {
            get { return Column; }
        }

        public Row ParentRow
        {
            get
            {
                DependencyObject current = this;
                while (current != null && !(current is Row))
                    current = VisualTreeHelper.GetParent(current);
                return current as Row;
            }
        }

        /// <summary>Makes this cell the grid's current cell and puts it in edit mode.</summary>
        public void BeginEdit()
        {
            Row row = ParentRow;
            DataGridControl grid = row != null ? row.ParentGrid : null;
            if (grid == null)
                return;
            Focus();
            grid.CurrentCell = new DataGridCellInfo(this);
            grid.BeginEdit();
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == IsEditingProperty && !(bool)e.NewValue)
                RaiseEvent(new RoutedEventArgs(EditEndedEvent, this));
        }
    }

    public class DataCell : Cell
    {
    }

    public class CellCollection
    {
        private readonly Row _row;

        internal CellCollection(Row row)
        {
            _row = row;
        }

        /// <summary>The row's cell in the column of that field, or null while it is not generated.</summary>
        public Cell this[string fieldName]
        {
            get
            {
                DataGridControl grid = _row.ParentGrid;
                if (grid == null)
                    return null;
                Column column = grid.Columns.OfType<Column>().FirstOrDefault(c => c.FieldName == fieldName);
                FrameworkElement content = column != null ? column.GetCellContent(_row) : null;
                return content != null ? content.Parent as Cell : null;
            }
        }
    }
}
