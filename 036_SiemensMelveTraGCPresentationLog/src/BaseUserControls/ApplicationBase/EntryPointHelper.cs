/*
 * Logs an exception through the given trace and then tells the user about it. HandleException
 * shows the exception's own user message if one is found. Otherwise it builds a localized generic
 * text from the exception's type name and innermost message, and shows it in a critical dialog
 * whose hidden details come from the logged data. It shows nothing when the innermost exception is
 * a DAO or connection-lost exception. HandleBackgroundException always logs and then shows only
 * the generic text in a plain WPF message box.
 */
using System;
using System.Text;
using System.Windows;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using static Siemens.MelveTra.GC.PresentationLogic.UiBase.ContextMediator;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls.ApplicationBase
{
    public class EntryPointHelper
    {
        public static void HandleException(CS3Trace t, Exception ex)
        {
            ExceptionData exData = t.LogException(ex);

            var details = new StringBuilder();
            // A null result means no user-facing message was attached, so the generic text is
            // built instead.
            var useex = UserMessageException.Find(ex);
            if (useex != null)
            {
                details.Append(useex.UserMessage);
            }
            else
            {
                if (exData.InnermostException is DaoGcCommonException || exData.InnermostException is ConnectionLostException)
                {
                    // The exception is already logged at this point; only the dialog is skipped.
                    return; // short-cut... for db-connection loose events that are handled separately
                }
                details.AppendFormat(
                    MessageBuilder.BuildMessage("steMessage_Error_CommonSeeEventLog", "°An exception {0} did occur. The application is about to close. Detailed information is logged into the EventLog."),
                    ex.GetType().FullName);
                details.AppendLine();
                details.AppendLine();
                details.AppendLine(exData.InnermostMessage);
            }

            try
            {
                // Any failure while showing the dialog is swallowed, so the handler itself never
                // throws back to its caller.
                MessageDialog.ShowHideDetails(MessageDialog.MessageDialogType.Critical, details.ToString(), exData.DetailedInformation);
            }
            catch (Exception)
            {
            }
        }

        public static void HandleBackgroundException(CS3Trace t, Exception ex)
        {
            t.LogException(ex);

            string message = MessageBuilder.BuildMessage("steMessage_Error_CommonSeeEventLog",
                "°An exception {0} did occur. The application is about to close. Detailed information is logged into the EventLog.",
                new object[] { ex.GetType().FullName });

            // The innermost message and logged details are not shown here, only the type name
            // inside the generic text.
            MessageBox.Show(message, "Gas Chromatograph Portal", MessageBoxButton.OK, MessageBoxImage.Hand);
        }
    }
}
