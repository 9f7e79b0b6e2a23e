/*
 * Shows the current analyzer's system digital inputs in a data grid and lets the user add, remove
 * and inspect them. The constructor wires routed command handlers: two switch the property viewer
 * between the system property set and the hardware id property set, one opens a dialog and appends
 * a new input, one removes the selected input, and the limit command only traces. The grid is fed
 * through a DataGridCollectionViewSource whose items pass through HWFilter.Global. initBindings
 * points that source at the analyzer's list and runs at construction and again on every
 * AnalyzerChanged event. The grid therefore follows analyzer switches without rebuilding the page.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using Xceed.Wpf.DataGrid;

using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
#endregion


namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
  /// <summary>
  /// Interaction logic for page
  /// </summary>
  public partial class SysHWDigitalInputPage : UserControl
  {
    #region "Usercontrol Internal Command"

    /// ModifyLimitCommand
    public static RoutedUICommand ModifyLimitCommand
    { 
      get { return modifyLimitCommand; }
    }
    /// <summary>
    /// The command is owned by this page type, and "Limit" serves as both its text and its name.
    /// </summary>
    private static RoutedUICommand modifyLimitCommand = new RoutedUICommand("Limit", "Limit", typeof(SysHWDigitalInputPage));
    #endregion

    //BindingHelper
    DataGridCollectionViewSource _dgcvs = new DataGridCollectionViewSource();
    /// <summary>
    /// Guards the PropertyChanged hookup in initBindings, which runs on every analyzer change;
    /// without it each change would stack one more refresh handler on the global filter.
    /// </summary>
    bool _globalFilterHooked;

    #region Constructor

    /// <summary>
    /// Different kinds of behaviours end up here in the usercontrol.
    /// </summary>
    public SysHWDigitalInputPage()
    {
      InitializeComponent();

      //Event Registration
      this.Loaded += (sender, e) => { };
      this.Unloaded += (sender, e) => { };

      // Both property handlers pass this same list, so the system and hardware id buttons act as
      // one group.
      List<ToggleButton> toggleButtons = new List<ToggleButton>() { this.SysButton, this.HWIdButton };
      this.CommandBindings.Add(new CommandBinding(PropViewCommands.SystemPropertiesCommand, (sender, e) => 
      {
        this.SysButton.Group(toggleButtons).Checked = true;

        {
          List<PropView> props = new List<PropView>();
          // The system view shows the digital-input properties first, then the additional I/O
          // properties shared with other pages, in AddRange order.
          props.AddRange(PropViewResources.GetPropViewList(this, "SysDigitalInputPropViewArray"));
          props.AddRange(PropViewResources.GetPropViewList(this, "SysIoAdditionalPropViewArray"));
          this.PropViewer.VisibleProperties = props.ToArray();
        }
      }));
      this.CommandBindings.Add(new CommandBinding(PropViewCommands.HardwareIdPropertiesCommand, (sender, e) =>
      {
        this.HWIdButton.Group(toggleButtons).Checked = true;
        this.PropViewer.VisibleProperties = PropViewResources.GetPropViewList(this, "HardwareIdDecodedPropViewArray");
      }));

      #region "SelectionGrid Commands
      //AddIo
      this.CommandBindings.Add(new CommandBinding(SystemHardwareSelectionAddRemoveUserControl.AddIoItemCommand,
        (sender, e) =>
        {
          var tracer = this.CS3Trace();
          var ctx = WindowContext.Instance;
          // Without a current analyzer there is no list to add to, so the command does nothing.
          if ((ctx == null) || (ctx.CurrentAnalyzer == null))
            return;

          GcSystemDigitalInputList gcSystemAInputList = ctx.CurrentAnalyzer.SystemHardware.SystemDigitalInputList;

          AddHardwareItemDialog dialog = new AddHardwareItemDialog();
          // Limits the dialog to the two digital-input channel types, DI and DIx.
          dialog.HardwareChannelTypeList = new List<HardwareChannelType>();
          dialog.HardwareChannelTypeList.Add(HardwareChannelType.DI);
          dialog.HardwareChannelTypeList.Add(HardwareChannelType.DIx);
          dialog.ShowDialog(Siemens.MelveTra.GC.PresentationLogic.BaseUserControls.WindowContextHelper.GetParentWindow(this));

          var data = dialog.Data;
          // When the dialog returns no data, no object is created and the list is left unchanged.
          if (data != null)
          {
            //Save HardwareIo
            {
              SystemHardwareIoSpecialData specialData = new SystemHardwareIoSpecialData();
              // Fills specialData from the dialog data and the analyzer's remote analyzer list;
              // the HardwareId and Type passed to CreateObject are read from it.
              SystemHardwareIoData.PrepareForSavingIoData(data, specialData, ctx.CurrentAnalyzer.RemoteAnalyzerList);
              GcSystemDigitalInput gcSystemDigitalInput = GcSystemDigitalInput.CreateObject(ctx.CurrentAnalyzer, specialData.HardwareId, specialData.Type);
              gcSystemDigitalInput.ValidationCheckRules();

              tracer.InfoHigh(buttonPressed => "[Add] DI in UI");

              gcSystemAInputList.Add(gcSystemDigitalInput);

              gcSystemDigitalInput.ValidationCheckRules();

              //Move new Item early
              {
                // ItemsSource is the View bound in initBindings. Making the new item current moves
                // the grid to it; if ItemsSource is not a CollectionView, this step is skipped.
                var view = this.objectPicker.DataGrid.ItemsSource as System.Windows.Data.CollectionView;
                if (view != null)
                  view.MoveCurrentTo(gcSystemDigitalInput);
              }
            }
          }
        }));

      //RemoveIo
      this.CommandBindings.Add(new CommandBinding(SystemHardwareSelectionAddRemoveUserControl.RemoveIoItemCommand,
        (sender, e) =>
        {
          var tracer = this.CS3Trace();
          var ctx = WindowContext.Instance;
          if ((ctx == null) || (ctx.CurrentAnalyzer == null))
            return;

          GcSystemDigitalInputList gcSystemAInputList = ctx.CurrentAnalyzer.SystemHardware.SystemDigitalInputList;

          // Only the first selected item is removed, even when several are selected.
          if (this.objectPicker.SelectionGrid.SelectedItems.Count > 0)
          {
            GcSystemDigitalInput gcSystemDigitalInput = this.objectPicker.SelectionGrid.SelectedItems[0] as GcSystemDigitalInput;
            if (gcSystemDigitalInput != null)
            {
              tracer.InfoHigh(buttonPressed => "[Remove SelectedItem] DI in UI");

              gcSystemAInputList.Remove(gcSystemDigitalInput);
            }
          }
        },
        (sender, e) =>
        {
          // Disables removal whenever nothing is selected, so the count check in the execute
          // handler is a second guard.
          e.CanExecute = (this.objectPicker.SelectionGrid.SelectedItems.Count > 0);
        }));
      #endregion


      this.CommandBindings.Add(new CommandBinding(ModifyLimitCommand,
        (sender, e) =>
        {
          var tracer = this.CS3Trace();

          tracer.InfoHigh(buttonPressed => "[Limit] DI in UI");
        }));





      #region initBinding

      // The context is read once here; later analyzer switches reach the page through
      // AnalyzerChanged.
      WindowContext wembedded_context = WindowContext.Instance;

      // Without a window context at construction, neither the bindings nor the AnalyzerChanged
      // subscription are set up.
      if (wembedded_context != null)
      {
        initBindings(wembedded_context);
        wembedded_context.AnalyzerChanged += ctx_AnalyzerChanged;
      }

      ((System.Windows.Data.CollectionViewSource)_dgcvs).Filter += HWFilter.Global.Filter;
      #endregion
    }
    #endregion

    #region initBindings
    /// <summary>
    /// Rebinds the grid to the given context's digital-input list, or to nothing when it has no
    /// analyzer. It then resets the property viewer to the system set.
    /// </summary>
    void initBindings(WindowContext ctx)
    {
      // With no analyzer the source is cleared, but the binding and the property reset below still
      // run.
      if (ctx.CurrentAnalyzer != null)
      {
        _dgcvs.Source = ctx.CurrentAnalyzer.SystemHardware.SystemDigitalInputList;
        if (!_globalFilterHooked)
        {
          _globalFilterHooked = true;
          ((INPC)HWFilter.Global).PropertyChanged += (s, e) =>
          {
            // Refreshing re-runs the global Filter over every item, so a change to the filter
            // settings shows at once; View is null when the source is cleared.
            if (_dgcvs.View != null)
              _dgcvs.View.Refresh();
          };
        }
      }
      else
      {
        _dgcvs.Source = null;
      }
      // Binding to the source's View property lets the grid follow whatever view the source
      // currently exposes after Source changes.
      System.Windows.Data.Binding bindingDgcvs = new System.Windows.Data.Binding();
      bindingDgcvs.Source = _dgcvs;
      bindingDgcvs.Path = new PropertyPath("View");
      System.Windows.Data.BindingOperations.SetBinding(this.objectPicker.DataGrid, System.Windows.Controls.ItemsControl.ItemsSourceProperty, bindingDgcvs);

      // Runs on every rebind, so after an analyzer switch the system button is checked and the
      // system property set shows again.
      PropViewCommands.SystemPropertiesCommand.Execute(null, this);

    }
    private void ctx_AnalyzerChanged(object sender, EventArgs e)
    {
      // Rebinds against the context that raised the event.
      initBindings(sender as WindowContext);
    }

    #endregion
  }
}
