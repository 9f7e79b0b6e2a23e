/*
 * Modal dialog for editing the file paths of external programs and the general and application
 * settings. Both settings panels are bound straight to the application's default settings object,
 * so edits change it at once. OK saves those edits, while Cancel or any other close reloads the
 * stored settings to discard them. Each path command reads the current path from the details
 * pane's ExternalExecutables data context, lets the user pick a new executable, and writes the
 * choice back to that object.
 */
using System;
using System.Windows;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Microsoft.Win32;
using Microsoft.Practices.Composite.UnityExtensions;
using System.ComponentModel;
using Siemens.MelveTra.GC.PresentationLogic.UserControls.Properties;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public partial class ExecutablePathSettingsDialog : BaseDialogNotTopMost
    {
        public DelegateCommand SetSysMgrPathCommand { get; private set; }
        public DelegateCommand SetHmiPathCommand { get; private set; }
        public DelegateCommand SetMaxBasicEditorPathCommand { get; private set; }
        public DelegateCommand SetEzchromPathCommand { get; private set; }
        public DelegateCommand SetDbBrowserPathCommand { get; private set; }
        public DelegateCommand SetDbConverterPathCommand { get; private set; }
        public DelegateCommand SetPrintClientPathCommand { get; private set; }
        public DelegateCommand OkButtonCommand { get; private set; }
        public DelegateCommand CancelButtonCommand { get; private set; }

        /// <summary>
        /// Each get returns a new command. Running it resolves the main presenter service from the
        /// Unity container and shows a fresh dialog owned by that presenter's parent window. If the
        /// service cannot be resolved, nothing is shown. Any exception is reported in an error
        /// message box.
        /// </summary>
        public static DelegateCommand ExecutableSettingsCommand
        {
            get
            {
                return new DelegateCommand(x =>
                    {
                        try
                        {
                            IMainPresenterService mainPresenter = UnityContainerHelper.TryResolve<IMainPresenterService>(UnityProvider.Container);
                            if (mainPresenter != null)
                            {
                                ExecutablePathSettingsDialog dialog = new ExecutablePathSettingsDialog();
                                dialog.ShowDialog(mainPresenter.GetParentWindow());
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageDialog.ShowError(ex);
                        }
                    }, x =>
                    {
                        return true;
                    });
            }
        }

        public ExecutablePathSettingsDialog()
        {
            this.InitializeComponent();

            // Saving here first makes the stored settings match the in-memory ones, so a later
            // Reload goes back to the values the dialog opened with rather than an older saved
            // state.
            Properties.Settings.Default.SaveEx();
            GeneralSettings.DataContext = Properties.Settings.Default;
            ApplicationSettings.DataContext = Properties.Settings.Default;

            // The Closing handler is what discards edits when the window is closed without OK.
            this.Loaded += new RoutedEventHandler(ExecutablePathSettingsDialog_Loaded);
            this.Closing += new System.ComponentModel.CancelEventHandler(ExecutablePathSettingsDialog_Closing);

            // Set paths

            this.SetMaxBasicEditorPathCommand = new DelegateCommand(x =>
                {
                    string maxBasicEditorPath = string.Empty;
                    ExternalExecutables externalExecutables = this.DetailsPane.DataContext as ExternalExecutables;
                    if (externalExecutables != null)
                    {
                        maxBasicEditorPath = externalExecutables.ExternalMaxBasicEditorPath;
                        // The current path is turned into a suggested file name for the picker.
                        // The label text falls back to the English default given here when no
                        // localized message is found.
                        string selectedPath = SelectExecutableFile(ExternalExecutables.GetExecutableFileNameForModification(maxBasicEditorPath, LaunchProgramType.MaxBasicEditor),
                                                                      MessageBuilder.BuildMessage("steLabel_ExecutableMaxBasicEditorPath",
                                                                                                  "Set file path to MaxBasicEditor program"));
                        // Null means the picker was cancelled or failed, and the stored path is
                        // left unchanged.
                        if (selectedPath != null)
                        {
                            externalExecutables.ExternalMaxBasicEditorPath = selectedPath;
                        }
                    }
                },
                x =>
                {
                    return true;
                });

            // Same flow as the MaxBasicEditor command, but for the Ezchrom path and launch type.
            this.SetEzchromPathCommand = new DelegateCommand(x =>
                {
                    string ezchromPath = string.Empty;
                    ExternalExecutables externalExecutables = this.DetailsPane.DataContext as ExternalExecutables;
                    if (externalExecutables != null)
                    {
                        ezchromPath = externalExecutables.ExternalEzchromPath;
                        string selectedPath = SelectExecutableFile(ExternalExecutables.GetExecutableFileNameForModification(ezchromPath, LaunchProgramType.EZChrom),
                                                                      MessageBuilder.BuildMessage("steLabel_ExecutableEzchromPath",
                                                                                                  "Set file path to Ezchrom program"));
                        if (selectedPath != null)
                        {
                            externalExecutables.ExternalEzchromPath = selectedPath;
                        }
                    }
                },
                x =>
                {
                    return true;
                });

            // Same flow again, for the DbBrowser path and launch type.
            this.SetDbBrowserPathCommand = new DelegateCommand(x =>
                {
                    string dbBrowserPath = string.Empty;
                    ExternalExecutables externalExecutables = this.DetailsPane.DataContext as ExternalExecutables;
                    if (externalExecutables != null)
                    {
                        dbBrowserPath = externalExecutables.ExternalDbBrowserPath;
                        string selectedPath = SelectExecutableFile(ExternalExecutables.GetExecutableFileNameForModification(dbBrowserPath, LaunchProgramType.DbBrowser),
                                                                      MessageBuilder.BuildMessage("steLabel_ExecutableDbBrowserPath",
                                                                                                  "Set file path to DbBrowser program"));
                        if (selectedPath != null)
                        {
                            externalExecutables.ExternalDbBrowserPath = selectedPath;
                        }
                    }
                },
                x =>
                {
                    return true;
                });


            // OK
            this.OkButtonCommand = new DelegateCommand(x =>
            {
                // DialogResult is set to true before Close so that the Closing handler sees a
                // confirmed result and does not reload the settings.
                this.DialogResult = true;
                ExternalExecutables externalExecutables = this.DetailsPane.DataContext as ExternalExecutables;
                // Both the external paths and the settings are saved only when the details pane
                // holds an ExternalExecutables object; otherwise the dialog just closes.
                if (externalExecutables != null)
                {
                    externalExecutables.Save();
                    Properties.Settings.Default.SaveEx();
                }
                this.Close();
            },
                x =>
                {
                    return true;
                });

            // Cancel
            this.CancelButtonCommand = new DelegateCommand(x =>
                {
                    // Reload restores the last saved settings, dropping edits that the bindings
                    // already wrote into the settings object.
                    Properties.Settings.Default.Reload();
                    this.DialogResult = false;
                    this.Close();
                },
                x =>
                {
                    return true;
                });
        }

        /// <summary>
        /// Opens a file picker limited to *.exe files and returns the chosen full path. It returns
        /// null if the user cancels or an exception occurs; in that case the error is shown to the
        /// user.
        /// </summary>
        private static string SelectExecutableFile(string fileName, string title)
        {
            string selectedFile = null;

            try
            {
                OpenFileDialog dialog = new OpenFileDialog();

                dialog.Title = title;
                // Lets the user choose a path even when no file exists there yet.
                dialog.CheckFileExists = false;
                // The suggested path is split into its parts: for "C:\Tools\app.exe" the picker
                // opens in "C:\Tools" with "app.exe" preselected.
                dialog.FileName = System.IO.Path.GetFileName(fileName);
                dialog.Filter = string.Format("{0} (*.exe)|*.exe", MessageBuilder.BuildMessage("steFilter_FileSelectBox_ExecutableFile", "Executable File"));
                dialog.InitialDirectory = System.IO.Path.GetDirectoryName(fileName);
                bool? success = dialog.ShowDialog();
                if (success == true)
                {
                    if (success.HasValue)
                    {
                        selectedFile = dialog.FileName;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception message is appended after a fixed line of text.
                MessageDialog.Show(MessageDialog.MessageDialogType.Error,
                    "Error while accessing file system" + Environment.NewLine + ex.Message, string.Empty);
            }

            return selectedFile;
        }

        private void ExecutablePathSettingsDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // This also covers closing by the window frame, where DialogResult stays null, so any
            // close other than OK drops unsaved setting edits.
            if (this.DialogResult != true)
            {
                Properties.Settings.Default.Reload();
            }
        }

        private void ExecutablePathSettingsDialog_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
