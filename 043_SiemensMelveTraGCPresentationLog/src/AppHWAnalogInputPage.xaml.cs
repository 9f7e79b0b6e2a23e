/*
 * Shows the current application's analog inputs in a filterable grid, next to a property viewer
 * whose visible property set is switched by four grouped toggle buttons through routed commands.
 * The constructor registers the command bindings first. When a shared window context exists, it
 * then binds the grid to a collection view source and subscribes to application changes. That view
 * source is the shared state: each change swaps its Source to the new application's analog input
 * list, and a binding carries its View to the grid's ItemsSource. A global filter decides which
 * items appear and triggers a refresh whenever its properties change.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Xceed.Wpf.DataGrid;
using _MODEL_ = Siemens.MelveTra.GC.Model;
using System.Collections.Generic;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    // Interaction logic for AppHWAnalogInputPage.xaml
    public partial class AppHWAnalogInputPage : UserControl
    {
        /// <summary>
        /// These routed commands belong to this page; XAML elements can invoke them, and the
        /// bindings registered in the constructor handle them.
        /// </summary>
        public static RoutedUICommand ModifyLimitCommand { get { return modifyLimitCommand; } }
        static RoutedUICommand modifyLimitCommand = new RoutedUICommand("Limit", "Limit", typeof(AppHWAnalogInputPage));
        public static RoutedUICommand AveragingCommand { get { return averagingCommand; } }
        static RoutedUICommand averagingCommand = new RoutedUICommand("Averaging", "Averaging", typeof(AppHWAnalogInputPage));
        public static RoutedUICommand RunManualAveragingCommand { get { return runManualAveragingCommand; } }
        static RoutedUICommand runManualAveragingCommand = new RoutedUICommand("Toggle manual averaging", "Toggle manual averaging", typeof(AppHWDetectorPage));

        /// <summary>
        /// Holds the current analog input list; replacing its Source produces a new View, and the
        /// grid's ItemsSource is bound to that View.
        /// </summary>
        Xceed.Wpf.DataGrid.DataGridCollectionViewSource _dgcvs = new DataGridCollectionViewSource();

        public AppHWAnalogInputPage()
        {
            this.InitializeComponent();

            this.Loaded += delegate { };
            this.Unloaded += delegate { };


            // These four toggle buttons act as one group: each property command checks its own
            // button through ToggleButtonEx.Group with this list.
            var btns = new List<System.Windows.Controls.Primitives.ToggleButton>() { SysButton, AppButton, HWIdButton, AverButton };

            this.CommandBindings.Add(new CommandBinding(PropViewCommands.ApplicationPropertiesCommand, (sender, e) =>
            {
                ToggleButtonEx.Group(AppButton, btns).Checked = true;
                PropViewer.VisibleProperties = PropViewResources.GetPropViewList(this, "AppAnalogInputPropViewArray");
            }));
            this.CommandBindings.Add(new CommandBinding(PropViewCommands.SystemPropertiesCommand, (sender, e) =>
            {
                ToggleButtonEx.Group(SysButton, btns).Checked = true;
                // The system view joins two resource arrays, with the analog-input system
                // properties first and the additional system I/O properties after them.
                var processedProps = PropViewResources.GetPropViewList(this, "AppAnalogInputSystemPropViewArray");
                var additionalProps = PropViewResources.GetPropViewList(this, "AppSysIoAdditionalPropViewArray");
                var finalProps = new List<PropView>();
                finalProps.AddRange(processedProps);
                finalProps.AddRange(additionalProps);

                PropViewer.VisibleProperties = finalProps.ToArray();
            }));
            this.CommandBindings.Add(new CommandBinding(PropViewCommands.HardwareIdPropertiesCommand, (sender, e) =>
            {
                ToggleButtonEx.Group(HWIdButton, btns).Checked = true;
                PropViewer.VisibleProperties = PropViewResources.GetPropViewList(this, "HardwareIdDecodedPropViewArray");
            }));

            this.CommandBindings.Add(new CommandBinding(AveragingCommand, (sender, e) =>
            {
                ToggleButtonEx.Group(AverButton, btns).Checked = true;
                PropViewer.VisibleProperties = PropViewResources.GetPropViewList(this, "AppAnalogInputAveragingPropViewArray");
            }));

            this.CommandBindings.Add(new CommandBinding(ModifyLimitCommand, (sender, e) => { Console.WriteLine("'Limit' button pressed"); }));

            this.CommandBindings.Add(new CommandBinding(RunManualAveragingCommand, (sender, e) =>
            {
                // The selected analog input is the current item of the grid's collection view; if
                // the grid has no such view, or the current item is not an analog input, the
                // command does nothing.
                Xceed.Wpf.DataGrid.DataGridCollectionView dgcv = this.objectPicker.DataGrid.ItemsSource as DataGridCollectionView;
                if (dgcv == null) return;
                _MODEL_.GcAnalogInput ai = dgcv.CurrentItem as _MODEL_.GcAnalogInput;
                if (ai != null)
                {
                    OBJECT.CS3Trace(this).InfoHigh((buttonPressed) => { return "[AppAiRunManualAveraging] in UI"; });
                    ai.RunManualAveraging();
                }
            }));

            // Bindings are built even before an application is loaded (the navigation tree
            // creates its pages early); the grid then stays empty until one is loaded.
            WindowContext WC = WindowContext.Instance;

            // Without a window context, no binding is made and the page does not follow
            // application changes.
            if (WC != null)
            {
                initBindings(WC);
                WC.ApplicationChanged += ctx_ApplicationChanged;
            }
        }

        /// <summary>
        /// Points the view source at the current application's analog input list, or at null when
        /// no application is loaded. It then hooks up the global filter, binds the grid's
        /// ItemsSource to the View property and selects the application property set.
        /// </summary>
        private void initBindings(BaseUserControls.WindowContext ctx)
        {
            if (ctx.CurrentApplication != null)
                _dgcvs.Source = ctx.CurrentApplication.ApplicationHardware.AnalogInputList;
            else
                _dgcvs.Source = null;

            // The global filter decides for each item whether it is shown; when any of its
            // properties changes, the view is refreshed so the new criteria apply, and a failed
            // refresh is only logged.
            _dgcvs.Filter += HWFilter.Global.Filter;
            HWFilter.Global.PropertyChanged += delegate
                                                {
                                                    try
                                                    {
                                                        if (_dgcvs.View != null)
                                                            _dgcvs.View.Refresh();
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        OBJECT.CS3Trace(this).Error((_ex_) => ex.Message);
                                                    }
                                                };

            // Binding to the View path, rather than assigning the view once, lets the grid pick up
            // the new view created whenever Source is replaced.
            Binding b = new Binding();
            b.Source = _dgcvs;
            b.Path = new PropertyPath("View");
            BindingOperations.SetBinding(objectPicker.DataGrid, ItemsControl.ItemsSourceProperty, b);

            PropViewCommands.ApplicationPropertiesCommand.Execute(null, this);
            PropViewCommands.ApplicationPropertiesCommand.Execute(null, this);
        }

        /// <summary>
        /// Runs when the window context reports a new application: it repoints the view source, the
        /// binding passes the new view on to the grid, and the property viewer is reset to the
        /// application property set.
        /// </summary>
        private void ctx_ApplicationChanged(object sender, EventArgs e)
        {
            var newApp = WindowContext.Instance.CurrentApplication;
            if (newApp != null) _dgcvs.Source = newApp.ApplicationHardware.AnalogInputList;
            else _dgcvs.Source = null;

            PropViewCommands.ApplicationPropertiesCommand.Execute(null, this);
        }
    }
}
