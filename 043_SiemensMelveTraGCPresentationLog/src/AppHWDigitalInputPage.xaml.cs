/*
 * Shows the current application's digital inputs in a filterable grid, next to a property viewer
 * that can switch between application, system and hardware-id property sets. The constructor links
 * the three property-view commands to a group of toggle buttons. When a window context exists, it
 * then calls initBindings and subscribes to application changes. initBindings points a
 * DataGridCollectionViewSource at the input list, applies the shared hardware filter, refreshes
 * when that filter changes, and binds the grid to the source's View. On each application change
 * the source is pointed at the new list and the application property view is selected again.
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
    /// Interaction logic for AppHWDigitalInputPage.xaml
    /// </summary>
    public partial class AppHWDigitalInputPage : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Static, so every instance of this page shares one command object, and each page's
        /// binding in the constructor handles it for that page.
        /// </summary>
        private static RoutedUICommand modifyLimit = new RoutedUICommand("Limit", "Limit", typeof(AppHWDigitalInputPage));

        public static RoutedUICommand ModifyLimit
        {
            get { return modifyLimit; }
        }


        /// <summary>
        /// The grid binds to this source's View once, so later changes only reassign Source and
        /// never touch the grid binding itself.
        /// </summary>
        DataGridCollectionViewSource _dgcvs = new DataGridCollectionViewSource();

        public AppHWDigitalInputPage()
        {          
            InitializeComponent();

            Loaded += (sender, e) =>
            {
            };


            Unloaded += (sender, e) =>
            {
            };

            // Tell the toggle buttons that we are the parent of the group.
            var toggleButtons = new System.Collections.Generic.List<System.Windows.Controls.Primitives.ToggleButton>() { SysButton, AppButton, HWIdButton };
            // Bind Property Commands
            CommandBindings.Add(new System.Windows.Input.CommandBinding
            (PropViewCommands.ApplicationPropertiesCommand,
                (sender2, e2) =>
                {
                    // Toggle the button
                    ToggleButtonEx.Group(AppButton, toggleButtons).Checked = true;
                    // Each property command does the same two steps: it checks its own button
                    // within the group and replaces the viewer's property list with one found by
                    // resource key on this control.
                    PropViewer.VisibleProperties = PropViewResources.GetPropViewList(this, "AppDigitalInputPropViewArray");
                }
            ));
            CommandBindings.Add(new System.Windows.Input.CommandBinding
            (PropViewCommands.SystemPropertiesCommand,
                (sender2, e2) =>
                {
                    // Toggle the button
                    ToggleButtonEx.Group(SysButton, toggleButtons).Checked = true;
                    // The system view joins two resource lists in order: first the input-specific
                    // system properties, then the additional system I/O properties, which use the
                    // same key as the output page.
                    var pList = new System.Collections.Generic.List<PropView>();
                    pList.AddRange(PropViewResources.GetPropViewList(this, "AppDigitalInputSystemPropViewArray"));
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

            CommandBindings.Add(new CommandBinding(ModifyLimit,
                (sender, e) =>
                {
                    var trace = this.CS3Trace();
                    trace.InfoHigh(buttonPressed => "[Limit] of GcDigitalInput in UI");

                }));

            // With no context at construction, the page returns before binding,
            // filtering and subscribing, so it stays empty even if an application is loaded later.
            var currentCtx = WindowContext.Instance;
            if (currentCtx == null)
            {
                return;
            }

            // initBindings runs before the subscription, so the first fill happens here and only
            // later changes go through ctx_ApplicationChanged.
            initBindings(currentCtx);
            currentCtx.ApplicationChanged += ctx_ApplicationChanged;
        }

        /// <summary>
        /// Call once per page: each call adds one more Filter handler and one more PropertyChanged
        /// handler.
        /// </summary>
        private void initBindings(WindowContext ctx)
        {
            if (ctx.CurrentApplication != null)
            {
                _dgcvs.Source = ctx.CurrentApplication.ApplicationHardware.DigitalInputList;
            }
            else
            {
                // With no current application the source is cleared, so the grid does not keep
                // rows from an earlier application.
                _dgcvs.Source = null;
            }
            // HWFilter.Global is one shared object, so a change to it re-runs this page's filter
            // through the Refresh below.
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
                    // The error is logged and not rethrown, so it does not escape from inside the
                    // shared filter's PropertyChanged event.
                    var trace = this.CS3Trace();
                    trace.Error(Exception => exception.Message);
                }
            };

            // Binding to the View path, not to a fixed view object, lets the grid follow the new
            // view the source builds whenever Source is reassigned.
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
                _dgcvs.Source = ap.ApplicationHardware.DigitalInputList;
            }
            else
            {
                _dgcvs.Source = null;
            }
            // After the source is swapped, the application property view is selected again,
            // whichever view was shown before.
            PropViewCommands.ApplicationPropertiesCommand.Execute(null, this);
        }
    }
}
