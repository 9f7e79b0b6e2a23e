/*
 * Hosts seven SimDis editing pages in one tabbed view with an optional chromatogram pane. The
 * setup being edited is kept in static state, shared by every instance and read by the pages
 * through internal static accessors. SimDisService assigns SimDisSetup before showing the view.
 * The setter moves a ListChanged handler between named peak arrays and publishes changing and
 * changed events around the swap. ShowSimDisObject selects the tab, and sometimes a page sub-mode,
 * that matches an object's type name. Event subscriptions made in the constructor are released
 * with the pages on dispose, which also runs when the parent window closes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Composite.Regions;
using Common;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.CommonUtilities;
using UiCommon.Views;
using GcModel = Siemens.MelveTra.GC.GcModel;

namespace Siemens.MelveTra.GC.SimDisModule
{
    #region Enums
    /// <summary>
    /// Has one member per hosted page, seven in all, in the same order as the page fields and tab
    /// hosts.
    /// </summary>
    public enum ActivePage
    {
        SetupPage,
        CalibrationPage,
        ResponseCorrectionPage,
        ResultSetupPage,
        D86CorrelationPage,
        ReidVaporPage,
        VaporLiquidPage,
    }

    /// <summary>
    /// The values combine bitwise. All is 0x10|0x20|0x40|0x80 = 0xF0, so it covers every field
    /// change but leaves out Removed (0x1). A test such as (change &amp; All) != 0 is therefore
    /// false for a pure removal.
    /// </summary>
    [Flags]
    public enum NamedPeakChangeType
    {
        None = 0x0,
        Removed = 0x1,
        Name = 0x10,
        RetentionTime = 0x20,
        KnownConc = 0x40,
        MeasuredValue = 0x80,
        All = Name | RetentionTime | KnownConc | MeasuredValue
    }

    /// <summary>
    /// Each member carries a Description attribute with its display text, and ShowSimDisObject
    /// picks one member from the D86 array type it is given.
    /// </summary>
    public enum D86CorrelationType
    {
        [Description("Correlation Factors (Ford et al.)")]
        CorrelationFactors_Ford,

        [Description("Temperature Points (Bird && Kimball)")]
        TemperaturePoints_Bird_Kimball,

        [Description("Cut Ranges (Bird && Kimball)")]
        CutRanges_Bird_Kimball,

        [Description("Correlation Coefficients (Bird && Kimball)")]
        CorrelationCoefficients_Bird_Kimball,
    }

    #endregion

    public partial class SimDisView : UserControlBase, IDataErrorInfo
    {
        #region Private Fields
        private IRegionManager _regionManager;
        /// <summary>
        /// Each page is created with the view, placed in its host by the constructor and disposed
        /// in Dispose, so the view owns all seven for its whole lifetime.
        /// </summary>
        private SetupPage _setupPage = new SetupPage();
        private CalibrationPage _calibrationPage = new CalibrationPage();
        private ResponseCorrectionPage _responseCorrectionPage = new ResponseCorrectionPage();
        private ResultSetupPage _resultSetupPage = new ResultSetupPage();
        private D86CorrelationPage _d86CorrelationPage = new D86CorrelationPage();
        private ReidVaporPage _reidVaporPage = new ReidVaporPage();
        private VaporLiquidPage _vaporLiquidPage = new VaporLiquidPage();
        #endregion

        #region Internal Static Fields
        /// <summary>
        /// These System.Drawing colors are static, so all pages share the same values; ResultColor
        /// is built from RGB 192, 220, 192 rather than from a named color.
        /// </summary>
        internal static System.Drawing.Color ReadOnlyColor = System.Drawing.SystemColors.Control;
        internal static System.Drawing.Color IdColor = System.Drawing.Color.Beige;
        internal static System.Drawing.Color ResultColor = System.Drawing.Color.FromArgb(192, 220, 192);
        internal static System.Drawing.Color CorrectionBaseColor = System.Drawing.Color.Blue;
        #endregion

        public SimDisView()
        {
            InitializeComponent();

            // Pages can be assigned only after InitializeComponent, because that call creates the
            // host elements named in the markup.
            this.SetupHost.Child = this._setupPage;
            this.CalibrationHost.Child = this._calibrationPage;
            this.ResponseCorrectionHost.Child = this._responseCorrectionPage;
            this.ResultSetupHost.Child = this._resultSetupPage;
            this.D86CorrelationHost.Child = this._d86CorrelationPage;
            this.ReidVaporHost.Child = this._reidVaporPage;
            this.VaporLiquidHost.Child = this._vaporLiquidPage;

            // The subscriptions made here are released by UnsubscribeEvents in Dispose, and they
            // stay registered until Dispose runs.
            this.SubscribeEvents();
        }

        #region Public Methods
        /// <summary>
        /// The tab is chosen from the runtime type's short Name, so only the class name matters. A
        /// null argument throws from GetType, and an unlisted type leaves the selection unchanged.
        /// Method-level objects only switch tabs and keep the page's current sub-mode, while array
        /// objects also set that mode.
        /// </summary>
        public void ShowSimDisObject(object simDisObject)
        {
            switch (simDisObject.GetType().Name)
            {
                case "SetupMethod":
                    this.SetupTabItem.IsSelected = true;
                    break;
                case "CalibrationMethod":
                    this.CalibrationTabItem.IsSelected = true;
                    break;
                case "SimdisCalibArray":
                    this.CalibrationTabItem.IsSelected = true;
                    // SimdisCalibArray and LabCalibArray share the calibration tab and differ only
                    // in the flag they set: false here and true below.
                    this._calibrationPage.UseLabCalibration = false;
                    break;
                case "LabCalibArray":
                    this.CalibrationTabItem.IsSelected = true;
                    this._calibrationPage.UseLabCalibration = true;
                    break;
                case "ResponseCorrMethod":
                    this.ResponseCorrectionTabItem.IsSelected = true;
                    break;
                case "ResultSetupMethod":
                    this.ResultSetupTabItem.IsSelected = true;
                    break;
                case "ResultSetupTempArray":
                    this.ResultSetupTabItem.IsSelected = true;
                    // The three result setup arrays map one to one onto SimDisResultType: the
                    // temperature array to BoilingPoint, the cut array to CutVolume and the volume
                    // array to SummedVolume.
                    this._resultSetupPage.SimDisResultType = SimDisResultType.BoilingPoint;
                    break;
                case "ResultSetupCutArray":
                    this.ResultSetupTabItem.IsSelected = true;
                    this._resultSetupPage.SimDisResultType = SimDisResultType.CutVolume;
                    break;
                case "ResultSetupVolArray":
                    this.ResultSetupTabItem.IsSelected = true;
                    this._resultSetupPage.SimDisResultType = SimDisResultType.SummedVolume;
                    break;
                case "D86Method":
                    this.D86CorrelationTabItem.IsSelected = true;
                    break;
                case "D86ArcoCorrArray":
                    this.D86CorrelationTabItem.IsSelected = true;
                    // Each of the four D86 arrays maps to one D86CorrelationType member, while
                    // D86Method alone keeps whatever type the page already shows.
                    this._d86CorrelationPage.D86CorrelationType = D86CorrelationType.CorrelationFactors_Ford;
                    break;
                case "D86ExxonTempArray":
                    this.D86CorrelationTabItem.IsSelected = true;
                    this._d86CorrelationPage.D86CorrelationType = D86CorrelationType.TemperaturePoints_Bird_Kimball;
                    break;
                case "D86ExxonCutArray":
                    this.D86CorrelationTabItem.IsSelected = true;
                    this._d86CorrelationPage.D86CorrelationType = D86CorrelationType.CutRanges_Bird_Kimball;
                    break;
                case "D86ExxonCorrArray":
                    this.D86CorrelationTabItem.IsSelected = true;
                    this._d86CorrelationPage.D86CorrelationType = D86CorrelationType.CorrelationCoefficients_Bird_Kimball;
                    break;
                case "ReidVaporMethod":
                    this.ReidVaporTabItem.IsSelected = true;
                    break;
                case "VaporLiquidMethod":
                    this.VaporLiquidTabItem.IsSelected = true;
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Follows the hosting Window across reparenting. The new window's Closed event is hooked
        /// so that closing it disposes this view, and the old window's is unhooked so a window the
        /// view has left cannot dispose it.
        /// </summary>
        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            base.OnVisualParentChanged(oldParent);

            if (this.Parent != null)
            {
                Window parentWindow = Window.GetWindow(this);
                // GetWindow returns null when the parent is not inside a Window, and then no handler
                // is added.
                if (parentWindow != null)
                    parentWindow.Closed += new EventHandler(this.ParentWindow_Closed);
            }

            if (oldParent != null)
            {
                Window parentWindow = Window.GetWindow(oldParent);
                // A new delegate over the same target and method compares equal, so this removes
                // the handler added above. An old parent outside any Window has none to remove.
                if (parentWindow != null)
                    parentWindow.Closed -= new EventHandler(this.ParentWindow_Closed);
            }
        }

        /// <summary>
        /// The _isDisposed guard, which is set outside this method, stops a second call from
        /// unsubscribing and disposing the pages again. Such a call can come from
        /// ParentWindow_Closed after an explicit Dispose. base.Dispose runs on every call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!this._isDisposed)
            {
                this.UnsubscribeEvents();
                this._setupPage.Dispose();
                this._calibrationPage.Dispose();
                this._responseCorrectionPage.Dispose();
                this._resultSetupPage.Dispose();
                this._d86CorrelationPage.Dispose();
                this._reidVaporPage.Dispose();
                this._vaporLiquidPage.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Holds the scoped region manager that SimDisService gets from region.Add.
        /// ShowChromatogram finds SimDisChromatogramRegion through it, so it must be set before the
        /// chromatogram is shown. The change notice fires only when the reference differs.
        /// </summary>
        public IRegionManager RegionManager
        {
            get { return this._regionManager; }
            set
            {
                if (this._regionManager != value)
                {
                    this._regionManager = value;
                    this.OnPropertyChanged("RegionManager");
                }
            }
        }

        //--- Current SimDis Setup Object ---//
        static SimDisSetup _simDisSetup = null;
        /// <summary>
        /// Because the property is static, every SimDisView and page reads the same current setup,
        /// and an assignment made through any instance changes it for all. Assigning the reference
        /// already held does nothing and publishes nothing.
        /// </summary>
        public static SimDisSetup SimDisSetup
        {
            get { return _simDisSetup; }
            set
            {
                if (value != _simDisSetup)
                {
                    // The handler must come off the old array before _simDisSetup changes, because
                    // SimDisNamedPeakArray is derived from the current setup and would return the
                    // new array afterwards. Changing is published while the old setup is still
                    // current.
                    if (_simDisSetup != null)
                    {
                        if (SimDisNamedPeakArray != null)
                            SimDisNamedPeakArray.NamedPeakList.ListChanged -= new ListChangedEventHandler(NamedPeakList_ListChanged);
                        ExtensionServices.PublishEvent<SimDisSetup>(_simDisSetup, SimDisEventNames.SimDisSetupChanging);
                    }
                    // For example, going from setup A to B unhooks A's list, publishes
                    // Changing(A), stores B, hooks B's list and publishes Changed(B). Going from A
                    // to null publishes only Changing(A).
                    _simDisSetup = value;
                    if (_simDisSetup != null)
                    {
                        if (SimDisNamedPeakArray != null)
                            SimDisNamedPeakArray.NamedPeakList.ListChanged += new ListChangedEventHandler(NamedPeakList_ListChanged);
                        ExtensionServices.PublishEvent<SimDisSetup>(_simDisSetup, SimDisEventNames.SimDisSetupChanged);
                    }
                }
            }
        }
        #endregion

        #region Internal Properties
        //--- Current Setup Method ---//
        internal static SetupMethod SetupMethod
        {
            // Each of these method getters returns null while no setup is current, and the setup's
            // own property otherwise, so callers must allow for null.
            get 
            {
                return (SimDisSetup == null) ? null : SimDisSetup.SetupMethod; 
            }
        }

        //--- Current Calibration Method ---//
        internal static CalibrationMethod CalibrationMethod
        {
            get 
            { 
                return (SimDisSetup == null) ? null : SimDisSetup.CalibrationMethod; 
            }
        }

        //--- Current Response Correction Method ---//
        internal static ResponseCorrMethod ResponseCorrMethod
        {
            get 
            { 
                return (SimDisSetup == null) ? null : SimDisSetup.ResponseCorrMethod; 
            }
        }

        //--- Current Result Setup Method ---//
        internal static ResultSetupMethod ResultSetupMethod
        {
            get 
            { 
                return (SimDisSetup == null) ? null : SimDisSetup.ResultSetupMethod; 
            }
        }

        //--- Current D86 Method ---//
        internal static D86Method D86Method
        {
            get
            {
                return (SimDisSetup == null) ? null : SimDisSetup.D86Method;
            }
        }

        //--- Current RVP Method ---//
        internal static ReidVaporMethod ReidVaporMethod
        {
            get
            { 
                return (SimDisSetup == null) ? null : SimDisSetup.ReidVaporMethod; 
            }
        }

        //--- Current VLE Method ---//
        internal static VaporLiquidMethod VaporLiquidMethod
        {
            get 
            { 
                return (SimDisSetup == null) ? null : SimDisSetup.VaporLiquidMethod; 
            }
        }

        //--- Current DisplayUnitText ---//
        internal static string SimDisDisplayTemperatureUnitText
        {
            // The text follows the unit chosen by SimDisDisplayTemperatureUnit below, so it
            // changes whenever the setup or its settings change.
            get { return DisplayValueConversion.TemperatureUnitToText(SimDisDisplayTemperatureUnit); }
        }
        //--- Current DisplayTemperatureUnit ---//
        internal static TemperatureUnits SimDisDisplayTemperatureUnit
        {
            get
            {
                // Celsius is the fallback when there is no setup or no setup method, and also when
                // UseDefaultTemperature is set but the settings service is null. Otherwise the
                // application-wide unit or the method's own unit is used.
                TemperatureUnits temperatureUnit = TemperatureUnits.Celsius;
                if (SimDisSetup != null && SimDisSetup.SetupMethod != null)
                {
                    if (SimDisSetup.SetupMethod.UseDefaultTemperature)
                    {
                        IBaseApplicationSettingsService service = ServiceManager.GetApplicationSettingsService();
                        if (service != null)
                            temperatureUnit = service.TemperatureUnit;
                    }
                    else
                        temperatureUnit = SimDisSetup.SetupMethod.TemperatureUnit;
                }
                return temperatureUnit;
            }
        }

        /// <summary>
        /// Gets the parent method of application SimDis.
        /// </summary>
        internal static GcModel.Method SimDisMethod
        {
            get
            {
                GcModel.Method method = null;
                if (SimDisSetup != null)
                    method = SimDisSetup.GetAncestor(typeof(GcModel.Method)) as GcModel.Method;
                return method;
            }
        }

        /// <summary>
        /// Gets the NamedPeakArray object from SimDis method.
        /// </summary>
        internal static NamedPeakArray SimDisNamedPeakArray
        {
            // Chained from SimDisSetup through SimDisMethod, so the value moves with the current
            // setup and is null if either link is missing.
            get
            {
                NamedPeakArray namedPeakArray = null;
                GcModel.Method method = SimDisMethod;
                if (method != null)
                    namedPeakArray = method.SimDisNamedPeakArray;
                return namedPeakArray;
            }
        }
        #endregion

        #region Private Methods: handle events
        #region Events
        private void ChromatogramCheckBox_Click(object sender, RoutedEventArgs e)
        {
            Cursor cursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
            CheckBox checkBox = sender as CheckBox;
            // IsChecked is a nullable bool, so an indeterminate (null) box counts as unchecked.
            bool showChromatogram = ((checkBox.IsChecked == true) ? true : false);
            // By the time Click fires the box has already toggled. ShowChromatogram therefore sees
            // no state change, and only forceToRefresh makes it update the layout.
            this.ShowChromatogram(showChromatogram, true);
            Mouse.OverrideCursor = cursor;
        }

        private void GridSplitter_DragStarted(object sender, DragStartedEventArgs e)
        {
            GridSplitter gridSplitter = (GridSplitter)sender;
            // While dragging, the splitter uses the SplitterColor resource brush, and it returns
            // to BorderColor once the drag completes.
            gridSplitter.Background = (SolidColorBrush)Resources["SplitterColor"];
        }

        private void GridSplitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            GridSplitter gridSplitter = (GridSplitter)sender;
            gridSplitter.Background = (SolidColorBrush)Resources["BorderColor"];
        }

        private void ChromSplitter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking the splitter collapses the chromatogram pane. The box is unchecked
            // first, so ShowChromatogram finds no state change and relies on forceToRefresh.
            this._cbChromatogram.IsChecked = false;
            this.ShowChromatogram(false, true);
        }
        #endregion

        #region Handle Generic Event
        private void OnAnalysisCompleted(EventParameters<AnalysisInfo> e)
        {
            GcModel.Method method = SimDisMethod;
            if (method != null)
            {
                // Refresh the SimDis setup after a calibration analysis of this method.
                if (e.EventName == EventNames.AnalysisCompleted
                    && e.EventInfo.CalibrationLevel > 0
                    && method.ApplicationId == e.EventInfo.ApplicationId
                    && method.Id == e.EventInfo.MethodId)
                {
                    // If the method returns the same setup object, the setter treats it as
                    // unchanged and publishes nothing.
                    SimDisView.SimDisSetup = method.SimDisSetup;
                }
            }
        }

        /// <summary>
        /// Does nothing when no SimDisSetup is current; throws if its SetupMethod is null when the
        /// event arrives.
        /// </summary>
        private void OndPeakIdRenumbered(EventParameters<GcModel.NamedPeakArray> e)
        {
            // The name is checked because this subscription receives every
            // GenericEvent<NamedPeakArray> publication, not only renumbering.
            if (e.EventName == EventNames.PeakIdRenumbered && SimDisSetup != null)
            {
                int detId = SimDisSetup.SetupMethod.DetID;
                // Only a renumbering on the detector this setup uses triggers the rule check over
                // all SimDis objects.
                if (detId == e.EventInfo.DetectorId)
                    SimDisSetup.CheckIdRuleOfAllSimDisObjects(null, string.Empty);
            }
        }

        /// <summary>
        /// The handler is static, so the list holds no reference to a view instance and any view
        /// can remove it. Only added items trigger the check; removals, moves and edits are
        /// ignored.
        /// </summary>
        private static void NamedPeakList_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded)
                SimDisSetup.CheckIdRuleOfAllSimDisObjects(null, string.Empty);
        }
        #endregion

        private void ParentWindow_Closed(object sender, EventArgs e)
        {
            // Closing the window that hosts the view disposes the view, which unsubscribes its
            // events and disposes the pages.
            this.Dispose();
        }

        /// <summary>
        /// show is the wanted state, and changeTitle records whether the checkbox had to be brought
        /// into line with it. The layout and the chromatogram are refreshed only when that happened
        /// or forceToRefresh is true.
        /// </summary>
        private void ShowChromatogram(bool show, bool forceToRefresh)
        {
            bool changeTitle = false;
            if (show && (this._cbChromatogram.IsChecked != true))
            {
                this._cbChromatogram.IsChecked = true;
                this._cbChromatogram.Content = "Hide Chromatogram";
                changeTitle = true;
            }
            else if (!show && (this._cbChromatogram.IsChecked != false))
            {
                this._cbChromatogram.IsChecked = false;
                this._cbChromatogram.Content = "Show Chromatogram";
                changeTitle = true;
            }
            if (changeTitle || forceToRefresh)
            {
                if (show)
                {
                    this._cbChromatogram.Content = "Hide Chromatogram";
                    // Rows 0 and 2 split the height equally at one star each, and row 1 is sized
                    // to its content.
                    this._grid.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Star);
                    this._grid.RowDefinitions[1].Height = new GridLength(0, GridUnitType.Auto);
                    this._grid.RowDefinitions[2].Height = new GridLength(1, GridUnitType.Star);
                }
                else
                {
                    this._cbChromatogram.Content = "Show Chromatogram";
                    // Hiding zeroes rows 1 and 2 and leaves row 0 as it was, so its star height
                    // takes all the space.
                    this._grid.RowDefinitions[1].Height = new GridLength(0, GridUnitType.Pixel);
                    this._grid.RowDefinitions[2].Height = new GridLength(0, GridUnitType.Pixel);
                }
                // The chromatogram service is called only when an application is found above the
                // current setup; without one, just the layout changes. The service receives the
                // application id, the setup method's detector id and whether to show.
                GcApplication gcApplication = AnalyzerContext.GetParentApplication(SimDisSetup);
                if (gcApplication != null)
                    ServiceManager.GetChromatogramService().ShowSingleChromatogram(this.RegionManager.Regions["SimDisChromatogramRegion"],
                        gcApplication.Id, SimDisSetup.SetupMethod.DetID, show);
            }
        }

        /// <summary>
        /// Only Fahrenheit is converted, and every other unit returns the Celsius value unchanged.
        /// The result is rounded to display precision and SimDisDisplayTemperatureToCelsius does
        /// not undo that rounding, so a round trip can differ from the input by it.
        /// </summary>
        internal static double CelsiusToSimDisDisplayTemperature(double celsius)
        {
            double value = celsius;
            TemperatureUnits temperatureUnit = SimDisDisplayTemperatureUnit;
            switch (temperatureUnit)
            {
                case TemperatureUnits.Fahrenheit:
                    value = DisplayValueConversion.CelsiusToFahrenheit(celsius);
                    break;
                default:
                    break;
            }
            return DisplayValueConversion.RoundToTemperatureDisplayDecimalPlace(value);
        }

        /// <summary>
        /// Inverts the display conversion without rounding. It reads SimDisDisplayTemperatureUnit
        /// at call time, so it must run under the same setup that produced the display value.
        /// </summary>
        internal static double SimDisDisplayTemperatureToCelsius(double displayTemperature)
        {
            double celsius = displayTemperature;
            TemperatureUnits temperatureUnit = SimDisDisplayTemperatureUnit;
            switch (temperatureUnit)
            {
                case TemperatureUnits.Fahrenheit:
                    celsius = DisplayValueConversion.FahrenheitToCelsius(displayTemperature);
                    break;
                default:
                    break;
            }
            return celsius;
        }

        /// <summary>
        /// Finds the SimDis setup that owns a model object; an object that is not an IChild, or has
        /// no SimDisSetup ancestor, gives null.
        /// </summary>
        internal static SimDisSetup GetParentSimDisSetup(object obj)
        {
            SimDisSetup simDisSetup = null;
            if (obj is GcModel.ObjectBase.IChild)
                simDisSetup = ((GcModel.ObjectBase.IChild)obj).GetAncestor(typeof(SimDisSetup)) as SimDisSetup;
            return simDisSetup;
        }
        #endregion

        #region Private Methods: manage event subscription
        private void SubscribeEvents()
        {
            #region AnalysisCompleted
            // Both subscriptions go through the shared event service, and UnsubscribeEvents
            // removes the same handlers. The ListChanged handler is hooked by the SimDisSetup
            // setter instead.
            ServiceManager.EventService.GetEvent<GenericEvent<AnalysisInfo>>()
               .Subscribe(OnAnalysisCompleted);
            #endregion

            #region PeakIdRenumbered
            ServiceManager.EventService.GetEvent<GenericEvent<NamedPeakArray>>()
                .Subscribe(OndPeakIdRenumbered);
            #endregion
        }

        private void UnsubscribeEvents()
        {
            #region AnalysisCompleted
            ServiceManager.EventService.GetEvent<GenericEvent<AnalysisInfo>>()
               .Unsubscribe(OnAnalysisCompleted);
            #endregion

            #region PeakIdRenumbered
            ServiceManager.EventService.GetEvent<GenericEvent<GcModel.NamedPeakArray>>()
               .Unsubscribe(OndPeakIdRenumbered);
            #endregion

            //--- ListChanged ---//
            if (SimDisNamedPeakArray != null)
                SimDisNamedPeakArray.NamedPeakList.ListChanged -= new ListChangedEventHandler(NamedPeakList_ListChanged);
        }
        #endregion

        #region IDataErrorInfo Members
        /// <summary>
        /// Both IDataErrorInfo members forward to the current setup and return null when there is
        /// none, which data binding reads as no error.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get
            {
                string error = null;
                if (SimDisSetup != null)
                {
                    error = ((IDataErrorInfo)SimDisSetup).Error;
                }
                return error;
            }
        }

        string IDataErrorInfo.this[string propertyName]
        {
            get
            {
                string error = null;
                if (SimDisSetup != null)
                {
                    error = ((IDataErrorInfo)SimDisSetup)[propertyName];
                }
                return error;
            }
        }
        #endregion
    }
}
