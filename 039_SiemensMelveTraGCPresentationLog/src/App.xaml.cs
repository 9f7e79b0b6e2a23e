/*
 * Gates an elevated helper's startup: it exits unless running as administrator, applies a culture
 * taken from the command-line arguments, then either runs an upgrade step and shuts down or copies
 * English .rtf report templates from the install folder into the common data folder.
 */
namespace Siemens.MelveTra.GC.PresentationLogic.ElevatedConfig {
    using System;
    using System.IO;
    using Siemens.MelveTra.GC.CommonUtilities;
    using Siemens.MelveTra.GC.Upgrade;
    using System.Linq;
    using System.Windows;
    using global::GC.PresentationLogic.StringTables;

    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application {
        protected override void OnStartup(StartupEventArgs e) {
            if (!SetupHelper.IsRunAsAdmin) {
                // Shutdown does not end this method, so the return is needed to skip the rest.
                this.Shutdown(0);
                return;
            }

            // Culture is set on the current thread before base.OnStartup runs.
            this.HandleCultureArguments(e);
            base.OnStartup(e);

            string upgrade = e.Args.FirstOrDefault(p => p == "UPGRADE");
            if (upgrade != null) {
                // Reads index 1 wherever "UPGRADE" appeared, so this path needs at least two
                // arguments.
                ElevatedUpgradeContext.RunSneRoutingImpl(e.Args[1]);
                this.MainWindow = null;

                this.Shutdown();
                return;
            }

            this.CopyReportingTemplates();
        }

        internal void CopyReportingTemplates() {
            CS3Trace trc = global::Siemens.MelveTra.GC.CommonUtilities.OBJECT.CS3Trace(this);

            string sourceTemplatefolderpath = global::System.IO.Path.Combine(FileHelper.GetInstallPath(), "Templates", "en");
            string targetTemplatefolderpath = global::System.IO.Path.Combine(FileHelper.GetCommonDataPath(), "Reporting", "Templates", "en");

            DirectoryInfo sourceDirectoryInfo = new DirectoryInfo(sourceTemplatefolderpath);
            DirectoryInfo targetDirectoryInfo = new DirectoryInfo(targetTemplatefolderpath);

            // Neither folder is created here; if either is missing, no templates are copied.
            if (sourceDirectoryInfo.Exists && targetDirectoryInfo.Exists) {
                FileInfo[] sourceTemplateFilePaths = sourceDirectoryInfo.GetFiles("*.rtf", SearchOption.TopDirectoryOnly);
                foreach (FileInfo fileInfo in sourceTemplateFilePaths) {
                    try {
                        // Existing targets are overwritten, and a failing file is logged without
                        // stopping the other copies.
                        global::System.IO.File.Copy(fileInfo.FullName, global::System.IO.Path.Combine(targetDirectoryInfo.FullName, fileInfo.Name), true);
                    } catch (Exception e) {
                        trc.LogExceptionInfo(e);
                    }
                }
            }
        }

        private void HandleCultureArguments(StartupEventArgs e) {
            string arg = CultureHandler.FindLanguageArgument(e.Args);

            var handler = new CultureHandler();
            handler.SetCultureOfCurrentThread(arg);
        }
    }
}
