/*
 * View model for a master-detail grid that lists the GcProgram items of the current analyzer and
 * acts on the selected one. The constructor builds every command. Their can-execute predicates
 * read the selection, the current item and its run status. EvaluateSelectionChanged,
 * OnAnalyzerChanged and a PropertyChanged subscription on the current program's State object
 * re-raise those predicates when their inputs change. InitDgcv rebinds the grid to the analyzer's
 * program list and rebuilds the application list. The first selected program's binary code and
 * source can be exported to or imported from a file pair sharing one base name (the chosen file
 * plus a .bas file), shown as text in notepad, or cleared. EvaluateDbFunction decides whether the
 * code area is visible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.IO;
using Xceed.Wpf.DataGrid;
using Microsoft.Win32;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;


namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{

    /// <summary>
    /// Binds GcProgram rows to the master-detail base, which supplies Current, SelectedItems,
    /// CollectionView and CurrentAnalyzer used throughout.
    /// </summary>
    public class ProgramVM : GcMasterDetailVM<GcProgram>
    {

        /// <summary>
        /// Backing field of ProgramList, raised through SetField like the other bindable
        /// properties.
        /// </summary>
        GcProgramList _programList;
        public DelegateCommand AddCommand { get; private set; }
        public DelegateCommand DeleteCommand { get; private set; }
        public DelegateCommand RunCommand { get; private set; }
        public DelegateCommand CancelCommand { get; private set; }

        public DelegateCommand LaunchMaxBasicEditorCommand { get; private set; }
        public DelegateCommand ExportPCodeCommand { get; private set; }
        public DelegateCommand ImportPCodeCommand { get; private set; }
        public DelegateCommand ClearPCodeCommand { get; private set; }
        public DelegateCommand ShowSCodeCommand { get; private set; }

        /// <summary>
        /// Starts as an empty list, but InitDgcv sets it to null when there is no analyzer, so
        /// bindings must accept null.
        /// </summary>
        List<AppInfoPair> _applicationList = new List<AppInfoPair>();

        #region public ProgramVM() -> INITIALIZATIONS
        public ProgramVM()
        {
            // The commands are still unassigned here; the overrides that raise CanExecuteChanged
            // test them for null, which covers calls arriving before they exist.
            InitDgcv();

            // Creates a program for the window's current application through the analyzer's list,
            // then moves the grid cursor to it so it becomes Current; enabled whenever an analyzer
            // exists.
            AddCommand = new DelegateCommand(
                delegate(object x)
                {
                    GcApplication app = WindowContext.Instance.CurrentApplication;
                    GcProgram program = this.CurrentAnalyzer.ProgramList.AddItem(app);
                    CollectionView.MoveCurrentTo(program);
                    return;
                },
                x => this.CurrentAnalyzer != null);
            DeleteCommand = new DelegateCommand(
                delegate(object x)
                {
                    // The selection is copied to an array first, so the loop does not enumerate
                    // the live selection while removals may alter it.
                    object[] selectedItems = SelectedItems.ToArray();

                    // The foreach casts each selected object to GcProgram, so a selected object of
                    // another type would throw an InvalidCastException.
                    foreach (GcProgram item in selectedItems)
                    {
                        this.CurrentAnalyzer.ProgramList.Remove(item);
                    }
                    return;
                },
                x => this.CurrentAnalyzer != null && SelectedItems != null && SelectedItems.Count() > 0);
            // Enabled only with exactly one selected row and a current program that is not running
            // (no State also counts as not running).
            RunCommand = new DelegateCommand(
                delegate(object x)
                {
                    CS3Trace t3 = OBJECT.CS3Trace(this);

                    WindowContext ctx = WindowContext.Instance;
                    if (ctx != null)
                    {
                        // RunCancelProgram is called on the first program of the analyzer's list;
                        // the current program's ApplicationId, Id and Instance passed as arguments
                        // identify which program to start. This lookup sits outside the try below.
                        GcProgram selItem = ctx.CurrentAnalyzer.ProgramList[0];
                        if (selItem != null)
                        {
                            bool toRun = true;
                            // Traces the requested direction, true meaning run.
                            t3.InfoHigh(buttonPressed => "[ProgramRunCancelCommand] in UI: Run=" + toRun);
                            try
                            {
                                GcProgram program = this.Current;
                                if (program != null)
                                {
                                    selItem.RunCancelProgram(ctx.CurrentAnalyzer, program.ApplicationId, program.Id, program.Instance, toRun);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any failure of the request is shown as an error dialog, with the
                                // exception type as text and its message as details, instead of
                                // propagating into the command binding.
                                MessageDialog.ShowHideDetails(MessageDialog.MessageDialogType.Error, ex.GetType().ToString(), ex.Message);
                            }
                        }
                    }
                    return;
                },
                x => this.CurrentAnalyzer != null && SelectedItems != null && SelectedItems.Count() == 1 && IsNotRunning);
            // Mirror of RunCommand with toRun false; enabled only while the current program's
            // status is Running.
            CancelCommand = new DelegateCommand(
                delegate(object x)
                {
                    CS3Trace t3 = OBJECT.CS3Trace(this);

                    WindowContext ctx = WindowContext.Instance;
                    if (ctx != null)
                    {
                        GcProgram selItem = ctx.CurrentAnalyzer.ProgramList[0];
                        if (selItem != null)
                        {
                            bool toRun = false;
                            t3.InfoHigh(buttonPressed => "[ProgramRunCancelCommand] in UI: Run=" + toRun);
                            try
                            {
                                GcProgram program = this.Current;
                                if (program != null)
                                {
                                    selItem.RunCancelProgram(ctx.CurrentAnalyzer, program.ApplicationId, program.Id, program.Instance, toRun);
                                }
                            }
                            catch (Exception ex)
                            {
                                MessageDialog.ShowHideDetails(MessageDialog.MessageDialogType.Error, ex.GetType().ToString(), ex.Message);
                            }
                        }
                    }
                    return;
                },
                x => this.CurrentAnalyzer != null && SelectedItems != null && SelectedItems.Count() == 1 && IsRunning);

            // Checks that the external editor is configured before launching it; otherwise a
            // warning shows how to adjust the external executable settings for that file name.
            LaunchMaxBasicEditorCommand = new DelegateCommand(
                delegate(object x)
                {
                    try
                    {
                        if (ExternalExecutables.IsExecutableAvailable(LaunchProgramType.MaxBasicEditor))
                        {
                            ExternalExecutables.LaunchProgram(LaunchProgramType.MaxBasicEditor, null);
                        }
                        else
                        {
                            MessageDialog.Show(MessageDialog.MessageDialogType.Warning,
                                ExternalExecutables.GetHintHowToAdjustExternalExecutableSettings
                                (ExternalExecutables.GetExecutableFileName(LaunchProgramType.MaxBasicEditor)), string.Empty);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Launch failures are reported with the exception message only.
                        MessageDialog.Show(MessageDialog.MessageDialogType.Error, ex.Message, string.Empty);
                    }

                    return;
                },
                x => this.CurrentAnalyzer != null);
            // The predicate allows exactly one selected row, which is why the helper only uses
            // items[0].
            ExportPCodeCommand = new DelegateCommand(
                delegate(object x)
                {
                    GcProgram[] selectedItems = SelectedItems.Cast<GcProgram>().ToArray();
                    ImportOrExportMaxBasicCode(selectedItems, CodeDirectionType.Export);
                    return;
                },
                x => this.CurrentAnalyzer != null && SelectedItems != null && SelectedItems.Count() == 1);
            // Same single-selection rule as export; the helper overwrites items[0] with the chosen
            // file's contents.
            ImportPCodeCommand = new DelegateCommand(
                delegate(object x)
                {
                    GcProgram[] selectedItems = SelectedItems.Cast<GcProgram>().ToArray();
                    ImportOrExportMaxBasicCode(selectedItems, CodeDirectionType.Import);
                    return;
                },
                x => this.CurrentAnalyzer != null && SelectedItems != null && SelectedItems.Count() == 1);
            // Clears binary code, its length and the source together, so the length never
            // describes code that is gone; no confirmation is asked.
            ClearPCodeCommand = new DelegateCommand(
                delegate(object x)
                {
                    GcProgram[] selectedItems = SelectedItems.Cast<GcProgram>().ToArray();
                    selectedItems[0].ProgramCode = null;
                    selectedItems[0].ProgramCodeLength = 0;
                    selectedItems[0].SourceCode = null;
                    return;
                },
                x => this.CurrentAnalyzer != null && SelectedItems != null && SelectedItems.Count() == 1);
            // Enablement looks at Current having non-empty SourceCode, while execution shows the
            // first selected row, so both must refer to the same program.
            ShowSCodeCommand = new DelegateCommand(
                     delegate(object x)
                     {
                         GcProgram[] selectedItems = SelectedItems.Cast<GcProgram>().ToArray();

                         // asText true shows each source byte as one character rather than as
                         // numbers.
                         showCode(selectedItems[0].SourceCode, "SCode of " + selectedItems[0].Name, true);
                         return;
                     },
                     delegate(object x)
                     {
                         bool result = false;
                         GcProgram curr = Current;
                         if (curr != null && curr.SourceCode != null && curr.SourceCode.Length > 0)
                         {
                             result = true;
                         }
                         return result;
                     });

            // Rebuilt here even when CurrentAnalyzer is null, replacing the null InitDgcv set in
            // that case; the result then depends on what BuildList_Allow_0 returns for a null
            // analyzer.
            ApplicationList = AppInfoPair.BuildList_Allow_0(CurrentAnalyzer);
        }
        #endregion

        /// <summary>
        /// True when there is no current program, no State, or any status other than Running;
        /// always the exact opposite of IsRunning.
        /// </summary>
        public bool IsNotRunning
        {
            get 
            {
                if (this.Current == null || this.Current.State == null || this.Current.State.Status != ProgramStatusType.Running)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// True only when a current program with a State reports Running.
        /// </summary>
        public bool IsRunning
        {
            get
            {
                if (this.Current != null && this.Current.State != null && this.Current.State.Status == ProgramStatusType.Running)
                {
                    return true;
                }
                return false;
            }
        }

        #region Source from Model / Proxy class
        /// <summary>
        /// Always true, so the debug option field is always shown.
        /// </summary>
        public bool IsDebugOptionVisible 
        {
            get 
            {
                return true;
            }
        }
        /// <summary>
        /// Exposes the nullable integer DebugOption as text: "---" means no current program, "NULL"
        /// means no value set.
        /// </summary>
        public string DebugOption
        {
            get
            {
                if (Current != null)
                {
                    if (Current.DebugOption != null)
                    {
                        return Current.DebugOption.Value.ToString();
                    }
                    return "NULL";
                }
                return "---";
            }
            // Text that parses as an int, such as "3", stores 3; anything else, including the
            // displayed "NULL" or "---", stores null. With no current program the value is
            // ignored.
            set
            {
                if (Current != null)
                {
                    int dbgOption;
                    if (int.TryParse(value, out dbgOption))
                    {
                        Current.DebugOption = dbgOption;                       
                    }
                    else
                    {
                        Current.DebugOption = null;
                    }
                }
            }
        }
        #endregion


        /// <summary>
        /// Creates a fresh collection view source on every call; without an analyzer its Source
        /// stays unset, giving an empty grid, and the application list becomes null.
        /// </summary>
        public void InitDgcv()
        {
            DataGridCollectionViewSource dgv = new DataGridCollectionViewSource();
            if (CurrentAnalyzer != null)
            {
                dgv.Source = CurrentAnalyzer.ProgramList;
                ApplicationList = AppInfoPair.BuildList_Allow_0(CurrentAnalyzer);
            }
            else
            {
                ApplicationList = null; ;
            }
            // Handing the new source to the base replaces whatever view was bound before.
            base.InitDgcv(dgv);

        }

        /// <summary>
        /// Calls the base application-change handler and then rebinds the grid and application list
        /// for the new analyzer.
        /// </summary>
        protected override void OnAnalyzerChanged()
        {
            base.OnApplicationChanged();
            InitDgcv();
            // Add depends on the current analyzer.
            if (AddCommand != null)
                AddCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Re-evaluates the commands whose predicates depend on the selection or on Current.
        /// </summary>
        protected override void EvaluateSelectionChanged()
        {
            base.EvaluateSelectionChanged();
            // The null check on DeleteCommand also guards the other three, because the constructor
            // assigns them together.
            if (DeleteCommand != null)
            {
                DeleteCommand.RaiseCanExecuteChanged();
                RunCommand.RaiseCanExecuteChanged();
                CancelCommand.RaiseCanExecuteChanged();
                ShowSCodeCommand.RaiseCanExecuteChanged();
            }
        }

        public GcProgramList ProgramList
        {
            get { return _programList; }
            set { SetField(ref _programList, value, "ProgramList"); }
        }
        public List<AppInfoPair> ApplicationList
        {
            get { return _applicationList; }
            set { SetField(ref _applicationList, value, "ApplicationList"); }
        }

#region some property_re_init_depending_on_objects
        /// <summary>
        /// Set by EvaluateDbFunction; true only for programs whose code is shown.
        /// </summary>
        bool _isProgramCodeVisible = false;
        public bool IsProgramCodeVisible { get { return _isProgramCodeVisible; } set { SetField(ref _isProgramCodeVisible, value, "IsProgramCodeVisible"); } }
        /// <summary>
        /// Remembers exactly which State object carries our handler, so it can be detached even
        /// after Current or Current.State has changed.
        /// </summary>
        GcProgramState _subscribedCurrentState = null;
        /// <summary>
        /// Keeps at most one subscription: the old State is detached before the new current
        /// program's State is attached, so status events from a previously selected program stop
        /// reaching this view model.
        /// </summary>
        private void SubscribeCurrentStatePropertyChanged()
        {
            if (_subscribedCurrentState != null)
            {
                _subscribedCurrentState.PropertyChanged -= Current_PropertyChanged;
                _subscribedCurrentState = null;
            }
            if (Current != null && Current.State != null)
            {
                _subscribedCurrentState = Current.State;//for use at handler-executorion to own from changing <Current.State>-referece-object,... when is later null acces will happend
                Current.State.PropertyChanged += new PropertyChangedEventHandler(Current_PropertyChanged);
            }
        }
#endregion

        /// <summary>
        /// A new current item refreshes code visibility, the DebugOption text and the status
        /// subscription; for the same item only DbFunction or ProgramFunction changes are relevant
        /// here, since status changes arrive through the State subscription.
        /// </summary>
        protected override void EvaluateCurrentItem(EvaluateCurrentItemArgument argument)
        {
            if (argument.IsNewCurrent)
            {
                EvaluateDbFunction();
                base.OnPropertyChanged("DebugOption");
                SubscribeCurrentStatePropertyChanged();
            }
            else
            {
                if (argument.PropertyName == "DbFunction" || argument.PropertyName == "ProgramFunction")
                {
                    EvaluateDbFunction();
                }
            }
        }
        ///for using changes from the model-side
        void Current_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only status changes affect Run and Cancel enablement; other State properties are
            // ignored.
            if (e.PropertyName == "Status")
            {
                this.RunCommand.RaiseCanExecuteChanged();
                this.CancelCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Code is visible only when DbFunction is NULL or Unknown and ProgramFunction does not
        /// parse to 1..98. Example: Unknown with "5" hides it; Unknown with "99", "0" or "abc"
        /// shows it; any other DbFunction hides it.
        /// </summary>
        private void EvaluateDbFunction()
        {
            // Reset first, so a null Current leaves the code area hidden.
            this.IsProgramCodeVisible = false;
            GcProgram program = Current;
            if (program != null)
            {
                if (program.DbFunction == ProgramDbFunctionType.NULL || program.DbFunction == ProgramDbFunctionType.Unknown)
                {
                    this.IsProgramCodeVisible = true;
                }
                int n = 0;
                if (program.ProgramFunction != null && !string.IsNullOrWhiteSpace(program.ProgramFunction))
                {
                    // On a failed parse TryParse sets n to 0, which falls outside the hiding
                    // range.
                    int.TryParse(program.ProgramFunction, out n);
                    if (n > 0 && n < 99)
                    {
                        this.IsProgramCodeVisible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Text mode turns each byte into one character (65 gives 'A'); otherwise bytes become
        /// decimal values each followed by a comma (65, 66 gives "65,66,"). Null code shows a
        /// warning titled with the given title.
        /// </summary>
        private static void showCode(byte[] code, string title, bool asText)
        {
            if (code != null)
            {
                StringBuilder builder = new StringBuilder();
                for (int index = 0; index < code.Length; index++)
                {
                    if (asText)
                    {
                        builder.Append(System.Convert.ToChar(code[index]));
                    }
                    else
                    {
                        builder.Append(code[index].ToString() + ",");
                    }
                }

                // When the temp directory check fails, null is passed as the path and the text is
                // shown without the Temp.bas file.
                string tempPath = FileHelper.GetDestinationPathTemp("MaxBasic", true);
                bool ok = FileHelper.CheckDirectory(tempPath);
                if (ok)
                {
                    string path = FileHelper.BuildPath(tempPath, "Temp.bas");
                    ExternalExecutables.ShowTextWithNotepad(builder.ToString(), path);
                }
                else
                {
                    ExternalExecutables.ShowTextWithNotepad(builder.ToString(), null);
                }
            }
            else
            {
                MessageDialog.Show(MessageDialog.MessageDialogType.Warning, MessageBuilder.BuildMessage("steMessage_GcProgram_NoCodeAvailable", "No code available to show"), title);
            }
        }

        /// <summary>
        /// Returns true only when both arrays are non-null, equally long and equal byte by byte;
        /// {1,2} against {1,3} stops at index 1 with false. Any mismatch, including a null on
        /// either side, also shows a warning.
        /// </summary>
        private static bool checkBinaryIfIdentically(byte[] originCode, byte[] importCode)
        {
            bool result = true;
            if (originCode != null && importCode != null)
            {
                if (originCode.Length == importCode.Length)
                {
                    for (int i = 0; i < importCode.Length; i++)
                    {
                        if (originCode[i] != importCode[i])
                        {
                            result = false;
                            break;
                        }
                    }
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                result = false;
            }

            if (!result)
            {
                MessageDialog.Show(MessageDialog.MessageDialogType.Warning, MessageBuilder.BuildMessage("steMessage_GcProgram_ImpCodeDifferent", "Imported code is different to current code"), string.Empty);
            }
            return result;
        }

        /// <summary>
        /// Returns isDone, which becomes true once the export writes its first file or the import
        /// finds the .bas file; cancelled dialogs and missing export code return false.
        /// </summary>
        private static bool ImportOrExportMaxBasicCode(GcProgram[] items, CodeDirectionType codeDirection)
        {
            string fileName = null;
            // The filter offers the executable type first and all files second, used by both
            // dialogs.
            string filter = string.Format("{0} (*.exe)|*.exe|{1} (*.*)|*.*", MessageBuilder.BuildMessage("steFilter_FileSelectBox_ExeFile", "Exe File"), MessageBuilder.BuildMessage("steFilter_FileSelectBox_AllFile", "All Files"));
            bool isDone = false;
            // A trace with no owner object, since this method is static.
            CS3Trace t3 = new CS3Trace(null);

            if (codeDirection == CodeDirectionType.Export)
            {
                if (items[0].ProgramCode != null)
                {
                    SaveFileDialog dlg = new SaveFileDialog();
                    dlg.Title = MessageBuilder.BuildMessage("steHeader_FileSelectBox_ExportProgram", "Export a program (PCode and SCode) to fileSystem");
                    dlg.CheckFileExists = false;
                    dlg.FileName = GetExportMaxBasicFileName(items[0].Name, "exe");
                    dlg.Filter = filter;
                    dlg.InitialDirectory = GetExportMaxBasicDirectory();
                    bool? result = dlg.ShowDialog();
                    if (result == true)
                    {
                        try
                        {
                            // The folder is remembered before anything is written, so it persists
                            // even if writing then fails.
                            AnalyzerDependentPathSettings.Instance.SetAnalyzerFolder(Path.GetDirectoryName(dlg.FileName));

                            // Binary code goes to the chosen file, replacing any existing file
                            // through FileMode.Create.
                            byte[] stream = items[0].ProgramCode;
                            fileName = dlg.FileName;
                            FileStream fs = new FileStream(fileName, FileMode.Create);
                            fs.Write(stream, 0, stream.Length);
                            fs.Close();
                            isDone = true;
                            t3.InfoHigh(exported => "Title='" + dlg.Title + "', FileName='" + fileName + "'");

                            // The source file takes the chosen file's directory and base name with
                            // the "bas" extension, pairing with the binary file.
                            fileName = FileHelper.BuildPath(Path.GetDirectoryName(dlg.FileName), Path.GetFileNameWithoutExtension(dlg.FileName), "bas");
                            // A null SourceCode makes stream.Length throw; the catch then reports
                            // it while the binary file already written stays and isDone is already
                            // true.
                            stream = items[0].SourceCode;
                            fs = new FileStream(fileName, FileMode.Create);
                            fs.Write(stream, 0, stream.Length);
                            fs.Close();
                            isDone = true;
                            t3.InfoHigh(exported => "Title='" + dlg.Title + "', FileName='" + fileName + "'");
                        }
                        catch (Exception ex)
                        {
                            // fileName names whichever of the two files was being handled when the
                            // error occurred.
                            string tmp = MessageBuilder.BuildMessage("steMessage_GcProgram_ErrorInMethod", "Error in {0}. FileName='{1}' ErrorText='{2}'");
                            string error = string.Format(tmp, dlg.Title, fileName, ex.Message);
                            t3.InfoHigh(errorText => error);
                            MessageDialog.Show(MessageDialog.MessageDialogType.Error, error, string.Empty);
                        }
                    }
                }
                else
                {
                    MessageDialog.Show(MessageDialog.MessageDialogType.Error, MessageBuilder.BuildMessage("steMessage_GcProgram_NoCodeAvailableToExport", "No code available to export"), string.Empty);
                }
            }
            else
            {
                //CodeDirectionType.Import
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Title = MessageBuilder.BuildMessage("steHeader_FileSelectBox_ImportProgram", "Import a program (PCode and SCode) from fileSystem");
                dlg.CheckFileExists = false;
                dlg.Filter = filter;
                // Starts in the folder remembered by the last export or import.
                dlg.InitialDirectory = AnalyzerDependentPathSettings.Instance.GetAnalyzerFolder();
                dlg.FileName = "";
                bool? result = dlg.ShowDialog();
                if (result == true)
                {
                    try
                    {
                        AnalyzerDependentPathSettings.Instance.SetAnalyzerFolder(Path.GetDirectoryName(dlg.FileName));

                        fileName = dlg.FileName;
                        FileStream fs1 = new FileStream(fileName, FileMode.Open);
                        // Convert.ToInt32 throws OverflowException for files longer than
                        // int.MaxValue; the catch below reports it.
                        int length = System.Convert.ToInt32(fs1.Length);
                        byte[] code = new byte[length];
                        fs1.Read(code, 0, length);
                        fs1.Close();
                        // Binary code and its length are stored before the .bas file is opened, so
                        // a failure reading the source leaves the new binary with the previous
                        // source.
                        items[0].ProgramCode = code;
                        items[0].ProgramCodeLength = code.LongLength;

                        fileName = FileHelper.BuildPath(Path.GetDirectoryName(dlg.FileName), Path.GetFileNameWithoutExtension(dlg.FileName), "bas");
                        FileInfo file = new FileInfo(fileName);
                        // Without a matching .bas file the source becomes an empty array and
                        // isDone stays false, although the binary was imported.
                        if (file.Exists)
                        {
                            fs1 = new FileStream(fileName, FileMode.Open);
                            if (fs1 != null)
                            {
                                length = System.Convert.ToInt32(fs1.Length);
                                code = new byte[length];
                                fs1.Read(code, 0, length);
                                fs1.Close();
                                items[0].SourceCode = code;
                            }
                            isDone = true;
                        }
                        else
                        {
                            items[0].SourceCode = new byte[0];
                        }

                        t3.InfoHigh(imported => "Title='" + dlg.Title + "', FileName='" + fileName + "'");
                    }
                    catch (Exception ex)
                    {
                        string tmp = MessageBuilder.BuildMessage("steMessage_GcProgram_ErrorInMethod", "Error in {0}. FileName='{1}' ErrorText='{2}'");
                        string error = string.Format(tmp, dlg.Title, fileName, ex.Message);
                        t3.InfoHigh(errorText => error);
                        MessageDialog.Show(MessageDialog.MessageDialogType.Error, error, string.Empty);
                    }
                }
            }
            return isDone;
        }

        /// <summary>
        /// A blank name falls back to "ProgramName" before being made into a valid file name.
        /// </summary>
        private static string GetExportMaxBasicFileName(string name, string extension)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                name = "ProgramName";
            }
            name = FileHelper.EnsureValidFileName(name);
            return name;
        }

        /// <summary>
        /// Uses the remembered folder when it exists; an empty setting, a missing folder or any
        /// exception while reading it falls back to the desktop.
        /// </summary>
        private static string GetExportMaxBasicDirectory()
        {
            try
            {
                string maxBasicFolder = AnalyzerDependentPathSettings.Instance.GetAnalyzerFolder();
                if (!string.IsNullOrEmpty(maxBasicFolder))
                {
                    DirectoryInfo diMaxBasic = new DirectoryInfo(maxBasicFolder);
                    if (diMaxBasic.Exists)
                    {
                        return diMaxBasic.FullName;
                    }
                }
            }
            catch (Exception)
            {
            }
            return Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        }
    }

}
