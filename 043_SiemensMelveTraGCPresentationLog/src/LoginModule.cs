/*
 * Composite application module, ordered after the base and main modules by its dependency
 * attributes, that on initialization optionally connects to an analyzer whose address sits in the
 * application properties under "StartupConnection". It then tells the main presenter that startup
 * is complete and navigates to the analyzer view. The connect helper validates the address and
 * refuses non-localhost addresses while the software key test has not passed. It reports failures
 * through message dialogs, and a false result from it makes Initialize shut the application down.
 */
using System.Windows;
using System.Xml.Serialization;
using Microsoft.Practices.Composite.Modularity;
using Siemens.MelveTra.Common.SwKeyDotNet;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    [Module(ModuleName = "LoginModule")]
    [ModuleDependency("BaseModule")]
    [ModuleDependency("MainModule")]
    public class LoginModule : IModule
    {
        #region Fields

        private readonly IMainPresenterService _mainPresenter;

        #endregion

        #region Constructor
        /// <summary>
        /// The container supplies the main presenter service, which Initialize uses both to signal
        /// startup completion and to reach the navigation service.
        /// </summary>
        public LoginModule(IMainPresenterService mainPresenter)
        {
            _mainPresenter = mainPresenter;
        }

        #endregion

        #region IModule Members

        public void Initialize()
        {
            // Some startup initialization depends on whole application startup so notify the Presenter for additional initialization.
            string analyzerAddress = Application.Current.Properties["StartupConnection"] as string;
            // The "as string" cast yields null when the property is absent or not a string, and
            // the helper treats that as no automatic login and returns true. So only a supplied
            // address that is rejected or fails to connect leads to shutdown.
            if (!SetAnalyzerToWindowContext(analyzerAddress))
            {
                // inexistent analyzer from startup args -> exit the application
                Application.Current.Shutdown();
            }

            _mainPresenter.StartupComplete();
            _mainPresenter.NavigationService.NavigateTo(new NavigationArgument(KnownViewTypes.Analyzer));
        }

        #endregion

        #region private methods
        /// <summary>
        /// Returns true when no address is given or the connection succeeds, and false for an
        /// invalid address, a remote address without a passed software key, or a failed connect.
        /// The checks run in that order, so no connection is attempted for a rejected address.
        /// </summary>
        private bool SetAnalyzerToWindowContext(string analyzerAddress)
        {
            // Do not close if there is no automatic login
            var result = true;
            // Try to go through with value from args
            if (analyzerAddress != null)
            {
                // Validate address from arguments
                var ipAddressValidationRule = new IpAddressValidationRule();
                if (!ipAddressValidationRule.Validate(analyzerAddress, null).IsValid)
                {
                    // Invalid address!
                    MessageDialog.Show(MessageDialog.MessageDialogType.Error, "steMessage_LoginDialog_InvalidAddress",
                        "steMessage_LoginDialog_InvalidAddressDetails", analyzerAddress);
                    return false;
                }

                // While the software key test has not passed, only localhost addresses may be
                // used; for example, a remote IP in demo mode shows a warning and returns false.
                if (SwKeyTest.SwKeyPassed == false && !IpAddressHelper.IsLocalhostAddress(analyzerAddress))
                {
                    MessageDialog.Show(MessageDialog.MessageDialogType.Warning,
                        MessageBuilder.BuildMessage("steCaption_License_NotSupportedInDemoMode", "Not supported in DEMO mode."), string.Empty);
					return false;
                }

                string messageDetails = string.Empty;
                result = ContextMediator.Instance.Connect(analyzerAddress, out messageDetails);
                // A failed connect with empty details returns false without any dialog, so the
                // caller shuts down without telling the user why.
                if (!result && !string.IsNullOrEmpty(messageDetails))
                {
                    MessageDialog.Show(MessageDialog.MessageDialogType.Error, "steMessage_Error_ConnectionFailed", messageDetails);
                }
            }

            return result;
        }

        #endregion
    }

}
