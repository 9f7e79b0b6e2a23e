namespace Siemens.Analyzer.GC.HMI
{
    using System;
    using System.Windows.Forms;
    using System.Threading;

    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Must run before any form or control is created, so it comes first in Main.
            Application.SetCompatibleTextRenderingDefault(false);

            // Both handlers are registered before the main form exists, so failures while it is
            // built or while it reads the command line also reach a handler.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledExceptionFromNonUIThread);
            Application.ThreadException += new ThreadExceptionEventHandler(OnUnhandledExceptionFromUIThread);

            WorkstationHMIForm workstationHMIForm = new WorkstationHMIForm();
            workstationHMIForm.ProcessIPAndPortCmdLine(args);
            Application.Run(workstationHMIForm);
        }
        
        static void OnUnhandledExceptionFromNonUIThread(object sender, UnhandledExceptionEventArgs e)
        {
            // All thread exceptions will be delivered here.
            // Typically log the data and allow the application to continue running.
            HandleException((Exception)e.ExceptionObject);
        }

        static void OnUnhandledExceptionFromUIThread(object sender, ThreadExceptionEventArgs e)
        {
            // All unhandled exceptions on UI thread will be delivered here.
            // Typically log the data and allow the application to continue running.           
            HandleException(e.Exception);
        }

        /// <summary>
        /// OK unsubscribes both handlers, so an exception raised during shutdown is not shown
        /// again, and then logs and exits. Cancel only logs and returns.
        /// </summary>
        static void HandleException(Exception ex)
        {
            string exceptionInfo = "Unhandled exception\r\n" + ex.ToString();
            String question = exceptionInfo + "\r\n\r\nThe exception details will be logged.\r\n\r\nPress OK to terminate WorkstationHMI.\r\n\r\nPress Cancel to continue.";

            DialogResult result;
            result = MessageBox.Show(question, "WorkstationHMI - Unhandled Exception", MessageBoxButtons.OKCancel);
            
            if (result == DialogResult.OK)
            {
                AppDomain.CurrentDomain.UnhandledException -= new UnhandledExceptionEventHandler(OnUnhandledExceptionFromNonUIThread);
                Application.ThreadException -= new ThreadExceptionEventHandler(OnUnhandledExceptionFromUIThread);
            }

            EventLogger.Log(exceptionInfo);

            if (result == DialogResult.OK)
            {
                Application.Exit();
            }
        }
    }
}
