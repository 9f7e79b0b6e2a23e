using System;
using System.Windows;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls.ApplicationBase;

namespace Siemens.MelveTra.GC.PresentationLogic
{
    /// <summary>
    /// The network window's program (GcPL.NetworkModule.exe, beside GasChromPortal.exe, which it
    /// starts for an analyzer): the shell with NetworkBootstrapper's modules. It is the program that
    /// watches the analyzers, so the analyzer list is kept up to date by its own status monitor.
    /// </summary>
    public class NetworkApplication : PrismApplicationBase
    {
        [STAThread]
        public static void Main()
        {
            CS3Trace trace = new CS3Trace(null);
            // Hooked before the application is created so exceptions on threads outside the
            // dispatcher are also logged.
            AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
                EntryPointHelper.HandleBackgroundException(new CS3Trace(null), e.ExceptionObject as Exception);

            try
            {
                new NetworkApplication().Run();
            }
            catch (Exception ex)
            {
                // Also reached when a dispatcher exception stays unhandled and leaves Run.
                EntryPointHelper.HandleException(trace, ex);
            }
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            ApplicationName = "GCN";
            IncludeEmbeddedAnalyzerMonitor = true;
            base.OnStartup(e);
        }

        protected override Bootstrapper CreateBootstrapper()
        {
            return new NetworkBootstrapper();
        }
    }
}
