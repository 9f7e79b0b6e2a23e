/*
 * Shows the temperature controllers of the current application in a picker grid, next to a
 * property viewer. Three routed commands switch the viewer between application, system and
 * hardware-id property lists. The grid's items come from a collection view source that is fed by
 * the current application's temperature controller list and filtered by the global train filter.
 * When the current application changes, only that source is swapped. The command bindings must
 * exist before the binding setup runs, because that setup executes the application properties
 * command on this page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using System.Windows.Input;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using System.Windows.Data;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for AppHWTempControllerPage.xaml
    /// </summary>
    public partial class AppHWTempControllerPage : System.Windows.Controls.UserControl, INavigationAware
    {

        /// <summary>
        /// The grid binds to this object's View rather than to the list itself. Replacing Source
        /// therefore produces a new view that the grid picks up without being rebound.
        /// </summary>
        private Xceed.Wpf.DataGrid.DataGridCollectionViewSource _dgcvs = new Xceed.Wpf.DataGrid.DataGridCollectionViewSource();
        public AppHWTempControllerPage()
        {
            this.InitializeComponent();

            this.Loaded += delegate(object sender, System.Windows.RoutedEventArgs e)
            {

            };

            this.Unloaded += delegate(object sender, System.Windows.RoutedEventArgs e)
            {
            };

            // The three command handlers share this list, so checking one button is done within
            // the same group of three.
            var toggleButtons = new List<System.Windows.Controls.Primitives.ToggleButton>() { SysButton, AppButton, HWIdButton };

            // All three handlers work the same way: check their own button, then replace
            // PropViewer's visible properties with the list found under their resource key. Only
            // the button and the key differ.
            this.CommandBindings.Add(new CommandBinding(PropViewCommands.ApplicationPropertiesCommand, delegate(object sender, ExecutedRoutedEventArgs e)
            {
                ToggleButtonEx.Group(AppButton, toggleButtons).Checked = true;
                PropViewer.VisibleProperties = PropViewResources.GetPropViewList(this, "AppTempControllerPropViewArray");
            }));
            this.CommandBindings.Add(new CommandBinding(PropViewCommands.SystemPropertiesCommand, delegate(object sender, ExecutedRoutedEventArgs e)
            {
                ToggleButtonEx.Group(SysButton, toggleButtons).Checked = true;
                PropViewer.VisibleProperties = PropViewResources.GetPropViewList(this, "AppTempControllerSystemPropViewArray");
            }));
            this.CommandBindings.Add(new CommandBinding(PropViewCommands.HardwareIdPropertiesCommand, delegate(object sender, ExecutedRoutedEventArgs e)
            {
                ToggleButtonEx.Group(HWIdButton, toggleButtons).Checked = true;
                PropViewer.VisibleProperties = PropViewResources.GetPropViewList(this, "HardwareIdDecodedPropViewArray");
            }));

            // Without a window context the page gets no item source, no filter and no initial
            // property view. The command bindings above still work.
            WindowContext ctx = WindowContext.Instance;
            if (ctx == null)
                return;

            initBindings(ctx);
            // This is subscribed after initBindings, so the first load is done directly and later
            // application switches go through ctx_ApplicationChanged.
            ctx.ApplicationChanged += ctx_ApplicationChanged;
        }

        private void initBindings(WindowContext ctx)
        {
            // A null current application leaves the grid empty instead of failing on the hardware
            // lookup.
            if (ctx.CurrentApplication != null)
                _dgcvs.Source = ctx.CurrentApplication.ApplicationHardware.TemperatureControllerList;
            else
                _dgcvs.Source = null;
            // The filter and the refresh handler below are attached only here. Because the
            // constructor calls initBindings once, each is added once.
            _dgcvs.Filter += Siemens.MelveTra.GC.PresentationLogic.BaseUserControls.TrainFilter.Global.Filter;
            // Refreshing the view when the global filter's properties change makes the new filter
            // criteria take effect on the grid. If the refresh throws, only the message is traced
            // and the exception is not rethrown.
            Siemens.MelveTra.GC.PresentationLogic.BaseUserControls.TrainFilter.Global.PropertyChanged +=
                delegate(object s, System.ComponentModel.PropertyChangedEventArgs e)
                {
                    try
                    {
                        if (_dgcvs.View != null)
                            _dgcvs.View.Refresh();
                    }
                    catch (Exception ex)
                    {
                        this.CS3Trace().Error(Exception => ex.Message);
                    }
                };

            System.Windows.Data.Binding newItemsSourceBinding = new System.Windows.Data.Binding();
            newItemsSourceBinding.Source = _dgcvs;
            newItemsSourceBinding.Path = new System.Windows.PropertyPath("View");
            BindingOperations.SetBinding(objectPicker.DataGrid, ItemsControl.ItemsSourceProperty, newItemsSourceBinding);
            // This goes through the command binding added in the constructor, which is why those
            // bindings are registered first. It makes application properties the default view.
            PropViewCommands.ApplicationPropertiesCommand.Execute(null, this);

        }
        /// <summary>
        /// Only the source is replaced. The filter, the refresh handler and the grid binding from
        /// initBindings stay in place, and the viewer is reset to application properties.
        /// </summary>
        void ctx_ApplicationChanged(object sender, System.EventArgs e)
        {
            var app = WindowContext.Instance.CurrentApplication;
            if (app != null)
                _dgcvs.Source = app.ApplicationHardware.TemperatureControllerList;
            else
                _dgcvs.Source = null;
            PropViewCommands.ApplicationPropertiesCommand.Execute(null, this);
        }
        #region INavigationAware Members

        /// <summary>
        /// Arguments that are not ints are ignored. For an int, the method takes the first
        /// controller in the unfiltered source collection whose Id matches and makes it current.
        /// For example, argument 7 selects the controller with Id 7. If there is no match or no
        /// view yet, the selection is left unchanged.
        /// </summary>
        public void Activate(object argument)
        {
            if (argument is int)
            {
                int altId = (int)argument;
                // ItemsSource holds the bound View. Until the binding has a value, this cast
                // yields null and the method returns.
                var view = objectPicker.DataGrid.ItemsSource as Xceed.Wpf.DataGrid.DataGridCollectionView;
                if (view == null)
                    return;

                Siemens.MelveTra.GC.Model.GcTemperatureController controller = null;
                // The foreach casts every item to GcTemperatureController, so any other item type
                // in the source would throw here.
                foreach (Siemens.MelveTra.GC.Model.GcTemperatureController c in view.SourceCollection)
                {
                    if (c.Id == altId)
                    {
                        controller = c;
                        break;
                    }
                }

                if (controller != null)
                {
                    view.MoveCurrentTo(controller);
                }
            }
        }

        #endregion
    }
}
