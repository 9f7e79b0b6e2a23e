/*
 * Shows the current application's detectors in a grid filtered by the global train filter, next to
 * a property viewer and a chromatogram view that share the same space. Three property commands
 * each check one toggle button, show the property viewer, collapse the chromatogram and load a
 * named property view list. Three detector commands read the grid's current item and, if it is a
 * GcDetector, log the press and call the matching detector method. initBindings and
 * ctx_ApplicationChanged keep the view source pointed at the loaded application's detector list,
 * and Activate lets navigation select a detector by its Id, which then becomes the target of those
 * commands.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Xceed.Wpf.DataGrid;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
   /// <summary>
   /// Interaction logic for AppHWDetectorPage.xaml
   /// </summary>
   public partial class AppHWDetectorPage : UserControl, INavigationAware
   {
      #region Attributes
      /// <summary>
      /// Created once in the static constructor and shared by all instances; captions come from
      /// MessageBuilder keys.
      /// </summary>
      private static RoutedUICommand forceBalanceCommand;
      private static RoutedUICommand flameIgniteCommand;
      private static RoutedUICommand bridgeEnableCommand;
      #endregion Attributes

      #region Properties
      public static RoutedUICommand ForceBalanceCommand
      {
         get { return AppHWDetectorPage.forceBalanceCommand; }
      }
      public static RoutedUICommand FlameIgniteCommand
      {
         get { return AppHWDetectorPage.flameIgniteCommand; }
      }
      public static RoutedUICommand BridgeEnableCommand
      {
         get { return AppHWDetectorPage.bridgeEnableCommand; }
      }
      #endregion

      #region Constructors

      static AppHWDetectorPage()
      { 
         // The first argument, the displayed text, is looked up through MessageBuilder; the second
         // is the command name.
         AppHWDetectorPage.forceBalanceCommand = new RoutedUICommand(MessageBuilder.BuildMessage("steCaption_Hardware_Detector_ForceBalance"),  
                                                                                          "Force balance", typeof(AppHWDetectorPage));
         AppHWDetectorPage.flameIgniteCommand = new RoutedUICommand(MessageBuilder.BuildMessage("steCaption_Hardware_Detector_ManualIgnite"),
                                                                                    "Manually ignite", typeof(AppHWDetectorPage));
         AppHWDetectorPage.bridgeEnableCommand = new RoutedUICommand(MessageBuilder.BuildMessage("steCaption_Hardware_Detector_ToggleBridgeEnable"),
                                                                                    "Enable Bridge", typeof(AppHWDetectorPage));
      }



      /// <summary>
      /// Grid data source whose Source is replaced on each application change while the filter and
      /// grid binding stay in place.
      /// </summary>
      private DataGridCollectionViewSource _dgcvs = new DataGridCollectionViewSource();

      public AppHWDetectorPage()
      {
         InitializeComponent();
         
         Loaded += delegate
                   { 
                   };

         Unloaded += delegate
                     {
                     };

         // Initialize the SourceButton command logic       
         var toggleButtons = new List<ToggleButton> { SysButton, AppButton, HWIdButton };
         this.CommandBindings.Add(new CommandBinding(PropViewCommands.ApplicationPropertiesCommand,
             (sender, e) =>
             {
                ToggleButtonEx.Group(AppButton, toggleButtons).Checked = true;
                // Every property view command shows the property viewer and collapses the
                // chromatogram, so picking a property set hides the chromatogram.
                this.PropViewer.Visibility = System.Windows.Visibility.Visible;
                this.chromatogramView.Visibility = System.Windows.Visibility.Collapsed;
                this.PropViewer.VisibleProperties = PropViewResources.GetPropViewList(this, "AppDetectorPropViewArray");
             }));

         this.CommandBindings.Add(new CommandBinding(PropViewCommands.SystemPropertiesCommand,
             (sender, e) =>
             {
                ToggleButtonEx.Group(SysButton, toggleButtons).Checked = true;
                this.PropViewer.Visibility = System.Windows.Visibility.Visible;
                this.chromatogramView.Visibility = System.Windows.Visibility.Collapsed;
                this.PropViewer.VisibleProperties = PropViewResources.GetPropViewList(this, "AppDetectorSystemPropViewArray");
             }));

         this.CommandBindings.Add(new CommandBinding(PropViewCommands.HardwareIdPropertiesCommand,
             (sender, e) =>
             {
                ToggleButtonEx.Group(HWIdButton, toggleButtons).Checked = true;
                this.PropViewer.Visibility = System.Windows.Visibility.Visible;
                this.chromatogramView.Visibility = System.Windows.Visibility.Collapsed;
                this.PropViewer.VisibleProperties = PropViewResources.GetPropViewList(this, "HardwareIdDecodedPropViewArray");
             }));


         // All three detector commands follow one pattern: if ItemsSource is not a
         // DataGridCollectionView, or its current item is not a GcDetector, nothing happens;
         // otherwise the press is logged and one detector method is called.
         this.CommandBindings.Add(new CommandBinding(ForceBalanceCommand,
             delegate(object sender, ExecutedRoutedEventArgs e)
             {
                Xceed.Wpf.DataGrid.DataGridCollectionView o = objectPicker.DataGrid.ItemsSource as DataGridCollectionView;
                if (o == null)
                   return;
                GcDetector d = o.CurrentItem as GcDetector;
                if (d != null)
                {
                   OBJECT.CS3Trace(this).InfoHigh(buttonPressed => "[DetectorForceBalance] in UI");
                  // Acts only on the grid's current detector, the one Activate or the user
                  // selected.
                  d.ForceBalance();
                }
             }));

         this.CommandBindings.Add(new CommandBinding(FlameIgniteCommand,
             delegate(object sender, ExecutedRoutedEventArgs e)
             {
                Xceed.Wpf.DataGrid.DataGridCollectionView o = objectPicker.DataGrid.ItemsSource as DataGridCollectionView;
                if (o == null)
                   return;
                GcDetector d = o.CurrentItem as GcDetector;
                if (d != null)
                {
                   OBJECT.CS3Trace(this).InfoHigh(buttonPressed => "[DetectorFlameIgnite] in UI");
                  // Same guards as force balance; ignites the current detector.
                  d.Ignite();
                }
             }));

         this.CommandBindings.Add(new CommandBinding(BridgeEnableCommand,
             delegate(object sender, ExecutedRoutedEventArgs e)
             {
                Xceed.Wpf.DataGrid.DataGridCollectionView o = objectPicker.DataGrid.ItemsSource as DataGridCollectionView;
                if (o == null)
                   return;
                GcDetector d = o.CurrentItem as GcDetector;
                if (d != null)
                {
                    OBJECT.CS3Trace(this).InfoHigh(buttonPressed => "[DetectorBridgeToggle] in UI");
                    // Same guards again; calls BridgeToggle on the current detector.
                    d.BridgeToggle();
                }
             }));



         // The bindings and the application-change handler are set up even before an application
         // is loaded.
         WindowContext ctx = WindowContext.Instance;
         // Without a window context neither the source nor the grid binding is set up, and
         // application changes are not followed.
         if (ctx != null)
         {
            this.initBindings(ctx);
            ctx.ApplicationChanged += ctx_ApplicationChanged;
         }
      }
      #endregion Constructors

      #region Methods

      /// <summary>
      /// Sets the source only when an application is loaded; with none, Source keeps its default
      /// and the grid stays empty until ctx_ApplicationChanged sets it.
      /// </summary>
      private void initBindings(WindowContext ctx)
      {
         if (ctx.CurrentApplication != null)
            _dgcvs.Source = ctx.CurrentApplication.ApplicationHardware.DetectorList;

        // Items pass through the global train filter; since its changes are not applied by
        // themselves, the handler below refreshes the view and logs, rather than rethrows, any
        // exception.
        _dgcvs.Filter += TrainFilter.Global.Filter;
        TrainFilter.Global.PropertyChanged += (s, e) =>
                                              {
                                                 try
                                                 {
                                                    if (this._dgcvs.View != null)
                                                       this._dgcvs.View.Refresh();
                                                 }
                                                 catch (System.Exception ex)
                                                 {
                                                    OBJECT.CS3Trace(this).Error(Exception => ex.Message);
                                                 }
                                              };

        System.Windows.Data.Binding binding = new System.Windows.Data.Binding();
        binding.Source = _dgcvs;
        binding.Path = new System.Windows.PropertyPath("View");
        // ItemsSource follows the View property of the view source instead of holding one fixed
        // view object.
        System.Windows.Data.BindingOperations.SetBinding(this.objectPicker.DataGrid, DataGrid.ItemsSourceProperty, binding); 
        // Opens the page on the application property view.
        PropViewCommands.ApplicationPropertiesCommand.Execute(null, this);
      }


      /// <summary>
      /// Replaces the grid's source for the newly loaded application, or sets it to null when none
      /// is loaded, and then shows the application property view again.
      /// </summary>
      void ctx_ApplicationChanged(object sender, System.EventArgs e)
      {
         IDisposable token = null;
         // With no view yet there is nothing to defer; otherwise DeferRefresh returns a token that
         // holds back refreshes until it is disposed.
         if (this._dgcvs.View != null)
         {
            token = this._dgcvs.View.DeferRefresh();
         }
         try
         {
            GcApplication gc = WindowContext.Instance.CurrentApplication;
            if (gc != null)
               _dgcvs.Source = gc.ApplicationHardware.DetectorList;
            else
               _dgcvs.Source = null;
         }

         finally
         {
            // Dispose the token to finish the defer and trigger the refresh:
            if (token != null)
               token.Dispose();
         }

         // Force the properties to be displayed since the displayed page stays the same regardless of which point is select.
         PropViewCommands.ApplicationPropertiesCommand.Execute(null, this);
      }


      #region INavigationAware
      /// <summary>
      /// Selects a detector by Id: only an int argument is used. With detectors of Id 1, 3 and 5,
      /// Activate(3) makes the second one current; an unknown Id, a non-int argument or a missing
      /// view leaves the selection as it was.
      /// </summary>
      public void Activate(object argument)
      {
         if (argument is int)
         {
            int id = (int)argument;

            Xceed.Wpf.DataGrid.DataGridCollectionView o = objectPicker.DataGrid.ItemsSource as DataGridCollectionView;
            if (o == null)
                return;

            GcDetector d = null;
            // Searches SourceCollection, the unfiltered list, and casts each item to GcDetector;
            // the first item with a matching Id is taken.
            foreach (GcDetector hw in o.SourceCollection)
            {
               if (hw.Id == id)
               {
                  d = hw;
                  break;
               }
            }
   
            if (d != null)
            {
               // Making the detector current is what the force balance, ignite and bridge commands
               // read.
               o.MoveCurrentTo(d);
            }
         }
      }
      #endregion

      #endregion Methods

   }
}
