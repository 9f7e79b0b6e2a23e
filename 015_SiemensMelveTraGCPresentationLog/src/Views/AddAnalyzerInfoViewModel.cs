namespace Siemens.MelveTra.GC.PresentationLogic.Views
{
    using System;
    using System.Net;
    using Siemens.MelveTra.GC.CommonUtilities;
    using Siemens.MelveTra.GC.PresentationLogic.UiBase;

    /// <summary>
    /// View model of the dialog that asks for an analyzer's IP address. OK takes the address
    /// only when the text is an IPv4 address; OK and Cancel both ask the view to close through
    /// RequestClose, and Ok tells the caller which one it was.
    /// </summary>
    public class AddAnalyzerInfoViewModel : INPC
    {
        private string _addressText;
        private string _dialogTitle;

        public AddAnalyzerInfoViewModel(string ipAddress)
        {
            _addressText = ipAddress;
            OkCommand = new DelegateCommand(x => Accept(), x => ParseAddress(AddressText) != null);
            CancelCommand = new DelegateCommand(x => Close(false));
        }

        public event EventHandler RequestClose;

        public string DialogTitle
        {
            get { return _dialogTitle; }
            set { SetField(ref _dialogTitle, value, "DialogTitle"); }
        }

        public string DialogHelpKeyword { get; set; }

        public string AddressText
        {
            get { return _addressText; }
            set
            {
                SetField(ref _addressText, value, "AddressText");
                OkCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The accepted address; null until OK was given with a valid address.
        /// </summary>
        public IPAddress Address { get; private set; }

        public bool Ok { get; private set; }

        public DelegateCommand OkCommand { get; private set; }

        public DelegateCommand CancelCommand { get; private set; }

        private void Accept()
        {
            Address = ParseAddress(AddressText);
            Close(Address != null);
        }

        private void Close(bool ok)
        {
            Ok = ok;
            EventHandler handler = RequestClose;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Accepts only the dotted form with four parts, e.g. "192.168.0.10".
        /// </summary>
        private static IPAddress ParseAddress(string text)
        {
            IPAddress address;
            if (text != null && text.Split('.').Length == 4 && IPAddress.TryParse(text.Trim(), out address))
            {
                return address;
            }
            return null;
        }
    }
}
