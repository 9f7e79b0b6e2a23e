using System;
using System.Globalization;

namespace Siemens.Analyzer.GC.HMI
{
    /// <summary>
    /// The front panel as a workstation program: it reaches the analyzer named on its command
    /// line (address, then port) and connects once the window is shown.
    /// </summary>
    public class WorkstationHMIForm : LocalHMIForm
    {
        public WorkstationHMIForm()
        {
            Text = "WorkstationHMI " + GetHMIVersion();
        }

        /// <summary>
        /// args[0] is the analyzer's IP address, args[1] its database port; either may be left out.
        /// </summary>
        public void ProcessIPAndPortCmdLine(string[] args)
        {
            if (args != null && args.Length > 0 && args[0].Length > 0)
            {
                LocalAnalyzerIPAddress = args[0];
            }
            int port;
            if (args != null && args.Length > 1 && int.TryParse(args[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out port))
            {
                LocalAnalyzerPort = port;
            }
            IPAddress = LocalAnalyzerIPAddress;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Connect(LocalAnalyzerIPAddress, LocalAnalyzerPort);
        }
    }
}
