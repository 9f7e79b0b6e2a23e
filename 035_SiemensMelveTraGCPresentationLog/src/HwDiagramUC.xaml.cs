/*
 * Builds a hardware overview of detectors, temperature controllers and pressure controllers, each
 * shown as a HwDiagramItem in its own stack panel. Init fills the hardware lists of _model from
 * WindowContext's current application. When the control was built for a method, Init then derives
 * method lists from that method's cycle events by matching Ids against the hardware lists, and
 * finally redraws the panels from the model. Init reruns on construction, application change, any
 * settings change and re-load after an unload, and each run rebuilds every list and panel from
 * scratch.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Microsoft.Practices.Composite.UnityExtensions;
using Unity;
using GcModel = Siemens.MelveTra.GC.GcModel;
using UiCommon;

namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView
{
   /// <summary>
   /// Interaction logic for HwDiagramUC.xaml
   /// </summary>
   public partial class HwDiagramUC : UserControl
   {
      /// <summary>
      /// True only when the control is built through the constructor that takes a method; Init then
      /// also builds and draws the method lists.
      /// </summary>
      public bool ShowSelectedMethod
      {
         get;
         private set;
      }
      /// <summary>
      /// Method whose cycle events fill the method panel; Init reads it only when
      /// ShowSelectedMethod is true, and a null value leaves the method lists empty.
      /// </summary>
      public Siemens.MelveTra.GC.GcModel.Method Method
      {
         get;
         private set;
      }

      /// <summary>
      /// Holds both the hardware lists and the method lists; method elements point to hardware
      /// elements in the same model, so the hardware lists must be rebuilt first.
      /// </summary>
      private HwDiagramModel _model = new HwDiagramModel();
      /// <summary>
      /// One converter instance is shared by every value binding; the converter parameter set on
      /// each binding selects how the number is formatted.
      /// </summary>
      private DoubleValueConverter _doubleValueConverter = new DoubleValueConverter();
      /// <summary>
      /// Settings service whose PropertyChanged event this control listens to.
      /// </summary>
      private IBaseApplicationSettingsService _settings;
      /// <summary>
      /// True while the control is unloaded and its event handlers are detached.
      /// </summary>
      private bool _detached;

      #region Constructurs

      /// <summary>
      /// Builds the control without a method. The handlers are attached here directly, so _detached
      /// starts false and the first Loaded event does not attach them a second time.
      /// </summary>
      public HwDiagramUC()
      {
         ShowSelectedMethod = false;

         this.InitializeComponent();

         WindowContext.Instance.ApplicationChanged += new EventHandler(Instance_ApplicationChanged);

         // Init runs before the settings service is resolved, so this first build does not depend
         // on _settings.
         Init();

         IBaseApplicationSettingsService settings = Siemens.MelveTra.GC.CommonUtilities.UnityProvider.Container.Resolve<IBaseApplicationSettingsService>();

         settings.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(settings_PropertyChanged);
         _settings = settings;
         // Loaded and Unloaded work as a pair: they detach the application and settings handlers
         // while the control is off screen and reattach them when it returns.
         Loaded += new RoutedEventHandler( HwDiagramUC_Loaded );
         Unloaded += new RoutedEventHandler( HwDiagramUC_Unloaded );
      }

      /// <summary>
      /// Builds the control for one method with the same wiring as the default constructor, but the
      /// method group box is made visible and Init also fills the method panel.
      /// </summary>
      public HwDiagramUC( Siemens.MelveTra.GC.GcModel.Method met )
      {
         Method = met;
         ShowSelectedMethod = true;
         this.InitializeComponent();

         WindowContext.Instance.ApplicationChanged += new EventHandler(Instance_ApplicationChanged);


         MethodGroupBox.Visibility = Visibility.Visible;

         Init();

         IBaseApplicationSettingsService settings = Siemens.MelveTra.GC.CommonUtilities.UnityProvider.Container.Resolve<IBaseApplicationSettingsService>();

         settings.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(settings_PropertyChanged);
         _settings = settings;
         Loaded += new RoutedEventHandler( HwDiagramUC_Loaded );
         Unloaded += new RoutedEventHandler( HwDiagramUC_Unloaded );
      }

      #endregion


      #region Event handling

      /// <summary>
      /// Any settings property change, whatever its name, triggers a full rebuild of the model and
      /// the panels.
      /// </summary>
      void settings_PropertyChanged( object sender, System.ComponentModel.PropertyChangedEventArgs e )
      {
         Init();
         return;
      }
      
      void Instance_ApplicationChanged( object sender, EventArgs e )
      {
         Init();
      }

      /// <summary>
      /// Removes the same two handlers that the constructor or Loaded added; delegates built from
      /// the same instance method compare equal, so the new delegate instances still remove them.
      /// Setting _detached tells the next Loaded to add them back.
      /// </summary>
      private void HwDiagramUC_Unloaded( object sender, RoutedEventArgs e )
      {
         WindowContext.Instance.ApplicationChanged -= new EventHandler( Instance_ApplicationChanged );
         if ( _settings != null )
         {
            _settings.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler( settings_PropertyChanged );
         }
         _detached = true;
      }

      /// <summary>
      /// Acts only after an Unloaded. On the first load the constructor has already attached the
      /// handlers, and attaching them again would make every event run Init twice. The Init call
      /// here picks up changes missed while the control was detached.
      /// </summary>
      private void HwDiagramUC_Loaded( object sender, RoutedEventArgs e )
      {
         if ( !_detached )
         {
            return;
         }
         _detached = false;
         WindowContext.Instance.ApplicationChanged += new EventHandler( Instance_ApplicationChanged );
         if ( _settings != null )
         {
            _settings.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler( settings_PropertyChanged );
         }
         Init();
      }

      #endregion

      #region Initialization

      /// <summary>
      /// Order matters: BuildModel fills the hardware lists that BuildMethodModel searches by Id,
      /// and both model steps must finish before the panels are drawn from them.
      /// </summary>
      private void Init()
      {
         GcApplication app = WindowContext.Instance.CurrentApplication;
         BuildModel( app );

         if ( ShowSelectedMethod )
         {
            BuildMethodModel( Method );
         }

         BuildAppHW();
         if ( ShowSelectedMethod )
         {
            BuildMethHw();
         }
      }

      /// <summary>
      /// Turns the method's cycle events into method elements, one per distinct Id of each kind.
      /// For detector events with Ids 2, 5, 2, the count check skips the second 2 and leaves two
      /// entries. Each element gets the hardware element with the same Id, or null when the
      /// application has none, which AddElement later shows in pink.
      /// </summary>
      private void BuildMethodModel( Siemens.MelveTra.GC.GcModel.Method method )
      {
         // The lists are cleared even when method is null, so a missing method shows empty lists
         // rather than those of the previous method.
         _model.MethDetector.Clear();
         _model.MethTempCtrl.Clear();
         _model.MethPresCtrl.Clear();

         GcModel.Analyzer currentAnalyzer = UiContextBlv.Instance.Analyzer;

         if ( method != null )
         {
            foreach ( GcModel.DetectorEvent elem in method.Cycle.DetectorEventList )
            {
               int existing = _model.MethDetector.Count( p => p.Id == elem.Id );
               if ( existing == 0 )
               {
                  DiagramHwElement<GcDetector> hw = _model.HwDetector.FirstOrDefault( p => p.Id == elem.Id );
                  DiagramMethodElement<GcDetector> des = BuildModelElement( elem, hw );
                  _model.MethDetector.Add( des );
               }
            }
            foreach ( GcModel.TempPressEvent elem in method.Cycle.TempPressEventList )
            {
               // Temperature and pressure events share one list; EventType decides which model
               // list each event goes to, and events of any other type are skipped.
               if ( elem.EventType == Common.MethodDataType.Temperature )
               {
                  int existing = _model.MethTempCtrl.Count( p => p.Id == elem.Id );
                  if ( existing == 0 )
                  {
                     DiagramHwElement<GcTemperatureController> hw = _model.HwTempCtrl.FirstOrDefault( p => p.Id == elem.Id );
                     DiagramMethodElement<GcTemperatureController> des = BuildModelElement( elem, hw );
                     _model.MethTempCtrl.Add( des );
                  }
               }
               else if ( elem.EventType == Common.MethodDataType.Pressure )
               {
                  int existing = _model.MethPresCtrl.Count( p => p.Id == elem.Id );
                  if ( existing == 0 )
                  {
                     DiagramHwElement<GcPressureController> hw = _model.HwPresCtrl.FirstOrDefault( p => p.Id == elem.Id );
                     DiagramMethodElement<GcPressureController> des = BuildModelElement( elem, hw );
                     _model.MethPresCtrl.Add( des );
                  }
               }
            }
         }
         else
         {
            return;
         }
      }

      private DiagramMethodElement<GcDigitalOutput> BuildModelElement( GcModel.DoEvent elem, DiagramHwElement<GcDigitalOutput> hw )
      {
         DiagramMethodElement<GcDigitalOutput> methEl = new DiagramMethodElement<GcDigitalOutput>( elem.Id, hw );
         return methEl;
      }

      private DiagramMethodElement<GcTemperatureController> BuildModelElement( GcModel.TempPressEvent elem, DiagramHwElement<GcTemperatureController> hw )
      {
         DiagramMethodElement<GcTemperatureController> methEl = new DiagramMethodElement<GcTemperatureController>( elem.Id, hw );
         return methEl;
      }

      private DiagramMethodElement<GcPressureController> BuildModelElement( GcModel.TempPressEvent elem, DiagramHwElement<GcPressureController> hw )
      {
         DiagramMethodElement<GcPressureController> methEl = new DiagramMethodElement<GcPressureController>( elem.Id, hw );
         return methEl;
      }

      /// <summary>
      /// A method element keeps only the event Id and the hardware element; no other event data is
      /// carried over.
      /// </summary>
      private DiagramMethodElement<GcDetector> BuildModelElement( GcModel.DetectorEvent elem, DiagramHwElement<GcDetector> hw )
      {
         DiagramMethodElement<GcDetector> methEl = new DiagramMethodElement<GcDetector>( elem.Id, hw );
         return methEl;
      }

      /// <summary>
      /// Rebuilds the three hardware lists from the application's hardware. With no current
      /// application the lists stay empty, and the panels then show nothing.
      /// </summary>
      private void BuildModel( GcApplication app )
      {
         _model.HwDetector.Clear();
         _model.HwTempCtrl.Clear();
         _model.HwPresCtrl.Clear();

         if ( app == null )
         {
            return;
         }

         foreach ( GcDetector det in app.ApplicationHardware.DetectorList )
         {
            DiagramHwElement<GcDetector> elem = BuildModelElement( det );
            _model.HwDetector.Add( elem );
         }
         foreach ( GcTemperatureController tmp in app.ApplicationHardware.TemperatureControllerList )
         {
            DiagramHwElement<GcTemperatureController> elem = BuildModelElement( tmp );
            _model.HwTempCtrl.Add( elem );
         }
         foreach ( GcPressureController pres in app.ApplicationHardware.PressureControllerList )
         {
            DiagramHwElement<GcPressureController> elem = BuildModelElement( pres );
            _model.HwPresCtrl.Add( elem );
         }
      }

      /// <summary>
      /// Wraps a detector and gives it a command that opens the detector in the application view.
      /// The navigation service and application id are read once here and captured by the lambdas,
      /// so they only change when Init rebuilds the element.
      /// </summary>
      private DiagramHwElement<GcDetector> BuildModelElement( GcDetector elem )
      {
         DiagramHwElement<GcDetector> hw = new DiagramHwElement<GcDetector>( elem.Id, elem.Name, elem );

         INavigationService navService = GetNavigationService();
         int appId = GetApplicationId();
         // CanExecute is false when no navigation service was found, so the item's command stays
         // disabled instead of silently doing nothing.
         hw.ActivateCommand = new DelegateCommand( x =>
         {
            if ( navService != null )
            {
               NavigationArgument arg = new NavigationArgument( KnownViewTypes.Application, appId, "Detector", elem.Id );
               navService.NavigateTo( arg );
            }
         }, x => navService != null );

         return hw;
      }

      /// <summary>
      /// Same as the detector overload, but navigates with the "TempController" key.
      /// </summary>
      private DiagramHwElement<GcTemperatureController> BuildModelElement( GcTemperatureController elem )
      {
         DiagramHwElement<GcTemperatureController> hw = new DiagramHwElement<GcTemperatureController>( elem.Id, elem.Name, elem );

         INavigationService navService = GetNavigationService();
         int appId = GetApplicationId();
         hw.ActivateCommand = new DelegateCommand( x =>
         {
            if ( navService != null )
            {
               NavigationArgument arg = new NavigationArgument( KnownViewTypes.Application, appId, "TempController", elem.Id );
               navService.NavigateTo( arg );
            }
         }, x => navService != null );

         return hw;
      }

      /// <summary>
      /// Same pattern again, with the "PressController" key.
      /// </summary>
      private DiagramHwElement<GcPressureController> BuildModelElement( GcPressureController elem )
      {
         DiagramHwElement<GcPressureController> hw = new DiagramHwElement<GcPressureController>( elem.Id, elem.Name, elem );
         INavigationService navService = GetNavigationService();
         int appId = GetApplicationId();
         hw.ActivateCommand = new DelegateCommand( x =>
         {
            if ( navService != null )
            {
               NavigationArgument arg = new NavigationArgument( KnownViewTypes.Application, appId, "PressController", elem.Id );
               navService.NavigateTo( arg );
            }
         }, x => navService != null );

         return hw;
      }

      /// <summary>
      /// Redraws the application hardware as three stack panels in a fixed order: detectors,
      /// temperature controllers, then pressure controllers. Each list is sorted by Id, each item
      /// carries its category caption as its header, and a panel is added even when its list is
      /// empty.
      /// </summary>
      private void BuildAppHW()
      {
         AppHwPanel.Children.Clear();

         StackPanel det_panel = new StackPanel();

         foreach ( DiagramHwElement<GcDetector> hw in _model.HwDetector.OrderBy( p => p.Id ) )
         {
            AddElement( Siemens.MelveTra.GC.CommonUtilities.MessageBuilder.BuildMessage( "steCaption_OverviewDetector" ), det_panel, hw );
         }

         AppHwPanel.Children.Add( det_panel );

         StackPanel temp_panel = new StackPanel();
         
         foreach ( DiagramHwElement<GcTemperatureController> hw in _model.HwTempCtrl.OrderBy( p => p.Id ) )
         {
            AddElement( Siemens.MelveTra.GC.CommonUtilities.MessageBuilder.BuildMessage( "steCaption_OverviewTemperatureController" ), temp_panel, hw );
         }

         AppHwPanel.Children.Add( temp_panel );
         StackPanel press_panel = new StackPanel();
         foreach ( DiagramHwElement<GcPressureController> hw in _model.HwPresCtrl.OrderBy( p => p.Id ) )
         {
            AddElement( Siemens.MelveTra.GC.CommonUtilities.MessageBuilder.BuildMessage( "steCaption_OverviewPressureController" ) , press_panel, hw );
         }
         AppHwPanel.Children.Add( press_panel );
      }

      /// <summary>
      /// Redraws the method panel the same way from the method lists. It is only called when
      /// ShowSelectedMethod is true, so otherwise MethodPanel is left untouched.
      /// </summary>
      private void BuildMethHw()
      {
         MethodPanel.Children.Clear();

         StackPanel det_panel = new StackPanel();

         foreach ( DiagramMethodElement<GcDetector> methElem in _model.MethDetector.OrderBy( p => p.Id ) )
         {
            AddElement( Siemens.MelveTra.GC.CommonUtilities.MessageBuilder.BuildMessage( "steCaption_OverviewDetector" ) , det_panel, methElem );
         }

         MethodPanel.Children.Add( det_panel );

         StackPanel temp_panel = new StackPanel();
         foreach ( DiagramMethodElement<GcTemperatureController> methElem in _model.MethTempCtrl.OrderBy( p => p.Id ) )
         {
            AddElement( Siemens.MelveTra.GC.CommonUtilities.MessageBuilder.BuildMessage( "steCaption_OverviewTemperatureController" ), temp_panel, methElem );
         }

         MethodPanel.Children.Add( temp_panel );

         StackPanel press_panel = new StackPanel();
         foreach ( DiagramMethodElement<GcPressureController> methElem in _model.MethPresCtrl.OrderBy( p => p.Id ) )
         {
            AddElement( Siemens.MelveTra.GC.CommonUtilities.MessageBuilder.BuildMessage( "steCaption_OverviewPressureController" ) , press_panel, methElem );
         }

         MethodPanel.Children.Add( press_panel );
      }
      #endregion

      #region Create Singles

      /// <summary>
      /// Builds one live hardware item. Caption and command come from the hardware element, while
      /// value and unit are bound to the business object's State so they update as that state
      /// changes.
      /// </summary>
      private void AddElement<T>( string headerText, StackPanel sp, DiagramHwElement<T> hw ) where T : class
      {
         var item = new HwDiagramItem();
         item.Header = headerText;
         item.Id = hw.Id.ToString();

         item.Content = hw.Caption;
         item.Command = hw.ActivateCommand;

         if ( hw.BusinessObject is GcDetector )
         {
            GcDetector det = hw.BusinessObject as GcDetector;
            // A detector needs only a State. Its value is bound with the millivolt format, and its
            // unit is a fixed text from MessageBuilder rather than a binding.
            if ( det != null && det.State != null )
            {
               SetBinding( item, det.State, HwDiagramItem.ValueProperty, "SignalValue", true, ConverterMode.Voltage );
               item.Unit = Siemens.MelveTra.GC.CommonUtilities.MessageBuilder.BuildMessage( "steUnitsType_MiliVolt" );
            }
            else
            {
               // Without a state the item gets no bindings and an empty unit, so it shows only its
               // header, Id and caption.
               BindingOperations.ClearAllBindings( item );
               item.Unit = string.Empty;
            }
         }
         if ( hw.BusinessObject is GcTemperatureController )
         {
            GcTemperatureController tmp = hw.BusinessObject as GcTemperatureController;
            // Controllers also need State.Value to be set. The unit is then bound to the state's
            // UnitsType without a converter, so it follows the state as well.
            if ( tmp != null && ( tmp.State != null ) && ( tmp.State.Value != null ) )
            {
               SetBinding( item, tmp.State, HwDiagramItem.ValueProperty, "Value", true, ConverterMode.Temperature );
               SetBinding( item, tmp.State, HwDiagramItem.UnitProperty, "UnitsType", false );
            }
            else
            {
               BindingOperations.ClearAllBindings( item );
            }
         }
         if ( hw.BusinessObject is GcPressureController )
         {
            GcPressureController pres = hw.BusinessObject as GcPressureController;
            if ( pres != null && pres.State != null && pres.State.Value != null )
            {
               SetBinding( item, pres.State, HwDiagramItem.ValueProperty, "Value", true, ConverterMode.Pressure );
               SetBinding( item, pres.State, HwDiagramItem.UnitProperty, "UnitsType", false );
            }
            else
            {
               BindingOperations.ClearAllBindings( item );
            }
         }

         // Filtered items are still added but collapsed, so they take no space yet stay in the
         // panel.
         if ( hw.Filtered )
         {
            item.Visibility = Visibility.Collapsed;
         }

         sp.Children.Add( item );

      }

      /// <summary>
      /// Selects the converter parameter in SetBinding; Ignore falls through to the default
      /// parameter.
      /// </summary>
      private enum ConverterMode
      {
         Ignore,
         Temperature,
         Pressure,
         Voltage,
      }

      /// <summary>
      /// Creates a one-way binding from a property of the state object to a dependency property of
      /// the item. Without withConverter the raw value passes through and converterMode has no
      /// effect. With it, the shared converter gets a parameter text chosen by the mode; for
      /// example, Pressure gives "PRESSURE".
      /// </summary>
      private void SetBinding( HwDiagramItem elem, System.ComponentModel.INotifyPropertyChanged stateObject,
         DependencyProperty targetProperty, string sourcePath, bool withConverter = false, ConverterMode converterMode = ConverterMode.Ignore )
      {
         Binding binding = new Binding();
         binding.Source = stateObject;
         binding.Path = new PropertyPath( sourcePath );
         binding.Mode = BindingMode.OneWay;

         if ( withConverter )
         {
            binding.Converter = _doubleValueConverter;

            switch ( converterMode )
            {
               case ConverterMode.Temperature:
                  binding.ConverterParameter = "TEMPERATURE";
                  break;
               case ConverterMode.Pressure:
                  binding.ConverterParameter = "PRESSURE";
                  break;
               case ConverterMode.Voltage:
                  binding.ConverterParameter = "MILIVOLT";
                  break;
               default:
                  binding.ConverterParameter = "DEFAULT_DECIMALPLACE";
                  break;
            }
         }

         BindingOperations.SetBinding( elem, targetProperty, binding );
      }

      /// <summary>
      /// Builds one method item with no bindings and no command; it shows only the caption of the
      /// matching hardware element and follows that element's Filtered flag. When no hardware
      /// element matched the Id, the item has empty content and a light pink background.
      /// </summary>
      private void AddElement<T>( string headerText, StackPanel sp, DiagramMethodElement<T> methElement ) where T : class
      {
         var item = new HwDiagramItem();
         item.Header = headerText;
         item.Id = methElement.Id.ToString();

         if ( methElement.HwElement != null )
         {
            item.Content = methElement.HwElement.Caption;
            if ( methElement.HwElement.Filtered )
            {
               item.Visibility = Visibility.Collapsed;
            }
         }
         else
         {
            item.Content = string.Empty;
            item.Background = System.Windows.Media.Brushes.LightPink;
         }

         sp.Children.Add( item );
      }

      /// <summary>
      /// Returns 0 when no application is current, so navigation commands built at that moment
      /// carry application id 0.
      /// </summary>
      private static int GetApplicationId()
      {
         int result = 0;
         if( WindowContext.Instance.CurrentApplication != null)
         {
            result = WindowContext.Instance.CurrentApplication.Id;
         }
         return result;
      }

      /// <summary>
      /// Returns null when no main presenter can be resolved from the container or the presenter
      /// has no navigation service; callers treat null as navigation not being available.
      /// </summary>
      private static INavigationService GetNavigationService()
      {
         IMainPresenterService mainPresenter = Microsoft.Practices.Composite.UnityExtensions.UnityContainerHelper.TryResolve<IMainPresenterService>( Siemens.MelveTra.GC.CommonUtilities.UnityProvider.Container );
         INavigationService navService = null;

         if ( mainPresenter != null && mainPresenter.NavigationService != null )
         {
            navService = mainPresenter.NavigationService;
         }

         return navService;
      }
      #endregion
   }
}
