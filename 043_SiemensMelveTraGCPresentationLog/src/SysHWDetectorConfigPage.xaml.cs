/*
 * Lists the current analyzer's system hardware detector configurations in a picker grid, next to a
 * property viewer. Two routed commands switch that viewer between system and hardware-id
 * properties. initBindings refreshes four list-provider resources, points the collection view
 * source at the analyzer's detector list, binds the grid to the source's view and selects system
 * properties. It runs at construction and again on every analyzer change, and a filter keeps only
 * detector configuration items.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for SysHWDetectorConfigPage.xaml
    /// </summary>
    public partial class SysHWDetectorConfigPage : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// The filter is attached once in the constructor, while initBindings may replace Source
        /// many times.
        /// </summary>
        private Xceed.Wpf.DataGrid.DataGridCollectionViewSource _dgcvs = new Xceed.Wpf.DataGrid.DataGridCollectionViewSource();
        public SysHWDetectorConfigPage()
        {
            this.InitializeComponent();

            this.Loaded += delegate(object sender, RoutedEventArgs e)
            {

            };

            this.Unloaded += delegate(object sender, RoutedEventArgs e)
            {
            };

            // This page has only two view buttons, so the group holds just the system and
            // hardware-id buttons.
            var toggleButtons = new List<System.Windows.Controls.Primitives.ToggleButton>() { SysButton, HWIdButton };

            this.CommandBindings.Add(new CommandBinding(PropViewCommands.SystemPropertiesCommand, delegate(object sender, ExecutedRoutedEventArgs e)
            {
                ToggleButtonEx.Group(SysButton, toggleButtons).Checked = true;
                PropViewer.VisibleProperties = PropViewResources.GetPropViewList(this, "SysDetectorConfigurationPropViewArray");
            }));
            this.CommandBindings.Add(new CommandBinding(PropViewCommands.HardwareIdPropertiesCommand, delegate(object sender, ExecutedRoutedEventArgs e)
            {
                ToggleButtonEx.Group(HWIdButton, toggleButtons).Checked = true;
                PropViewer.VisibleProperties = PropViewResources.GetPropViewList(this, "HardwareIdDecodedPropViewArray");
            }));


            // The command bindings are added before this point because initBindings executes
            // SystemPropertiesCommand against this page.
            WindowContext ctx = WindowContext.Instance;
            if (ctx != null)
            {
                initBindings(ctx);
                ctx.AnalyzerChanged += ctx_AnalyzerChanged;
            }
            // This is outside the context check, so it is attached exactly once and also applies
            // to a source set on a later analyzer change.
            _dgcvs.Filter += new FilterEventHandler(dgcvs_Filter);
        }

        private void initBindings(WindowContext ctx)
        {
            // Keys missing from Resources, or holding something other than an ObjectDataProvider,
            // are skipped. Refresh makes each provider run its query again, so these lists follow
            // the newly selected analyzer.
            var arr = new[] { "AnalogInputListProvider", "AnalogOutputListProvider", "DigitalInputListProvider", "DigitalOutputListProvider" };
            foreach (var item in arr)
            {
                var odp = this.Resources[item] as ObjectDataProvider;
                if (odp != null)
                    odp.Refresh();
            }

            // A null current analyzer leaves the grid empty.
            if (ctx.CurrentAnalyzer != null)
                _dgcvs.Source = ctx.CurrentAnalyzer.SystemHardware.SystemHardwareDetectorList;
            else
                _dgcvs.Source = null;

            //(SystemDetectorSelectionUserControl).DataGrid.ItemsSource <= view 
            System.Windows.Data.Binding newItemsSourceBinding = new System.Windows.Data.Binding();
            newItemsSourceBinding.Source = _dgcvs;
            newItemsSourceBinding.Path = new System.Windows.PropertyPath("View");
            // Each call sets the binding again on the same property, replacing the earlier one.
            BindingOperations.SetBinding(objectPicker.DataGrid, System.Windows.Controls.ItemsControl.ItemsSourceProperty, newItemsSourceBinding);
            PropViewCommands.SystemPropertiesCommand.Execute(null, this);
        }

        /// <summary>
        /// Starts from rejection, so null items and objects of any other type stay hidden. Only
        /// GcSystemDetectorConfiguration instances are shown.
        /// </summary>
        private void dgcvs_Filter(object sender, FilterEventArgs e)
        {
            e.Accepted = false;
            var item = e.Item as Siemens.MelveTra.GC.Model.GcSystemDetectorConfiguration;
            if (item != null)
                e.Accepted = true;
        }

        /// <summary>
        /// Reruns the whole setup, using the sender cast to WindowContext as the context.
        /// </summary>
        void ctx_AnalyzerChanged(object sender, System.EventArgs e)
        {
            initBindings(sender as WindowContext);
        }
    }
}
