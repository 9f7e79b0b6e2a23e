/*
 * Drives an upgrade dialog. It works out which upgrade folders a device may use, reads the
 * versions in the chosen package, and compares them with the versions on the device to set arrows,
 * tooltips and component checkboxes. The constructor trims the folder manager's parallel folder
 * and path lists by device type, preselects the last folder, and then calls UpdateViewModel.
 * Selecting another folder or browsing for one re-runs UpdateViewModel through the
 * OnPropertyChanged override. That call rebuilds _cui, which the checkbox setters consult before
 * letting the user uncheck a component. Each UpgradeInfo holds one component's from/to versions
 * and the direction between them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Forms;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using MsgBox = Siemens.MelveTra.GC.PresentationLogic.UiBase.MessageDialog;
using System.Linq;
using Microsoft.Win32;
using System.IO;
using System.Windows;
using System.Text.RegularExpressions;

namespace Siemens.MelveTra.GC.Upgrade
{
    /// <summary>
    /// Every property change that reaches the OnPropertyChanged override below can start side
    /// effects. A selection change reloads the package, and some checkbox changes mirror each
    /// other. So a setter here may do more than store its value.
    /// </summary>
    class UpgradeDialogViewModel : INPC
    {

        #region private fields

        #region backup_controls

        /// <summary>
        /// Both commands are built once in the constructor and are only exposed through read-only
        /// properties.
        /// </summary>
        private DelegateCommand _browseSwSourceDirectoryCommand;
        private DelegateCommand _browseAmdCommand;
        /// <summary>
        /// Holds only the backup file's name, such as "backup.amd". The full path is kept
        /// separately in _amdFileNamePath, and the two are set together by the constructor and by
        /// the save dialog.
        /// </summary>
        private string _amdFileName = string.Empty;
        private string _amdFileNamePath = string.Empty;

        #endregion

        #region path_controls

        /// <summary>
        /// Records the folder last chosen in the folder browser. It is always assigned together
        /// with SingleSelectedValue.
        /// </summary>
        private string _upgradepathmanual = string.Empty;

        #endregion

        #region combox_version_controls
        
        string _caption;
        string _connectedTextBox;
        string _versionTextBox;
        string _selectiontext;
        /// <summary>
        /// After the constructor this is the very list object held in the folder manager's
        /// AllUpgradeFolders, not a copy.
        /// </summary>
        List<string> _comboBoxValues;
        /// <summary>
        /// Holds the combo box choice. It is cleared to null when a folder is browsed, and
        /// GetUpgradeVersion and UpdateViewModel prefer it whenever it is non-empty.
        /// </summary>
        String _selectedValue = string.Empty;
        /// <summary>
        /// Holds a folder path picked through the folder browser. It is used only while
        /// _selectedValue is null or empty.
        /// </summary>
        String _singleSelectedValue = string.Empty;
        
        /// <summary>
        /// Set to true when the last ReadCfgVersions call threw, and reset to false before each new
        /// attempt.
        /// </summary>
        private bool _errorOccured;

        #endregion

        #region database_controls

        /// <summary>
        /// Backing fields of the component checkboxes. Several getters report false in bootloader
        /// mode whatever is stored here.
        /// </summary>
        private bool _cBIsCheckedDbBackupRestore;
        /// <summary>
        /// Fixed by the constructor's first statement, before any other property is set. This lets
        /// the masking getters work from the start.
        /// </summary>
        private bool _isBootloaderMode;
        private bool _cBIsCheckedDbBcl;
        private bool _cBIsCheckedSamApp;
        private bool _cBIsCheckedSysBtldAndSysOS;
        private bool _cBIsCheckedSNEOS;
        private bool _cBIsCheckedSNEApp;
        private string _tooltipDbBcl;
        private string _tooltipSysBtld;
        private string _tooltipSysOS; 
        private string _tooltipSNEOS;
        private string _tooltipSNEApp;
        /// <summary>
        /// Keeps "?" until a tooltip is assigned, because UpdateViewModel never sets TooltipSamApp
        /// from version data.
        /// </summary>
        private string _tooltipSamApp = "?";

        #endregion

        #region selectable_files_controls

        /// <summary>
        /// These add-file flags are chosen once by the device-type switch in the constructor, and
        /// nothing in this class changes them later.
        /// </summary>
        private bool _isAddFileMaxum;
        private bool _isAddFileSam;
        private bool _isAddFileCIMUI;
        private bool _isAddFileSNE;

        #endregion      
  
        #region warning_messages

        /// <summary>
        /// Asks the user a yes/no question and returns true to go ahead. While it is unset,
        /// CallWarningMessage answers false.
        /// </summary>
        private Func<string, bool> _callMessageHandler;

        #endregion

        #region database_options

        /// <summary>
        /// Starts as true. Every successful UpdateViewModel sets it to true again.
        /// </summary>
        bool _convertExistingDatabaseOption = true;

        /// <summary>
        /// This option and CreateBlankDatabaseEnabled are driven by the
        /// ConvertExistingDatabaseOption setter, which sets both to the negation of its getter.
        /// </summary>
        bool _createBlankDatabaseOption;
        public bool CreateBlankDatabaseOption
        {
            get { return _createBlankDatabaseOption; }
            set { SetField(ref _createBlankDatabaseOption, value, "CreateBlankDatabaseOption"); }
        }

        bool _createBlankDatabaseEnabled;
        public bool CreateBlankDatabaseEnabled
        {
            get { return _createBlankDatabaseEnabled; }
            set { SetField(ref _createBlankDatabaseEnabled, value, "CreateBlankDatabaseEnabled"); }
        }

        #endregion

        #region internal_state_variables

        /// <summary>
        /// Stays null until the first successful package read in UpdateViewModel. While it is null,
        /// the checkbox setters apply changes without asking.
        /// </summary>
        CompiledUpgradeInfo _cui;
        /// <summary>
        /// Its AllUpgradeFolders and AllUpgradePaths lists are index-aligned. The constructor
        /// removes entries from both in place, and UpdateViewModel relies on the same index in
        /// each.
        /// </summary>
        private FolderManager _foldermanager;
        private DatabaseManager _databasemanager;
        /// <summary>
        /// The device's database version as passed to the constructor. It is compared with the
        /// package schema version and checked for "4." to decide where device OS and boot loader
        /// versions come from.
        /// </summary>
        private string _fromDbVersion;
        private string _upgradeFolder;
        /// <summary>
        /// The folder path whose config versions were last requested from the folder manager.
        /// </summary>
        private string _upgradePath;
        private eDeviceType _eDevType;
        /// <summary>
        /// Copied from the connection manager only when it is not null, otherwise left null. Null
        /// makes the matching UpgradeInfo Unknown, because BuildUpgradeInfo treats an empty or null
        /// version that way.
        /// </summary>
        private string _MaxumCACBtldVersion;
        private string _MaxumCACOSVersion;

        #endregion
        #endregion

        #region input_fields
        
        /// <summary>
        /// Pack-URI images. The question-mark arrow shows until a package is evaluated, and the
        /// unknown icon replaces every arrow after a read failure.
        /// </summary>
        private static string _defaultArrowImage = @"/GcPL.UserControls;component/Resources/Graphics/ArrowRightQuestionmark.png";
        private static string _unknownImage = @"/GcPL.UserControls;component/Resources/Graphics/Unknown.ico";
        /// <summary>
        /// Placeholder text that stays until ProvideCurrentVersionDataForVisualization or the
        /// failure path writes a real title.
        /// </summary>
        private string _upOrDownGradeMainText = "< missing text info >";
        private string _upGradeArrowImageSourceMain = _defaultArrowImage;
        private string _upGradeArrowImageSourceDatabaseScripts = _defaultArrowImage;
        private string _upGradeArrowImageSourceSamApplications = _defaultArrowImage;
        private string _upGradeArrowImageSourceSystemOS = _defaultArrowImage;
        private string _upGradeArrowImageSourceSystemBootLoader = _defaultArrowImage;
        private string _upGradeArrowImageSourceSneOS = _defaultArrowImage;
        private string _upGradeArrowImageSourceSneApplications = _defaultArrowImage;
        #endregion

        /// <summary>
        /// Only created outside bootloader mode, so it can be null.
        /// </summary>
        public GcApplicationObserver AppObserver { get; set; }

        #region commands_and_closeHandler

        /// <summary>
        /// Stops the observer when the dialog closes. The null check covers bootloader mode, where
        /// no observer was created.
        /// </summary>
        public void Closed()
        {
            if (AppObserver != null)
            {
                // stop observing
                AppObserver.Stop();
            }
        }

        public DelegateCommand BrowseSwSourceDirectoryCommand
        {
            get { return _browseSwSourceDirectoryCommand; }
        }

        /// <summary>
        /// Left null in bootloader mode, because it is only built together with AppObserver.
        /// </summary>
        public DelegateCommand HoldCmd { get; set; }

        public DelegateCommand BrowseAmdCommand
        {
            get { return _browseAmdCommand; }
        }

        #endregion

        #region backup_controlElements
        
        /// <summary>
        /// In bootloader mode the getter reports an empty name, while the field keeps its value.
        /// The save dialog is seeded from this getter, so there it starts with no name.
        /// </summary>
        public string AmdFileName
        {
            get
            {
                if (IsBootloaderMode)
                {
                    return string.Empty;
                }
                return _amdFileName;
            }
            set
            {
                SetField(ref _amdFileName, value, "AmdFileName");
            }
        }

        /// <summary>
        /// Unlike AmdFileName, this getter is not masked in bootloader mode.
        /// </summary>
        public string AmdFileNamePath // filename with absolute path including name
        {  
            get
            {
                return _amdFileNamePath;
            }
            set
            {
                SetField(ref _amdFileNamePath, value, "AmdFileNamePath");
            }
        }

        #endregion

        #region path_ControlElements
        
        public string UpgradePathManual
        {
            get
            {
                return _upgradepathmanual;
            }
            set
            {
                SetField(ref _upgradepathmanual, value, "UpgradePathManual");
            }
        }

        #endregion

        #region combo_box_elements

        public string Caption
        {
            get
            {
                return _caption;
            }
            set
            {
                SetField(ref _caption, value, "Caption");
            }
        }

        public string ConnectedTextBox
        {
            get
            {
                return _connectedTextBox;
            }
            set
            {
                SetField(ref _connectedTextBox, value, "ConnectedTextBox");
            }
        }

        public string VersionTextBox
        {
            get
            {
                return _versionTextBox;
            }
            set
            {
                SetField(ref _versionTextBox, value, "VersionTextBox");
            }
        }

        public string Selectiontext
        {
            get
            {
                return _selectiontext;
            }
            set
            {
                SetField(ref _selectiontext, value, "Selectiontext");
            }
        }

        /// <summary>
        /// Replacing the list raises a change, but adding or removing items in the same list object
        /// does not.
        /// </summary>
        public List<string> ComboBoxValues
        {
            get { return _comboBoxValues; }
            set
            {
                SetField(ref _comboBoxValues, value, "ComboBoxValues");
            }
        }

        /// <summary>
        /// A change that reaches OnPropertyChanged makes UpdateViewModel reread the matching
        /// package path.
        /// </summary>
        public String SelectedValue
        {
            get
            {
                return _selectedValue;
            }
            set
            {
                SetField(ref _selectedValue, value, "SelectedValue");
            }
        }


        /// <summary>
        /// Unlike the other setters, this one uses SetFieldWithoutEqualityCheck. OnPropertyChanged
        /// then clears the combo choice and reloads from this path.
        /// </summary>
        public String SingleSelectedValue
        {
            get
            {
                return _singleSelectedValue;
            }
            set
            {
                SetFieldWithoutEqualityCheck(ref _singleSelectedValue, value, "SingleSelectedValue");
            }
        }
        #endregion

        /// <summary>
        /// OnPropertyChanged returns early for this property, so the version coupling there is not
        /// run for it.
        /// </summary>
        public bool ErrorOccured
        {
            get { return _errorOccured; }
            set { SetField(ref _errorOccured, value, "ErrorOccured"); }
        }

        #region database_controls

        /// <summary>
        /// Reports false in bootloader mode, even though the constructor stores true.
        /// </summary>
        public bool CBIsCheckedDbBackupRestore
        {
            get 
            {
                if (IsBootloaderMode)
                {
                    return false;
                }
                return _cBIsCheckedDbBackupRestore;
            }
            set
            {
                SetField(ref _cBIsCheckedDbBackupRestore, value, "CBIsCheckedDbBackupRestore");
            }
        }

        /// <summary>
        /// Decides whether a checkbox may take a new value. Checking is always allowed, and so is
        /// any change when the database versions are the same. Unchecking an untouched component is
        /// allowed. Only unchecking a touched component asks the user. Example: DbDirection
        /// Upgrade, component direction Downgrade, value false gives a prompt. UpdateViewModel sets
        /// each default from IsTouched, so its own sets never prompt.
        /// </summary>
        private bool TestForWarning(bool value, CompiledUpgradeInfo cui, UpgradeInfo upgradeInfo)
        {
            if (value == true || cui.IsSameVersion == true)
            {
                return true;
            }
            // The short-circuit means the message handler runs only when the component is touched.
            return upgradeInfo.IsTouched == false || CallWarningMessage("Warning!\n\nThis component is required for the target version.\nAre you sure you want to uncheck this component?");
        }

        public bool IsBootloaderMode
        {
            get
            {
                return _isBootloaderMode;
            }
            set
            {
                SetField(ref _isBootloaderMode, value, "IsBootloaderMode");
            }
        }

        /// <summary>
        /// When TestForWarning refuses, the field keeps its old value and no change is raised for
        /// this property.
        /// </summary>
        public bool CBIsCheckedDbBcl
        {
            get 
            {
                return _cBIsCheckedDbBcl;
            }
            set
            {
                // UpdateViewModel sets _cui before it applies the checkbox defaults. While no
                // package could be read yet, _cui is null and a change applies without a warning.
                bool isApplyValueUnproblematic = _cui == null || TestForWarning(value, _cui, _cui.DbScriptDirection);
                if (isApplyValueUnproblematic)
                {
                    SetField(ref _cBIsCheckedDbBcl, value, "CBIsCheckedDbBcl");
                }
            }
        }

        /// <summary>
        /// Guarded by DbDirection, the same direction that IsSameVersion uses, so any refused
        /// uncheck here always leads to a prompt first.
        /// </summary>
        public bool CBIsCheckedSamApp
        {
            get 
            {
                return _cBIsCheckedSamApp;
            }
            set
            {
                bool isApplyValueUnproblematic = _cui == null || TestForWarning(value, _cui, _cui.DbDirection);
                if (isApplyValueUnproblematic)
                { 
                    SetField(ref _cBIsCheckedSamApp, value, "CBIsCheckedSamApp");
                }
            }
        }

        /// <summary>
        /// The guard tests only BiosDirection, while UpdateViewModel checks this box when either
        /// BiosDirection or OsDirection is touched.
        /// </summary>
        public bool CBIsCheckedSysBtldAndSysOS
        {
            get 
            {
                return _cBIsCheckedSysBtldAndSysOS;
            }
            set
            {
                bool isApplyValueUnproblematic = _cui == null || TestForWarning(value, _cui, _cui.BiosDirection);
                if(isApplyValueUnproblematic)
                {
                    SetField(ref _cBIsCheckedSysBtldAndSysOS, value, "CBIsCheckedSysBtldAndSysOS");
                }
            }
        }
        
        /// <summary>
        /// In bootloader mode this reads false and ignores writes, so the stored value cannot
        /// change and no warning is shown.
        /// </summary>
        public bool CBIsCheckedSNEOS
        {
            get 
            {
                if (IsBootloaderMode)
                {
                    return false;
                }
                return _cBIsCheckedSNEOS;
            }
            set
            {
                if (IsBootloaderMode)
                {
                    return;
                }
                bool isApplyValueUnproblematic = _cui == null || TestForWarning(value, _cui, _cui.SneOsDirection);
                if (isApplyValueUnproblematic)
                 {
                    SetField(ref _cBIsCheckedSNEOS, value, "CBIsCheckedSNEOS");
                 }
            }
        }

        /// <summary>
        /// Behaves like CBIsCheckedSNEOS in bootloader mode but is guarded by SneAppDirection.
        /// </summary>
        public bool CBIsCheckedSNEApp
        {
            get 
            {
                if (IsBootloaderMode)
                {
                    return false;
                }
                return _cBIsCheckedSNEApp;
            }
            set
            {
                if (IsBootloaderMode)
                {
                    return;
                }
                bool isApplyValueUnproblematic = _cui == null || TestForWarning(value, _cui, _cui.SneAppDirection);
                if (isApplyValueUnproblematic)
                {
                    SetField(ref _cBIsCheckedSNEApp, value, "CBIsCheckedSNEApp");
                }
            }
        }

        /// <summary>
        /// Always Collapsed. No setter or notification exists for it.
        /// </summary>
        public Visibility VisibilityOfTooltip
        {
            get
            {
                return Visibility.Collapsed;
            }
        }

        public String TooltipDbBcl
        {
            get
            {
                return _tooltipDbBcl;
            }
            set
            {
                SetField(ref _tooltipDbBcl, value, "TooltipDbBcl");
            }
        }

        public String TooltipSysBtld
        {
            get
            {
                return _tooltipSysBtld;
            }
            set
            {
                // TooltipSysBtldAndSysOS is derived from this field, so its change is announced as
                // well.
                SetField(ref _tooltipSysBtld, value, "TooltipSysBtld");
                OnPropertyChanged("TooltipSysBtldAndSysOS");
            }
        }

        public String TooltipSysOS
        {
            get
            {
                return _tooltipSysOS;
            }
            set
            {
                SetField(ref _tooltipSysOS, value, "TooltipSysOS");
                OnPropertyChanged("TooltipSysBtldAndSysOS");
            }
        }

        /// <summary>
        /// Puts the OS tooltip first, with the boot loader tooltip on the next line. It is
        /// recomputed on each read from the two backing fields.
        /// </summary>
        public String TooltipSysBtldAndSysOS
        {
            get
            {
                return (_tooltipSysOS + Environment.NewLine + _tooltipSysBtld);
            }
        }
        public String TooltipSNEOS
        {
            get
            {
                return _tooltipSNEOS;
            }
            set
            {
                SetField(ref _tooltipSNEOS, value, "TooltipSNEOS");
            }
        }

        public String TooltipSNEApp
        {
            get
            {
                return _tooltipSNEApp;
            }
            set
            {
                SetField(ref _tooltipSNEApp, value, "TooltipSNEApp");
            }
        }

        public String TooltipSamApp
        {
            get
            {
                return _tooltipSamApp;
            }
            set
            {
                SetField(ref _tooltipSamApp, value, "TooltipSamApp");
            }
        }

        #endregion

        #region selectable_files

        public bool IsAddFileMaxum
        {
            get
            {
                return _isAddFileMaxum;
            }
            set
            {
                SetField(ref _isAddFileMaxum, value, "IsAddFileMaxum");
            }
        }

        public bool IsAddFileSam
        {
            get
            {
                return _isAddFileSam;
            }
            set
            {
                SetField(ref _isAddFileSam, value, "IsAddFileSam");
            }
        }

        public bool IsAddFileCIMUI
        {
            get
            {
                return _isAddFileCIMUI;
            }
            set
            {
                SetField(ref _isAddFileCIMUI, value, "IsAddFileCIMUI");
            }
        }

        public bool IsAddFileSNE
        {
            get
            {
                return _isAddFileSNE;
            }
            set
            {
                SetField(ref _isAddFileSNE, value, "IsAddFileSNE");
            }
        }
        #endregion

        #region warning_messages
        /// <summary>
        /// Write-only. The view supplies the prompt used by CallWarningMessage.
        /// </summary>
        public Func<string, bool> CallMessageHandler
        {
            set { _callMessageHandler = value; }
        }

        private bool CallWarningMessage(string message)
        {
            // The handler is read once into a local, so the null check and the call use the same
            // delegate.
            Func<string, bool> callMessageHandler = _callMessageHandler;
            
            if (callMessageHandler != null)
            {
                return callMessageHandler(message);
            }

            // Without a handler the answer is "no", so unchecking a touched component is refused
            // silently.
            return false;
        }
        #endregion
        
        #region binding_helpers

        /// <summary>
        /// The getter reports false in bootloader mode, whatever is stored.
        /// </summary>
        public bool ConvertExistingDatabaseOption
        {
            get
            {
                if (IsBootloaderMode)
                {
                    return false;
                }
                return _convertExistingDatabaseOption;
            }
            set
            {
                SetField(ref _convertExistingDatabaseOption, value, "ConvertExistingDatabaseOption");
                // Both lines read the getter, not the field. In bootloader mode, setting true
                // still gives CreateBlankDatabaseEnabled = true and CreateBlankDatabaseOption =
                // true.
                CreateBlankDatabaseEnabled = !ConvertExistingDatabaseOption;
                CreateBlankDatabaseOption = !ConvertExistingDatabaseOption;
            }
        }

        public string UpOrDownGradeMainText
        {
            get 
            {
                return _upOrDownGradeMainText;
            }
            set
            {
                SetField(ref _upOrDownGradeMainText, value, "UpOrDownGradeMainText");
            }
        }

        public string UpGradeArrowImageSourceMain
        {
            get 
            {
                return _upGradeArrowImageSourceMain;
            }
            set
            {
                SetField(ref _upGradeArrowImageSourceMain, value, "UpGradeArrowImageSourceMain");
            }
        }

        public string UpGradeArrowImageSourceDatabaseScripts
        {
            get 
            {
                return _upGradeArrowImageSourceDatabaseScripts;
            }
            set
            {
                SetField(ref _upGradeArrowImageSourceDatabaseScripts, value, "UpGradeArrowImageSourceDatabaseScripts");
            }
        }
        
        public string UpGradeArrowImageSourceSamApplications
        {
            get 
            {
                return _upGradeArrowImageSourceSamApplications;
            }
            set
            {
                SetField(ref _upGradeArrowImageSourceSamApplications, value, "UpGradeArrowImageSourceSamApplications");
            }
        }

        public string UpGradeArrowImageSourceSystemOS
        {
            get 
            {
                return _upGradeArrowImageSourceSystemOS;
            }
            set
            {
                SetField(ref _upGradeArrowImageSourceSystemOS, value, "UpGradeArrowImageSourceSystemOS");
            }
        }

        public string UpGradeArrowImageSourceSystemBootLoader
        {
            get 
            {
                return _upGradeArrowImageSourceSystemBootLoader;
            }
            set
            {
                SetField(ref _upGradeArrowImageSourceSystemBootLoader, value, "UpGradeArrowImageSourceSystemBootLoader");
            }
        }
        
        public string UpGradeArrowImageSourceSneOS
        {
            get 
            {
                return _upGradeArrowImageSourceSneOS;
            }
            set
            {
                SetField(ref _upGradeArrowImageSourceSneOS, value, "UpGradeArrowImageSourceSneOS");
            }
        }

        public string UpGradeArrowImageSourceSneApplications
        {
            get 
            {
                return _upGradeArrowImageSourceSneApplications;
            }
            set
            {
                SetField(ref _upGradeArrowImageSourceSneApplications, value, "UpGradeArrowImageSourceSneApplications");
            }
        }
        #endregion

        /// <summary>
        /// Runs the base notification first, then the side effects. A SelectedValue or
        /// SingleSelectedValue change reloads the package. Between 5.000 and 5.100 the
        /// database-script and system boot loader/OS checkboxes are kept equal. While both
        /// selections are empty, GetUpgradeVersion returns null and the coupling is skipped, so
        /// property sets before the constructor stores a selection never reach _fromDbVersion.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == "SelectedValue")
            {
                UpdateViewModel();
            }

            if (propertyName == "SingleSelectedValue")
            {
                // A browsed folder replaces the combo selection, which is otherwise preferred
                // wherever the package is read.
                _selectedValue = null;
                // The base method is called directly, so the SelectedValue notice does not come
                // back here and start a second UpdateViewModel.
                base.OnPropertyChanged("SelectedValue");
                UpdateViewModel();
            }

            // Nothing below applies to the error flag.
            if (propertyName == "ErrorOccured")
            {
                return;
            }

            // Example: combo value "Upgrade5.10" gives "5.100", which is compared with
            // _fromDbVersion such as "5.000".
            string upgradeVersion = GetUpgradeVersion(SelectedValue, SingleSelectedValue);
            if (upgradeVersion is String)
            {
                // The pairing holds in both directions, 5.000 to 5.100 and back. && binds tighter
                // than ||, so each side is one from/to pair.
                if (_fromDbVersion.Equals("5.000") && upgradeVersion.Equals("5.100") || _fromDbVersion.Equals("5.100") && upgradeVersion.Equals("5.000"))
                {
                    if (propertyName == "CBIsCheckedDbBcl" && _cBIsCheckedSysBtldAndSysOS != CBIsCheckedDbBcl)
                    {
                        // Writes the field directly to skip the setter's warning check, then
                        // raises the change through this override. On that call the two values are
                        // already equal, so the recursion stops after one step.
                        _cBIsCheckedSysBtldAndSysOS = CBIsCheckedDbBcl;
                        OnPropertyChanged("CBIsCheckedSysBtldAndSysOS");
                    }

                    // Mirror of the branch above for a change that starts on the boot loader/OS
                    // checkbox.
                    if (propertyName == "CBIsCheckedSysBtldAndSysOS" && _cBIsCheckedDbBcl != _cBIsCheckedSysBtldAndSysOS)
                    {
                        _cBIsCheckedDbBcl = _cBIsCheckedSysBtldAndSysOS;
                        OnPropertyChanged("CBIsCheckedDbBcl");
                    }
                }
            }
        }

        /// <summary>
        /// Returns the target version in the same format as _fromDbVersion, or null when neither
        /// selection is set. The combo value wins over the browsed folder.
        /// </summary>
        private string GetUpgradeVersion(string selectedValueOfComboBox, string selectedValueByDirectorySelection)
        {
            string upgradeVersion = null;

            if (selectedValueOfComboBox is String && selectedValueOfComboBox != "")
            {
                // Drops the first seven characters and appends "0". Example: "Upgrade5.10" becomes
                // "5.10", then "5.100".
                upgradeVersion = selectedValueOfComboBox.Substring(7) + "0";
            }
            else
            {
                String singleSelectedvalue = selectedValueByDirectorySelection;
                if (singleSelectedvalue is String && singleSelectedvalue != "")
                {
                    int length = singleSelectedvalue.Length;
                    // A long path keeps only its last four characters. Example:
                    // "C:\Pkg\Upgrade5.00" ends in "5.00" and becomes "5.000". A path of ten
                    // characters or fewer is returned unchanged.
                    if (length > 10)
                    {
                        upgradeVersion = singleSelectedvalue.Substring(length - 4) + "0";
                    }
                    else
                    {
                        upgradeVersion = singleSelectedvalue;
                    }
                }
            }

            return upgradeVersion;
        }

        /// <summary>
        /// Failure display after a package read throws. Every arrow becomes the unknown icon, and
        /// every shown text and tooltip except the SAM one gets the no-version message. The
        /// exception text then appears in an error dialog. _cui is not touched here.
        /// </summary>
        private void setToolTipsAndIconsOnUnknownVersion(Exception ex)
        {

            UpGradeArrowImageSourceMain = _unknownImage;
            UpGradeArrowImageSourceDatabaseScripts = _unknownImage;
            UpGradeArrowImageSourceSystemOS= _unknownImage;
            UpGradeArrowImageSourceSystemBootLoader = _unknownImage;
            UpGradeArrowImageSourceSneOS = _unknownImage;
            UpGradeArrowImageSourceSneApplications = _unknownImage;
            UpGradeArrowImageSourceSamApplications = _unknownImage;

            // One localized string serves as the title, every tooltip and the dialog text below.
            String ttip = MessageBuilder.BuildMessage("steToolTip_Upgrade_NoVersion", "No version info available");
            UpOrDownGradeMainText = ttip;
            TooltipDbBcl = ttip;
            TooltipSysOS = ttip;
            TooltipSysBtld = ttip;
            TooltipSNEOS = ttip;
            TooltipSNEApp = ttip;
            TooltipSamApp = ttip;

            MsgBox.Show(MsgBox.MessageDialogType.Error,
                       ttip,
                       ex.Message,
                       new object[0]);
        }

        /// <summary>
        /// Resolves the package path, reads its versions, rebuilds _cui with the icons and
        /// tooltips, and sets each checkbox default to whether its component changes. On a read
        /// failure it returns early, so _cui and the checkboxes keep their earlier values.
        /// </summary>
        private void UpdateViewModel()
        {
            int index;
            if (!string.IsNullOrEmpty(SelectedValue))
            {
                // The index found in the folder list selects the path at the same position in the
                // path list. This only holds while the constructor trims both lists identically.
                index = _foldermanager.AllUpgradeFolders.IndexOf(SelectedValue);
                _upgradePath = _foldermanager.AllUpgradePaths.ElementAt(index);
            }
            else
            {
                // Used after a folder was browsed, when OnPropertyChanged has cleared the combo
                // value.
                _upgradePath = SingleSelectedValue;
            }

            try
            {
                // Cleared before each read so a failure from an earlier selection does not linger.
                ErrorOccured = false;
                _foldermanager.ReadCfgVersions(_upgradePath);
            }
            catch (Exception innerException)
            {
                ErrorOccured = true;
               
                setToolTipsAndIconsOnUnknownVersion(innerException);
                return;
            }

            // The package's schema version is the target for the main database comparison.
            String toDbVersion = _foldermanager.VerInfoSchema;
            CompiledUpgradeInfo cui = ProvideCurrentVersionDataForVisualization(toDbVersion, _fromDbVersion, _eDevType);
            // _cui is stored before the checkbox defaults below, because their setters read it in
            // TestForWarning.
            _cui = cui;

            // Device types that are not listed get no checkbox defaults, but still get the new
            // icons and tooltips. ConvertExistingDatabaseOption = true also resets both
            // create-blank options to false outside bootloader mode.
            switch (_eDevType)
            {
                case eDeviceType.eMaxumCACSIB: // CAC SIB
                    CBIsCheckedDbBcl = _cui.DbScriptDirection.IsTouched;
                    ConvertExistingDatabaseOption = true;
                    // The combined checkbox is checked when either the boot loader or the OS
                    // version differs. Example: BIOS Same and OS Upgrade gives true.
                    CBIsCheckedSysBtldAndSysOS = cui.BiosDirection.IsTouched || cui.OsDirection.IsTouched;
                    CBIsCheckedSNEOS = cui.SneOsDirection.IsTouched;
                    CBIsCheckedSNEApp = cui.SneAppDirection.IsTouched;
                    break;
                // This case and the three below without SNE lines leave the SNE checkboxes
                // unchanged.
                case eDeviceType.eMaxumCIMFull: //EmSNE CIMFull
                    CBIsCheckedDbBcl = cui.DbScriptDirection.IsTouched;
                    ConvertExistingDatabaseOption = true;
                    CBIsCheckedSysBtldAndSysOS = cui.BiosDirection.IsTouched || cui.OsDirection.IsTouched;
                    break;
                case eDeviceType.eMaxumEmSNECIM: //EmSNE NoOpti 
                    CBIsCheckedDbBcl = cui.DbScriptDirection.IsTouched;
                    ConvertExistingDatabaseOption = true;
                    CBIsCheckedSysBtldAndSysOS = cui.BiosDirection.IsTouched || cui.OsDirection.IsTouched;
                    break;
                case eDeviceType.eMaxumEmSNESIB3CIM: //SIB3EmSNE UICIM
                    CBIsCheckedDbBcl = cui.DbScriptDirection.IsTouched;
                    ConvertExistingDatabaseOption = true;
                    CBIsCheckedSysBtldAndSysOS = cui.BiosDirection.IsTouched || cui.OsDirection.IsTouched;
                    break;
                case eDeviceType.eMaxumCACSIBCIM: //CAC SIB
                    CBIsCheckedDbBcl = cui.DbScriptDirection.IsTouched;
                    ConvertExistingDatabaseOption = true;
                    CBIsCheckedSysBtldAndSysOS = cui.BiosDirection.IsTouched || cui.OsDirection.IsTouched;
                    CBIsCheckedSNEOS = cui.SneOsDirection.IsTouched;
                    CBIsCheckedSNEApp = cui.SneAppDirection.IsTouched;
                    break;
                case eDeviceType.eMaxumSIB3:
                    CBIsCheckedDbBcl = cui.DbScriptDirection.IsTouched;
                    ConvertExistingDatabaseOption = true;
                    CBIsCheckedSysBtldAndSysOS = cui.BiosDirection.IsTouched || cui.OsDirection.IsTouched;
                    CBIsCheckedSNEOS = cui.SneOsDirection.IsTouched;
                    CBIsCheckedSNEApp = cui.SneAppDirection.IsTouched;
                    break;
                case eDeviceType.eMaxumEmSNESIB3:
                    CBIsCheckedDbBcl = cui.DbScriptDirection.IsTouched;
                    ConvertExistingDatabaseOption = true;
                    CBIsCheckedSysBtldAndSysOS = cui.BiosDirection.IsTouched || cui.OsDirection.IsTouched;
                    break;
                case eDeviceType.eMaxumSIB3CIM:
                    CBIsCheckedDbBcl = cui.DbScriptDirection.IsTouched;
                    ConvertExistingDatabaseOption = true;
                    CBIsCheckedSysBtldAndSysOS = cui.BiosDirection.IsTouched || cui.OsDirection.IsTouched;
                    CBIsCheckedSNEOS = cui.SneOsDirection.IsTouched;
                    CBIsCheckedSNEApp = cui.SneAppDirection.IsTouched;
                    break;
                // Both SAM types set the application checkbox from the database direction and do
                // not set the system or SNE checkboxes.
                case eDeviceType.eSam:
                case eDeviceType.eSam3:
                    //SAM
                    CBIsCheckedDbBcl = cui.DbScriptDirection.IsTouched;
                    ConvertExistingDatabaseOption = true;
                    CBIsCheckedSamApp = cui.DbDirection.IsTouched;
                    break;
                case eDeviceType.eMaxumCompact://Syscon1 - Maxum Touchscreen
                case eDeviceType.eMaxumSRAM://Syscon1 - Maxum Touchscreen
                case eDeviceType.eMaxumCompactCIM://Syscon1 - Maxum Touchscreen
                case eDeviceType.eMaxumSRAMCIM://Syscon1 - Maxum Touchscreen
                    CBIsCheckedDbBcl = cui.DbScriptDirection.IsTouched;
                    ConvertExistingDatabaseOption = true;
                    CBIsCheckedSysBtldAndSysOS = cui.BiosDirection.IsTouched || cui.OsDirection.IsTouched;
                    CBIsCheckedSNEOS = cui.SneOsDirection.IsTouched;
                    CBIsCheckedSNEApp = cui.SneAppDirection.IsTouched;
                    break;
            }
        }
        #region dialog viewmodel
        /// <summary>
        /// Order matters here. Bootloader mode is set first so the masking getters apply. The
        /// managers are stored before the device switch trims the folder lists. The last remaining
        /// folder is preselected through the field, which raises no reload. The connection
        /// manager's device versions are copied before UpdateViewModel runs EvaluateCurrentVersion.
        /// </summary>
        public UpgradeDialogViewModel(FolderManager                  foldermanager,
                                      DatabaseManager                databasemanager,
                                      ConnectionManager              connectionmanager,
                                      String                         ipAddress,
                                      eDeviceType                    eDevType,
                                      String                         FromDbVersion,
                                      String                         amdfile,
                                      Boolean                        isBootloaderMode)
        {

            IsBootloaderMode = isBootloaderMode;

            //enable observer only in runtime mode (not in bootloader)
            if (!isBootloaderMode)
            {
                // The observer and its hold command exist only outside bootloader mode.
                AppObserver = new GcApplicationObserver(ipAddress);
                HoldCmd = new DelegateCommand(x => AppObserver.SetHold());
            }

            // Opens a save dialog that starts in the install path's TempUpgrade folder. If the
            // user confirms, it stores both the chosen file name and its full path.
            _browseAmdCommand = new DelegateCommand(s =>
            {
                var dialog 
                            = new Microsoft.Win32.SaveFileDialog()
                                  {
                                      Title  = MessageBuilder.BuildMessage ( "steHeader_FileSelectBox_SaveBackupFile"
                                                                          , "Save backup file as ...")
                                  };
                
                // The install path is concatenated with no separator added.
                String tempDir = foldermanager.GetInstallPath() + "TempUpgrade";

                dialog.InitialDirectory =   tempDir;                

                dialog.Filter           =   string.Format
                                                ( "{0} (*.amd, *.dat)|*.amd;*.dat|{1} (*.*)|*.*"
                                                , MessageBuilder.BuildMessage ( "steFilter_FileSelectBox_DatabaseFiles"
                                                                              , "Database files")
                                                , MessageBuilder.BuildMessage ( "steFilter_FileSelectBox_AllFile"
                                                                              , "All Files"));
                // An existing file is not required, because the backup will be written to the
                // chosen name.
                dialog.CheckFileExists  = false;
                dialog.DefaultExt       = "amd";
                // Seeded from the AmdFileName getter, which is empty in bootloader mode.
                dialog.FileName         = AmdFileName;
                if (dialog.ShowDialog() == true)
                {
                   UpgradeDialogViewModel vm = this;

                    if (vm != null)
                    {
                        // SafeFileName gives the name without its folder, and FileName gives the
                        // full path.
                        vm.AmdFileName       =      dialog.SafeFileName;
                        vm.AmdFileNamePath   =      dialog.FileName;
                    }
                }
            });

            // Opens a folder browser that starts in the folder of the SystemManager executable.
            // Confirming sets SingleSelectedValue, which triggers a reload from that folder.
            _browseSwSourceDirectoryCommand = new DelegateCommand(s =>
            {
                var dialog = new FolderBrowserDialog     
                                 {
                                     Description  =      MessageBuilder.BuildMessage ( "steMessage_Upgrade_DirectorySearchDialogTitle"
                                                                                      , "Select Upgrade directory"),
                                     ShowNewFolderButton = false,
                                     SelectedPath        = System.IO.Path.GetDirectoryName (ExternalExecutables.GetExecutableFileName (LaunchProgramType.SystemManager))
                                 };

                var vm = this;

                // When the browser is cancelled, nothing changes.
                if (dialog.ShowDialog() == DialogResult.OK && vm != null)
                {
                    // ErrorOccured is cleared before the reload. UpdateViewModel sets it again if
                    // the new folder's versions cannot be read.
                    ErrorOccured       =       false;
                    vm.UpgradePathManual       =   dialog.SelectedPath;
                    // Assigned last, so the manual path is already stored when the reload
                    // triggered by this property starts.
                    vm.SingleSelectedValue = dialog.SelectedPath;
                }
            });

            //Anlegen des backuppfad für Datensicherung
            if (FileHelper.GetLastAmdDirectory () == "")
            {
                // Runs only while no last backup directory is recorded. The folder is created if
                // it does not exist, and its path is stored with a trailing backslash.
                String tempDir = foldermanager.GetInstallPath() + "TempUpgrade";
                DirectoryInfo DirInfo = new DirectoryInfo(tempDir);

                if (DirInfo.Exists == false)
                {
                    DirInfo.Create();
                }

                FileHelper.SetLastAmdDirectory (foldermanager.GetInstallPath() + "TempUpgrade\\");
            }

            // A non-empty name is passed through EnsureValidFileName first. An empty one becomes
            // "backup", so the default file is "backup.amd".
            if (amdfile.Length != 0)
            {
                amdfile = FileHelper.EnsureValidFileName (amdfile);
            }
            else
            {
                amdfile = "backup";
            }

            AmdFileName        =      amdfile + ".amd";

            // Path.Combine gets one already-joined string, so it returns that string unchanged,
            // for example install path + "TempUpgrade\backup.amd".
            AmdFileNamePath    =      Path.Combine (foldermanager.GetInstallPath() + "TempUpgrade\\" + AmdFileName);

            // Stored true, although the getter still reports false in bootloader mode.
            CBIsCheckedDbBackupRestore = true;

            _foldermanager = foldermanager;
            _databasemanager= databasemanager;
            _eDevType  = eDevType;

                     //Initialisierung Controlelemente
            _caption    = MessageBuilder.BuildMessage ( "steMessage_Upgrade_Upgrade"
                                                      , "Software Upgrade For") + " " + ipAddress;    //Title                
            // Must be set before any selection is stored, because OnPropertyChanged calls Equals
            // on it once a target version exists.
            _fromDbVersion    = FromDbVersion;                                                                        //TextBoxFrom

            //decide wich Upgradeumgebung will be shown
            
            IsAddFileMaxum               = false;
            IsAddFileSam                 = false;
            IsAddFileCIMUI               = false;
            IsAddFileSNE                 = false;
            string ConnectedText         = "";
            string upgradeReadDirectory  = "";

            // Each case sets the device label and add-file flags and finds the oldest allowed
            // folder by exact name. Every folder before it is removed from both parallel lists, so
            // the combo offers that folder and the ones after it. Example: folders [Upgrade4.00,
            // Upgrade5.00, Upgrade5.10] for a type needing "Upgrade5.10" leaves only
            // [Upgrade5.10].
            switch (eDevType)
            {
                case eDeviceType.eMaxumCACSIB: //CAC SIB
                    IsAddFileSNE = true;
                    ConnectedText = MessageBuilder.BuildMessage("steMessage_Upgrade_DeviceMaxumCACSIB", "Maxum with CAC/SIB");
                    upgradeReadDirectory = "Upgrade5.00";
                    int index = _foldermanager.AllUpgradeFolders.IndexOf(upgradeReadDirectory);
                    // Both lists lose the same range, which keeps each folder at the index of its
                    // path.
                    _foldermanager.AllUpgradeFolders.RemoveRange(0, index);
                    _foldermanager.AllUpgradePaths.RemoveRange(0, index);
                    break;
                case eDeviceType.eMaxumCIMFull: //EmSNE CIMFull
                    IsAddFileCIMUI = true;
                    ConnectedText = MessageBuilder.BuildMessage("steMessage_Upgrade_DeviceMaxumEmSNE", "Maxum with EmSNE");
                    upgradeReadDirectory = "Upgrade5.10";
           
                    int indexEMSNE = _foldermanager.AllUpgradeFolders.IndexOf(upgradeReadDirectory);
                    _foldermanager.AllUpgradeFolders.RemoveRange(0, indexEMSNE);
                    _foldermanager.AllUpgradePaths.RemoveRange(0, indexEMSNE);
                    break;
                case eDeviceType.eMaxumEmSNECIM: //Maxum mit EmSNE/CIM(UI)
                    IsAddFileCIMUI = true;
                    ConnectedText = MessageBuilder.BuildMessage("steMessage_Upgrade_DeviceMaxumEmSNECIMUI", "Maxum with EmSNE/CIM(UI)");
                    upgradeReadDirectory = "Upgrade5.10";
                    int indexEMSNECIM = _foldermanager.AllUpgradeFolders.IndexOf(upgradeReadDirectory);
                    _foldermanager.AllUpgradeFolders.RemoveRange(0, indexEMSNECIM);
                    _foldermanager.AllUpgradePaths.RemoveRange(0, indexEMSNECIM);
                    break;
                case eDeviceType.eMaxumCACSIBCIM: //CAC SIB
                    IsAddFileCIMUI = true;
                    IsAddFileSNE = true;
                    ConnectedText = MessageBuilder.BuildMessage("steMessage_Upgrade_DeviceMaxumCACSIBCIMUI", "Maxum with CAC/SIB / CIM(UI)");
                    upgradeReadDirectory = "Upgrade5.10";
                    int indexCACSIBCIM = _foldermanager.AllUpgradeFolders.IndexOf(upgradeReadDirectory);
                    _foldermanager.AllUpgradeFolders.RemoveRange(0, indexCACSIBCIM);
                    _foldermanager.AllUpgradePaths.RemoveRange(0, indexCACSIBCIM);
                    break;
                case eDeviceType.eMaxumSIB3://Syscon 2.1
                    IsAddFileSNE = true; //EmbedSNE
                    ConnectedText = MessageBuilder.BuildMessage("steMessage_Upgrade_DeviceMaxumSIB3", "Maxum with Syscon 2.1");
                    upgradeReadDirectory = "Upgrade5.20";
                    int indexSIB3 = _foldermanager.AllUpgradeFolders.IndexOf(upgradeReadDirectory);
                    _foldermanager.AllUpgradeFolders.RemoveRange(0, indexSIB3);
                    _foldermanager.AllUpgradePaths.RemoveRange(0, indexSIB3);
                    break;
                // This device type sets no add-file flag.
                case eDeviceType.eMaxumEmSNESIB3:
                    ConnectedText = MessageBuilder.BuildMessage("steMessage_Upgrade_DeviceMaxumSIB3", "Maxum with Syscon 2.1");
                    upgradeReadDirectory = "Upgrade5.20";
                    int indexEmSNESIB3 = _foldermanager.AllUpgradeFolders.IndexOf(upgradeReadDirectory);
                    _foldermanager.AllUpgradeFolders.RemoveRange(0, indexEmSNESIB3);
                    _foldermanager.AllUpgradePaths.RemoveRange(0, indexEmSNESIB3);
                    break;
                case eDeviceType.eMaxumSIB3CIM:
                    IsAddFileCIMUI = true;
                    IsAddFileSNE = true;
                    ConnectedText = MessageBuilder.BuildMessage("steMessage_Upgrade_DeviceMaxumSIB3", "Maxum with Syscon 2.1");
                    upgradeReadDirectory = "Upgrade5.20";
                    int indexSIB3CIM = _foldermanager.AllUpgradeFolders.IndexOf(upgradeReadDirectory);
                    _foldermanager.AllUpgradeFolders.RemoveRange(0, indexSIB3CIM);
                    _foldermanager.AllUpgradePaths.RemoveRange(0, indexSIB3CIM);
                    break;
                case eDeviceType.eMaxumEmSNESIB3CIM:
                    IsAddFileCIMUI = true;
                    ConnectedText = MessageBuilder.BuildMessage("steMessage_Upgrade_DeviceMaxumSIB3", "Maxum with Syscon 2.1");
                    upgradeReadDirectory = "Upgrade5.20";
                    int indexEmSNESIB3CIM = _foldermanager.AllUpgradeFolders.IndexOf(upgradeReadDirectory);
                    _foldermanager.AllUpgradeFolders.RemoveRange(0, indexEmSNESIB3CIM);
                    _foldermanager.AllUpgradePaths.RemoveRange(0, indexEmSNESIB3CIM);
                    break;
                case eDeviceType.eSam:
                    //SAM 1
                    IsAddFileSam = true;
                    ConnectedText = MessageBuilder.BuildMessage("steMessage_Upgrade_DeviceMicroSAM", "MicroSAM");
                    upgradeReadDirectory = "Upgrade4.10";
                    int indexSam = _foldermanager.AllUpgradeFolders.IndexOf(upgradeReadDirectory);
                    _foldermanager.AllUpgradeFolders.RemoveRange(0, indexSam); 
                    _foldermanager.AllUpgradePaths.RemoveRange(0, indexSam);

                    // The loop runs backwards so removals do not shift indexes not yet visited,
                    // and it stops above 0 so the first entry always stays. Example for eSam:
                    // [Upgrade4.10, Upgrade4.10a, Upgrade5.00] keeps the first, keeps
                    // "Upgrade4.10a" because it contains "Upgrade4.10", and drops "Upgrade5.00".
                    for (int i = _foldermanager.AllUpgradeFolders.Count - 1; i > 0; i--)
                    {
                        if (_foldermanager.AllUpgradeFolders.ElementAt(i).Contains("Upgrade4.10") == false)
                        {
                            _foldermanager.AllUpgradeFolders.RemoveAt(i);
                            _foldermanager.AllUpgradePaths.RemoveAt(i);
                        }
                    }
                    
                    break;
                case eDeviceType.eSam3:
                    //SAM 3
                    IsAddFileSam = true;
                    ConnectedText = MessageBuilder.BuildMessage("steMessage_Upgrade_DeviceMicroSAM", "MicroSAM");
                    upgradeReadDirectory = "Upgrade5.00";
                    int indexSam3 = _foldermanager.AllUpgradeFolders.IndexOf(upgradeReadDirectory);
                    _foldermanager.AllUpgradeFolders.RemoveRange(0, indexSam3); 
                    _foldermanager.AllUpgradePaths.RemoveRange(0, indexSam3);

                    // Same narrowing as for eSam, keeping only entries whose names contain
                    // "Upgrade5.00".
                    for (int i = _foldermanager.AllUpgradeFolders.Count - 1; i > 0; i--)
                    {
                        if (_foldermanager.AllUpgradeFolders.ElementAt(i).Contains("Upgrade5.00") == false)
                        {
                            _foldermanager.AllUpgradeFolders.RemoveAt(i);
                            _foldermanager.AllUpgradePaths.RemoveAt(i);
                        }
                    }
                    
                    break;
                case eDeviceType.eMaxumCompact://Syscon1 - Maxum Touchscreen
                    IsAddFileMaxum = true;
                    IsAddFileSNE = true;
                    ConnectedText = MessageBuilder.BuildMessage("steMessage_Upgrade_DeviceMaxumCompact", "Maxum with Syscon1/CompactFlash");
                    upgradeReadDirectory = "Upgrade4.00";
                    int indexMaxumCompact = _foldermanager.AllUpgradeFolders.IndexOf(upgradeReadDirectory);
                    _foldermanager.AllUpgradeFolders.RemoveRange(0, indexMaxumCompact);
                    _foldermanager.AllUpgradePaths.RemoveRange(0, indexMaxumCompact);
                    
                    // The reverse test: any later entry whose name contains "Upgrade5." is
                    // removed, so these types keep only 4.x folders from "Upgrade4.00" on.
                    for (int i = _foldermanager.AllUpgradeFolders.Count - 1; i > 0; i--)
                    {
                        if (_foldermanager.AllUpgradeFolders.ElementAt(i).Contains("Upgrade5.") == true)
                        {
                            _foldermanager.AllUpgradeFolders.RemoveAt(i);
                            _foldermanager.AllUpgradePaths.RemoveAt(i);
                        }
                    }
                    
                    break;
                case eDeviceType.eMaxumCompactCIM://Syscon1 - Maxum Touchscreen
                    IsAddFileMaxum = true;
                    IsAddFileSNE = true;
                    ConnectedText = MessageBuilder.BuildMessage("steMessage_Upgrade_DeviceMaxumCompactCIM", "Maxum Touchscreen with Syscon1");
                    upgradeReadDirectory = "Upgrade4.00";
                    int indexMaxumCompactCIM = _foldermanager.AllUpgradeFolders.IndexOf(upgradeReadDirectory);
                    _foldermanager.AllUpgradeFolders.RemoveRange(0, indexMaxumCompactCIM);
                    _foldermanager.AllUpgradePaths.RemoveRange(0, indexMaxumCompactCIM);
                    
                    for (int i = _foldermanager.AllUpgradeFolders.Count - 1; i > 0; i--)
                    {
                        if (_foldermanager.AllUpgradeFolders.ElementAt(i).Contains("Upgrade5.") == true)
                        {
                            _foldermanager.AllUpgradeFolders.RemoveAt(i);
                            _foldermanager.AllUpgradePaths.RemoveAt(i);
                        }
                    }
                    break;
                case eDeviceType.eMaxumSRAM://Syscon1 - Maxum Touchscreen
                    IsAddFileMaxum = true;
                    IsAddFileSNE = true;
                    ConnectedText = MessageBuilder.BuildMessage("steMessage_Upgrade_DeviceMaxumSRAM", "Maxum with Syscon1/SRAM");
                    upgradeReadDirectory = "Upgrade4.00";
                    int indexMaxumSRAM = _foldermanager.AllUpgradeFolders.IndexOf(upgradeReadDirectory);
                    _foldermanager.AllUpgradeFolders.RemoveRange(0, indexMaxumSRAM);
                    _foldermanager.AllUpgradePaths.RemoveRange(0, indexMaxumSRAM);
                    
                    for (int i = _foldermanager.AllUpgradeFolders.Count - 1; i > 0; i--)
                    {
                        if (_foldermanager.AllUpgradeFolders.ElementAt(i).Contains("Upgrade5.") == true)
                        {
                            _foldermanager.AllUpgradeFolders.RemoveAt(i);
                            _foldermanager.AllUpgradePaths.RemoveAt(i);
                        }
                    }
                    break;
                case eDeviceType.eMaxumSRAMCIM://Syscon1 - Maxum Touchscreen
                    IsAddFileMaxum = true;
                    IsAddFileSNE = true;
                    ConnectedText = MessageBuilder.BuildMessage("steMessage_Upgrade_DeviceMaxumSRAMCIM", "Maxum Touchscreen with Syscon1");
                    upgradeReadDirectory = "Upgrade4.00";
                    int indexMaxumSRAMCIM = _foldermanager.AllUpgradeFolders.IndexOf(upgradeReadDirectory);
                    _foldermanager.AllUpgradeFolders.RemoveRange(0, indexMaxumSRAMCIM);
                    _foldermanager.AllUpgradePaths.RemoveRange(0, indexMaxumSRAMCIM);
                    
                    for (int i = _foldermanager.AllUpgradeFolders.Count - 1; i > 0; i--)
                    {
                        if (_foldermanager.AllUpgradeFolders.ElementAt(i).Contains("Upgrade5.") == true)
                        {
                            _foldermanager.AllUpgradeFolders.RemoveAt(i);
                            _foldermanager.AllUpgradePaths.RemoveAt(i);
                        }
                    }
                    break;
            }

            // Written to the backing fields, so no change notifications or side effects are raised
            // for these texts.
            _connectedTextBox =     ConnectedText;        //ConnectedTextBox
            if (!isBootloaderMode)
            {
                // Example: "5.10" and revision "3" give "5.10-3". In bootloader mode the text
                // stays empty.
                _versionTextBox = FromDbVersion + "-" + _databasemanager.DbRevision;//VersionTextBox
            }
            else
            {
                _versionTextBox = "";
            }
            _selectiontext =   MessageBuilder.BuildMessage("steMessage_Upgrade_SelectText", "Select files to upgrade: ");   //TextBoxSelection

            // The combo is bound to the folder manager's own trimmed list object.
            ComboBoxValues =        _foldermanager.AllUpgradeFolders;          //ComboBoxValues

            int number     =        _foldermanager.AllUpgradeFolders.Count;
            // The last entry after trimming becomes the default selection.
            _upgradeFolder  =       _foldermanager.AllUpgradeFolders.ElementAt(number - 1);

            // Assigned to the field, so no reload starts yet. UpdateViewModel at the end reads
            // from this value.
            _selectedValue  =       _upgradeFolder;                         //ComboBoxSelectedValue
            _upgradePath    =       _foldermanager.AllUpgradePaths.ElementAt(number - 1);

            try 
            {
                ErrorOccured   =   false;
                // An error here is only reported. The explicit UpdateViewModel below reads the
                // same path again and handles its own failure.
                _foldermanager.ReadCfgVersions(_upgradePath);
            }
            catch(Exception ex)
            {
                ErrorOccured   =   true;
                MsgBox.Show ( MsgBox.MessageDialogType.Error
                            , ex.Message
                            , string.Empty
                            , new object[0]);
            }

            // A null version from the connection manager leaves the field null, and the matching
            // comparison then reports Unknown.
            if ( connectionmanager._BtldVersion != null )
            {
                _MaxumCACBtldVersion = connectionmanager._BtldVersion;
            }
            if (connectionmanager._OSVersion != null)
            {
                _MaxumCACOSVersion = connectionmanager._OSVersion;
            }

            // Fills _cui, icons, tooltips and checkbox defaults for the preselected folder.
            UpdateViewModel();
       }
        #endregion

        /// <summary>
        /// One component's from/to version pair and the direction between them. IsTouched, the
        /// arrow icon and the texts are all derived from that direction.
        /// </summary>
        private class UpgradeInfo
        {
            /// <summary>
            /// The patterns are not anchored, so the first version-like match anywhere in the
            /// string is used. V3 matches "5.10.3" or "V5.10-3". V2 matches "5.10". SneOsExpr
            /// matches a lowercase letter before the minor number, such as "3.b12".
            /// </summary>
            private const string V2Expr = @"\bV?(?'major'\d+)\.(?'minor'\d+)\b";
            private const string V3Expr = @"\bV?(?'major'\d+)\.(?'minor'\d+)[\.-](?'rev'\d+)\b";
            private const string SneOsExpr = @"\bV?(?'major'\d+)\.(?'letter'[a-z])(?'minor'\d+)\b";

            public override string ToString()
            {
                return string.Format("{0} from {1} --> {2}", Direction, FromVersion, ToVersion);
            }

            /// <summary>
            /// Unknown stays when either version is null or empty. Unknown is also the state of a
            /// fresh instance in CompiledUpgradeInfo.
            /// </summary>
            private UpgradeDirection Direction = UpgradeDirection.Unknown;
            private string FromVersion = string.Empty;
            private string ToVersion = string.Empty;

            /// <summary>
            /// Tries the three-part pattern first, then two-part, then letter form, and each needs
            /// both strings to match the same pattern. Otherwise plain text comparison decides.
            /// Parts are compared as major, then minor, then rev. Example: "5.10.3" to "5.10.4"
            /// gives Upgrade, and "5.10.3" to "5.10" falls to V2 and gives Same.
            /// </summary>
            public static UpgradeInfo BuildUpgradeInfo(string from, string to)
            {
                var ui = new UpgradeInfo();
                // An empty or null version returns Unknown, which still counts as touched.
                if (string.IsNullOrEmpty(from) || string.IsNullOrEmpty(to))
                {
                    return ui;
                }
                ui.FromVersion = from;
                ui.ToVersion = to;

                int fromMajor = 0, fromMinor = 0, fromRev = 0;
                int toMajor = 0, toMinor = 0, toRev = 0;


                // V2Expr also matches three-part strings, so the three-part check must come first
                // to keep the revision.
                if (Regex.IsMatch(from, V3Expr) && Regex.IsMatch(to, V3Expr))
                {
                    var fromMatch = Regex.Match(from, V3Expr);
                    fromMajor = Convert.ToInt32(fromMatch.Groups["major"].Value);
                    fromMinor = Convert.ToInt32(fromMatch.Groups["minor"].Value);
                    fromRev = Convert.ToInt32(fromMatch.Groups["rev"].Value);

                    var toMatch = Regex.Match(to, V3Expr);
                    toMajor = Convert.ToInt32(toMatch.Groups["major"].Value);
                    toMinor = Convert.ToInt32(toMatch.Groups["minor"].Value);
                    toRev= Convert.ToInt32(toMatch.Groups["rev"].Value);
                }
                else if (Regex.IsMatch(from, V2Expr) && Regex.IsMatch(to, V2Expr))
                {
                    var fromMatch = Regex.Match(from, V2Expr);
                    fromMajor = Convert.ToInt32(fromMatch.Groups["major"].Value);
                    fromMinor = Convert.ToInt32(fromMatch.Groups["minor"].Value);

                    var toMatch = Regex.Match(to, V2Expr);
                    toMajor = Convert.ToInt32(toMatch.Groups["major"].Value);
                    toMinor = Convert.ToInt32(toMatch.Groups["minor"].Value);
                }
                else if (Regex.IsMatch(from, SneOsExpr) && Regex.IsMatch(to, SneOsExpr))
                {
                    var fromMatch = Regex.Match(from, SneOsExpr);
                    fromMajor = Convert.ToInt32(fromMatch.Groups["major"].Value);
                    fromMinor = Convert.ToInt32(fromMatch.Groups["minor"].Value);
                    char fromLetter = Convert.ToChar(fromMatch.Groups["letter"].Value);
                    // The letter's character code becomes rev, so 'b' ranks above 'a'. It is
                    // compared only after minor, although it comes before minor in the text.
                    // Example: "3.b12" to "3.a15" gives Upgrade because 15 > 12.
                    fromRev = Convert.ToInt32(fromLetter);

                    var toMatch = Regex.Match(to, SneOsExpr);
                    toMajor = Convert.ToInt32(toMatch.Groups["major"].Value);
                    toMinor = Convert.ToInt32(toMatch.Groups["minor"].Value);
                    char toLetter = Convert.ToChar(toMatch.Groups["letter"].Value);
                    toRev = Convert.ToInt32(toLetter);
                }
                else
                {
                    // Used when neither string pair shares a numeric pattern, for example one
                    // value without any digits.
                    return BuildUpgradeInfoLexicographical(from, to);
                }

                // Ordered comparison: major decides first, then minor, then rev. Example: 4.20 to
                // 5.00 gives Upgrade because 5 > 4, whatever the minors.
                if (toMajor > fromMajor || (toMajor == fromMajor && toMinor > fromMinor) || (toMajor == fromMajor && toMinor == fromMinor && toRev > fromRev))
                {
                    ui.Direction = UpgradeDirection.Upgrade;
                }
                else if (toMajor < fromMajor || (toMajor == fromMajor && toMinor < fromMinor) || (toMajor == fromMajor && toMinor == fromMinor && toRev < fromRev))
                {
                    ui.Direction = UpgradeDirection.Downgrade;
                }
                else if (toMajor == fromMajor && toMinor == fromMinor && toRev == fromRev)
                {
                    ui.Direction = UpgradeDirection.Same;
                }

                return ui;
            }

            /// <summary>
            /// Uses string.Compare with its culture-aware text order, not numbers. Equal gives
            /// Same, from &lt; to gives Upgrade, from &gt; to gives Downgrade.
            /// </summary>
            private static UpgradeInfo BuildUpgradeInfoLexicographical(string from, string to)
            {
                var ui = new UpgradeInfo();
                ui.FromVersion = from;
                ui.ToVersion = to;

                int compareResult = string.Compare(from, to);

                if (compareResult == 0)
                {
                    ui.Direction = UpgradeDirection.Same;
                }
                else if (compareResult < 0)
                {
                    ui.Direction = UpgradeDirection.Upgrade;
                }
                else if (compareResult > 0)
                {
                    ui.Direction = UpgradeDirection.Downgrade;
                }

                return ui;
            }

            /// <summary>
            /// Every direction except Same counts as touched, including Unknown. Missing version
            /// data therefore checks a component by default, and unchecking it asks for
            /// confirmation.
            /// </summary>
            public bool IsTouched
            {
                get
                {
                    if (Direction == UpgradeDirection.Same)
                    {
                        return false;
                    }
                    return true;
                }
            }

   

            /// <summary>
            /// Unknown falls to the default question-mark arrow.
            /// </summary>
            public string ArrowIconSource
            {
                get
               {
                    string source = String.Empty;

                    switch (Direction)
                    {
                        case UpgradeDirection.Upgrade:
                            source = @"/GcPL.UserControls;component/Resources/Graphics/ArrowUpGreen.png";
                            break;
                        case UpgradeDirection.Same:
                            source = @"/GcPL.UserControls;component/Resources/Graphics/ArrowRight.png";
                            break;
                        case UpgradeDirection.Downgrade:
                            source = @"/GcPL.UserControls;component/Resources/Graphics/ArrowDownRed.png";
                            break;
                        default:
                            source = _defaultArrowImage;
                            break;
                    }
                    return source;
                }
            }

            /// <summary>
            /// Same names only the target version, and Unknown uses the same no-version message as
            /// the failure path.
            /// </summary>
            public string TooltipText
            {
                get
                {
                    UpgradeDirection ud = Direction;

                    switch(ud)
                    {
                        case UpgradeDirection.Upgrade:
                            return MessageBuilder.BuildMessage("steToolTip_Upgrade_UpgradeVersion"
                                          , "Upgrade version {0} to version {1}", FromVersion, ToVersion);

                        case UpgradeDirection.Downgrade:
                            return MessageBuilder.BuildMessage("steToolTip_Upgrade_DowngradeVersion"
                                          , "Downgrade version {0} to version {1}", FromVersion, ToVersion);

                        case UpgradeDirection.Same:
                            return MessageBuilder.BuildMessage("steToolTip_Upgrade_SameVersion"
                                          , "Same Version {0}", ToVersion);

                        default:
                            return MessageBuilder.BuildMessage("steToolTip_Upgrade_NoVersion"
                                          , "No version info available");

                    }

                }
            }

            /// <summary>
            /// Text for the dialog's main heading, which always names the target version.
            /// </summary>
            public string TitelText
            {
                get
                {
                    UpgradeDirection ud = Direction;

                    switch (ud)
                    {
                        case UpgradeDirection.Upgrade:
                            return MessageBuilder.BuildMessage("steTitle_Upgrade_UpgradeVersion"
                                          , "Upgrade to {0}", ToVersion);

                        case UpgradeDirection.Downgrade:
                            return MessageBuilder.BuildMessage("steTitle_Upgrade_DowngradeVersion"
                                          , "Downgrade to {0}", ToVersion);

                        case UpgradeDirection.Same:
                            return MessageBuilder.BuildMessage("steTitle_Upgrade_SameVersion"
                                          , "Same Version {0}", ToVersion);

                        default:
                            return MessageBuilder.BuildMessage("steTitle_Upgrade_NoVersion"
                                          , "No version info available");

                    }

                }
            
            
            }
        }

        /// <summary>
        /// Bundles one UpgradeInfo per component. Fields not set by EvaluateCurrentVersion stay
        /// Unknown, such as the SNE ones for SAM devices or in bootloader mode.
        /// </summary>
        private class CompiledUpgradeInfo
        {
            /// <summary>
            /// Based on the database direction only. When it is Same, TestForWarning lets every
            /// component be unchecked without a prompt.
            /// </summary>
            public bool IsSameVersion
            {
                get { return DbDirection.IsTouched == false; }
            }
            public UpgradeInfo DbDirection = new UpgradeInfo();
            public UpgradeInfo DbScriptDirection = new UpgradeInfo();
            public UpgradeInfo OsDirection = new UpgradeInfo();
            public UpgradeInfo BiosDirection = new UpgradeInfo();
            public UpgradeInfo SneOsDirection = new UpgradeInfo();
            public UpgradeInfo SneAppDirection = new UpgradeInfo();
        }

        private enum UpgradeDirection { Upgrade, Downgrade, Same, Unknown }

        /// <summary>
        /// Builds every component comparison, from the device version to the package version. The
        /// device's database, script and SNE versions come from the database manager. The package
        /// values come from the folder manager after ReadCfgVersions. OS and boot loader device
        /// versions depend on the from version, as below.
        /// </summary>
        private CompiledUpgradeInfo EvaluateCurrentVersion(string toDbVersion, string fromDbVersion, eDeviceType eDevType)
        {
            var cui = new CompiledUpgradeInfo();

            cui.DbDirection = UpgradeInfo.BuildUpgradeInfo(fromDbVersion, toDbVersion);
            // The device side is "version-revision", for example "5.10-3", which V3Expr reads as
            // 5, 10, 3.
            cui.DbScriptDirection = UpgradeInfo.BuildUpgradeInfo(_databasemanager.DbVersion + "-" + _databasemanager.DbRevision, _foldermanager.VerInfoScript);

            // The package OS version is read from the Syscon entry for the four Compact/SRAM types
            // and from the CacSh4 entry for all others.
            string fwOsVerForCompare = "";
            if (eDevType == eDeviceType.eMaxumCompact
             || eDevType == eDeviceType.eMaxumSRAM
             || eDevType == eDeviceType.eMaxumCompactCIM
             || eDevType == eDeviceType.eMaxumSRAMCIM)
            {
                fwOsVerForCompare = _foldermanager.VerInfoSysconOS;
            }
            else
            {
                fwOsVerForCompare = _foldermanager.VerInfoCacSh4OS;
            }
            
            string dbOsVerForCompare;
            // A from version containing "4.", such as "4.10", takes the OS version from the
            // database manager. Others use the value copied from the connection manager.
            if ( fromDbVersion.Contains("4.") )
            {
                dbOsVerForCompare = _databasemanager.OsVersion;
            }
            else
            {
                dbOsVerForCompare = _MaxumCACOSVersion;
            }

            cui.OsDirection = UpgradeInfo.BuildUpgradeInfo(dbOsVerForCompare, fwOsVerForCompare);

            string fwBiosVerForCompare = "";
            if (eDevType == eDeviceType.eMaxumCompact
             || eDevType == eDeviceType.eMaxumSRAM
             || eDevType == eDeviceType.eMaxumCompactCIM
             || eDevType == eDeviceType.eMaxumSRAMCIM)
            {
                fwBiosVerForCompare = _foldermanager.VerInfoSysconBios;
            }
            else
            {
                fwBiosVerForCompare = _foldermanager.VerInfoCacSh4Btld;
            }
            
            string dbBiosVerForCompare;
            if (fromDbVersion.Contains("4."))
            {
                dbBiosVerForCompare = _databasemanager.BiosVersion;
            }
            else
            {
                dbBiosVerForCompare = _MaxumCACBtldVersion;
            }

            cui.BiosDirection = UpgradeInfo.BuildUpgradeInfo(dbBiosVerForCompare, fwBiosVerForCompare);

            // SNE comparisons are skipped for both SAM types and in bootloader mode. This check
            // uses the _eDevType field, which equals the eDevType argument passed by
            // UpdateViewModel.
            if(new[] { eDeviceType.eSam, eDeviceType.eSam3 }.Contains(_eDevType) == false && IsBootloaderMode == false)
            {
                cui.SneOsDirection = UpgradeInfo.BuildUpgradeInfo(_databasemanager.SNEOSVersion, _foldermanager.VerInfoSNEOS);
            }

            if (new[] { eDeviceType.eSam, eDeviceType.eSam3 }.Contains(_eDevType) == false && IsBootloaderMode == false)
            {
                cui.SneAppDirection = UpgradeInfo.BuildUpgradeInfo(_databasemanager.SNEAppVersion, _foldermanager.VerInfoSNEApp);
            }

            return cui;

        }

        /// <summary>
        /// Runs EvaluateCurrentVersion and then pushes each component's title or tooltip and arrow
        /// into the bound properties. The System OS and boot loader tooltips also refresh the
        /// combined tooltip.
        /// </summary>
        private CompiledUpgradeInfo ProvideCurrentVersionDataForVisualization(string toDbVersion, string fromDbVersion, eDeviceType eDevType)
        {
            var cui = EvaluateCurrentVersion(toDbVersion, fromDbVersion, eDevType);

            // The main heading and arrow follow the database schema direction.
            UpOrDownGradeMainText = cui.DbDirection.TitelText;
            UpGradeArrowImageSourceMain = cui.DbDirection.ArrowIconSource;

            TooltipDbBcl = cui.DbScriptDirection.TooltipText;
            UpGradeArrowImageSourceDatabaseScripts = cui.DbScriptDirection.ArrowIconSource;

            TooltipSysOS = cui.OsDirection.TooltipText;
            UpGradeArrowImageSourceSystemOS = cui.OsDirection.ArrowIconSource;

            TooltipSysBtld = cui.BiosDirection.TooltipText;
            UpGradeArrowImageSourceSystemBootLoader = cui.BiosDirection.ArrowIconSource;

            TooltipSNEOS = cui.SneOsDirection.TooltipText;
            UpGradeArrowImageSourceSneOS = cui.SneOsDirection.ArrowIconSource;

            TooltipSNEApp = cui.SneAppDirection.TooltipText;
            UpGradeArrowImageSourceSneApplications = cui.SneAppDirection.ArrowIconSource;

            return cui;
        }
        
    }
}
