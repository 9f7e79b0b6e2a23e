/*
 * Lists the current application's analog outputs in a filtered grid and lets the user switch a
 * property viewer between three named property sets. The constructor registers command bindings
 * for the application, system and hardware-id views; each one checks its toggle button through
 * ToggleButtonEx.Group and loads one or more named property view lists. When a WindowContext
 * exists, initBindings points a collection view source at the analog output list, hooks it to the
 * global hardware filter and binds the grid's ItemsSource to that source's View.
 * ctx_ApplicationChanged then replaces the source whenever the loaded application changes.
 */
using System.Collections.Generic;
using System.Linq;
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
   /// Interaction logic for AppHWAnalogOutputPage.xaml
   /// </summary>
   public partial class AppHWAnalogOutputPage : UserControl
   {
      /// <summary>
      /// Static, so one command object is shared by every instance of the page; it is created in
      /// the static constructor.
      /// </summary>
      private static RoutedUICommand modifyLimit;

      public static RoutedUICommand ModifyLimit
      {
         get { return AppHWAnalogOutputPage.modifyLimit;  }
      }

      static AppHWAnalogOutputPage()
      {
         AppHWAnalogOutputPage.modifyLimit = new RoutedUICommand("Limit", "Limit", typeof(AppHWAnalogOutputPage));
      }

      /// <summary>
      /// The single view source behind the grid: its Source is replaced on each application change,
      /// while its filter and the grid binding are set once in initBindings.
      /// </summary>
      private DataGridCollectionViewSource _dgcvs = new DataGridCollectionViewSource();

      #region Constructor
      public AppHWAnalogOutputPage()
      {
         InitializeComponent();

         Loaded += delegate
         {
         };

         // The three view buttons handed to ToggleButtonEx.Group together with the button for the
         // chosen view.
         var toggleButtons = new List<ToggleButton> { SysButton, AppButton, HWIdButton };
         Unloaded += delegate
         {
         };

         // Initialize the SourceButton command logic       
         this.CommandBindings.Add(new CommandBinding(PropViewCommands.ApplicationPropertiesCommand,
             (sender, e) =>
             {
                ToggleButtonEx.Group(AppButton, toggleButtons).Checked = true;
                this.PropViewer.VisibleProperties = PropViewResources.GetPropViewList(this, "AppAnalogOutputPropViewArray");
             }));

         this.CommandBindings.Add(new CommandBinding(PropViewCommands.SystemPropertiesCommand,
             (sender, e) =>
             {
                ToggleButtonEx.Group(SysButton, toggleButtons).Checked = true;
                // The system view joins two named lists, the analog output system entries first
                // and then the additional IO entries.
                List<PropView> sysviewlist = new List<PropView>();
                sysviewlist.AddRange(PropViewResources.GetPropViewList(this, "AppAnalogOutputSystemPropViewArray"));
                sysviewlist.AddRange(PropViewResources.GetPropViewList(this, "AppSysIoAdditionalPropViewArray"));
                this.PropViewer.VisibleProperties = sysviewlist.ToArray();
             }));

         this.CommandBindings.Add(new CommandBinding(PropViewCommands.HardwareIdPropertiesCommand,
             (sender, e) =>
             {
                ToggleButtonEx.Group(HWIdButton, toggleButtons).Checked = true;
                this.PropViewer.VisibleProperties = PropViewResources.GetPropViewList(this, "HardwareIdDecodedPropViewArray");
             }));


         this.CommandBindings.Add(new CommandBinding(ModifyLimit,
             (sender, e) =>
             {
                // The Limit command only writes a console line and changes no data.
                System.Console.WriteLine("'Limit' button pressed");
             }));


         // The bindings and the application-change handler are set up even before an application
         // is loaded; the grid then stays empty until one is loaded.
         WindowContext ctx = WindowContext.Instance;
         // Without a window context none of the source, filter or grid binding is set up, so the
         // grid has no items source.
         if (ctx != null)
         {
            this.initBindings(ctx);
            ctx.ApplicationChanged += ctx_ApplicationChanged;
         }
      }


      private void initBindings(WindowContext ctx)
      {
         // With no current application the source is set to null, so the grid shows no rows.
         if (ctx.CurrentApplication != null)
            _dgcvs.Source = ctx.CurrentApplication.ApplicationHardware.AnalogOutputList;
         else
            _dgcvs.Source = null;

         // Each item is passed through the global hardware filter; filter changes are not applied
         // by themselves, so the PropertyChanged handler below refreshes the view.
         _dgcvs.Filter += HWFilter.Global.Filter;
         HWFilter.Global.PropertyChanged += (s, e) =>
         {
            try
            {
               // View can be null while no Source is set; an exception from Refresh is logged and
               // not rethrown, so a failed refresh does not escape the event handler.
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
         // ItemsSource is bound to the View property of the view source rather than assigned a
         // view object directly.
         System.Windows.Data.BindingOperations.SetBinding(this.objectPicker.DataGrid, DataGrid.ItemsSourceProperty, binding);
         // Running the application properties command makes the page open on the application view
         // with AppButton checked.
         PropViewCommands.ApplicationPropertiesCommand.Execute(null, this);
         PropViewCommands.ApplicationPropertiesCommand.Execute(null, this);
      }

      void ctx_ApplicationChanged(object sender, System.EventArgs e)
      {
         GcApplication gc = WindowContext.Instance.CurrentApplication;
         if (gc != null)
            _dgcvs.Source = gc.ApplicationHardware.AnalogOutputList;
         else
            _dgcvs.Source = null;

         // Force the properties to be displayed since the displayed page stays the same regardless of which point is select.
         PropViewCommands.ApplicationPropertiesCommand.Execute(null, this);
      }
      #endregion Constructor
   }
}
