/*
 * Runs the data logger service inside a WPF application whose only window stays minimized near the
 * bottom-right of the work area and serves as its stop control. Main registers the message source,
 * creates App and the window, wires the window events and calls Run. App.OnStartup then creates
 * the service handler and either retitles the window or shuts down, and OnExit disposes the
 * handler. The static ForceShutdown flag links these paths: code that shuts down on its own sets
 * it first, so window_Closing closes without asking the user.
 */
using System;
using System.Windows;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Network.DataLogger;

namespace Siemens.MelveTra.GC.Network.ConsoleServiceHost
{
    class Program
    {
        /// <summary>
        /// Written only by App, right before it calls Shutdown; read by window_Closing.
        /// </summary>
        private static bool _forceShutdown = false;
        /// <summary>
        /// Property which stores if the data logger has to shut down immediatly.
        /// </summary>
        public static bool ForceShutdown
        {
            get { return _forceShutdown; }
            set { _forceShutdown = value; }
        }

        /// <summary>
        /// This method configures and runs the data logger.
        /// </summary>
        [STAThread]
        static void Main()
        {
            //Initialize Locale Dictionary
            MessageBuilder.RegisterMessageSource( new LocaleDictionary() );

            App app = new App();

            // Created after App, so WPF makes it the application's MainWindow, which OnStartup
            // retitles.
            Window mainWindow = new Window()
                {
                    WindowState = WindowState.Minimized,
                    Height = 0,
                    Width = 240,
                    Title = MessageBuilder.BuildMessage("steCaption_DL_Title"),
                    ResizeMode = ResizeMode.CanMinimize
                };
            mainWindow.StateChanged += window_StateChanged;
            mainWindow.Loaded += window_Loaded;
            mainWindow.Closing += window_Closing;

            // Blocks until the application shuts down; OnStartup runs within this call and OnExit
            // before it returns.
            app.Run(mainWindow);
        }

        #region + Window Events +
        /// <summary>
        /// Without ForceShutdown the user must confirm with Yes; No, which is also the default
        /// button, cancels the close and the logger keeps running.
        /// </summary>
        private static void window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (ForceShutdown)
            {
                e.Cancel = false;
                return;
            }
            if (MessageBox.Show(sender as Window, MessageBuilder.BuildMessage("steMessage_DL_WantToStop"),
                                 MessageBuilder.BuildMessage("steCaption_DL_Title"), MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                e.Cancel = false;
                return;
            }
            e.Cancel = true;
        }

        /// <summary>
        /// Switching to Normal and back raises StateChanged with Normal, so window_StateChanged
        /// sets the corner position before the window is minimized again; restoring it later shows
        /// it there.
        /// </summary>
        private static void window_Loaded(object sender, RoutedEventArgs e)
        {
            Window window = sender as Window;

            //Hide window
            window.WindowState = WindowState.Normal;
            window.WindowState = WindowState.Minimized;
        }

        private static void window_StateChanged(object sender, EventArgs e)
        {
            Window window = sender as Window;

            switch (window.WindowState)
            {
                case WindowState.Normal:
                    {
                        // With a work area ending at y 1040 and an ActualHeight of 30, Top becomes
                        // 1040 - 31 = 1009, so the window's bottom sits one pixel above the work
                        // area bottom; with a right edge of 1920 and a width of 240, Left becomes
                        // 1680.
                        window.Top = SystemParameters.WorkArea.Bottom - (window.ActualHeight + 1);
                        window.Left = SystemParameters.WorkArea.Right - window.ActualWidth;
                    }
                    break;
            }
        }
        #endregion
        public class App : Application
        {
            private DataLoggerServiceHandler _dataLoggerService;

            protected override void OnStartup(StartupEventArgs e)
            {
                base.OnStartup(e);
                CS3Trace trace = new CS3Trace();
                try
                {
                    //Create data logger service instance.
                    _dataLoggerService = new DataLoggerServiceHandler();

                    // Exceptions thrown during startup are logged, shown to the user and end the
                    // application, so OnExit then has nothing to dispose.
                    if (_dataLoggerService != null)
                    {
                        // A handler that reports IsRunning false is taken to mean that another
                        // data logger already runs: the user is told, ForceShutdown is set so
                        // closing skips the prompt, and the application exits with code 0.
                        if (_dataLoggerService.IsRunning)
                        {
                            trace.Info(msg => "Data Logger started.");
                            MainWindow.Title = MessageBuilder.BuildMessage("steCaption_DL_TitleRunning");
                        }
                        else
                        {
                            trace.Info(msg => "Found a running data logger.");
                            MessageBox.Show(MessageBuilder.BuildMessage("steMessage_DL_FoundRunningDL"), MessageBuilder.BuildMessage("steCaption_DL_Title"), MessageBoxButton.OK, MessageBoxImage.Information);
                            Program.ForceShutdown = true;
                            Shutdown(0);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while creating or querying the handler is traced and shown with
                    // its message, and it ends the application the same forced way.
                    trace.LogException(ex);
                    MessageBox.Show(ex.Message, MessageBuilder.BuildMessage("steCaption_DL_Title"), MessageBoxButton.OK, MessageBoxImage.Error);
                    Program.ForceShutdown = true;
                    Shutdown();
                }
            }

            protected override void OnExit(ExitEventArgs e)
            {
                CS3Trace trace = new CS3Trace();
                base.OnExit(e);

                // The handler stays null when its constructor threw, leaving nothing to dispose;
                // the field is cleared after Dispose.
                if (_dataLoggerService != null)
                {
                    trace.Info(msg => "Closing Data Logger service...");
                    _dataLoggerService.Dispose();
                    _dataLoggerService = null;
                    trace.Info(msg => "Data Logger Service closed.");
                }
            }
        }
    }
}
