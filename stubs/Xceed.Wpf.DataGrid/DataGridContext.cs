// Replacement for Xceed's WPF DataGrid (Xceed.Wpf.DataGrid), written from its callers in this code
// base: the grid's context, which expands and collapses groups. The grid shows each group of its
// view in an expander (the group style made here).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Xceed.Wpf.DataGrid
{
    public class DataGridContext
    {
        private readonly DataGridControl _grid;

        internal DataGridContext(DataGridControl grid)
        {
            _grid = grid;
        }

        public void ExpandGroup(CollectionViewGroup group)
        {
            SetExpanded(group, true);
        }

        public void CollapseGroup(CollectionViewGroup group)
        {
            SetExpanded(group, false);
        }

        /// <summary>Opens or closes the expander of the group's container, at any depth of grouping.</summary>
        private void SetExpanded(CollectionViewGroup group, bool expanded)
        {
            GroupItem item = FindGroupItem(_grid, group);
            var expander = item != null ? FindChild<Expander>(item) : null;
            if (expander != null)
                expander.IsExpanded = expanded;
        }

        private static GroupItem FindGroupItem(DependencyObject parent, CollectionViewGroup group)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                var item = child as GroupItem;
                if (item != null && item.DataContext == group)
                    return item;
                item = FindGroupItem(child, group);
                if (item != null)
                    return item;
            }
            return null;
        }

        private static T FindChild<T>(DependencyObject parent) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                T found = child as T ?? FindChild<T>(child);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>Each group as an expander headed by the group's name, expanded at first.</summary>
        internal static GroupStyle CreateGroupStyle()
        {
            var expander = new FrameworkElementFactory(typeof(Expander));
            expander.SetValue(Expander.IsExpandedProperty, true);
            expander.SetBinding(HeaderedContentControl.HeaderProperty, new Binding("Name"));
            expander.AppendChild(new FrameworkElementFactory(typeof(ItemsPresenter)));

            var style = new Style(typeof(GroupItem));
            style.Setters.Add(new Setter(Control.TemplateProperty, new ControlTemplate(typeof(GroupItem)) { VisualTree = expander }));
            return new GroupStyle { ContainerStyle = style };
        }
    }
}
