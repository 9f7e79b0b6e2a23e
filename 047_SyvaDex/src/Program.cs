/*
 * Starts the application as a single instance. The first process to create the named mutex
 * installs handlers that log unhandled exceptions from the UI thread and other threads and then
 * exit the application, and it runs MainWindow. A later process finds another process with the
 * same name, shows and restores its main window, brings it to the front and ends without opening a
 * window.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using SyvaDex.Properties;
using System.Diagnostics;
using System.Threading;
using System.Security.Principal;
using System.IO;
using System.Runtime.InteropServices;
using Brimetia.PolyProvider;


namespace SyvaDex
{
    static class Program
    {
        const int SW_SHOW = 5;
        const int SW_RESTORE = 9;

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            bool createdNew = true;
            // The mutex is created already owned and is held until Application.Run returns and the
            // using block disposes it, which covers the whole lifetime of the first instance.
            using (Mutex mutex = new Mutex(true, "SyvaDex_1c1c992a-c47f-4db3-adc7-ec03c987ee91", out createdNew))
            {
                if (createdNew)
                {
                    Application.ThreadException += delegate(object s, ThreadExceptionEventArgs e)
                    {
                        HandleException(e.Exception);
                    };
                    // Routes UI-thread exceptions to the ThreadException handler above instead of
                    // the default dialog.
                    Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                    // Add the event handler for handling non-UI thread exceptions.
                    AppDomain.CurrentDomain.UnhandledException += delegate(object s, UnhandledExceptionEventArgs e)
                    {
                        HandleException((Exception)e.ExceptionObject);
                    };

                    Application.Run(new MainWindow());
                }
                else
                {
                    Process current = Process.GetCurrentProcess();
                    // Only the first other process with the same name is activated.
                    foreach (Process process in Process.GetProcessesByName(current.ProcessName))
                    {
                        if (process.Id != current.Id)
                        {
                            ShowWindow(process.MainWindowHandle, SW_SHOW);
                            // SW_SHOW followed by SW_RESTORE brings a minimized window back to its
                            // normal size before it is made the foreground window.
                            ShowWindow(process.MainWindowHandle, SW_RESTORE);
                            SetForegroundWindow(process.MainWindowHandle);
                            break;
                        }
                    }
                }
            }
        }

        // Handle Exception by Log File
        static void HandleException(Exception ex)
        {
            string msg = "Unhandled exception\r\n" + ex.ToString();
            MainWindow.LogToFile(msg);

            Application.Exit(); // terminated
        }
    }
}
