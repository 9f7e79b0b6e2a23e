using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// View model for the serial settings user control.
    /// </summary>
    public class SerialSettingsUserControlVM : GcViewModel
    {

        public SerialSettingsUserControlVM()
            : base(true)
        {
            // The reset command replaces the analyzer's serial settings with a freshly built
            // default list. It can run only while the current settings are not valid.
            UseDefaultSettingsCommand = new DelegateCommand(
                x =>
                {
                    this.CS3Trace().Info();
                    CurrentAnalyzer.SerialSettings = GcSerialSettingList.CreateSerialInterfaceList(CurrentAnalyzer);
                    // Marking the settings valid makes the can-execute check return false, so the
                    // reset cannot be repeated.
                    ValidSerialSettings = true;
                },
                x =>
                {
                    if (! ValidSerialSettings)
                        return true;
                    else
                        return false;
                });
            // This runs after the command is assigned. The null check in UpdateVM covers any call
            // that arrives before then.
            UpdateVM();
        }

        /// <summary>
        /// Use the default settings for the serial interface - write new serial settings nodes to the configuration database.
        /// </summary>
        public DelegateCommand UseDefaultSettingsCommand { get; private set; } 

        /// <summary>
        /// Visibility of the RS port pulldown.
        /// </summary>
        private bool _isRsPortVisible;
        public bool IsRsPortVisible
        {
            get
            {
                return _isRsPortVisible;
            }
            set
            {
                SetField(ref _isRsPortVisible, value, "IsRsPortVisible");
            }
        }

        /// <summary>
        /// Visibility of the COM port pulldown.
        /// </summary>
        private bool _isComPortVisible;
        public bool IsComPortVisible
        {
            get
            {
                return _isComPortVisible;
            }
            set
            {
                SetField(ref _isComPortVisible, value, "IsComPortVisible");
            }
        }

        /// <summary>
        /// Visibility of the fixed port TextBlock.
        /// </summary>
        private bool _isFixedPortVisible;
        public bool IsFixedPortVisible
        {
            get
            {
                return _isFixedPortVisible;
            }
            set
            {
                SetField(ref _isFixedPortVisible, value, "IsFixedPortVisible");
            }
        }

        /// <summary>
        /// Visibility of the communication standard pulldown.
        /// </summary>
        private bool _isCommunicationStandardVisible;
        public bool IsCommunicationStandardVisible
        {
            get
            {
                return _isCommunicationStandardVisible;
            }
            set
            {
                SetField(ref _isCommunicationStandardVisible, value, "IsCommunicationStandardVisible");
            }
        }

        /// <summary>
        /// Visibility of the flow control pulldown.
        /// </summary>
        private bool _isFlowControlVisible;
        public bool IsFlowControlVisible
        {
            get
            {
                return _isFlowControlVisible;
            }
            set
            {
                SetField(ref _isFlowControlVisible, value, "IsFlowControlVisible");
            }
        }

        /// <summary>
        /// Are the currently active serial interface settings valid?
        /// </summary>
        private bool _validSerialSettings;
        public bool ValidSerialSettings
        {
            get
            {
                return _validSerialSettings;
            }
            set
            {
                SetField(ref _validSerialSettings, value, "ValidSerialSettings");
            }
        }
        
        /// <summary>When the database changes, make sure to update all the data. </summary>
        protected override void OnAnalyzerChanged()
        {
            // The base handler runs first, then visibility and validity are rebuilt from the new
            // analyzer.
            base.OnAnalyzerChanged();
            UpdateVM();
        }

        /// <summary>Check if any settings are available in the database, and fix the view if so. </summary>
        private void UpdateVM()
        {
            // Initialize to maximal view (all controls)
            IsFixedPortVisible = true;
            // The defaults are set first so the hardware checks below only override them. With no
            // analyzer, the fixed port, flow control and standard controls stay shown.
            IsFlowControlVisible = true;
            IsCommunicationStandardVisible = true;

            // Initialize to minimal view (no visible controls)
            IsComPortVisible = false;
            // Settings start as invalid, so the reset command is enabled unless saved settings are
            // found.
            IsRsPortVisible = false;
            ValidSerialSettings = false;

            // Check if we have a current analyzer
            if(CurrentAnalyzer != null)
            {
                // Check if we have any saved serial settings
                if(CurrentAnalyzer.SerialSettings!=null)
                    ValidSerialSettings = true;

                // Based on the hardware settings, suppress some of the controls
                if (CurrentAnalyzer.Capabilities.Capabilities.SerialInterfaceHardware == SerialInterfaceType.MicroSAM41)
                {
                    // COM hardware shows only the COM port pulldown.
                    IsFixedPortVisible = false;
                    IsCommunicationStandardVisible = false;
                    IsFlowControlVisible = false;
                    IsComPortVisible = true;
                    IsRsPortVisible = false;
                }
                else if (CurrentAnalyzer.Capabilities.Capabilities.SerialInterfaceHardware == SerialInterfaceType.MaxumPesos2)
                {
                    // RS232 hardware shows only the RS port pulldown. Any other hardware type
                    // keeps the default view.
                    IsFixedPortVisible = false;
                    IsCommunicationStandardVisible = false;
                    IsFlowControlVisible = false;
                    IsComPortVisible = false;
                    IsRsPortVisible = true;
                }
            }
            // The command's enabled state depends on ValidSerialSettings, so it is re-queried
            // after every refresh.
            if(UseDefaultSettingsCommand != null)
                UseDefaultSettingsCommand.RaiseCanExecuteChanged();
        }
    }
}
