/*
 * Draws an analyzer's hardware as stacked image layers and highlights the module named by the
 * SelectedHardwareId dependency property. The Loaded event and WindowContext.AnalyzerChanged both
 * run UpdateAnalyzerImage, which takes one of three paths: modular oven standalone, any other
 * analyzer type except MicroSAM, or MicroSAM. On the first two paths, every module in the
 * analyzer's HardwareConfiguration is drawn with its plain image. After that, changes to
 * SelectedHardwareId reach OnPropertyChanged, which swaps the old module back to its plain file
 * and draws the new one from its "_selected" file. The private IsMaxumModularOvenStandalone flag
 * is shared by these methods and picks the image folder and element mapping, so it must be up to
 * date before any drawing call. Load failures are caught in each drawing method and shown in an
 * error MessageDialog instead of being thrown.
 */
namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    using System;
    using System.Windows;
    using System.Windows.Media.Imaging;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.CommonUtilities;
    using Siemens.MelveTra.GC.Model;
    using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;
    using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
    using Siemens.MelveTra.GC.PresentationLogic.UiBase;

    public partial class MaxumDisplayLayerUserControl
    {
        /// <summary>
        /// The selected hardware identifier property
        /// </summary>
        private static readonly DependencyProperty selectedHardwareIdProperty =
            DependencyProperty.Register("SelectedHardwareId", typeof(string), typeof(MaxumDisplayLayerUserControl), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Gets or sets the selected hardware identifier.
        /// </summary>
        /// <value>
        /// The selected hardware identifier.
        /// </value>
        public string SelectedHardwareId
        {
            get
            {
                // Reads through the dependency property system, so bindings and styles can supply
                // the value; until one is set it is string.Empty from the registered metadata, not
                // null.
                return (string)this.GetValue(selectedHardwareIdProperty);
            }

            set
            {
                // The setter runs no logic itself; an actual change of value reaches
                // OnPropertyChanged below, which redraws the old and new modules.
                this.SetValue(selectedHardwareIdProperty, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is maxum modular standalone oven.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is maxum modular standalone oven; otherwise, <c>false</c>.
        /// </value>
        private bool IsMaxumModularOvenStandalone { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is maxum.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is maxum; otherwise, <c>false</c>.
        /// </value>
        private bool IsMaxum
        {
            get
            {
                // CurrentAnalyzer is used without a null check, so callers must test for a missing
                // analyzer first, as the constructor, UpdateAnalyzerImage and OnPropertyChanged
                // do.
                return WindowContext.Instance.CurrentAnalyzer.Type == NetworkAnalyzerType.Maxum;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [is version greater equal51].
        /// </summary>
        /// <value>
        /// <c>true</c> if [is version greater equal51]; otherwise, <c>false</c>.
        /// </value>
        private bool IsDBVersionGreaterEqual51
        {
            get
            {
                // Like IsMaxum, this needs a non-null CurrentAnalyzer and reads the version string
                // the analyzer reports.
                string systemSoftwareVersion = WindowContext.Instance.CurrentAnalyzer.SystemSettings.SystemControlState.SoftwareVersion;
                // The test orders strings, not numbers: "5.2" counts as at least "5.100" because
                // '2' is greater than '1' at the third character, while "5.05" counts as lower. A
                // null version compares below any string, so it gives false.
                return string.Compare(systemSoftwareVersion, "5.100") >= 0;
            }
        }

        /// <summary>
        /// Initializes a new instance of the MaxumDisplayLayerUserControl class.
        /// </summary>
        public MaxumDisplayLayerUserControl()
        {
            // Required to initialize variables
            this.InitializeComponent();
            // Drawing waits for Loaded, so the first picture uses whatever SelectedHardwareId the
            // control holds by then rather than only the default value.
            this.Loaded += this.MaxumDisplayLayerUserControl_Loaded;

            // Register for WindowContext changed event
            WindowContext windowContext = WindowContext.Instance;
            // Each later analyzer switch redraws through the same method that the Loaded handler
            // uses.
            windowContext.AnalyzerChanged += this.UpdateAnalyzerImage;

            // The flag is computed already here because a SelectedHardwareId change can arrive
            // before Loaded, and that path draws using the flag. UpdateAnalyzerImage recomputes it
            // with the same test.
            IsMaxumModularOvenStandalone = false;
            if (windowContext.CurrentAnalyzer != null)
            {
                CarrierModeType systemCarrierMode = windowContext.CurrentAnalyzer.SystemSettings.SystemInfoState.CarrierMode;
                // All three must hold: the type is Maxum, the software version passes the string
                // test, and the reported carrier mode is MaxumModularOvenStandalone. Any other
                // combination leaves the flag false.
                if (IsMaxum && IsDBVersionGreaterEqual51 && systemCarrierMode == CarrierModeType.MaxumModularOvenStandalone)
                {
                    IsMaxumModularOvenStandalone = true;
                }
            }
        }

        /// <summary>
        /// Handles the Loaded event of the MaxumDisplayLayerUserControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void MaxumDisplayLayerUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Both arguments are passed as null because UpdateAnalyzerImage ignores them; this
            // gives the same full redraw as an AnalyzerChanged event.
            this.UpdateAnalyzerImage(null, null);
        }

        /// <summary>
        /// Updates the analyzer image.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void UpdateAnalyzerImage(object sender, EventArgs e)
        {
            WindowContext windowContext = WindowContext.Instance;
            // With no analyzer, nothing is redrawn and the images already shown stay in place.
            if (windowContext == null || windowContext.CurrentAnalyzer == null)
            {
                return;
            }

            // The flag is reset and recomputed before any drawing because
            // loadAllUnselectedImageFilesAsOverlaysToDesiredImageControls and
            // loadDesiredFileToDesiredImageMaxum read it to choose the folder and the switch. A
            // value left over from the previous analyzer would draw from the wrong image set.
            IsMaxumModularOvenStandalone = false;
            CarrierModeType systemCarrierMode = windowContext.CurrentAnalyzer.SystemSettings.SystemInfoState.CarrierMode;
            if (IsMaxum && IsDBVersionGreaterEqual51 && systemCarrierMode == CarrierModeType.MaxumModularOvenStandalone)
            {
                IsMaxumModularOvenStandalone = true;
                // On this path only the plain layers are drawn. The current selection is not
                // highlighted again until SelectedHardwareId changes.
                this.loadAllUnselectedImageFilesAsOverlaysToDesiredImageControls(windowContext.CurrentAnalyzer);
            }
            else if (windowContext.CurrentAnalyzer.Type != NetworkAnalyzerType.MicroSAM)
            {
                // Every present module is drawn plain first, then the current selection is
                // highlighted on top of that state.
                this.loadAllUnselectedImageFilesAsOverlaysToDesiredImageControls(windowContext.CurrentAnalyzer);

                HardwareModule selected = HardwareModule.Nothing;
                string selectedHardwareId = this.SelectedHardwareId;
                var selectedHardwareIdDecoder = new HardwareIdDecoder(selectedHardwareId);
                selected = selectedHardwareIdDecoder.GetHardwareModule();
                // Nothing as the old value skips the unhighlight step, since the whole picture was
                // just redrawn plain. If the decoded module has no element of the same name,
                // nothing is highlighted.
                this.evaluateSelectedItems(HardwareModule.Nothing, selected);
            }
            else
            {
                // MicroSAM analyzers show one full picture plus an optional overlay for the
                // selected module, so no configuration pass is needed.
                this.handleMicroSam(this.SelectedHardwareId);
            }
        }

        /// <summary>
        /// Called when the value of a dependency property changes on this element.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.DependencyPropertyChangedEventArgs" /> instance containing event data.</param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // The base call comes first so normal dependency property handling still runs for
            // every property. Only SelectedHardwareId changes are handled below, and only while an
            // analyzer is present.
            base.OnPropertyChanged(e);

            if (e.Property == selectedHardwareIdProperty && WindowContext.Instance.CurrentAnalyzer != null)
            {
                // Tricky: If MixModule Selection changes from control (Analyzer), don't know old
                if (WindowContext.Instance.CurrentAnalyzer.Type != NetworkAnalyzerType.MicroSAM)
                {
                    // The old id tells which layer to return to its plain image. An empty or null
                    // old id, as on the first change away from the string.Empty default, leaves
                    // old as Nothing, so no element is unhighlighted.
                    string oldHardwareId = (string)e.OldValue;
                    HardwareModule old = HardwareModule.Nothing;
                    HardwareModule selected = HardwareModule.Nothing;
                    if (oldHardwareId != string.Empty && oldHardwareId != null)
                    {
                        var oldHardwareIdDecoder = new HardwareIdDecoder(oldHardwareId);
                        old = oldHardwareIdDecoder.GetHardwareModule();
                    }

                    // Example: a change from an id that decodes to EPC1 to one that decodes to
                    // EPC2 redraws EPC1 from its plain file and EPC2 from its _selected file; all
                    // other layers stay as they are.
                    string newHardwareId = (string)e.NewValue;
                    var selectedHardwareIdDecoder = new HardwareIdDecoder(newHardwareId);
                    selected = selectedHardwareIdDecoder.GetHardwareModule();

                    this.evaluateSelectedItems(old, selected);
                }

                else
                {
                    // No old value is needed here because handleMicroSam rebuilds the whole
                    // MicroSAM picture from the new id alone.
                    var selectedHardwareId = (string)e.NewValue;
                    this.handleMicroSam(selectedHardwareId);
                }
            }
        }

        /// <summary>
        /// Handle icon selections for micro analyzer.
        /// </summary>
        /// <param name="hwId">
        /// Hardware ID of the selected tile.
        /// </param>
        private void handleMicroSam(string hwId)
        {
            // The decoded module and submodule types pick the image family. A MAC_IOC module with
            // a SiemensIOExtender submodule uses the IO extender pictures; any other id uses the
            // MicroSam set.
            var hwIdDecoder = new HardwareIdDecoder(hwId);

            if (hwIdDecoder.ModuleType == HardwareModuleType.MAC_IOC
                && hwIdDecoder.SubmoduleType == HardwareSubmoduleType.SiemensIOExtender)
            {
                HardwareModuleIoExtender module = hwIdDecoder.GetHardwareModuleOfIoExtender();
                // The decoder turns the id into an IO extender channel, and that channel picks
                // exactly one full picture.
                this.loadDesiredFileToDesiredImageOfIoExtender(module);
            }
            else
            {
                HardwareModuleMicroSam module = hwIdDecoder.GetHardwareModuleOfMicroSam();
                // The decoder turns the id into a MicroSam module, and that module picks the base
                // picture and the highlight overlay.
                this.loadDesiredFileToDesiredImageOfMicroSam(module);
            }
        }

        /// <summary>
        /// Evaluates selected items.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The selected value.</param>
        private void evaluateSelectedItems(HardwareModule oldValue, HardwareModule newValue)
        {
            // A module is unhighlighted or highlighted only when its enum name matches an x:Name
            // in this control, for example EPC1 to EPC4. HardwareModule.Nothing has no such element,
            // so passing it is a no-op.
            var sides = this.FindName(oldValue.ToString()) as UIElement;
            if (sides != null)
            {
                // The old module is unhighlighted before the new one is highlighted. In the Maxum
                // and modular oven branches both calls write NameLabel, so this order leaves the
                // label showing the new module's name rather than "-".
                this.loadDesiredFileToDesiredImageMaxum(oldValue, false);
            }

            var selectedSides = this.FindName(newValue.ToString()) as UIElement;
            if (selectedSides != null)
            {
                this.loadDesiredFileToDesiredImageMaxum(newValue, true);
            }
        }

        /// <summary>
        /// Loads the file to image.
        /// </summary>
        /// <param name="analyzer">The analyzer.</param>
        private void loadAllUnselectedImageFilesAsOverlaysToDesiredImageControls(GcAnalyzer analyzer)
        {
            // With no analyzer the method returns without clearing, so the previous layers stay
            // visible.
            if (analyzer == null)
            {
                return;
            } // No Analyzer -> Off line

            // Starting from a blank layer set keeps modules missing from the new configuration
            // from holding images of the previous analyzer. MainHousing is not cleared here; each
            // listed branch replaces it with a base picture.
            this.clearAllOverlays();

            // This test must come before the plain Maxum type check: the flag can only be true
            // when the type is Maxum, so the next branch would otherwise catch the modular oven
            // case too.
            if (IsMaxumModularOvenStandalone)
            {
                // MODULAROVEN gets the main controls only for maxum on its own without electronic department
                this.loadDesiredFileToDesiredImageMaxum(HardwareModule.BaseHardware, false);

                // Only modules listed in HardwareConfiguration get a layer. Each call draws the
                // plain .png from the ModularOvenLayerImages folder because the flag is true for
                // the whole pass.
                var hardwareConfiguration = analyzer.SystemHardware.HardwareConfiguration;
                if (hardwareConfiguration.Contains(HardwareModule.IOCage))
                {
                    this.loadDesiredFileToDesiredImageMaxum(HardwareModule.IOCage, false);
                }

                if (hardwareConfiguration.Contains(HardwareModule.PecmPco))
                {
                    this.loadDesiredFileToDesiredImageMaxum(HardwareModule.PecmPco, false);
                }

                if (hardwareConfiguration.Contains(HardwareModule.EPC2))
                {
                    this.loadDesiredFileToDesiredImageMaxum(HardwareModule.EPC2, false);
                }

                if (hardwareConfiguration.Contains(HardwareModule.EPC3))
                {
                    this.loadDesiredFileToDesiredImageMaxum(HardwareModule.EPC3, false);
                }

                if (hardwareConfiguration.Contains(HardwareModule.EPC4))
                {
                    this.loadDesiredFileToDesiredImageMaxum(HardwareModule.EPC4, false);
                }

                if (hardwareConfiguration.Contains(HardwareModule.UpperRightSVCM))
                {
                    this.loadDesiredFileToDesiredImageMaxum(HardwareModule.UpperRightSVCM, false);
                }

                if (hardwareConfiguration.Contains(HardwareModule.LeftOven))
                {
                    this.loadDesiredFileToDesiredImageMaxum(HardwareModule.LeftOven, false);
                }

                if (hardwareConfiguration.Contains(HardwareModule.RightOven))
                {
                    this.loadDesiredFileToDesiredImageMaxum(HardwareModule.RightOven, false);
                }

                if (hardwareConfiguration.Contains(HardwareModule.LeftDetector))
                {
                    this.loadDesiredFileToDesiredImageMaxum(HardwareModule.LeftDetector, false);
                }

                if (hardwareConfiguration.Contains(HardwareModule.RightDetector))
                {
                    this.loadDesiredFileToDesiredImageMaxum(HardwareModule.RightDetector, false);
                }
            }
            else if (analyzer.Type == NetworkAnalyzerType.Maxum)
            {
                // ELECTRONICDPT gets the main controls and electronic department for maxum
                this.loadDesiredFileToDesiredImageMaxum(HardwareModule.BaseHardware, false);

                // Same pattern with the MaxumLayerImages set, but with a different module list.
                // EPC1, CenterDetector, the left and right SVCM, the CAN connector and the card
                // slots appear only here, and IOCage and the ovens appear only in the standalone
                // branch.
                var hardwareConfiguration = analyzer.SystemHardware.HardwareConfiguration;
                if (hardwareConfiguration.Contains(HardwareModule.LeftDetector))
                {
                    this.loadDesiredFileToDesiredImageMaxum(HardwareModule.LeftDetector, false);
                }

                if (hardwareConfiguration.Contains(HardwareModule.CenterDetector))
                {
                    this.loadDesiredFileToDesiredImageMaxum(HardwareModule.CenterDetector, false);
                }

                if (hardwareConfiguration.Contains(HardwareModule.RightDetector))
                {
                    this.loadDesiredFileToDesiredImageMaxum(HardwareModule.RightDetector, false);
                }

                if (hardwareConfiguration.Contains(HardwareModule.EPC1))
                {
                    this.loadDesiredFileToDesiredImageMaxum(HardwareModule.EPC1, false);
                }

                if (hardwareConfiguration.Contains(HardwareModule.EPC2))
                {
                    this.loadDesiredFileToDesiredImageMaxum(HardwareModule.EPC2, false);
                }

                if (hardwareConfiguration.Contains(HardwareModule.EPC3))
                {
                    this.loadDesiredFileToDesiredImageMaxum(HardwareModule.EPC3, false);
                }

                if (hardwareConfiguration.Contains(HardwareModule.EPC4))
                {
                    this.loadDesiredFileToDesiredImageMaxum(HardwareModule.EPC4, false);
                }

                if (hardwareConfiguration.Contains(HardwareModule.LeftSVCM))
                {
                    this.loadDesiredFileToDesiredImageMaxum(HardwareModule.LeftSVCM, false);
                }

                if (hardwareConfiguration.Contains(HardwareModule.RightSVCM))
                {
                    this.loadDesiredFileToDesiredImageMaxum(HardwareModule.RightSVCM, false);
                }

                if (hardwareConfiguration.Contains(HardwareModule.UpperRightSVCM))
                {
                    this.loadDesiredFileToDesiredImageMaxum(HardwareModule.UpperRightSVCM, false);
                }

                if (hardwareConfiguration.Contains(HardwareModule.CanConnector))
                {
                    this.loadDesiredFileToDesiredImageMaxum(HardwareModule.CanConnector, false);
                }

                if (hardwareConfiguration.Contains(HardwareModule.CardInSlot1))
                {
                    this.loadDesiredFileToDesiredImageMaxum(HardwareModule.CardInSlot1, false);
                }

                if (hardwareConfiguration.Contains(HardwareModule.CardInSlot3))
                {
                    this.loadDesiredFileToDesiredImageMaxum(HardwareModule.CardInSlot3, false);
                }

                if (hardwareConfiguration.Contains(HardwareModule.CardInSlot4))
                {
                    this.loadDesiredFileToDesiredImageMaxum(HardwareModule.CardInSlot4, false);
                }

                if (hardwareConfiguration.Contains(HardwareModule.PecmPco))
                {
                    this.loadDesiredFileToDesiredImageMaxum(HardwareModule.PecmPco, false);
                }
            }
            else if (analyzer.Type == NetworkAnalyzerType.MicroSAM)
            {
                this.clearAllOverlays();
                // For non-Maxum types the module argument does not choose a file.
                // loadDesiredFileToDesiredImageMaxum falls through to its last branch and loads
                // the analyzer type's picture from AnalyzerImages onto MainHousing.
                this.loadDesiredFileToDesiredImageMaxum(HardwareModule.BaseHardwareMicroSAM, false);
            }
            else if (analyzer.Type == NetworkAnalyzerType.NAU)
            {
                this.clearAllOverlays();
                // Takes the same single-picture path as MicroSAM; only the type-based image lookup
                // differs.
                this.loadDesiredFileToDesiredImageMaxum(HardwareModule.BaseHardwareNAU, false);
            }
            else if (analyzer.Type == NetworkAnalyzerType.Optichrom)
            {
                this.clearAllOverlays();
                // Optichrom passes BaseHardware, but it too ends in the type-based picture. An
                // analyzer type matched by none of these branches gets only the cleared overlays,
                // and MainHousing keeps its earlier image.
                this.loadDesiredFileToDesiredImageMaxum(HardwareModule.BaseHardware, false);
            }
        }

        /// <summary>
        /// Loads the desired file to image of IoExtender.
        /// </summary>
        /// <param name="module">The module.</param>
        private void loadDesiredFileToDesiredImageOfIoExtender(HardwareModuleIoExtender module)
        {
            // Declared outside the try block so the catch can report the last path that was
            // attempted.
            string filePath = null;
            try
            {
                string dir = "/GcPL.UserControls;component/Resources/Graphics/MicroSamIoExtenderLayerImages/";
                filePath = dir + "01_BaseIoExtender.png";
                // The base picture is set first. Every case below, default included, then replaces
                // MainHousing with a full picture for the chosen channel, so a single image is
                // shown.
                this.MainHousing.Source = retrieveBitmapImage(filePath);

                // Clearing removes layers left from the Maxum, modular oven or MicroSam views; the
                // IO extender view uses MainHousing alone.
                this.clearAllOverlays();
                HardwareModuleIoExtender eleDpt = module;
                switch (eleDpt)
                {
                    case HardwareModuleIoExtender.AI1_1_17:
                        // The file names follow the enum names, with underscores written as
                        // hyphens and a leading number, for example AI1_1_17 maps to dir +
                        // "11_AI1-1-17.png".
                        filePath = dir + "11_AI1-1-17.png";
                        this.MainHousing.Source = retrieveBitmapImage(filePath);

                        break;
                    case HardwareModuleIoExtender.AI2_1_18:
                        filePath = dir + "12_AI2-1-18.png";
                        this.MainHousing.Source = retrieveBitmapImage(filePath);

                        break;
                    case HardwareModuleIoExtender.AI1_1_19:
                        filePath = dir + "13_AI1-1-19.png";
                        this.MainHousing.Source = retrieveBitmapImage(filePath);

                        break;
                    case HardwareModuleIoExtender.AI2_1_20:
                        filePath = dir + "14_AI2-1-20.png";
                        this.MainHousing.Source = retrieveBitmapImage(filePath);

                        break;
                    case HardwareModuleIoExtender.AO1_2_17:
                        filePath = dir + "21_AO1-2-17.png";
                        this.MainHousing.Source = retrieveBitmapImage(filePath);

                        break;
                    case HardwareModuleIoExtender.AO2_2_18:
                        filePath = dir + "22_AO2-2-18.png";
                        this.MainHousing.Source = retrieveBitmapImage(filePath);

                        break;
                    case HardwareModuleIoExtender.AO3_2_19:
                        filePath = dir + "23_AO3-2-19.png";
                        this.MainHousing.Source = retrieveBitmapImage(filePath);

                        break;
                    case HardwareModuleIoExtender.AO4_2_20:
                        filePath = dir + "24_AO4-2-20.png";
                        this.MainHousing.Source = retrieveBitmapImage(filePath);

                        break;
                    case HardwareModuleIoExtender.DI1_3_1:
                        filePath = dir + "31_DI1-3-1.png";
                        this.MainHousing.Source = retrieveBitmapImage(filePath);

                        break;
                    case HardwareModuleIoExtender.DI2_3_2:
                        filePath = dir + "32_DI2-3-2.png";
                        this.MainHousing.Source = retrieveBitmapImage(filePath);

                        break;
                    case HardwareModuleIoExtender.DI3_3_3:
                        filePath = dir + "33_DI3-3-3.png";
                        this.MainHousing.Source = retrieveBitmapImage(filePath);

                        break;
                    case HardwareModuleIoExtender.DI4_3_4:
                        filePath = dir + "34_DI4-3-4.png";
                        this.MainHousing.Source = retrieveBitmapImage(filePath);

                        break;
                    case HardwareModuleIoExtender.DO1_4_1:
                        filePath = dir + "41_DO1-4-1.png";
                        this.MainHousing.Source = retrieveBitmapImage(filePath);

                        break;
                    case HardwareModuleIoExtender.DO2_4_2:
                        filePath = dir + "42_DO2-4-2.png";
                        this.MainHousing.Source = retrieveBitmapImage(filePath);

                        break;
                    case HardwareModuleIoExtender.DO3_4_3:
                        filePath = dir + "43_DO3-4-3.png";
                        this.MainHousing.Source = retrieveBitmapImage(filePath);

                        break;
                    case HardwareModuleIoExtender.DO4_4_4:
                        filePath = dir + "44_DO4-4-4.png";
                        this.MainHousing.Source = retrieveBitmapImage(filePath);

                        break;
                    default:
                        // Any channel not listed above shows 01_InvalidIoExtender.png instead of
                        // leaving the base picture.
                        filePath = dir + "01_InvalidIoExtender.png";
                        this.MainHousing.Source = retrieveBitmapImage(filePath);

                        break;
                }
            }
            catch (Exception ex)
            {
                // The message gives the method, the module, the exception text and, on a new line,
                // the path that was being loaded.
                string assembly = string.Format(
                    "Error in loadDesiredFileToDesiredImageOfIoExtender({0}): '{1}'{2}File={3}",
                    module.ToString(),
                    ex.Message,
                    Environment.NewLine,
                    filePath);

                // The error is shown to the user and not rethrown, so the control keeps whatever
                // images were set before the failure.
                MessageDialog.Show(MessageDialog.MessageDialogType.Error, assembly, string.Empty);
            }
        }

        /// <summary>
        /// Loads the desired file to image of MicroSam.
        /// </summary>
        /// <param name="module">The module.</param>
        private void loadDesiredFileToDesiredImageOfMicroSam(HardwareModuleMicroSam module)
        {
            string filePath = null;
            try
            {
                string dir = "/GcPL.UserControls;component/Resources/Graphics/MicroSamLayerImages/";
                // The four TCD detectors share one base picture and every other module uses the
                // other base picture. The selected part is then laid over the base on
                // OtherOverlay.
                if (module == HardwareModuleMicroSam.DetectorTcd1 || module == HardwareModuleMicroSam.DetectorTcd2 || module == HardwareModuleMicroSam.DetectorTcd3 || module == HardwareModuleMicroSam.DetectorTcd4)
                {
                    filePath = dir + "10_baseTCD.png";
                    this.MainHousing.Source = retrieveBitmapImage(filePath);
                }
                else
                {
                    filePath = dir + "00_baseMV_EPC.png";
                    this.MainHousing.Source = retrieveBitmapImage(filePath);
                }

                // The overlays are cleared after the base is set, so no Maxum layer or earlier
                // highlight stays on top. OtherOverlay is filled again only when the module
                // matches a case.
                this.clearAllOverlays();
                HardwareModuleMicroSam eleDpt = module;
                // A module with no case here leaves only the base picture, with nothing
                // highlighted.
                switch (eleDpt)
                {
                    case HardwareModuleMicroSam.DetectorTcd1:
                        filePath = dir + "11_TCD1_selected.png";
                        this.OtherOverlay.Source = retrieveBitmapImage(filePath);
                        break;
                    case HardwareModuleMicroSam.DetectorTcd2:
                        filePath = dir + "12_TCD2_selected.png";
                        this.OtherOverlay.Source = retrieveBitmapImage(filePath);
                        break;
                    case HardwareModuleMicroSam.DetectorTcd3:
                        filePath = dir + "13_TCD3_selected.png";
                        this.OtherOverlay.Source = retrieveBitmapImage(filePath);
                        break;
                    case HardwareModuleMicroSam.DetectorTcd4:
                        filePath = dir + "14_TCD4_selected.png";
                        this.OtherOverlay.Source = retrieveBitmapImage(filePath);
                        break;
                    case HardwareModuleMicroSam.PressureControllerEpc1:
                        filePath = dir + "01_EPC1_selected.png";
                        this.OtherOverlay.Source = retrieveBitmapImage(filePath);
                        break;
                    case HardwareModuleMicroSam.PressureControllerEpc2:
                        filePath = dir + "02_EPC2_selected.png";
                        this.OtherOverlay.Source = retrieveBitmapImage(filePath);
                        break;
                    case HardwareModuleMicroSam.PressureControllerEpc3:
                        filePath = dir + "03_EPC3_selected.png";
                        this.OtherOverlay.Source = retrieveBitmapImage(filePath);
                        break;
                    case HardwareModuleMicroSam.ValveMv1:
                        filePath = dir + "04_MV1_selected.png";
                        this.OtherOverlay.Source = retrieveBitmapImage(filePath);
                        break;
                    case HardwareModuleMicroSam.ValveMv2:
                        filePath = dir + "05_MV2_selected.png";
                        this.OtherOverlay.Source = retrieveBitmapImage(filePath);
                        break;
                    case HardwareModuleMicroSam.ValveMv3:
                        filePath = dir + "06_MV3_selected.png";
                        this.OtherOverlay.Source = retrieveBitmapImage(filePath);
                        break;
                    case HardwareModuleMicroSam.ValveMv4:
                        filePath = dir + "07_MV4_selected.png";
                        this.OtherOverlay.Source = retrieveBitmapImage(filePath);
                        break;
                    case HardwareModuleMicroSam.ValveMv5:
                        filePath = dir + "08_MV5_selected.png";
                        this.OtherOverlay.Source = retrieveBitmapImage(filePath);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Reported like the IO extender case; filePath holds the base or overlay path that
                // was being loaded.
                string assembly = string.Format(
                    "Error in loadDesiredFileToDesiredImageOfMicroSam({0}): '{1}'{2}File={3}",
                    module.ToString(),
                    ex.Message,
                    Environment.NewLine,
                    filePath);

                MessageDialog.Show(MessageDialog.MessageDialogType.Error, assembly, string.Empty);
            }
        }

        /// <summary>
        /// Clears all overlays.
        /// </summary>
        private void clearAllOverlays()
        {
            // Every overlay element of both the Maxum and the modular oven layer sets is emptied,
            // along with OtherOverlay. MainHousing is left alone, so the base picture stays until
            // a caller replaces it.
            this.OtherOverlay.Source = null;
            this.LeftSVCM.Source = null;
            this.RightSVCM.Source = null;
            this.UpperRightSVCM.Source = null;
            this.LeftDetector.Source = null;
            this.CenterDetector.Source = null;
            this.RightDetector.Source = null;
            this.CanConnector.Source = null;
            this.EPC1.Source = null;
            this.EPC2.Source = null;
            this.EPC3.Source = null;
            this.EPC4.Source = null;
            this.CardInSlot1.Source = null;
            this.CardInSlot3.Source = null;
            this.CardInSlot4.Source = null;
            this.PecmPco.Source = null;
            this.IOCage.Source = null;
            this.SVCM3.Source = null;
            this.RightOven.Source = null;
            this.LeftOven.Source = null;
            this.LeftDPM.Source = null;
            this.RightDPM.Source = null;
        }

        /// <summary>
        /// Loads the desired file to image of Maxum.
        /// </summary>
        /// <param name="module">The module.</param>
        /// <param name="highLighted">if set to <c>true</c> [high lighted].</param>
        private void loadDesiredFileToDesiredImageMaxum(HardwareModule module, bool highLighted)
        {
            string filePath = null;
            try
            {
                // OtherOverlay holds only the MicroSam highlight. It is emptied so it cannot sit
                // over a Maxum, modular oven or type-based picture.
                this.OtherOverlay.Source = null;

                string fileExtension = null;
                // The flag selects the ModularOvenLayerImages folder and its own element mapping:
                // for example UpperRightSVCM draws into SVCM3, and LeftDetector and RightDetector
                // draw into LeftDPM and RightDPM.
                if (IsMaxumModularOvenStandalone)
                {
                    string dir = "/GcPL.UserControls;component/Resources/Graphics/ModularOvenLayerImages/";
                    filePath = null;
                    // The highlighted flag picks both the file suffix and the label: the plain
                    // ".png" with "-" shown, or "_selected.png" with the module's translated name.
                    if (!highLighted)
                    {
                        fileExtension = ".png";
                        this.NameLabel.Content = "-";
                    }
                    else
                    {
                        fileExtension = "_selected.png";
                        this.NameLabel.Content = EnumValueToStringTranslator.Translate(module);
                    }

                    HardwareModule module2 = module;
                    // Modules with no case in this switch, such as EPC1 or CenterDetector, load
                    // nothing, although NameLabel has already been updated.
                    switch (module2)
                    {
                        case HardwareModule.BaseHardware:
                            // Example: BaseHardware unhighlighted gives dir + "M00_Base.png" on
                            // MainHousing, under all the module layers.
                            filePath = dir + "M00_Base" + fileExtension;
                            this.MainHousing.Source = retrieveBitmapImage(filePath);
                            break;
                        case HardwareModule.PecmPco:
                            filePath = dir + "M01_PECM" + fileExtension;
                            this.PecmPco.Source = retrieveBitmapImage(filePath);
                            break;
                        case HardwareModule.IOCage:
                            filePath = dir + "M02_IOCage" + fileExtension;
                            this.IOCage.Source = retrieveBitmapImage(filePath);
                            break;
                        case HardwareModule.EPC2:
                            filePath = dir + "M04_EPC2" + fileExtension;
                            this.EPC2.Source = retrieveBitmapImage(filePath);
                            break;
                        case HardwareModule.EPC4:
                            filePath = dir + "M05_EPC4" + fileExtension;
                            this.EPC4.Source = retrieveBitmapImage(filePath);
                            break;
                        case HardwareModule.EPC3:
                            filePath = dir + "M06_EPC3" + fileExtension;
                            this.EPC3.Source = retrieveBitmapImage(filePath);
                            break;
                        case HardwareModule.RightOven:
                            filePath = dir + "M07_RightOven" + fileExtension;
                            this.RightOven.Source = retrieveBitmapImage(filePath);
                            break;
                        case HardwareModule.LeftOven:
                            filePath = dir + "M08_LeftOven" + fileExtension;
                            this.LeftOven.Source = retrieveBitmapImage(filePath);
                            break;
                        case HardwareModule.UpperRightSVCM:
                            filePath = dir + "M03_SVCM3" + fileExtension;
                            this.SVCM3.Source = retrieveBitmapImage(filePath);
                            break;
                        case HardwareModule.LeftDetector:
                            filePath = dir + "M09_LeftDPM" + fileExtension;
                            this.LeftDPM.Source = retrieveBitmapImage(filePath);
                            break;
                        case HardwareModule.RightDetector:
                            filePath = dir + "M10_RightDPM" + fileExtension;
                            this.RightDPM.Source = retrieveBitmapImage(filePath);
                            break;
                    }
                }
                else if (IsMaxum)
                {
                    string dir = "/GcPL.UserControls;component/Resources/Graphics/MaxumLayerImages/";
                    filePath = null;
                    if (!highLighted)
                    {
                        fileExtension = ".png";
                        this.NameLabel.Content = "-";
                    }
                    else
                    {
                        fileExtension = "_selected.png";
                        this.NameLabel.Content = EnumValueToStringTranslator.Translate(module);
                    }

                    HardwareModule module2 = module;
                    // Modules with no case here, such as IOCage or the ovens, load nothing, while
                    // NameLabel is still updated.
                    switch (module2)
                    {
                        case HardwareModule.BaseHardware:
                            filePath = dir + "00_Base" + fileExtension;
                            this.MainHousing.Source = retrieveBitmapImage(filePath);
                            break;
                        case HardwareModule.LeftDetector:
                            // Example: LeftDetector highlighted gives dir +
                            // "03_LeftDPM_selected.png" on the LeftDetector element.
                            filePath = dir + "03_LeftDPM" + fileExtension;
                            this.LeftDetector.Source = retrieveBitmapImage(filePath);
                            break;
                        case HardwareModule.CenterDetector:
                            filePath = dir + "04_CenterDPM" + fileExtension;
                            this.CenterDetector.Source = retrieveBitmapImage(filePath);
                            break;
                        case HardwareModule.RightDetector:
                            filePath = dir + "05_RightDPM" + fileExtension;
                            this.RightDetector.Source = retrieveBitmapImage(filePath);
                            break;
                        case HardwareModule.EPC1:
                            filePath = dir + "07_EPC1" + fileExtension;
                            this.EPC1.Source = retrieveBitmapImage(filePath);
                            break;
                        case HardwareModule.EPC2:
                            filePath = dir + "08_EPC2" + fileExtension;
                            this.EPC2.Source = retrieveBitmapImage(filePath);
                            break;
                        case HardwareModule.EPC3:
                            filePath = dir + "09_EPC3" + fileExtension;
                            this.EPC3.Source = retrieveBitmapImage(filePath);
                            break;
                        case HardwareModule.EPC4:
                            filePath = dir + "10_EPC4" + fileExtension;
                            this.EPC4.Source = retrieveBitmapImage(filePath);
                            break;
                        case HardwareModule.LeftSVCM:
                            filePath = dir + "01_LeftSVCM" + fileExtension;
                            this.LeftSVCM.Source = retrieveBitmapImage(filePath);
                            break;
                        case HardwareModule.RightSVCM:
                            filePath = dir + "14_RightSVCM" + fileExtension;
                            this.RightSVCM.Source = retrieveBitmapImage(filePath);
                            break;
                        case HardwareModule.UpperRightSVCM:
                            filePath = dir + "02_UpperRightSVCM" + fileExtension;
                            this.UpperRightSVCM.Source = retrieveBitmapImage(filePath);
                            break;
                        case HardwareModule.CanConnector:
                            filePath = dir + "15_CAN" + fileExtension;
                            this.CanConnector.Source = retrieveBitmapImage(filePath);
                            break;
                        case HardwareModule.CardInSlot1:
                            filePath = dir + "11_CardInSlot1" + fileExtension;
                            this.CardInSlot1.Source = retrieveBitmapImage(filePath);
                            break;
                        case HardwareModule.CardInSlot3:
                            filePath = dir + "12_CardInSlot3" + fileExtension;
                            this.CardInSlot3.Source = retrieveBitmapImage(filePath);
                            break;
                        case HardwareModule.CardInSlot4:
                            filePath = dir + "13_CardInSlot4" + fileExtension;
                            this.CardInSlot4.Source = retrieveBitmapImage(filePath);
                            break;

                        case HardwareModule.PecmPco:
                            filePath = dir + "16_PECM" + fileExtension;
                            this.PecmPco.Source = retrieveBitmapImage(filePath);
                            break;
                    }
                }
                else
                {
                    // Every other analyzer type shows one picture chosen by the current analyzer's
                    // type, whatever module or highlight was requested. NameLabel is not touched
                    // in this branch.
                    filePath = (string)AnalyzerImages.GetFilePath(WindowContext.Instance.CurrentAnalyzer.Type);
                    this.MainHousing.Source = retrieveBitmapImage(filePath);
                }
            }
            catch (Exception ex)
            {
                // filePath is null here if the failure happened before a file was chosen, for
                // example in the AnalyzerImages lookup.
                string assembly = string.Format(
                    "Error in loadDesiredFileToDesiredImageMaxum({0}): '{1}'{2}File={3}",
                    module.ToString(),
                    ex.Message,
                    Environment.NewLine,
                    filePath);

                // The error is not rethrown, so callers such as evaluateSelectedItems go on with
                // their next step.
                MessageDialog.Show(MessageDialog.MessageDialogType.Error, assembly, string.Empty);
            }
        }

        /// <summary>
        /// Retrieves the bitmap image.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <returns>The bitmap image.</returns>
        private static BitmapImage retrieveBitmapImage(string uri)
        {
            // A new BitmapImage is built on every call. UriSource has to be set between BeginInit
            // and EndInit, and EndInit applies the settings and starts the load.
            var image = new BitmapImage();
            image.BeginInit();
            // The paths passed in start with "/GcPL.UserControls;component/". WPF resolves such a
            // relative reference against the application's pack base to a resource embedded in
            // that named assembly.
            image.UriSource = new Uri(uri, UriKind.Relative);
            image.EndInit();

            return image;
        }
    }
}
