using System.Security.Principal;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    /// <summary>
    /// Helpers for the setup steps that need administrator rights.
    /// </summary>
    public static class SetupHelper
    {
        /// <summary>
        /// True when the current process runs with administrator rights.
        /// </summary>
        public static bool IsRunAsAdmin
        {
            get
            {
                var principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                return principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
        }

        /// <summary>
        /// Creates the application's event log source, which needs administrator rights.
        /// </summary>
        public static void InitEventLog()
        {
            Logging.CreateEventLogGroup();
        }
    }
}
