namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Controls;

    /// <summary>
    /// This class transforms on changing a shortcut key into the standard.
    /// </summary>
    public class TransformEnterToTab
    {
        #region Properties

        /// <summary>
        /// Identifies the <see cref="IsEnabled"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.RegisterAttached("IsEnabled", typeof(bool?), typeof(TransformEnterToTab), new UIPropertyMetadata(null, IsEnabledChanged));

        /// <summary>
        /// Gets the is enabled.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>value of the property</returns>
        public static bool GetIsEnabled(DependencyObject obj)
        {
            // The property defaults to null, so calling this on an element where it was never set
            // throws on the unboxing.
            return (bool)obj.GetValue(IsEnabledProperty);
        }

        /// <summary>
        /// Sets the is enabled.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public static void SetIsEnabled(DependencyObject obj, bool? value)
        {
            obj.SetValue(IsEnabledProperty, value);
        }

        #endregion Properties

        #region Implementation

        /// <summary>
        /// Handles the PreViewKeyDown event of the Framework element.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private static void element_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only elements whose IsEnabled was set get this handler, so the value read here is
            // normally non-null.
            DependencyObject obj = sender as DependencyObject;

            // accept only, if the requesting framework element has the property set to true.
            if ((null != sender) && (false == TransformEnterToTab.GetIsEnabled(obj)))
            {
                return;
            }

            // OriginalSource is the element that has focus, so focus moves on from it and not from
            // the element holding the property.
            FrameworkElement element = e.OriginalSource as FrameworkElement;

            if (e.Key == Key.Return)
            {
                // Enter is left alone on combo box items and buttons, so it still selects the item
                // or presses the button.
                if ((element is ComboBoxItem) || (element is Button))
                {
                    return;
                }

                // Marked as handled before focus moves, so the control never sees the Enter key.
                e.Handled = true;
                element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }

            // Escape undoes the last edit in a text box; it is handled only when something could
            // be undone.
            if ((e.Key == Key.Escape) && (element is TextBox))
            {
                TextBox txtBox = element as TextBox;
                if (txtBox.CanUndo)
                {
                    txtBox.Undo();
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Changes the event listening behaviour.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void IsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement element = d as FrameworkElement;
            if (null == element)
            {
                return;
            }

            // Detach before attach, so switching from true to false still leaves exactly one
            // handler.
            if (null != e.OldValue)
            {
                element.PreviewKeyDown -= TransformEnterToTab.element_PreviewKeyDown;
            }

            // Any non-null value, including false, attaches the handler; the handler then checks
            // the value itself.
            if (null != e.NewValue)
            {
                element.PreviewKeyDown += TransformEnterToTab.element_PreviewKeyDown;
            }
        }

        #endregion Implementation
    }
}
