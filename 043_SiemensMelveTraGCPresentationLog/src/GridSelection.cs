using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Hands a grid's selection to its view model: a view binds
    /// GridSelection.SelectedItems="{Binding SelectedItems, Mode=OneWayToSource}" on a grid, and
    /// each change of the grid's selection writes the selected items (a new list) to that property.
    /// </summary>
    public static class GridSelection
    {
        public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.RegisterAttached(
            "SelectedItems", typeof(object), typeof(GridSelection), new PropertyMetadata(null));

        static GridSelection()
        {
            EventManager.RegisterClassHandler(typeof(MultiSelector), Selector.SelectionChangedEvent,
                new SelectionChangedEventHandler(OnSelectionChanged));
        }

        public static object GetSelectedItems(DependencyObject obj)
        {
            return obj.GetValue(SelectedItemsProperty);
        }

        public static void SetSelectedItems(DependencyObject obj, object value)
        {
            obj.SetValue(SelectedItemsProperty, value);
        }

        private static void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var grid = sender as MultiSelector;
            if (grid != null && e.OriginalSource == grid && BindingOperations.IsDataBound(grid, SelectedItemsProperty))
            {
                grid.SetCurrentValue(SelectedItemsProperty, grid.SelectedItems.Cast<object>().ToList());
            }
        }
    }
}
