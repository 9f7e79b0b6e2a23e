/*
 * Shows the current application's digital outputs in a filterable grid, next to a property viewer
 * with application, system and hardware-id property sets, and lets the user toggle the selected
 * output. The constructor links the property-view commands to a group of toggle buttons and adds
 * the Toggle and Limit command handlers. When a window context exists, it then calls initBindings
 * and subscribes to application changes. initBindings points a DataGridCollectionViewSource at the
 * output list, applies the shared hardware filter, refreshes when it changes, and binds the grid
 * to the source's View. On each application change the source is pointed at the new list and the
 * application property view is selected again.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Xceed.Wpf.DataGrid;
using Siemens.MelveTra.GC.BusinessLogic;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for AppHWDigitalOutputPage.xaml
    /// </summary>
    public partial class AppHWDigitalOutputPage : System.Windows.Controls.UserControl
    {        
        /// <summary>
        /// Static, so all instances of this page share one command object, and each page's binding
        /// in the constructor handles it.
        /// </summary>
        private static RoutedUICommand modifyLimit = new RoutedUICommand("Limit", "Limit", typeof(AppHWDigitalOutputPage));

        public static RoutedUICommand ModifyLimit
        {
            get { return modifyLimit; }
        }

        /// <summary>
        /// The grid binds to this source's View once, so later changes only reassign Source.
        /// </summary>
        DataGridCollectionViewSource _dgcvs = new DataGridCollectionViewSource();

        public AppHWDigitalOutputPage()
        {          
            InitializeComponent();

            Loaded += (sender, e) =>
            {
 
            };

           
            Unloaded += (sender, e) =>
            {

            };

            // The Toggle handler captures the grid and reads its ItemsSource when the command
            // runs, not when the page is built.
            var dg = objectPicker.DataGrid;

            // Tell the toggle buttons that we are the parent of the group.
            var toggleButtons = new System.Collections.Generic.List<System.Windows.Controls.Primitives.ToggleButton>() { SysButton, AppButton, HWIdButton };
            // Bind Property Commands
            CommandBindings.Add(new System.Windows.Input.CommandBinding
            (PropViewCommands.ApplicationPropertiesCommand,
                (sender2, e2) =>
                {
                    // Toggle the button
                    ToggleButtonEx.Group(AppButton, toggleButtons).Checked = true;
                    // Each property command checks its own button within the group and replaces
                    // the viewer's list with one found by resource key on this control.
                    PropViewer.VisibleProperties = PropViewResources.GetPropViewList(this, "AppDigitalOutputAndValvesPropViewArray");
                }
            ));
            CommandBindings.Add(new System.Windows.Input.CommandBinding
            (PropViewCommands.SystemPropertiesCommand,
                (sender2, e2) =>
                {
                    // Toggle the button
                    ToggleButtonEx.Group(SysButton, toggleButtons).Checked = true;
                    // The system view joins the output-specific system list and the shared
                    // additional system I/O list, in that order.
                    var pList = new System.Collections.Generic.List<PropView>();
                    pList.AddRange(PropViewResources.GetPropViewList(this, "AppDigitalOutputAndValvesSystemPropViewArray"));
                    pList.AddRange(PropViewResources.GetPropViewList(this, "AppSysIoAdditionalPropViewArray"));
                    PropViewer.VisibleProperties = pList.ToArray();
                }
            ));
            CommandBindings.Add(new System.Windows.Input.CommandBinding
            (PropViewCommands.HardwareIdPropertiesCommand,
                (sender2, e2) =>
                {
                    // Toggle the button                        
                    ToggleButtonEx.Group(HWIdButton, toggleButtons).Checked = true;
                    PropViewer.VisibleProperties = PropViewResources.GetPropViewList(this, "HardwareIdDecodedPropViewArray");
                }
            ));


            // Toggle works on the view's current item. It returns when ItemsSource is not a
            // DataGridCollectionView, and does nothing when the current item is null or not a
            // GcDigitalOutput.
            CommandBindings.Add(new CommandBinding(PropViewCommands.ToggleCommand,
                (sender, e) =>
                {
                    var trace = this.CS3Trace();
                    var odp = (dg.ItemsSource as DataGridCollectionView);
                    if (odp == null)
                    {
                        return;
                    }

                    var gc = odp.CurrentItem as GcDigitalOutput;
                    if (gc != null)
                    {
                        // The trace entry is written only when an output is actually toggled.
                        trace.InfoHigh(buttonPressed => "[Toggle] of GcDigitalOutput in UI");
                        gc.Toggle();
                    }
                }));

            CommandBindings.Add(new CommandBinding(ModifyLimit,
                (sender, e) =>
                {
                    var trace = this.CS3Trace();
                    trace.InfoHigh(buttonPressed => "[Limit] of GcDigitalOutput in UI");
                }));

            var currentCtx = WindowContext.Instance;
            // With no context at construction, nothing is bound or subscribed, and
            // the page stays empty even after an application loads.
            if (currentCtx == null)
            {
                return;
            }

            // The first fill happens here, before the subscription, so later changes go through
            // ctx_ApplicationChanged.
            initBindings(currentCtx);
            currentCtx.ApplicationChanged += ctx_ApplicationChanged;
        }

        /// <summary>
        /// Call once per page: each call adds one more Filter handler and one more PropertyChanged
        /// handler on the shared filter.
        /// </summary>
        private void initBindings(WindowContext ctx)
        {
            if (ctx.CurrentApplication != null)
            {
                _dgcvs.Source = ctx.CurrentApplication.ApplicationHardware.DigitalOutputList;
            }
            else
            {
                // With no current application the source is cleared, so no outputs from an earlier
                // application stay in the grid.
                _dgcvs.Source = null;
            }
            // HWFilter.Global is shared, so its changes re-run this page's filter through the
            // Refresh below.
            _dgcvs.Filter += HWFilter.Global.Filter;
            HWFilter.Global.PropertyChanged += (s, e) =>
            {
                try
                {
                    // This check skips the refresh when no view exists yet.
                    if (_dgcvs.View != null)
                    {
                        _dgcvs.View.Refresh();
                    }
                }
                catch (Exception exception)
                {
                    // The error is logged and not rethrown, so it does not escape from the shared
                    // filter's event.
                    var trace = this.CS3Trace();
                    trace.Error(Exception => exception.Message);
                }
            };

            // Binding to the View path lets the grid follow the new view that appears whenever
            // Source is reassigned.
            Binding b = new Binding();
            b.Source = _dgcvs;
            b.Path = new PropertyPath("View");
            System.Windows.Data.BindingOperations.SetBinding(objectPicker.DataGrid, System.Windows.Controls.ItemsControl.ItemsSourceProperty, b);
            // Running the command on this control makes the application property view the starting
            // state.
            PropViewCommands.ApplicationPropertiesCommand.Execute(null, this);
        }

        // The application has been changed, but the object has not been swaped out.  Need to fix the object bindings.
        private void ctx_ApplicationChanged(object sender, EventArgs e)
        {
            var ap = WindowContext.Instance.CurrentApplication;
            if (ap != null)
            {
                _dgcvs.Source = ap.ApplicationHardware.DigitalOutputList;
            }
            else
            {
                _dgcvs.Source = null;
            }
            // After the source is swapped, the application property view is selected again.
            PropViewCommands.ApplicationPropertiesCommand.Execute(null, this);
        }
    }
}
