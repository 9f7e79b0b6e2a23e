// Replacement for Xceed's WPF DataGrid (Xceed.Wpf.DataGrid), written from its callers in this code
// base: a grid column that shows one field of the items, handing on to WPF's DataGridBoundColumn.
// The field is read through the view's item property of that name (or the name as a path); a
// CellContentTemplate shows the value, else a text block (a check box for true/false values); a
// text box (or the check box) edits it.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Xceed.Wpf.DataGrid
{
    /// <summary>How a column binds to its field, for the options a plain field name does not carry.</summary>
    public class DataGridBindingInfo
    {
        public PropertyPath Path { get; set; }

        public IValueConverter Converter { get; set; }

        public bool NotifyOnSourceUpdated { get; set; }

        public bool ReadOnly { get; set; }
    }

    public class Column : DataGridBoundColumn
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title", typeof(object), typeof(Column), new PropertyMetadata(null, (d, e) => ((Column)d).Header = e.NewValue));

        public static readonly DependencyProperty CellContentTemplateProperty = DependencyProperty.Register(
            "CellContentTemplate", typeof(DataTemplate), typeof(Column));

        public string FieldName { get; set; }

        public object Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public bool ReadOnly
        {
            get { return IsReadOnly; }
            set { IsReadOnly = value; }
        }

        public bool Visible
        {
            get { return Visibility == Visibility.Visible; }
            set { Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>Marks the row's main column; WPF's grid has no such notion, so it is only kept.</summary>
        public bool IsMainColumn { get; set; }

        public DataTemplate CellContentTemplate
        {
            get { return (DataTemplate)GetValue(CellContentTemplateProperty); }
            set { SetValue(CellContentTemplateProperty, value); }
        }

        public DataGridBindingInfo DisplayMemberBindingInfo { get; set; }

        /// <summary>Binding to the shown value, in place of the field.</summary>
        public BindingBase DisplayMemberBinding
        {
            get { return Binding; }
            set { Binding = value; }
        }

        /// <summary>
        /// A column is not in the element tree, so a Title bound to the data context (as in
        /// Title="{Binding X}") is bound again through the grid's data context.
        /// </summary>
        internal void BindTitleToGrid(DataGridControl grid)
        {
            Binding title = BindingOperations.GetBinding(this, TitleProperty);
            if (title == null || title.Source != null || title.RelativeSource != null || title.ElementName != null)
                return;
            string path = title.Path == null || string.IsNullOrEmpty(title.Path.Path) ? "DataContext" : "DataContext." + title.Path.Path;
            BindingOperations.SetBinding(this, TitleProperty, new Binding(path)
            {
                Source = grid,
                Converter = title.Converter,
                ConverterParameter = title.ConverterParameter
            });
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            if (CellContentTemplate != null)
            {
                var presenter = new ContentPresenter { ContentTemplate = CellContentTemplate };
                BindingOperations.SetBinding(presenter, ContentPresenter.ContentProperty, CreateBinding(BindingMode.OneWay));
                return presenter;
            }

            if (IsBoolean(dataItem))
            {
                var check = new CheckBox { IsHitTestVisible = false, HorizontalAlignment = HorizontalAlignment.Center };
                BindingOperations.SetBinding(check, ToggleButton.IsCheckedProperty, CreateBinding(BindingMode.OneWay));
                return check;
            }

            var text = new TextBlock { Margin = new Thickness(2, 0, 2, 0) };
            BindingOperations.SetBinding(text, TextBlock.TextProperty, CreateBinding(BindingMode.OneWay));
            return text;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            if (IsBoolean(dataItem))
            {
                var check = new CheckBox { HorizontalAlignment = HorizontalAlignment.Center };
                BindingOperations.SetBinding(check, ToggleButton.IsCheckedProperty, CreateBinding(BindingMode.TwoWay));
                return check;
            }

            var box = new TextBox { BorderThickness = new Thickness(0), Padding = new Thickness(0) };
            BindingOperations.SetBinding(box, TextBox.TextProperty, CreateBinding(BindingMode.TwoWay));
            return box;
        }

        protected override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            var box = editingElement as TextBox;
            if (box == null)
                return null;
            box.Focus();
            box.SelectAll();
            return box.Text;
        }

        protected override bool CommitCellEdit(FrameworkElement editingElement)
        {
            BindingExpressionBase expression = EditingExpression(editingElement);
            if (expression != null)
                expression.UpdateSource();
            return !Validation.GetHasError(editingElement);
        }

        protected override void CancelCellEdit(FrameworkElement editingElement, object uneditedValue)
        {
            BindingExpressionBase expression = EditingExpression(editingElement);
            if (expression != null)
                expression.UpdateTarget();
        }

        private static BindingExpressionBase EditingExpression(FrameworkElement editingElement)
        {
            DependencyProperty property = editingElement is TextBox ? TextBox.TextProperty : ToggleButton.IsCheckedProperty;
            return BindingOperations.GetBindingExpressionBase(editingElement, property);
        }

        /// <summary>
        /// The given display binding, else a binding to the field; edits reach the item only when the
        /// grid commits them.
        /// </summary>
        private BindingBase CreateBinding(BindingMode mode)
        {
            if (Binding != null)
                return Binding;

            DataGridBindingInfo info = DisplayMemberBindingInfo;
            var binding = new Binding
            {
                Mode = mode == BindingMode.TwoWay && !IsReadOnly && (info == null || !info.ReadOnly) ? BindingMode.TwoWay : BindingMode.OneWay,
                UpdateSourceTrigger = UpdateSourceTrigger.Explicit,
                ValidatesOnDataErrors = true,
                ValidatesOnExceptions = true
            };
            binding.Path = info != null && info.Path != null ? info.Path : new PropertyPath(FieldPath());
            if (info != null)
            {
                binding.Converter = info.Converter;
                binding.NotifyOnSourceUpdated = info.NotifyOnSourceUpdated;
            }
            return binding;
        }

        private string FieldPath()
        {
            var view = DataGridOwner != null ? DataGridOwner.ItemsSource as DataGridCollectionView : null;
            if (string.IsNullOrEmpty(FieldName))
                return ".";
            return view != null ? view.GetPath(FieldName) : FieldName;
        }

        private bool IsBoolean(object dataItem)
        {
            if (Binding != null || (DisplayMemberBindingInfo != null && DisplayMemberBindingInfo.Converter != null))
                return false;
            object value = DataGridCollectionView.GetValue(dataItem, FieldPath());
            return value is bool;
        }
    }
}
