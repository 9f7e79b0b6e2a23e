/*
 * Shows the current application's pressure controllers in a grid filtered by the shared train
 * filter, next to a property viewer with application, system and hardware-id property sets. The
 * constructor links the property commands to a group of toggle buttons. When a window context
 * exists, it then calls initBindings and subscribes to application changes. Through
 * INavigationAware, Activate can make a controller chosen by its integer Id the current item of
 * the grid's view. That only works once initBindings has bound the grid to the source's View.
 */
using System;
using System.Windows.Input;
using Xceed.Wpf.DataGrid;
using Siemens.MelveTra.GC.BusinessLogic;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using System.Windows.Data;
using System.Windows;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for AppHWPressControllerPage.xaml
    /// </summary>
    public partial class AppHWPressControllerPage : System.Windows.Controls.UserControl, INavigationAware
    {

        /// <summary>
        /// The grid binds to this source's View once, so an application change only reassigns
        /// Source.
        /// </summary>
        DataGridCollectionViewSource _dgcvs = new DataGridCollectionViewSource();

        public AppHWPressControllerPage()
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
                    // Each property command checks its own button within the group and replaces
                    // the viewer's list with one found by resource key on this control.
                    PropViewer.VisibleProperties = PropViewResources.GetPropViewList(this, "AppPressControllerPropViewArray");
                }
            ));
            CommandBindings.Add(new System.Windows.Input.CommandBinding
            (PropViewCommands.SystemPropertiesCommand,
                (sender2, e2) =>
                {
                    // Toggle the button
                    ToggleButtonEx.Group(SysButton, toggleButtons).Checked = true;
                    // Unlike the I/O pages, the system view here uses a single resource list.
                    PropViewer.VisibleProperties = PropViewResources.GetPropViewList(this, "AppPressControllerSystemPropViewArray");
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

            var currentCtx = WindowContext.Instance;
            // With no context at construction, nothing is bound or subscribed, and
            // Activate later finds no view.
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
        /// handler.
        /// </summary>
        private void initBindings(WindowContext ctx)
        {
            if (ctx.CurrentApplication != null)
            {
                _dgcvs.Source = ctx.CurrentApplication.ApplicationHardware.PressureControllerList;
            }
            else
            {
                // With no current application the source is cleared, so controllers from an
                // earlier application do not stay in the grid.
                _dgcvs.Source = null;
            }
            // This page filters with TrainFilter.Global, not the hardware filter used by the I/O
            // pages, so its rows follow train filter changes.
            _dgcvs.Filter += TrainFilter.Global.Filter;
            TrainFilter.Global.PropertyChanged += (s, e) =>
            {
                try
                {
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
                _dgcvs.Source = ap.ApplicationHardware.PressureControllerList;
            }
            else
            {
                _dgcvs.Source = null;
            }
            // After the source is swapped, the application property view is selected again.
            PropViewCommands.ApplicationPropertiesCommand.Execute(null, this);
        }
        /// <summary>
        /// Accepts only a boxed int Id and ignores any other argument. For example, Activate(7)
        /// walks the source collection in order, stops at the first controller whose Id is 7, and
        /// makes it the current item. If no controller matches, the current item stays as it was.
        /// </summary>
        public void Activate(object argument)
        {
            if (argument is int)
            {
                int selectedItem = (int)argument;

                var dg = objectPicker.DataGrid;

                // Returns early when ItemsSource is not a DataGridCollectionView, for example when
                // no binding has been set.
                var odp = (dg.ItemsSource as DataGridCollectionView);
                if (odp == null)
                {
                    return;
                }

                // Get the selected item
                GcPressureController pressureController = null;
                // The loop searches SourceCollection, the unfiltered list, so a controller hidden
                // by the train filter can still be matched. Each element is cast to
                // GcPressureController.
                foreach (GcPressureController pc in odp.SourceCollection)
                {
                    if (pc.Id == selectedItem)
                    {
                        pressureController = pc;
                        break;
                    }
                }
                if (pressureController != null)
                {
                    // Moving the current item on the view is what selects the controller in the
                    // grid.
                    odp.MoveCurrentTo(pressureController);
                }
            }
        }

    }

}
