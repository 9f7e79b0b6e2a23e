/*
 * Builds a two-column grid from a list of property descriptions, with captions on the left and
 * text boxes on the right, and binds each box to a path on one target object. A change to either
 * dependency property throws the old grid away and builds a new one. Nothing is reused between
 * builds, so the rows always match the current target and list.
 */
namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using Siemens.MelveTra.GC.CommonUtilities;

    /// <summary>
    /// Shows the properties listed in <see cref="VisibleProperties"/> of <see cref="PropObject"/>
    /// (by default the data context) as captions and text boxes, one row each.
    /// </summary>
    public class PropViewUserControl : UserControl
    {
        /// <summary>
        /// The change callback also runs when the data context changes, because the constructor
        /// binds this property to it.
        /// </summary>
        public static readonly DependencyProperty PropObjectProperty = DependencyProperty.Register(
            "PropObject", typeof(object), typeof(PropViewUserControl),
            new PropertyMetadata(null, (d, e) => ((PropViewUserControl)d).Rebuild()));

        /// <summary>
        /// The callback fires only when a different value is assigned, so adding items to the same
        /// collection later does not rebuild the rows.
        /// </summary>
        public static readonly DependencyProperty VisiblePropertiesProperty = DependencyProperty.Register(
            "VisibleProperties", typeof(IEnumerable<PropView>), typeof(PropViewUserControl),
            new PropertyMetadata(null, (d, e) => ((PropViewUserControl)d).Rebuild()));

        public PropViewUserControl()
        {
            // Follows the data context unless PropObject is bound or set otherwise.
            SetBinding(PropObjectProperty, new Binding());
        }

        /// <summary>
        /// The object whose properties are shown.
        /// </summary>
        public object PropObject
        {
            get { return GetValue(PropObjectProperty); }
            set { SetValue(PropObjectProperty, value); }
        }

        /// <summary>
        /// The properties shown, in this order (none when null).
        /// </summary>
        public IEnumerable<PropView> VisibleProperties
        {
            get { return (IEnumerable<PropView>)GetValue(VisiblePropertiesProperty); }
            set { SetValue(VisiblePropertiesProperty, value); }
        }

        /// <summary>
        /// Content becomes an empty grid when the target or the list is null, which clears the rows
        /// from an earlier build.
        /// </summary>
        private void Rebuild()
        {
            var grid = new Grid { Margin = new Thickness(4) };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            object source = PropObject;
            if (source != null && VisibleProperties != null)
            {
                foreach (PropView view in VisibleProperties)
                {
                    // The row index is the count before adding, so the third view goes in row 2,
                    // in list order.
                    int row = grid.RowDefinitions.Count;
                    grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                    // When no caption is set, the path itself is passed to BuildMessage.
                    var caption = new TextBlock { Text = MessageBuilder.BuildMessage(view.Caption ?? view.Path), Margin = new Thickness(0, 2, 8, 2), VerticalAlignment = VerticalAlignment.Center };
                    Grid.SetRow(caption, row);
                    grid.Children.Add(caption);

                    var value = new TextBox { IsReadOnly = view.ReadOnly, Margin = new Thickness(0, 2, 0, 2) };
                    // Source is set explicitly so the box binds to the target even if its
                    // inherited data context differs. Read-only rows use OneWay so nothing is
                    // written back. Validation errors and setter exceptions mark the box.
                    value.SetBinding(TextBox.TextProperty, new Binding(view.Path)
                    {
                        Source = source,
                        Mode = view.ReadOnly ? BindingMode.OneWay : BindingMode.TwoWay,
                        ValidatesOnDataErrors = true,
                        ValidatesOnExceptions = true
                    });
                    Grid.SetRow(value, row);
                    Grid.SetColumn(value, 1);
                    grid.Children.Add(value);
                }
            }

            Content = grid;
        }
    }
}
