/*
 * Decides whether to show the login dialog for an analyzer and returns what the user entered. If
 * the SwKey check has not passed, only a localhost analyzer gets the dialog; any other address
 * returns at once with an unacknowledged, empty result. Otherwise the dialog is shown over the
 * shell with the analyzer text as its title. The user name and password are copied back whichever
 * way the dialog closed.
 */
using System.Windows;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.Common.SwKeyDotNet;
using UiCommon;

namespace Siemens.MelveTra.GC.PresentationLogic.Dialogs
{
    public class LoginDialogHandler
    {
	    /// <summary>
        /// Shows the login/password dialog if SwKey is valid for server.
        /// </summary>
        /// <param name="analyzerData">analyzer Data.</param>
        /// <returns>the entered credentials and whether the login dialog was acknowledged.</returns>
        public LoginDialogData DisplayLoginDialog(string analyzerData)
        {
        	var data = new LoginDialogData();
            
            UiHelper.DoEvents();

            // no valid swkey and no local analyzer -> no login
            if (!SwKeyTest.SwKeyPassed && !IpAddressHelper.IsLocalhostAddress(analyzerData))
            {
                data.DialogAcknowledged = false;
                return data;
            }
            
            var loginDialog = new LoginDialog();
            
            var shell = WindowContextHelper.GetShell();
            
            bool? result;

            result = loginDialog.ShowDialogWithTitle(shell, analyzerData);
            UiHelper.DoEvents();

            // Only an explicit true counts as acknowledged; a null or false result both mean
            // declined.
            data.DialogAcknowledged = result == true;

            data.Username = loginDialog.Username;
            data.Password = loginDialog.Password;
            
            return data;
        }

        /// <summary>
        /// The setters are internal, so outside this assembly the values can only be read.
        /// </summary>
        public class LoginDialogData
        {
            public string Username
            {
                get;
                internal set;
            }

            public string Password
            {
                get;
                internal set;
            }

            public bool DialogAcknowledged
            {
                get;
                internal set;
            }
        }    
    }
}
