/*
 * Exposes the window context's current analyzer and current application as two dependency
 * properties on the control. One-way bindings set up in the constructor keep both properties in
 * step with the context. The control is its own data context, so its XAML can bind to them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Xceed.Wpf.DataGrid;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for ResultStorageStateUserControl.xaml
    /// </summary>
    public partial class ResultStorageStateUserControl : UserControl
    {

        // Using a DependencyProperty as the backing store for CurrentAnalyzer.  This enables animation, styling, binding, etc...
        private static readonly DependencyProperty currentAnalyzerProperty =
            DependencyProperty.Register("CurrentAnalyzer", typeof(GcAnalyzer), typeof(ResultStorageStateUserControl));


        // Using a DependencyProperty as the backing store for CurrentApplication.  This enables animation, styling, binding, etc...
        private static readonly DependencyProperty currentApplicationProperty =
            DependencyProperty.Register("CurrentApplication", typeof(GcApplication), typeof(ResultStorageStateUserControl));

                
        /// <summary>
        /// Setting either property locally replaces its one-way binding, after which it no longer
        /// follows the window context.
        /// </summary>
        public GcAnalyzer CurrentAnalyzer
        {
            get { return (GcAnalyzer)GetValue(currentAnalyzerProperty); }
            set { SetValue(currentAnalyzerProperty, value); }
        }


        public GcApplication CurrentApplication
        {
            get { return (GcApplication)GetValue(currentApplicationProperty); }
            set { SetValue(currentApplicationProperty, value); }
        }

        public ResultStorageStateUserControl()
        {
            InitializeComponent();
            DataContext = this;
            // Both bindings read from the shared window context instance, and one-way mode carries
            // changes only from the context into the control.
            Binding binding = new Binding("CurrentAnalyzer")
            {
                Source = WindowContext.Instance,
                Mode = BindingMode.OneWay
            };
            BindingOperations.SetBinding(this, currentAnalyzerProperty, binding);
            
            binding = new Binding("CurrentApplication")
            {
                Source = WindowContext.Instance,
                Mode = BindingMode.OneWay
            };
            BindingOperations.SetBinding(this, currentApplicationProperty, binding);
        }
    }
}
