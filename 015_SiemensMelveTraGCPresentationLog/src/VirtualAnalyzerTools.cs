namespace Siemens.MelveTra.GC.PresentationLogic
{
    using System;
    using System.Diagnostics;
    using Siemens.MelveTra.GC.CommonUtilities;
    using Siemens.MelveTra.GC.DbAccess;
    using Siemens.MelveTra.GC.DbFileLoader;
    using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;

    /// <summary>
    /// The virtual analyzer: a local database server started from an .amd/.dat file through
    /// DbFileLoader on this machine's default database port, so that it answers as the analyzer
    /// on 127.0.0.1.
    /// </summary>
    internal static class VirtualAnalyzerTools
    {
        /// <summary>
        /// True while a database accepts connections on 127.0.0.1 at the default database port.
        /// </summary>
        public static bool VirtualAnalyzerReachable()
        {
            return ServiceHelper.CanConnect("127.0.0.1", TcpPort.DefaultNewDbPort, 500);
        }

        /// <summary>
        /// Has the network service probe the virtual analyzer (127.0.0.1) again, so that the
        /// network window shows whether a local database runs and which one. After a close
        /// (closed true) it first waits until the database port no longer answers.
        /// </summary>
        public static void PostVirtualAnalyzerInfo(bool closed = false)
        {
            if (closed)
            {
                for (int i = 0; i < 20 && VirtualAnalyzerReachable(); i++)
                {
                    System.Threading.Thread.Sleep(250);
                }
            }

            ApplicationContext context = ApplicationContext.Instance;
            if (context != null)
            {
                context.AddAnalyzerInfo(AdhAwareAddress.Loopback);
            }
        }

        /// <summary>
        /// Starts a local database server on the default port for the file (an already running
        /// one is ended first) and returns its process. With startupWaitSeconds above 0 it waits
        /// up to that long for the database to answer.
        /// </summary>
        public static Process OpenAMDFileAsLocalDatabase(string file, bool loadDbScripts, int startupWaitSeconds)
        {
            LocalRtrdbProcessInfo info = DbFileLoader.LoadDbFile(file, true, loadDbScripts);

            DateTime end = DateTime.Now.AddSeconds(startupWaitSeconds);
            while (DateTime.Now < end && !VirtualAnalyzerReachable())
            {
                System.Threading.Thread.Sleep(250);
            }
            return info.LocalRtrdbProcess;
        }

        /// <summary>
        /// Ends the database server that this program started.
        /// </summary>
        public static void CloseLocalDatabase(Process process)
        {
            DbFileLoader.TerminateDbProcess(process);
        }

        /// <summary>
        /// Ends every local database server on this machine, also those that other programs
        /// started.
        /// </summary>
        public static void CloseAllLocalDatabases()
        {
            DbFileLoader.TerminateAllDbProcesses();
        }
    }
}
