using System;
using System.Windows;
using GC.PresentationLogic.StringTables;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    /// <summary>
    /// Base of the WPF programs built on the composite libraries. At start it sets the language
    /// (/language:), adds the shell's resources, loads the list of known analyzers and runs the
    /// bootstrapper that a derived program creates; at exit it releases the window and application
    /// contexts.
    /// </summary>
    public class PrismApplicationBase : Application
    {
        /// <summary>
        /// The oldest analyzer database version the data access serves (GcDA.Maxum.4.0).
        /// </summary>
        private static readonly SystemManagerInstallation.VersionInfo MinimumSystemManagerVersion =
            new SystemManagerInstallation.VersionInfo(4, 0, 0);

        public string ApplicationName { get; set; }

        /// <summary>
        /// Whether the analyzer list is kept up to date by the analyzer status monitor of this
        /// process; set before OnStartup runs.
        /// </summary>
        public bool IncludeEmbeddedAnalyzerMonitor { get; set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            var cultureHandler = new CultureHandler();
            cultureHandler.SetCultureOfCurrentThread(CultureHandler.FindLanguageArgument(e.Args));

            Resources.MergedDictionaries.Add(new ResourceDictionary
            {
                Source = new Uri("/GcPL.BaseUserControls;component/BaseUserControls/ShellResources.xaml", UriKind.Relative)
            });

            ApplicationContext.Instance.InitAnalyzerInfoList();

            Bootstrapper bootstrapper = CreateBootstrapper();
            bootstrapper.Run();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            WindowContext.Instance.Dispose();
            ApplicationContext.Instance.Dispose();
            base.OnExit(e);
        }

        /// <summary>
        /// The bootstrapper that builds the container, the shell and the modules.
        /// </summary>
        protected virtual Bootstrapper CreateBootstrapper()
        {
            return new Bootstrapper();
        }

        /// <summary>
        /// The text after the first argument that starts with the tag (case ignored), e.g.
        /// "/analyzer:10.0.0.1" gives "10.0.0.1" for "/analyzer:"; null when no argument has it.
        /// </summary>
        protected static string FindArgument(string tag, string[] args)
        {
            if (args == null)
            {
                return null;
            }
            foreach (string arg in args)
            {
                if (arg != null && arg.StartsWith(tag, StringComparison.OrdinalIgnoreCase))
                {
                    return arg.Substring(tag.Length);
                }
            }
            return null;
        }

        /// <summary>
        /// Warns when the installed System Manager is older than the oldest database version this
        /// program serves; without an installation only its absence is traced.
        /// </summary>
        public static void CheckSystemManagerVersion()
        {
            CS3Trace trace = new CS3Trace(null);
            SystemManagerInstallation.VersionInfo version = new SystemManagerInstallation().Version;
            trace.Info(systemManagerVersion => version.ToString());
            if (version.IsValid && !version.IsGreaterOrEqual(MinimumSystemManagerVersion))
            {
                string text = MessageBuilder.BuildMessage("steMessage_Warning_SystemManagerVersion",
                    "The installed System Manager {0} is older than {1}; the programs it provides may not work with this one.",
                    version, MinimumSystemManagerVersion);
                MessageDialog.Show(MessageDialog.MessageDialogType.Warning, "steCaption_MainWindow", text);
            }
        }
    }
}
