/*
 * Static WPF helpers for the dispatcher and the visual tree. Two methods flush queued dispatcher
 * work by synchronously invoking an empty delegate at a chosen priority, and one climbs the visual
 * tree.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using System.Threading;

namespace UiCommon
{
    public static class UiHelper
    {
        /// <summary>
        /// This method allows for marked msg(s) to be processed/displayed 
        /// immediately before continueing to run the current method.
        /// </summary>
        public static void DoEvents()
        {
            // A thread without a dispatcher gets null here, so the call does nothing.
            Dispatcher d = Dispatcher.FromThread(Thread.CurrentThread);
            if (d != null)
                d.Invoke(DispatcherPriority.Background, new ThreadStart(delegate { }));
        }

        public static T FindVisualParent<T>(UIElement element) where T : UIElement
        {
            // Starts with the element itself, so an element already of type T is returned. The
            // climb ends with null at the root or at a parent that is not a UIElement.
            UIElement parent = element;
            while (parent != null)
            {
                T correctlyTyped = parent as T;
                if (correctlyTyped != null)
                {
                    return correctlyTyped;
                }

                parent = VisualTreeHelper.GetParent(parent) as UIElement;
            }
            return null;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private static Action EmptyDelegate = delegate() { };
        public static void Refresh(this UIElement uiElement)
        {
            uiElement.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
        }
    }
}
