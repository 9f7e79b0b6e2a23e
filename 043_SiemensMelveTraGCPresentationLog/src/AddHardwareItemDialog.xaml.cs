/*
 * Collects one hardware I/O item from the user and checks it before the dialog closes. On load the
 * dialog starts a fresh SystemHardwareIoData set to LocalCan. Each radio button click then sets
 * the item type and, through setControlsVisibility, shows the input rows that type needs. The OK
 * handler copies every input field into that data object, normalizes the hardware Id and runs the
 * validator for the type; each validator appends its messages to one shared StringBuilder, and the
 * dialog closes only when nothing was appended. All validators count tokens through
 * ValidateHardwareId, and Cancel sets Data to null so the caller can tell an accepted item from an
 * abandoned one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.CommonUtilities;


namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for AddHardwareItemDialog.xaml 
    /// </summary>
    public partial class AddHardwareItemDialog : BaseDialog
    {
        //General attributes
        private SystemHardwareIoData _data;
        /// <summary>
        /// Filled by the caller before the dialog loads; only its first element is used, to build
        /// the window title.
        /// </summary>
        private List<HardwareChannelType> _hardwareChannelTypeList;

        /// <summary>
        /// Hardware item data entered in the dialog
        /// </summary>
        public SystemHardwareIoData Data
        {
            // Replaced by a new object when the dialog loads, so a value set before showing is
            // discarded; null after Cancel.
            get { return _data; }
            set { _data = value; }
        }

        /// <summary>
        /// List of expected hardware channel types
        /// </summary>
        public List<HardwareChannelType> HardwareChannelTypeList
        {
            get { return _hardwareChannelTypeList; }
            set { _hardwareChannelTypeList = value; }
        }

        /// <summary>
        /// Any of these characters splits a hardware Id into tokens, so "1:2-3.4-5" yields five
        /// tokens.
        /// </summary>
        private String[] _hwIdseparators = new String[] { ":", ".", "-" };
        /// <summary>
        /// Sentinel returned by ValidateHardwareId; it cannot collide with a token count because
        /// splitting a non-empty string yields at least one token.
        /// </summary>
        private int _invalid = -1;
        /// <summary>
        /// Resource keys for the hardware Id caption; the remote key is used for the three remote
        /// types.
        /// </summary>
        private string _hwIdKey = "steCaption_AddHardwareItem_HardwareId";
        private string _remoteHwIdKey = "steCaption_AddHardwareItem_RemoteHardwareId";
        
        Logging log = Logging.GetInstance();

        /// <summary>
        /// Constructor of class AddHardwareItemDialog
        /// </summary>
        public AddHardwareItemDialog()
        {
            InitializeComponent();
            this.Loaded += AddHardwareItemDialog_Loaded;
        }

        /// <summary>
        /// Event handler, called after the dialog is fully loaded
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void AddHardwareItemDialog_Loaded(object sender, RoutedEventArgs e)
        {
            // The OK and Cancel handlers are attached on load rather than in the constructor.
            OkButton.Click += OkButton_Click;
            CancelButton.Click += CancelButton_Click;

            // Starts a fresh item that matches the initially checked LocalCan radio button, for
            // which only the hardware Id row is shown.
            _data = new SystemHardwareIoData();
            _data.Type = SystemHardwareIoTypeEnum.LocalCan;
            setControlsVisibility(Visibility.Visible, Visibility.Hidden, Visibility.Hidden, MessageBuilder.BuildMessage(_hwIdKey));
            // Setting IsChecked in code does not raise Click, so IoTypeRadioButton_Click does not
            // run here; that is why the type and visibility are set by hand above.
            LocalCanRadioButton.IsChecked = true;

            // A missing or empty list only produces a message box; the dialog keeps its default
            // title and stays usable.
            if ((_hardwareChannelTypeList == null) || (_hardwareChannelTypeList.Count < 1))
            {
                String msg = MessageBuilder.BuildMessage("steMsg_AddHwItemDialog_ListIsEmpty",
                                                          "The list of expected hardwareChannelType not defined or empty");
                MessageBox.Show(MessageBuilder.BuildMessage("steMsg_AddHwItemDialog_AddItem",
                                                                          "Problems in AddHardwareItemDialog\n") + msg);
                return;                                                                            
            }
                        
            // The title shows the first expected channel type, formatted into the localized
            // caption.
            Title = String.Format(MessageBuilder.BuildMessage("steMsg_AddHwItemDialog_AddItem",
                                                               "Add '{0}' Hardware Item"), _hardwareChannelTypeList[0]);
        }

        /// <summary>
        /// Event handler, called after selection of a radio button
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void IoTypeRadioButton_Click(object sender, RoutedEventArgs e)
        {
            string tokens5Expected = "steMsg_AddHwItemDialog_5TokensExpected";
            string tokens5ExpectedFailsafe = "5 tokens expected";
            string tokens7Expected = "steMsg_AddHwItemDialog_7TokensExpected";
            string tokens7ExpectedFailsafe = "7 tokens expected";
            // Reset first so that, if no radio button is checked, the type stays None and OK
            // reports it as unexpected data.
            _data.Type = SystemHardwareIoTypeEnum.None;
            if (AdhRadioButton.IsChecked == true)
            {
                // ADH Optichrom items are addressed by numeric fields instead of a typed Id, so
                // the Id row is hidden and the remote unit and loop/unit/slot/channel rows are
                // shown.
                _data.Type = SystemHardwareIoTypeEnum.AdhOptichrom;
                setControlsVisibility(Visibility.Hidden, Visibility.Visible, Visibility.Visible, MessageBuilder.BuildMessage(_hwIdKey));
                HardwareIdTextBox.ToolTip = "";
            }
            else if (LocalSneRadioButton.IsChecked == true)
            {
                _data.Type = SystemHardwareIoTypeEnum.LocalSne;
                setControlsVisibility(Visibility.Visible, Visibility.Hidden, Visibility.Hidden, MessageBuilder.BuildMessage(_hwIdKey));
                // Each tooltip states the token count that type's validator demands: seven for
                // SNE, five for CAN, and none for dummy types.
                HardwareIdTextBox.ToolTip = MessageBuilder.BuildMessage(tokens7Expected, tokens7ExpectedFailsafe);
            }
            else if (LocalCanRadioButton.IsChecked == true)
            {
                _data.Type = SystemHardwareIoTypeEnum.LocalCan;
                setControlsVisibility(Visibility.Visible, Visibility.Hidden, Visibility.Hidden, MessageBuilder.BuildMessage(_hwIdKey));
                HardwareIdTextBox.ToolTip = MessageBuilder.BuildMessage(tokens5Expected, tokens5ExpectedFailsafe);
            }
            else if (LocalDummyRadioButton.IsChecked == true)
            {
                _data.Type = SystemHardwareIoTypeEnum.LocalDummy;
                setControlsVisibility(Visibility.Visible, Visibility.Hidden, Visibility.Hidden, MessageBuilder.BuildMessage(_hwIdKey));
                HardwareIdTextBox.ToolTip = "";
            }
            else if (RemoteCanRadioButton.IsChecked == true)
            {
                _data.Type = SystemHardwareIoTypeEnum.RemoteCan;
                // Remote types add the remote unit Id row and switch the Id caption to the remote
                // label.
                setControlsVisibility(Visibility.Visible, Visibility.Visible, Visibility.Hidden, MessageBuilder.BuildMessage(_remoteHwIdKey));
                HardwareIdTextBox.ToolTip = MessageBuilder.BuildMessage(tokens5Expected, tokens5ExpectedFailsafe);
            }
            else if (RemoteSneRadioButton.IsChecked == true)
            {
                _data.Type = SystemHardwareIoTypeEnum.RemoteSne;
                setControlsVisibility(Visibility.Visible, Visibility.Visible, Visibility.Hidden, MessageBuilder.BuildMessage(_remoteHwIdKey));
                HardwareIdTextBox.ToolTip = MessageBuilder.BuildMessage(tokens7Expected, tokens7ExpectedFailsafe);
            }
            else if (RemoteDummyRadioButton.IsChecked == true)
            {
                _data.Type = SystemHardwareIoTypeEnum.RemoteDummy;
                setControlsVisibility(Visibility.Visible, Visibility.Visible, Visibility.Hidden, MessageBuilder.BuildMessage(_remoteHwIdKey));
                HardwareIdTextBox.ToolTip = "";
            }
        }

        /// <summary>
        /// Event handler, called after selection of the OK button
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            string invalidRemoteUnitIdKey = "steMsg_AddHwItemDialog_InvalidRemoteUnitId";
            string invalidRemoteUnitIdFailsafe = "Invalid remote unit Id";
            // All fields are read whatever the type, so hidden controls still contribute their
            // current values.
            _data.HardwareId = HardwareIdTextBox.Text.Trim();
            _data.RemoteUnitId = Convert.ToInt32(RemoteUnitIdTextBox.Value);
            _data.Loop = Convert.ToInt32(LoopTextBox.Value);
            _data.Unit = Convert.ToInt32(UnitTextBox.Value);
            _data.Slot = Convert.ToInt32(SlotTextBox.Value);
            _data.Channel = Convert.ToInt32(ChannelTextBox.Value);
            // Upper-casing before the dummy check means an entered "dummy7" already counts as
            // containing DUMMY and stays as "DUMMY7".
            _data.HardwareId = _data.HardwareId.ToUpper();

            if ((_data.Type == SystemHardwareIoTypeEnum.RemoteDummy) || (_data.Type == SystemHardwareIoTypeEnum.LocalDummy))
            {
                // For both dummy types the Id is prefixed at most once: "12" becomes "DUMMY12",
                // while "XDUMMY" is kept as it is.
                if (!_data.HardwareId.Contains("DUMMY"))
                {
                    _data.HardwareId = "DUMMY" + _data.HardwareId;
                }
            }

            // Each failed check appends its own line, so all problems are reported together in one
            // message.
            StringBuilder errorMsg = new StringBuilder();
            switch (_data.Type)
            {
                case SystemHardwareIoTypeEnum.AdhOptichrom:
                    // For ADH only negative numbers are rejected; zero is accepted for every
                    // field.
                    if (_data.RemoteUnitId < 0)
                    {
                        errorMsg.AppendLine(MessageBuilder.BuildMessage(invalidRemoteUnitIdKey, invalidRemoteUnitIdFailsafe));
                    }
                    if (_data.Loop < 0)
                    {
                        errorMsg.AppendLine(MessageBuilder.BuildMessage("steMsg_AddHwItemDialog_InvalidLoop", "Invalid Loop"));
                    }
                    if (_data.Unit < 0)
                    {
                        errorMsg.AppendLine(MessageBuilder.BuildMessage("steMsg_AddHwItemDialog_InvalidUnit", "Invalid Unit"));
                    }
                    if (_data.Slot < 0)
                    {
                        errorMsg.AppendLine(MessageBuilder.BuildMessage("steMsg_AddHwItemDialog_InvalidSlot", "Invalid Slot"));
                    }
                    if (_data.Channel < 0)
                    {
                        errorMsg.AppendLine(MessageBuilder.BuildMessage("steMsg_AddHwItemDialog_InvalidChannel", "Invalid Channel"));
                    }
                    _data.HardwareId = String.Format("{0}-{1}.{2}.{3}.{4}", _data.RemoteUnitId, _data.Loop, _data.Unit, _data.Slot, _data.Channel);
                    break;

                case SystemHardwareIoTypeEnum.RemoteSne:
                    // The remote types reject a remote unit Id of zero; RemoteSne then accepts an
                    // Id of either five or seven tokens.
                    if (_data.RemoteUnitId == 0)
                    {
                        errorMsg.AppendLine(MessageBuilder.BuildMessage(invalidRemoteUnitIdKey, invalidRemoteUnitIdFailsafe));
                    }
                    ValidateRemoteHardwareId(_data.HardwareId, errorMsg);
                    break;

                case SystemHardwareIoTypeEnum.RemoteCan:
                    if (_data.RemoteUnitId == 0)
                    {
                        errorMsg.AppendLine(MessageBuilder.BuildMessage(invalidRemoteUnitIdKey, invalidRemoteUnitIdFailsafe));
                    }
                    ValidateRemoteCanHardwareId(_data.HardwareId, errorMsg);
                    break;

                case SystemHardwareIoTypeEnum.RemoteDummy:
                    if (_data.RemoteUnitId == 0)
                    {
                        errorMsg.AppendLine(MessageBuilder.BuildMessage(invalidRemoteUnitIdKey, invalidRemoteUnitIdFailsafe));
                    }
                    break;

                case SystemHardwareIoTypeEnum.LocalSne:
                    // Passes the whole data object because the SNE validator also fills ModuleId
                    // and overwrites Channel from the Id.
                    ValidateSneHardwareId(_data, errorMsg);
                    break;

                case SystemHardwareIoTypeEnum.LocalCan:
                    // The validators' boolean results are not used here; only the text they append
                    // to errorMsg decides whether the dialog closes.
                    ValidateCanHardwareId(_data.HardwareId, errorMsg);
                    break;

                case SystemHardwareIoTypeEnum.LocalDummy:
                    break;

                // Reached for None, that is, when no radio button was checked at click time.
                default:
                    errorMsg.AppendLine(String.Format(MessageBuilder.BuildMessage("steMsg_AddHwItemDialog_UnexpectedDataDetected",
                                                                     "Unexpected data type detected: {0} in: {1}"), 
                                                                     _data.Type, this.GetType().Name));
                    break;
            }

            log.TraceEventPL(LoggingSeverity.Verbose, "<EVENT-Logging> AddHardwareItemDialog.OkButton_Click()");
            // Data is logged after validation, so the trace shows normalized and derived values
            // such as the composed ADH Id.
            log.TraceEventPL(LoggingSeverity.Verbose, " Data: " + _data.ToString());

            if (errorMsg.Length > 0)
            {
                // On errors the dialog stays open so the user can correct the input.
                MessageDialog.Show(MessageDialog.MessageDialogType.OK, errorMsg.ToString(), String.Empty);
            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// Validates the entries in case of CAN addressing method
        /// </summary>
        /// <param name="hwId">hardawreId string</param>
        /// <param name="evaluationResult">In case of invalid input data could contain the information</param>
        /// <returns>Returns true in case of no error else false</returns>
        private bool ValidateCanHardwareId(String hwId, StringBuilder evaluationResult)
        {
            // Local CAN accepts any valid Id with one to five tokens: "1.2.3" passes, while
            // "1.2.3.4.5.6" fails.
            int tokens = ValidateHardwareId(hwId);
            if (tokens == _invalid)
            {
                evaluationResult.AppendLine(MessageBuilder.BuildMessage("steMsg_AddHwItemDialog_InvalidHwId", "Invalid hardware Id"));
                return false;
            }
            else if (tokens > 5)
            {
                evaluationResult.AppendLine(MessageBuilder.BuildMessage("steMsg_AddHwItemDialog_LocalLessThen5Tokens",
                                                                        "Invalid LOCAL hardware Id, less then 5 tokens expected"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Validates the entries in case of CAN addressing method
        /// </summary>
        /// <param name="hwId">hardawreId string</param>
        /// <param name="evaluationResult">In case of invalid input data could contain the information</param>
        /// <returns>Returns true in case of no error else false</returns>
        private bool ValidateRemoteCanHardwareId(String hwId, StringBuilder evaluationResult)
        {
            int tokens = ValidateHardwareId(hwId);
            // Remote CAN demands exactly five tokens; an invalid Id returns -1 and so also fails
            // here.
            if (tokens != 5)
            {
                evaluationResult.AppendLine(MessageBuilder.BuildMessage("steMsg_AddHwItemDialog_RemoteLessThen5Tokens",
                                                                        "Invalid REMOTE hardware Id, exact 5 tokens expected"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Validates the entries in case of SNE addressing method
        /// </summary>
        /// <param name="data">Input data</param>
        /// <param name="evaluationResult">In case of invalid input data could contain the information</param>
        /// <returns>Returns true in case of no error else false</returns>
        private bool ValidateSneHardwareId(SystemHardwareIoData data, StringBuilder evaluationResult)
        {
            // Seven tokens are required, for example "1:2-3.4-5.6.7".
            int tokens = ValidateHardwareId(data.HardwareId);
            if (tokens != 7)
            {
                evaluationResult.AppendLine(MessageBuilder.BuildMessage("steMsg_AddHwItemDialog_LessThen7Tokens",
                                                                        "Invalid hardware Id, 7 tokens expected"));
                return false;
            }
            try
            {
                // Splitting again yields the same tokens that were already range-checked. ModuleId
                // is rebuilt from the first five with normalized separators and without leading
                // zeros, so "01:2.3.4.5.6.7" gives ModuleId "1:2-3.4-5".
                String[] hwTokens = data.HardwareId.Split(_hwIdseparators, StringSplitOptions.None);
                data.ModuleId = String.Format("{0}:{1}-{2}.{3}-{4}", Convert.ToInt32(hwTokens[0]), Convert.ToInt32(hwTokens[1]),
                                                Convert.ToInt32(hwTokens[2]), Convert.ToInt32(hwTokens[3]), Convert.ToInt32(hwTokens[4]));
                // The seventh token becomes the channel and replaces the value read from
                // ChannelTextBox; the sixth token is not stored.
                data.Channel = Convert.ToInt32(hwTokens[6]);
                return true;
            }
            catch
            {
            }
            // Reached only when a conversion above throws.
            evaluationResult.AppendLine(MessageBuilder.BuildMessage("steMsg_AddHwItemDialog_InvalidHwIdAndChannelId",
                                                                    "Invalid hardware Id, invalid channelId"));
            return false;
        }

        /// <summary>
        /// Validates the entries in case of remote addressing method
        /// </summary>
        /// <param name="hwId">hardawreId string</param>
        /// <param name="evaluationResult">In case of invalid input data could contain the information</param>
        /// <returns>Returns true in case of no error else false</returns>
        private bool ValidateRemoteHardwareId(string hwId, StringBuilder evaluationResult)
        {
            int tokens = ValidateHardwareId(hwId);
            // Remote SNE accepts either the CAN layout of five tokens or the SNE layout of seven;
            // any other count, including -1, is rejected.
            switch (tokens)
            {
                case 5:     //CAN addressing
                case 7:     //SNE addressing
                    return true;

                default:
                    {
                        evaluationResult.AppendLine(MessageBuilder.BuildMessage("steMsg_AddHwItemDialog_InvalidHwId",
                                                                                "Invalid hardware Id"));
                        return false;
                    }
            }
        }
        
        /// <summary>
        /// Checks that every token of the hardware Id is a number between 0 and 65535
        /// </summary>
        /// <param name="hwId">Id string</param>
        /// <returns>Returns number of tokens or _invalid if invalid Id is detected</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Design decision")]
        private int ValidateHardwareId(string hwId)
        {
            // Null or empty input is invalid before any splitting.
            if ((hwId == null) || (hwId == String.Empty))
            {
                return _invalid;
            }
            // StringSplitOptions.None keeps empty tokens, so doubled, leading or trailing
            // separators, as in "1..2" or "-5", yield an empty token that fails conversion.
            String[] hwTokens = hwId.Split(_hwIdseparators, StringSplitOptions.None);
            for (int i = 0; i < hwTokens.Length; i++)
            {
                try
                {
                    // A non-numeric token throws and a token outside 0 to 65535 is out of range;
                    // either ends the scan with _invalid. For example, "1.70000" returns -1 and
                    // "1:2-3" returns 3.
                    int tmp = Convert.ToInt32(hwTokens[i]);
                    if ((tmp < 0) || (tmp > 65535))
                    {
                        return _invalid;
                    }
                }
                catch
                {
                    return _invalid;
                }
            }
            return hwTokens.Length;
        }
        
        /// <summary>
        /// Event handler, called after selection of the CANCEL button
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Clearing Data tells the caller the dialog was cancelled; this method does not close
            // the window itself.
            _data = null;
            log.TraceEventPL(LoggingSeverity.Verbose, "<EVENT-Logging> AddHardwareItemDialog.CancelButton_Click()");
        }

        /// <summary>
        /// Makes controls visible or invisible depending on radiobutton selection
        /// </summary>
        /// <param name="row1">Label in the first line</param>
        /// <param name="row2">Label in the second line</param>
        /// <param name="row3">Label in the third line</param>
        /// <param name="labelText">Text of label in the first line</param>
        private void setControlsVisibility(Visibility row1, Visibility row2, Visibility row3, String labelText)
        {
            // Row 1 is the hardware Id, row 2 the remote unit Id and row 3 the four ADH address
            // fields; Hidden keeps their layout space, unlike Collapsed.
            HardwareIdLabel.Content = labelText;
            HardwareIdLabel.Visibility = row1;
            HardwareIdTextBox.Visibility = row1;
            RemoteUnitIdLabel.Visibility = row2;
            RemoteUnitIdTextBox.Visibility = row2;
            LoopLabel.Visibility = row3;
            LoopTextBox.Visibility = row3;
            UnitLabel.Visibility = row3;
            UnitTextBox.Visibility = row3;
            SlotLabel.Visibility = row3;
            SlotTextBox.Visibility = row3;
            ChannelLabel.Visibility = row3;
            ChannelTextBox.Visibility = row3;
        }
    }
}
