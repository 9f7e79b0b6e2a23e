namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Controls;
    using Siemens.MelveTra.GC.CommonUtilities;

    /// <summary>
    /// Helper class for going around the fact that the property changed event doesn't work for attached properties
    /// </summary>
    public class BindingHelper
    {
        /// <summary>
        /// Sets the binding.
        /// </summary>
        /// <param name="target">The instance with the dependency property.</param>
        /// <param name="targetProp">The dependency property on target.</param>
        /// <param name="source">The binding source.</param>
        /// <param name="path">The property path of the binding</param>
        /// <remarks>This <em>overrides</em> an attached binding!</remarks>
        public static void SetBinding(DependencyObject target, DependencyProperty targetProp, object source, string path)
        {
            // The tracer is created on every call, so each call pays for it even when no exception
            // occurs.
            var logger = new CS3Trace(null);
            try
            {
                Binding binding = new Binding();
                binding.Source = source;
                binding.Path = new PropertyPath(path);
                // OneWay, so changes made to the target never flow back to the source.
                binding.Mode = BindingMode.OneWay;
                BindingOperations.SetBinding(target, targetProp, binding);
            }
            catch (Exception e)
            {
                // silent, but logged
                logger.LogException(e);
            }
        }

        /// <summary>
        /// Sets the TwoWay binding.
        /// </summary>
        /// <param name="target">The instance with the dependency property.</param>
        /// <param name="targetProp">The dependency property on target.</param>
        /// <param name="source">The binding source.</param>
        /// <param name="path">The property path of the binding</param>
        /// <remarks>This <em>overrides</em> an attached binding!</remarks>
        public static void SetTwoWayBinding(DependencyObject target, DependencyProperty targetProp, DependencyObject source, string path)
        {
            // Unlike SetBinding, this variant does not catch exceptions, so a bad path or property
            // surfaces to the caller.
            Binding binding = new Binding();
            binding.Source = source;
            binding.Path = new PropertyPath(path);
            binding.Mode = BindingMode.TwoWay;
            BindingOperations.SetBinding(target, targetProp, binding);
        }
    }
}
