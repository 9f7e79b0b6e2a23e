namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// A form laid out as rows one below the other: each child (mostly a
    /// <see cref="LayoutGridRow"/>) takes one row.
    /// </summary>
    public class LayoutGrid : StackPanel
    {
    }

    /// <summary>
    /// One row of a <see cref="LayoutGrid"/>. A row that is not Supported is collapsed.
    /// </summary>
    public class LayoutGridRow : ContentControl
    {
        public static readonly DependencyProperty SupportedProperty = DependencyProperty.Register(
            "Supported", typeof(bool), typeof(LayoutGridRow),
            new PropertyMetadata(true, (d, e) => ((LayoutGridRow)d).Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed));

        /// <summary>
        /// Gets or sets whether the row applies (is shown).
        /// </summary>
        public bool Supported
        {
            get { return (bool)GetValue(SupportedProperty); }
            set { SetValue(SupportedProperty, value); }
        }
    }
}
