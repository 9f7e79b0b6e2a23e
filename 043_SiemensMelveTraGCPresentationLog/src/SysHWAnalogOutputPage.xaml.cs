/*
 * Code-behind for the analog output hardware page. Command bindings switch the property viewer
 * between the system and the decoded hardware-id property sets, add an AO or AOx channel through a
 * dialog, and remove a selected channel from the current analyzer's analog output list. The picker
 * grid is bound to the View of a collection view source whose Source is that list and whose filter
 * is the shared global hardware filter. initBindings rebuilds this for the window context's
 * analyzer and runs again on each AnalyzerChanged, and changes to the global filter refresh the
 * view.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Xceed.Wpf.DataGrid;
using System.Collections.Generic;
using System.Windows.Data;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.Model;
using OBJECT = Siemens.MelveTra.GC.CommonUtilities.OBJECT;
using UIUTIL = Siemens.MelveTra.GC.PresentationLogic.BaseUserControls.WindowContextHelper;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public partial class SysHWAnalogOutputPage : UserControl
    {
        /// <summary>
        /// to limit the range of the process value and range value
        /// </summary>
        private static RoutedUICommand modifyLimitCommand = new RoutedUICommand("Limit", "Limit", typeof(SysHWAnalogOutputPage));
        /// <summary>
        /// Static accessor for the limit command, which is handled by the binding registered in the
        /// constructor.
        /// </summary>
        public static RoutedUICommand ModifyLimitCommand { get { return modifyLimitCommand; } }

        /// <summary>
        /// CollectionViewSource for the underneath selection grid (right side of the page).
        /// </summary>
        private DataGridCollectionViewSource _dgcvs = new DataGridCollectionViewSource();
        /// <summary>
        /// Intializes the "hardware >> SS2008 hardware >> analog output" page.
        /// </summary>
        public SysHWAnalogOutputPage()
        {
            InitializeComponent();

            Loaded += (sender, e) => {
            };
            Unloaded += (sender, e) => 
            {
            };

            // Shared by both property-view commands, which pass it together with their own button
            // to ToggleButtonEx.Group before setting Checked.
            var togglebuttons = new List<ToggleButton>() { SysButton, HWIdButton };

            CommandBindings.Add(new CommandBinding(PropViewCommands.SystemPropertiesCommand,
                (sender, e) => {
                    ToggleButtonEx.Group(SysButton, togglebuttons).Checked = true;
                    List<PropView> list = new List<PropView>();
                    // The system view shows the analog output properties first and the additional
                    // I/O properties after them.
                    list.AddRange(PropViewResources.GetPropViewList(this, "SysAnalogOutputPropViewArray"));
                    list.AddRange(PropViewResources.GetPropViewList(this, "SysIoAdditionalPropViewArray"));
                    PropViewer.VisibleProperties = list.ToArray();
                }));
            CommandBindings.Add(new CommandBinding(PropViewCommands.HardwareIdPropertiesCommand,
                (sender, e) => {
                    ToggleButtonEx.Group(HWIdButton, togglebuttons).Checked = true;
                    PropViewer.VisibleProperties = PropViewResources.GetPropViewList(this, "HardwareIdDecodedPropViewArray");
                }));

            CommandBindings.Add(new CommandBinding(SystemHardwareSelectionAddRemoveUserControl.AddIoItemCommand,
                (sender, e) =>
                {
                    var trace = this.CS3Trace();
                    var ctx = WindowContext.Instance;
                    // Without a context or an analyzer there is no list to add to, so the command
                    // returns without doing anything.
                    if ((null == ctx) || (null == ctx.CurrentAnalyzer))
                    {   // No context...
                        return;
                    }
                    //Show the dialog to add a new channel.
                    GcSystemAnalogOutputList list = ctx.CurrentAnalyzer.SystemHardware.SystemAnalogOutputList;
                    // The dialog is offered only the two analog output channel types, AO and AOx.
                    AddHardwareItemDialog dlg = new AddHardwareItemDialog();
                    dlg.HardwareChannelTypeList = new List<HardwareChannelType>();
                    dlg.HardwareChannelTypeList.Add(HardwareChannelType.AO);
                    dlg.HardwareChannelTypeList.Add(HardwareChannelType.AOx);
                    dlg.ShowDialog(UIUTIL.GetParentWindow(this));
                    SystemHardwareIoData item = dlg.Data;
                    // A null result means the dialog produced no item, so nothing is created or
                    // added.
                    if (null != item)
                    {   // New channel...
                        SystemHardwareIoSpecialData specialIoData = new SystemHardwareIoSpecialData();
                        // The dialog's data is first turned into a hardware id and a type, using
                        // the remote analyzer list, and the model object is then created from
                        // those two values.
                        SystemHardwareIoData.PrepareForSavingIoData(item, specialIoData, ctx.CurrentAnalyzer.RemoteAnalyzerList);
                        GcSystemAnalogOutput aout = GcSystemAnalogOutput.CreateObject(ctx.CurrentAnalyzer, specialIoData.HardwareId, specialIoData.Type);
                        trace.InfoHigh(m => "[Add] AO in UI");
                        list.Add(aout);

                        // the new AO item should NOT be valid because the description mandatory is empty
                        aout.ValidationCheckRules();

                        // The new item is selected only when the grid's ItemsSource is a
                        // CollectionView; otherwise it is added but the current item does not
                        // change.
                        CollectionView cv = objectPicker.DataGrid.ItemsSource as CollectionView;
                        if (null != cv)
                        {
                            cv.MoveCurrentTo(aout);
                        }
                    }
                }
            ));

            CommandBindings.Add(new CommandBinding(SystemHardwareSelectionAddRemoveUserControl.RemoveIoItemCommand,
                (sender, e) =>
                {
                    var trace = this.CS3Trace();
                    var ctx = WindowContext.Instance;
                    if ((null == ctx) || (null == ctx.CurrentAnalyzer))
                    {   // No context...
                        return;
                    }
                    GcSystemAnalogOutputList ioList = ctx.CurrentAnalyzer.SystemHardware.SystemAnalogOutputList;
                    // Only the first selected item is removed, even when several are selected, and
                    // an item that is not a GcSystemAnalogOutput is skipped.
                    if (objectPicker.SelectionGrid.SelectedItems.Count > 0)
                    {
                        GcSystemAnalogOutput selected = objectPicker.SelectionGrid.SelectedItems[0] as GcSystemAnalogOutput;
                        if (null != selected)
                        {
                            trace.InfoHigh(m => "[Remove SelectedItem] AO in UI");
                            ioList.Remove(selected);
                        }
                    }
                },
                (sender, e) =>
                {
                    // Enables removal whenever the selection grid has a selection, whether or not
                    // an analyzer is loaded.
                    e.CanExecute = objectPicker.SelectionGrid.SelectedItems.Count > 0;
                }
            ));

            // Handling the limit command writes a trace entry here.
            CommandBindings.Add(new CommandBinding(ModifyLimitCommand, (sender, e) => {
                var trace = this.CS3Trace();
                trace.InfoHigh(m => "[Limit] AO in UI");
            }));

            var ctx = WindowContext.Instance;
            // The page binds and follows analyzer changes even if no analyzer exists when it is
            // built.
            if (null != ctx)
            {
                initBindings(ctx);
                ctx.AnalyzerChanged += ctx_AnalyzerChanged;
            }
            // The global filter is attached once per page instance, whether or not a window
            // context exists.
            _dgcvs.Filter += HWFilter.Global.Filter;
        }
        /// <summary>
        /// Creates all necessary bindings for the user interface.
        /// </summary>
        /// <param name="ctx">The window context. This is used to assess the current analyzer object.</param>
        private void initBindings(WindowContext ctx)
        {
            if (null != ctx.CurrentAnalyzer)
            {
                _dgcvs.Source = ctx.CurrentAnalyzer.SystemHardware.SystemAnalogOutputList;
                // Removing the handler before adding it keeps it attached at most once, even
                // though this method runs on every analyzer change.
                HWFilter.Global.PropertyChanged -= HWFilter_PropertyChanged;
                HWFilter.Global.PropertyChanged += HWFilter_PropertyChanged;
            }
            else
            {
                // With no analyzer the source is cleared, so the grid does not keep showing the
                // previous analyzer's list.
                _dgcvs.Source = null;
            }
            Binding b = new Binding();
            b.Source = _dgcvs;
            b.Path = new PropertyPath("View");
            // Binding to the View path lets the grid pick up the view that is created for the
            // current Source.
            BindingOperations.SetBinding(objectPicker.DataGrid, DataGrid.ItemsSourceProperty, b);

            // Last, the property viewer is reset to the system property set, which also checks the
            // system toggle button.
            PropViewCommands.SystemPropertiesCommand.Execute(null, this);
        }
        /// <summary>
        /// Eventhandler to react to user changes (change current analyzer in drop list) to update the user interface accordingly.
        /// </summary>
        /// <param name="sender">Expected to be a <see cref="WindowContext"/> instance.</param>
        /// <param name="e">The ignored event arguments.</param>
        private void ctx_AnalyzerChanged(object sender, EventArgs e)
        {
            // Uses the context that raised the event, rather than WindowContext.Instance, to
            // rebuild the bindings for its new analyzer.
            initBindings(sender as WindowContext);
        }

        private void HWFilter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A null View means there is nothing to refresh. Otherwise the refresh applies the
            // changed global filter to the list again.
            if (_dgcvs.View != null)
                _dgcvs.View.Refresh();
        }
    }
}
