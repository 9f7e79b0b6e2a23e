using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    public class WindowContextHelper
    {
        [Obsolete("Use WindowContext.Instance instead.")]
        public static WindowContext GetWindowContext()
        {
            return WindowContext.Instance;
        }

        /// <summary>
        /// Gets the first window of the application. Returns null if the application has no window.
        /// </summary>
        /// <param name="element">The control that is checked against the window.</param>
        /// <returns>The first window. Null if not found.</returns>
        /// <exception cref="System.Exception">Thrown when the control is found in the visual tree but not in the logical tree</exception>
        public static Window GetParentWindow(UIElement element)
        {
            // Application.Current is null when no WPF application object exists, so there are no
            // windows to search.
            if (Application.Current == null)
            {
                // should only be in unit tests when we don't have a ui thread
                return null;
            }

            foreach (var item in Application.Current.Windows)
            {
                var window = item as Window;
                if (window != null)
                {
                    // All three tree checks run for every window, so large windows cost two full
                    // recursive walks even when the result is unused.
                    var visualRes = element.IsDescendantOf(window);
                    var testVisual = FindInVisualTree(window, element);
                    var testLogical = FindInLogicalTree(window, element);
                    // Only when the element is a visual descendant of this window is the tree
                    // consistency checked; a visual hit with no logical hit throws.
                    if (visualRes == true)
                    {
                        if (testVisual == true &&
                        testLogical == false)
                        {
                            // exception: visual tree and logical tree are not in sync
                            throw new Exception();
                        }
                    }
                    // The first Window in Application.Current.Windows is returned whether or not
                    // it contains the element, so callers always get that first window when one
                    // exists.
                    return window;
                }
            }
            return null;
        }

        /// <summary>
        /// Find an UI element in the visual tree.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="element">The element to look for.</param>
        /// <returns>True when element belongs the visual tree of parent</returns>
        private static bool FindInVisualTree(DependencyObject parent, DependencyObject element)
        {
            if (parent == null)
            {
                return false;
            }
            if (element == parent)
            {
                return true;
            }
            
            // iterate over children
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                var test = FindInVisualTree(child, element);
                if (test == true)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Find an UI element in the logical tree.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="element">The element to look for.</param>
        /// <returns>True when element belongs the logical tree of parent</returns>
        private static bool FindInLogicalTree(DependencyObject parent, DependencyObject element)
        {
            if (parent == null)
            {
                return false;
            }
            if (element == parent)
            {
                return true;
            }
            
            // iterate over children
            foreach (var child in LogicalTreeHelper.GetChildren(parent).OfType<DependencyObject>())
            {
                var test = FindInLogicalTree(child, element);

                if (test == true)
                {
                    return true;
                }
            }
            return false;
        }

        public static Shell GetShell()
        {
            if (Application.Current == null)
            {
                return null;
            }
            // The loop body returns on the first element, so only the first window is ever
            // inspected; if it is not a Shell, null is returned.
            foreach (Window item in Application.Current.Windows)
            {
                return item as Shell;
            }
            return null;
        }

        /// <summary>
        /// Bind the target to always display the current GcAnalyzer.
        /// </summary>
        public static void BindToCurrentAnalyzer(FrameworkElement target)
        {
            BindingHelper.SetBinding(target, FrameworkElement.DataContextProperty,
                WindowContext.Instance, "CurrentAnalyzer");
        }

        /// <summary>
        /// Binds to current application.
        /// </summary>
        /// <param name="target">The target.</param>
        public static void BindToCurrentApplication(FrameworkElement target)
        {
            BindingHelper.SetBinding(target, FrameworkElement.DataContextProperty,
                WindowContext.Instance, "CurrentApplication");
        }

        /// <summary>
        /// Legacy implementation.
        /// </summary>
        public static void SetBinding(DependencyObject target, DependencyProperty targetProp, object source, string path)
        {
            BindingHelper.SetBinding(target, targetProp,
                source, path);
        }
    }
}
