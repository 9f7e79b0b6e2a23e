/*
 * Resolves where external programs live, starts them with arguments and supplies menu labels,
 * icons and availability checks for each LaunchProgramType. The constructor fills two groups of
 * paths. One group is built from the install folder that SystemManagerInstallation reports. The
 * other group is three user-editable paths read from application settings, and Save writes those
 * three back. The static helpers create a fresh instance through GetExecutableFileName on every
 * lookup. That way the install check and the settings are read again on each call. LaunchProgram,
 * IsExecutableAvailable and LaunchMaxBasicProgram all resolve their executable that way.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    public class ExternalExecutables : INPC
    {
        /// <summary>
        /// Install folder reported by the installation check. Apc, MaxumUtilities, StatMon and
        /// SystemManager build their paths from it in GetExecutableFileNameImpl. It is empty when
        /// the check fails.
        /// </summary>
        private string _externalSysMgrPath = string.Empty;
        private string _externalHmiPath = string.Empty;
        /// <summary>
        /// Only this path, the Ezchrom path and the DbBrowser path come from settings and are saved
        /// by Save. The other paths are rebuilt from the install folder on every construction.
        /// </summary>
        private string _externalMaxBasicEditorPath = string.Empty;
        private string _externalEzchromPath = string.Empty;
        private string _externalDbBrowserPath = string.Empty;
        private string _externalDbConverterPath = string.Empty;
        private string _externalPrintClientPath = string.Empty;
        private string _externalApplicationMonitorPath = string.Empty;

        public ExternalExecutables()
        {
            string frameworkPath, frameworkVersion;

            var checker = new SystemManagerInstallation();
            // On success each path is the install folder plus a fixed relative path. For a folder
            // D:\SM, the HMI path becomes D:\SM\HMI\WorkstationHMI.exe.
            if (checker.GetInstallPath(out frameworkPath, out frameworkVersion) == true)
            {
                _externalSysMgrPath = frameworkPath;
                _externalHmiPath = Path.Combine(frameworkPath, "HMI\\WorkstationHMI.exe");
                _externalDbConverterPath = Path.Combine(frameworkPath, "DbConverter\\DBConverter.exe");
                _externalPrintClientPath = Path.Combine(frameworkPath, "SyvaDex\\SyvaDex.exe");
                _externalApplicationMonitorPath = Path.Combine(frameworkPath, "SyvaDex\\ApplicationMonitor.exe");
            }
            else
            {
                // Empty paths make File.Exists return false, so IsExecutableAvailable reports HMI,
                // DBConverter and PrintClient as unavailable when the install check fails.
                _externalSysMgrPath = String.Empty;
                _externalHmiPath = String.Empty;
                _externalDbConverterPath = String.Empty;
                _externalPrintClientPath = String.Empty;
                _externalApplicationMonitorPath = String.Empty;
            }

            // These three are read whether or not the install check succeeded, so they stay usable
            // without that installation.
            _externalMaxBasicEditorPath = Siemens.MelveTra.GC.CommonUtilities.Properties.Settings.Default.ExternalApplicationMaxBasicEditorPath;
            _externalEzchromPath = Siemens.MelveTra.GC.CommonUtilities.Properties.Settings.Default.ExternalEzchromPath;
            _externalDbBrowserPath = Siemens.MelveTra.GC.CommonUtilities.Properties.Settings.Default.ExternalDbBrowserPath;
        }

        /// <summary>
        /// Copies only the three settings-backed fields into Settings.Default before SaveEx.
        /// Setting the HMI, DBConverter, PrintClient or ApplicationMonitor properties changes only
        /// this instance and is lost on the next construction.
        /// </summary>
        public void Save()
        {
            Siemens.MelveTra.GC.CommonUtilities.Properties.Settings.Default.ExternalApplicationMaxBasicEditorPath = _externalMaxBasicEditorPath;
            Siemens.MelveTra.GC.CommonUtilities.Properties.Settings.Default.ExternalEzchromPath = _externalEzchromPath;
            Siemens.MelveTra.GC.CommonUtilities.Properties.Settings.Default.ExternalDbBrowserPath = _externalDbBrowserPath;
            Siemens.MelveTra.GC.CommonUtilities.Properties.Settings.Default.SaveEx();
        }

        #region パブリックプロパティ
        /// <summary>
        /// Read-only, unlike the other path properties. It changes only through the installation
        /// check in the constructor.
        /// </summary>
        public String ExternalSysMgrPath
        {
            get { return _externalSysMgrPath; }
        }

        public String ExternalHmiPath
        {
            get { return _externalHmiPath; }
            set
            {
                // Assignment goes through the base class's SetField with the property name. The
                // setters below follow the same pattern.
                SetField(ref _externalHmiPath, value, "ExternalHmiPath");
            }
        }

        public String ExternalMaxBasicEditorPath
        {
            get { return _externalMaxBasicEditorPath; }
            set
            {
                SetField(ref _externalMaxBasicEditorPath, value, "ExternalMaxBasicEditorPath");
            }
        }

        public String ExternalEzchromPath
        {
            get { return _externalEzchromPath; }
            set
            {
                SetField(ref _externalEzchromPath, value, "ExternalEzchromPath");
            }
        }

        public String ExternalDbBrowserPath
        {
            get { return _externalDbBrowserPath; }
            set
            {
                SetField(ref _externalDbBrowserPath, value, "ExternalDbBrowserPath");
            }
        }

        public String ExternalDbConverterPath
        {
            get { return _externalDbConverterPath; }
            set
            {
                SetField(ref _externalDbConverterPath, value, "ExternalDbConverterPath");
            }
        }

        public String ExternalPrintClientPath
        {
            get { return _externalPrintClientPath; }
            set
            {
                SetField(ref _externalPrintClientPath, value, "ExternalPrintClientPath");
            }
        }

        public String ExternalApplicationMonitorPath
        {
            get { return _externalApplicationMonitorPath; }
            set
            {
                SetField(ref _externalApplicationMonitorPath, value, "ExternalApplicationMonitorPath");
            }
        }
        #endregion

        #region パブリック関数
        /// <summary>
        /// Fills the three localized captions into the hint template at {0}, {1} and {2} in menu
        /// order: Tools, then Options, then the dialog title.
        /// </summary>
        public static String GetHintHowToAdjustExternalExecutableSettings(String expectedLocation)
        {
            string message = "";
            string caption1 = MessageBuilder.BuildMessage("steCaption_Menu_Tools", "Tools");
            string caption2 = MessageBuilder.BuildMessage("steCaption_Menu_Options", "Options...");
            string caption3 = MessageBuilder.BuildMessage("steTitle_ExecutableSettingsDialog", "Program settings and paths for executables");

            message = string.Format(MessageBuilder.BuildMessage("steHint_ExecutableSettingsDialog", "The desired program is not available\nPlease refere to Menu '{0}'->'{1}'->'{2}'\n and search for this program. Then store the location and start again."),
                                    caption1, caption2, caption3);

            return message;
        }

        /// <summary>
        /// A null filePath falls back to a new temp file. A null text leaves the file contents as
        /// they are. The NotePad branch of LaunchProgram deletes the file about a second after
        /// starting Notepad, so the path given here is removed too.
        /// </summary>
        public static void ShowTextWithNotepad(String text, String filePath)
        {
            if (filePath == null)
            {
                filePath = System.IO.Path.GetTempFileName();
            }

            if (text != null)
            {
                // テキスト保存
                System.IO.File.WriteAllText(filePath, text);
            }

            ExternalExecutables.LaunchProgram(LaunchProgramType.NotePad, filePath);
        }

        public static void LaunchMaxBasicProgram()
        {
            // Availability means File.Exists on the path currently in settings. A blank or missing
            // setting takes the dialog branch.
            if (ExternalExecutables.IsExecutableAvailable(LaunchProgramType.MaxBasicEditor))
            {
                ExternalExecutables.LaunchProgram(LaunchProgramType.MaxBasicEditor, null);
            }
            else
            {
                // MaxBasic.exeが見つからなかった場合は、アプリ起動時に設定を読んでいるため、デフォルトEXE指定のままになっている。
                // 呼んでいるユーザーメニューから場所を選んでもらい、パス設定をしてから、起動する。
                Microsoft.Win32.OpenFileDialog openFileDialog1 = new Microsoft.Win32.OpenFileDialog();

                openFileDialog1.Title = MessageBuilder.BuildMessage("steLabel_ExecutableMaxBasicEditorFilePath", "Search for MaxBasicEditor program");
                // Turned off so the user can confirm a path even if the file is not there. A wrong
                // choice then surfaces as an exception from proc.Start.
                openFileDialog1.CheckFileExists = false;
                // Pre-fills the dialog with the configured path, and the initial directory is
                // taken from that same path.
                openFileDialog1.FileName = ExternalExecutables.GetExecutableFileName(LaunchProgramType.MaxBasicEditor);
                openFileDialog1.Filter = string.Format("{0} (*.exe)|*.exe", MessageBuilder.BuildMessage("steFilter_FileSelectBox_ExecutableFile", "Executable File"));
                openFileDialog1.InitialDirectory = System.IO.Path.GetDirectoryName(openFileDialog1.FileName);

                if (openFileDialog1.ShowDialog() == true)
                {
                    //　選んだファイル名で設定しておいて、ダメならERROR
                    // 設定　ExternalApplicationMaxBasicEditorPath
                    Siemens.MelveTra.GC.CommonUtilities.Properties.Settings.Default.ExternalApplicationMaxBasicEditorPath = openFileDialog1.FileName;

                    // ProcessがワーニングとERRORを出して動かないので、ワーキングディレクトリも入れておく
                    System.Diagnostics.Process proc = new System.Diagnostics.Process();
                    proc.StartInfo.FileName = ExternalExecutables.GetExecutableFileName(LaunchProgramType.MaxBasicEditor);
                    proc.StartInfo.WorkingDirectory = new System.IO.FileInfo(proc.StartInfo.FileName).DirectoryName;

                    // Exceptions from Start are not caught here and reach the caller, unlike in
                    // LaunchProgram.
                    proc.Start();
                }
            }
        }

        /// <summary>
        /// Each case resolves the executable through GetExecutableFileName and passes parameter
        /// unchanged as the argument string. Only MaxBasicEditor, PrintClient, NotePad, Formula and
        /// ExplorerSelectFile add extra steps. A type with no case, such as ExecutableSettings,
        /// starts nothing but is still logged as launched.
        /// </summary>
        public static void LaunchProgram(LaunchProgramType programType, String parameter)
        {
            CS3Trace t = new CS3Trace();
            Process p = new Process();
            try
            {
                switch (programType)
                {
                    case LaunchProgramType.DataLogger:
                        p.StartInfo.FileName = (ExternalExecutables.GetExecutableFileName(programType));
                        p.StartInfo.Arguments = parameter;
                        p.Start();
                        break;

                    case LaunchProgramType.Apc:
                        p.StartInfo.FileName = (ExternalExecutables.GetExecutableFileName(programType));
                        p.StartInfo.Arguments = parameter;
                        p.Start();
                        break;

                    case LaunchProgramType.Hmi:
                        p.StartInfo.FileName = (ExternalExecutables.GetExecutableFileName(programType));
                        p.StartInfo.Arguments = parameter;
                        p.Start();
                        break;

                    case LaunchProgramType.MaxBasicEditor:
                        p.StartInfo.FileName = (ExternalExecutables.GetExecutableFileName(programType));
                        // The working directory is set to the executable's own folder for this
                        // type and for PrintClient. That makes relative file lookups by the
                        // launched program resolve there and not in this process's folder.
                        p.StartInfo.WorkingDirectory = new System.IO.FileInfo(p.StartInfo.FileName).DirectoryName;
                        p.StartInfo.Arguments = parameter;
                        p.Start();
                        break;

                    case LaunchProgramType.MaxumUtilities:
                        p.StartInfo.FileName = (ExternalExecutables.GetExecutableFileName(programType));
                        p.StartInfo.Arguments = parameter;
                        p.Start();
                        break;

                    case LaunchProgramType.StatMon:
                        p.StartInfo.FileName = (ExternalExecutables.GetExecutableFileName(programType));
                        p.StartInfo.Arguments = parameter;
                        p.Start();
                        break;

                    case LaunchProgramType.SystemManager:
                        p.StartInfo.FileName = (ExternalExecutables.GetExecutableFileName(programType));
                        p.StartInfo.Arguments = parameter;
                        p.Start();
                        break;

                    case LaunchProgramType.EZChrom:
                        p.StartInfo.FileName = (ExternalExecutables.GetExecutableFileName(programType));
                        p.StartInfo.Arguments = parameter;
                        p.Start();
                        break;

                    case LaunchProgramType.DbBrowser:
                        p.StartInfo.FileName = (ExternalExecutables.GetExecutableFileName(programType));
                        p.StartInfo.Arguments = parameter;
                        p.Start();
                        break;

                    case LaunchProgramType.DBConverter:
                        p.StartInfo.FileName = (ExternalExecutables.GetExecutableFileName(programType));
                        p.StartInfo.Arguments = parameter;
                        p.Start();
                        break;

                    case LaunchProgramType.PrintClient:
                        p.StartInfo.FileName = (ExternalExecutables.GetExecutableFileName(programType));
                        p.StartInfo.WorkingDirectory = Path.GetDirectoryName(p.StartInfo.FileName);
                        p.StartInfo.Arguments = parameter;
                        p.Start();
                        break;

                    // Here parameter must be the path of the file Notepad opens. The Sleep blocks
                    // the calling thread for one second before the file is deleted. A null
                    // parameter makes File.Delete throw after Notepad has started, and that is
                    // rethrown below.
                    case LaunchProgramType.NotePad:
                        p.StartInfo.FileName = (ExternalExecutables.GetExecutableFileName(programType));
                        p.StartInfo.Arguments = parameter;
                        p.Start();
                        // Notepadが同じファイルを開かなくなって。。。
                        // フォーカスを移さないと状態が確認できない
                        System.Threading.Thread.Sleep(1000);
                        // フォーカスを移した後に消さないと、中身のないファイルが開かれるままになるので
                        File.Delete(parameter); // ファイル削除
                        break;

                    case LaunchProgramType.Formula:
                        // The working directory is the application install folder plus Formula,
                        // matching the folder of the resolved executable.
                        p.StartInfo.WorkingDirectory = System.IO.Path.Combine(FileHelper.GetInstallPath(),"Formula");
                        p.StartInfo.FileName = ExternalExecutables.GetExecutableFileName(LaunchProgramType.Formula);
                        p.StartInfo.Arguments = parameter;
                        p.Start();
                        break;

                    case LaunchProgramType.ExplorerSelectFile:
                        // Opens the folder of the file with the file selected.
                        p.StartInfo.FileName = ExternalExecutables.GetExecutableFileName(programType);
                        // Builds the explorer selection argument. For C:\logs\a.txt the arguments
                        // are /select,"C:\logs\a.txt".
                        p.StartInfo.Arguments = "/select,\"" + parameter + "\"";
                        p.Start();
                        break;

                    default:
                        break;
                }
                // Reached for every type, including the default case that started nothing. In that
                // case FileName is logged as empty.
                t.InfoHigh(TryToLaunch => string.Format("LaunchedProgram(Type={0},Executable={1},Parameter={2})", programType, p.StartInfo.FileName, parameter));
            }
            catch (Exception ex)
            {
                // Reports the type, the resolved executable, the parameter and the underlying
                // error text in one localized message, which is logged and then thrown.
                var msg = string.Format(
                    MessageBuilder.BuildMessage("steMessage_FileHelper_ErrorLaunchProgram", "Error in LaunchProgram(Type='{0}', Executable='{1}', Parameter='{2}'), Error='{3}'"),
                    //Type,ExeFilename,Parameter,ex.Message
                    programType, p.StartInfo.FileName, parameter, ex.Message);
                t.Error(Result => msg);
                // The caller receives a plain Exception whose message already holds ex.Message, so
                // catch sites see one type for every launch failure.
                throw new Exception(msg);
            }
        }

        /// <summary>
        /// Returns a resource key for the menu label, not display text. ExecutableSettings has a
        /// label but no executable. An unlisted type gets the literal "Unknown program".
        /// </summary>
        public static String GetLabelForStartingExecutable(LaunchProgramType programType)
        {
            String labelName = "Unknown program";
            switch (programType)
            {
                case LaunchProgramType.DataLogger:
                    labelName = "steLabel_Start_DataLoggerService";
                    break;

                case LaunchProgramType.Apc:
                    labelName = "steLabel_Start_Apc";
                    break;

                case LaunchProgramType.Hmi:
                    labelName = "steLabel_Start_Hmi";
                    break;

                case LaunchProgramType.MaxBasicEditor:
                    labelName = "steLabel_Start_MaxBasicEditor";
                    break;

                case LaunchProgramType.MaxumUtilities:
                    labelName = "steLabel_Start_MaxumUtilities";
                    break;

                case LaunchProgramType.StatMon:
                    labelName = "steLabel_Start_StatMon";
                    break;

                case LaunchProgramType.SystemManager:
                    labelName = "steLabel_Start_MaxumSystemManager";
                    break;

                case LaunchProgramType.EZChrom:
                    labelName = "steLabel_Start_Ezchrom";
                    break;

                case LaunchProgramType.DbBrowser:
                    labelName = "steLabel_Start_DbBrowser";
                    break;

                case LaunchProgramType.DBConverter:
                    labelName = "steLabel_Start_DbConverter";
                    break;

                case LaunchProgramType.PrintClient:
                    labelName = "steLabel_Start_PrintClient";
                    break;

                case LaunchProgramType.NotePad:
                    labelName = "steLabel_Start_NotePad";
                    break;

                case LaunchProgramType.Formula:
                    labelName = "steLabel_Start_FormulaEditor";
                    break;

                case LaunchProgramType.ExecutableSettings:
                    labelName = "steLabel_Open_ExecutableSettings";
                    break;
            }

            return labelName;
        }

        public static Boolean IsExecutableAvailable(LaunchProgramType programType)
        {
            Boolean isAvailable = false;

            if (File.Exists(ExternalExecutables.GetExecutableFileName(programType)))
            {
                isAvailable = true;
            }

            return isAvailable;
        }

        /// <summary>
        /// Returns a pack URI into the GcPL.UserControls resources. StatMon, NotePad,
        /// ExplorerSelectFile and ExecutableSettings have no case and get Empty.ico.
        /// </summary>
        public static String GetIconFileName(LaunchProgramType programType)
        {
            var pathForIcon = "/GcPL.UserControls;component/Resources/Graphics/RunExecutableImages/";
            var graphicsFile = pathForIcon + "Empty.ico";

            switch (programType)
            {
                case LaunchProgramType.DataLogger: graphicsFile = pathForIcon + "DataLogger.png"; break;
                case LaunchProgramType.Apc: graphicsFile = pathForIcon + "Apc.png"; break;
                case LaunchProgramType.Hmi: graphicsFile = pathForIcon + "Hmi.png"; break;
                case LaunchProgramType.MaxBasicEditor: graphicsFile = pathForIcon + "MaxBasicEditor.png"; break;
                case LaunchProgramType.MaxumUtilities: graphicsFile = pathForIcon + "MaxumUtilities.png"; break;
                case LaunchProgramType.SystemManager: graphicsFile = pathForIcon + "MaxumSystemManager.png"; break;
                case LaunchProgramType.EZChrom: graphicsFile = pathForIcon + "Ezchrom.png"; break;
                case LaunchProgramType.DbBrowser: graphicsFile = pathForIcon + "DbBrowser.png"; break;
                case LaunchProgramType.DBConverter: graphicsFile = pathForIcon + "DbConverter.png"; break;
                case LaunchProgramType.PrintClient: graphicsFile = pathForIcon + "SyvaDex.png"; break;
                case LaunchProgramType.Formula: graphicsFile = pathForIcon + "Formula.png"; break;
            }

            return graphicsFile;
        }

        /// <summary>
        /// A new instance per call reruns the installation check and rereads Settings.Default. The
        /// result therefore reflects in-memory setting changes made after any earlier instance was
        /// built.
        /// </summary>
        public static String GetExecutableFileName(LaunchProgramType programType)
        {
            ExternalExecutables el = new ExternalExecutables();
            return el.GetExecutableFileNameImpl(programType);
        }

        /// <summary>
        /// Returns null for types with no case, such as ExecutableSettings. IsExecutableAvailable
        /// then reports false, because File.Exists on null is false.
        /// </summary>
        private String GetExecutableFileNameImpl(LaunchProgramType programType)
        {
            String exeFileName = null;
            switch (programType)
            {
                case LaunchProgramType.DataLogger:
                    // The data logger and Formula paths are based on FileHelper.GetInstallPath,
                    // not on the installation folder held in the field.
                    exeFileName = FileHelper.BuildPath(FileHelper.GetInstallPath(), "\\Services\\GasChromDataLogger.exe");
                    break;

                case LaunchProgramType.Apc:
                    exeFileName = FileHelper.BuildPath(this.ExternalSysMgrPath, "APC\\apc81.exe");
                    break;

                case LaunchProgramType.Hmi:
                    exeFileName = ExternalHmiPath;
                    break;

                case LaunchProgramType.MaxBasicEditor:
                    // Read straight from settings, not from the field. It therefore includes a
                    // value written to Settings.Default by LaunchMaxBasicProgram.
                    exeFileName = Siemens.MelveTra.GC.CommonUtilities.Properties.Settings.Default.ExternalApplicationMaxBasicEditorPath;
                    break;

                case LaunchProgramType.MaxumUtilities:
                    exeFileName = FileHelper.BuildPath(this.ExternalSysMgrPath, "MaxumUtilities.exe");
                    break;

                case LaunchProgramType.StatMon:
                    exeFileName = FileHelper.BuildPath(this.ExternalSysMgrPath, "Statmon.exe");
                    break;

                case LaunchProgramType.SystemManager:
                    exeFileName = FileHelper.BuildPath(this.ExternalSysMgrPath, "SystemManager.exe");
                    break;

                case LaunchProgramType.EZChrom:
                    exeFileName = ExternalEzchromPath;
                    break;

                case LaunchProgramType.DbBrowser:
                    exeFileName = ExternalDbBrowserPath;
                    break;

                case LaunchProgramType.DBConverter:
                    exeFileName = ExternalDbConverterPath;
                    break;

                case LaunchProgramType.PrintClient:
                    // PrintClient resolves to the ApplicationMonitor path, not to the PrintClient
                    // path.
                    exeFileName = ExternalApplicationMonitorPath;
                    break;

                // A bare file name, so starting it relies on the operating system's normal
                // executable search.
                case LaunchProgramType.NotePad:
                    exeFileName = "notepad.exe";
                    break;

                case LaunchProgramType.Formula:
                    exeFileName = FileHelper.BuildPath(FileHelper.GetInstallPath(), "Formula\\Formula.exe");
                    break;

                case LaunchProgramType.ExplorerSelectFile:
                    exeFileName = "explorer.exe";
                    break;

                default:
                    break;
            }

            return exeFileName;
        }

        /// <summary>
        /// Gives the path to show when the user edits a program location. Install-derived types
        /// throw NotSupportedException. The three configurable types fall back to a fixed default
        /// when currentPath is null, empty or only whitespace, so "  " yields the default. Types
        /// with no case, such as ExplorerSelectFile, return null.
        /// </summary>
        public static String GetExecutableFileNameForModification(String currentPath, LaunchProgramType programType)
        {
            // パスの扱いは、使っているクラスに合わせて入れておく。
            String exeFileName = null;

            switch (programType)
            {
                case LaunchProgramType.DataLogger:
                    exeFileName = FileHelper.BuildPath(FileHelper.GetInstallPath(), "\\Services\\GasChromDataLogger.exe");
                    break;

                case LaunchProgramType.Apc:
                case LaunchProgramType.Hmi:
                case LaunchProgramType.MaxumUtilities:
                case LaunchProgramType.StatMon:
                case LaunchProgramType.SystemManager:
                case LaunchProgramType.DBConverter:
                case LaunchProgramType.PrintClient:
                    throw new NotSupportedException("Edit not supported.");

                case LaunchProgramType.MaxBasicEditor:
                    if (currentPath == null || currentPath.Trim() == String.Empty)
                    {
                        // A non-blank currentPath is returned as given, not trimmed.
                        exeFileName = @"C:\MaxBasic\MaxBasic.exe";
                    }
                    else
                    {
                        exeFileName = currentPath;
                    }
                    break;

                case LaunchProgramType.EZChrom:
                    if (currentPath == null || currentPath.Trim() == String.Empty)
                    {
                        exeFileName = @"C:\Maxum EZChrom\CSMain.exe";
                    }
                    else
                    {
                        exeFileName = currentPath;
                    }
                    break;

                case LaunchProgramType.DbBrowser:
                    if (currentPath == null || currentPath.Trim() == String.Empty)
                    {
                        // On a 64-bit system this resolves under the 32-bit Program Files folder,
                        // for example C:\Program Files (x86)\DbBrowser\DbBrowser.exe.
                        exeFileName = System.IO.Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86), @"DbBrowser\DbBrowser.exe");
                    }
                    else
                    {
                        exeFileName = currentPath;
                    }
                    break;

                case LaunchProgramType.NotePad:
                    exeFileName = "notepad.exe";
                    break;

                case LaunchProgramType.Formula:
                    exeFileName = FileHelper.BuildPath(FileHelper.GetInstallPath(), "Formula\\Formula.exe");
                    break;

                default:
                    break;
            }

            return exeFileName;
        }

        #endregion
    }
}
