/*
 * Supplies the analyzer overview with a pack URI for an image of the current analyzer, and
 * provides a converter that turns an analyzer type into an image path for bindings. When the
 * analyzer changes, the view model captures the in-message value and raises notifications, so the
 * view re-reads AnalyzerImagePath. The path is chosen first by carrier mode for Maxum analyzers on
 * newer software, then by the in-message, then by analyzer type. The converter maps a bound type
 * through AnalyzerImages.GetFilePath.
 */
using System;
using Siemens.MelveTra.GC.CommonUtilities;
using System.Windows.Data;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class AnalyzerOverviewVM : Siemens.MelveTra.GC.PresentationLogic.BaseUserControls.GcViewModel
    {
        public AnalyzerOverviewVM()
            : base(true)
        {
        }

        /// <summary>
        /// Called when the base class reports a new analyzer; InMessage is captured here rather
        /// than read live, so AnalyzerImagePath uses the value from the last analyzer change.
        /// </summary>
        protected override void OnAnalyzerChanged()
        {
            var currentAnalyzer = this.CurrentAnalyzer;

            this.InMessage = this.CurrentAnalyzer.SystemSettings.SystemControlState.InMessage;

            // InMessage itself raises no notification; the view picks up the new image through the
            // AnalyzerImagePath and CurrentAnalyzer notifications.
            this.RaisePropertyChanged(
                "AnalyzerImagePath",
                "CurrentAnalyzer");

        }
        public string InMessage { get; set; }

        /// <summary>
        /// Checks run in order. First, a Maxum on software version 5.100 or later picks its own
        /// image for the CIM-door and standalone modular-oven carrier modes, while other modes fall
        /// through. Next, an InMessage of "2" selects the modular-oven image for any analyzer type.
        /// Finally, DefaultPath picks an image by type.
        /// </summary>
        public string AnalyzerImagePath
        {
            get
            {
                if (this.CurrentAnalyzer == null)
                {
                    return null;
                }

                if (this.IsMaxum && this.IsDBVersionGreaterEqual51)
                {

                    switch (this.CurrentAnalyzer.SystemSettings.SystemInfoState.CarrierMode)
                    {
                        case BusinessLogic.Interfaces.CarrierModeType.MaxumSysconWithCimDoor:
                            return "/GcPL.UserControls;component/Resources/Graphics/AnalyzerImages/MaxumCIM.png";
                        case BusinessLogic.Interfaces.CarrierModeType.MaxumModularOvenStandalone:
                            return "/GcPL.UserControls;component/Resources/Graphics/AnalyzerImages/MaxumModularOven.png";
                    }
                }
                if (this.InMessage == "2")
                {
                    return "/GcPL.UserControls;component/Resources/Graphics/AnalyzerImages/MaxumModularOven.png";
                }
                return DefaultPath();
            }
        }

        /// <summary>
        /// Maps each known analyzer type to its image; any type without its own case gets
        /// Default.ico.
        /// </summary>
        public string DefaultPath()
        {
            switch (this.CurrentAnalyzer.Type)
            {
                case Network.AnalyzerStatusInterface.NetworkAnalyzerType.Maxum:
                    return "/GcPL.UserControls;component/Resources/Graphics/AnalyzerImages/MaxumII_airless.png";
                case Network.AnalyzerStatusInterface.NetworkAnalyzerType.NAU:
                    return "/GcPL.UserControls;component/Resources/Graphics/AnalyzerImages/NAU.png";
                case Network.AnalyzerStatusInterface.NetworkAnalyzerType.MicroSAM:
                    return "/GcPL.UserControls;component/Resources/Graphics/AnalyzerImages/MicroSAM.png";
                case Network.AnalyzerStatusInterface.NetworkAnalyzerType.Unknown:
                    return "/GcPL.UserControls;component/Resources/Graphics/AnalyzerImages/UnknownAnalyzerType.png";
                default:
                    return "/GcPL.UserControls;component/Resources/Graphics/Default.ico";
            }
        }

        private bool IsMaxum
        {
            get
            {
                return this.CurrentAnalyzer.Type == Network.AnalyzerStatusInterface.NetworkAnalyzerType.Maxum;
            }
        }

        /// <summary>
        /// Compares the version text with String.Compare, which is culture-sensitive rather than
        /// numeric; e.g. "5.200" sorts after "5.100" and passes, while "5.000" does not.
        /// </summary>
        private bool IsDBVersionGreaterEqual51
        {
            get
            {
                var version = this.CurrentAnalyzer.SystemSettings.SystemControlState.SoftwareVersion;

                return String.Compare(version, "5.100") >= 0;
            }

        }

    }

    /// <summary>
    /// One-way converter; a value that is not a NetworkAnalyzerType is treated as
    /// default(NetworkAnalyzerType), the enum's zero value, before the path lookup.
    /// </summary>
    public class AnalyzerTypeImageConverter : IValueConverter
    {
        public object  Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Siemens.MelveTra.GC.Network.AnalyzerStatusInterface.NetworkAnalyzerType analyzerType = default(Network.AnalyzerStatusInterface.NetworkAnalyzerType);
            if (value is Network.AnalyzerStatusInterface.NetworkAnalyzerType)
            {
                analyzerType = (Network.AnalyzerStatusInterface.NetworkAnalyzerType)value;
            }

            return AnalyzerImages.GetFilePath(analyzerType);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Converting an image path back to an analyzer type is not supported, so a two-way
            // binding that writes back throws here.
            throw new NotSupportedException();
        }
    }

}
