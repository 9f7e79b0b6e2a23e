using System;
using System.ServiceProcess;

namespace Siemens.MelveTra.GC.Network.AnalyzerStatusService
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new GasChromPortalDataLoggerService() 
			};
            // Blocks until the service stops; this only works when the service control manager
            // launches the process.
            ServiceBase.Run(ServicesToRun);
        }
    }
}
