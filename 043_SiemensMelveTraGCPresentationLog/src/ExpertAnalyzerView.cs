/*
 * Builds the analyzer's tree-style navigation view and fills it with its navigation steps. The
 * private constructor passes fixed settings to the NavigationView base, replaces the caption with
 * a localized one and then builds the tree, so BuildViewModel is the only way to get an instance.
 * Four leaf nodes are added through AddNavigationNode. Three groups, "System", "Network" and
 * "Utilities", are built by hand as NavigationStep trees, and only their roots go into Steps. Each
 * child step gets its parent step as its first constructor argument and is then added to that same
 * parent's Children.
 */
namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    using System.Windows.Controls;

    using GcModel = Siemens.MelveTra.GC.Model;
    using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
    using Siemens.MelveTra.GC.PresentationLogic.UiBase;

    /// <summary>
    /// Represents an expert-analyzer view.
    /// </summary>
    internal class ExpertAnalyzerView : NavigationView
    {
        /// <summary>
        /// Builds the view model.
        /// </summary>
        /// <returns>The view model representing an expert-analyzer view.</returns>
        public static INavigationView BuildViewModel()
        {
            // The constructor is private, so this factory is the only place that creates the view,
            // and callers see it only through INavigationView.
            var viewModel = new ExpertAnalyzerView();
            return viewModel;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExpertAnalyzerView"/> class.
        /// </summary>
        private ExpertAnalyzerView()
            : base(
                    "Analyzer View",
                    700,
                    KnownViewTypes.Analyzer,
                    NavigationViewType.TreeView,
                    null,
                    null,
                    null)
        {
            // The base constructor already received "Analyzer View". Here the caption is replaced
            // by the text built for the resource key, with the same English text as the second
            // argument.
            this.Caption = Siemens.MelveTra.GC.CommonUtilities.MessageBuilder.BuildMessage("steCaption_ViewName_AnalyzerView", "Analyzer View");
            this.initNavigationTree();
        }

        /// <summary>
        /// Initializes the navigation tree and populates it with all known nodes.
        /// </summary>
        private void initNavigationTree()
        {
            // Each call pairs a node identifier, a caption resource key and the page type for that
            // node. The first argument is null for all four calls.
            this.AddNavigationNode(null, "AnalyzerOverview", "steCaption_AnalyzerNavigation_AnalyzerOverview", typeof(AnalyzerOverviewPage));
            this.AddNavigationNode(null, "AnalyzerAlarms", "steCaption_AnalyzerNavigation_AlarmLog", typeof(AlarmLogPage));
            this.AddNavigationNode(null, "CycleView", "steCaption_CycleView", typeof(CycleViewPage));
            this.AddNavigationNode(null, "Main_Results", "steCaption_AnalyzerNavigation_Results", typeof(ResultsPage));

            // The "System" group root uses the overload without a parent argument. Its children
            // below pass gasConfiguration as their parent and are added to its Children, so parent
            // and container always match.
            INavigationStep gasConfiguration = new NavigationStep("System", "steCaption_AnalyzerNavigation_System", typeof(SystemControlSettingsPage));
            gasConfiguration.Children.Add(
                new NavigationStep(gasConfiguration, "RegionalSettings", "steCaption_AnalyzerNavigation_SystemRegionalSettings", typeof(SystemRegionalSettingsPage)));
            gasConfiguration.Children.Add(new NavigationStep(gasConfiguration, "Programs", "steCaption_AnalyzerNavigation_Programs", typeof(ProgramPage)));

            // This step's page type is a plain Label, so the node mainly groups the seven hardware
            // pages added below. It is created with gasConfiguration as parent but joins that
            // parent's Children only after its own children are filled in.
            INavigationStep hardwareConfiguration = new NavigationStep(gasConfiguration, "IOConfig", "steCaption_AnalyzerNavigation_SystemHardware", typeof(System.Windows.Controls.Label));
            hardwareConfiguration.Children.Add(
                new NavigationStep(hardwareConfiguration, "AnalogInput", "steHeader_HwAnalogInput_Title", typeof(SysHWAnalogInputPage)));
            hardwareConfiguration.Children.Add(
                new NavigationStep(hardwareConfiguration, "AnalogOutput", "steHeader_HwAnalogOutput_Title", typeof(SysHWAnalogOutputPage)));
            hardwareConfiguration.Children.Add(
                new NavigationStep(hardwareConfiguration, "DigitalInput", "steHeader_HwDigitalInput_Title", typeof(SysHWDigitalInputPage)));
            hardwareConfiguration.Children.Add(
                new NavigationStep(hardwareConfiguration, "DigitalOutput", "steHeader_HwDigitalOutput_Title", typeof(SysHWDigitalOutputPage)));
            hardwareConfiguration.Children.Add(
                new NavigationStep(hardwareConfiguration, "SysDetectorConfiguration", "steHeader_HwAdvPlusDetector_Title", typeof(SysHWDetectorConfigPage)));
            hardwareConfiguration.Children.Add(
                new NavigationStep(hardwareConfiguration, "SneController", "steCaption_GcSneController_Title", typeof(SneControllerPage)));
            hardwareConfiguration.Children.Add(
                new NavigationStep(hardwareConfiguration, "SnePicTable", "steHeader_GcSnePic_Title", typeof(SnePicPage)));

            // Adding it here places the hardware group after RegionalSettings and Programs and
            // before UserManagement in the System group's children.
            gasConfiguration.Children.Add(hardwareConfiguration);
            gasConfiguration.Children.Add(new NavigationStep(gasConfiguration, "UserManagement", "steHeader_GcUsers_Title", typeof(UsersPage)));


            // Only the group root is added to Steps. The nested steps are reached through
            // Children.
            this.Steps.Add(gasConfiguration);

            // The "Network" group root has its own settings page and six child pages.
            INavigationStep networkSettings = new NavigationStep("Network", "steCaption_AnalyzerNavigation_Network", typeof(NetworkSettingsPage));
            networkSettings.Children.Add(new NavigationStep(networkSettings, "RemoteAnalyzer", "steCaption_GcNetworkSettings_RemoteAnalyzer", typeof(RemoteAnalyzersPage)));
            networkSettings.Children.Add(new NavigationStep(networkSettings, "SerialSettings", "steCaption_GcNetworkSettings_SerialSettings", typeof(SerialSettingsPage)));
            networkSettings.Children.Add(new NavigationStep(networkSettings, "Host", "steCaption_AnalyzerNavigation_Host", typeof(HostPage)));
            networkSettings.Children.Add(new NavigationStep(networkSettings, "Printers", "steCaption_AnalyzerNavigation_Printers", typeof(PrinterPage)));
            networkSettings.Children.Add(new NavigationStep(networkSettings, "Main_Modbus", "steCaption_AnalyzerNavigation_ModbusMap", typeof(ModbusConfigurationPage)));
            networkSettings.Children.Add(new NavigationStep(networkSettings, "OPC", "steCaption_AnalyzerNavigation_OPC", typeof(OpcPage)));
            this.Steps.Add(networkSettings);

            // Unlike the other two roots, this one passes an explicit null parent and uses Label
            // as its page type, so it also works as a grouping node for its single child.
            INavigationStep diagnosisConfiguration = new NavigationStep(null, "Utilities", "steCaption_AnalyzerNavigation_Utilities", typeof(Label));
            diagnosisConfiguration.Children.Add(new NavigationStep(diagnosisConfiguration, "StatMonConfig", "steCaption_AnalyzerNavigation_StatMonConfig", typeof(StatMonConfigPage)));
            this.Steps.Add(diagnosisConfiguration);
        }
    }
}
