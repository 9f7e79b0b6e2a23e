/*
 * A WPF dialog that shows a text prefix and collects an integer value, enabling its OK command
 * only while that value lies between 1 and 255. Each change to LastDigit makes the command
 * re-query CanCloseOk, and running the command sets DialogResult to true.
 */
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Microsoft.Practices.Composite.Presentation.Commands;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for AddSysDetectorConfigDialog.xaml
    /// </summary>
    public partial class AddSysDetectorConfigDialog : BaseDialog
    {
        public AddSysDetectorConfigDialog()
        {
            InitializeComponent();
        }

        public string FirstPart
        {
            get { return (string)GetValue(firstPartProperty); }
            set { SetValue(firstPartProperty, value); }
        }

        /// <summary>
        /// The default prefix comes from the property metadata and can be replaced by a binding or
        /// by the caller.
        /// </summary>
        public static readonly DependencyProperty firstPartProperty = DependencyProperty.Register("FirstPart",
             typeof(string), typeof(AddSysDetectorConfigDialog), new UIPropertyMetadata("11:128-255.0-0.7."));

        public int LastDigit
        {
            get { return (int)GetValue(LastDigitProperty); }
            set { SetValue(LastDigitProperty, value); }
        }

        public static readonly DependencyProperty LastDigitProperty = DependencyProperty.Register("LastDigit",
             typeof(int), typeof(AddSysDetectorConfigDialog), new UIPropertyMetadata(0));

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // Only LastDigit feeds IsValid, so only its changes need to refresh the OK command;
            // without this the bound button would keep its old enabled state.
            if (e.Property == LastDigitProperty)
            {
                OkCommand.RaiseCanExecuteChanged();
            }
        }

        #region Private implementation

        public DelegateCommand<object> OkCommand
        {
            get
            {
                if (_okCommand == null)
                {
                    _okCommand = new DelegateCommand<object>(CloseOk, CanCloseOk);
                }
                return _okCommand;
            }
        }

        public bool IsValid
        {
            get
            {
                // Inclusive range 1 to 255; the default 0 and values such as 256 fail, so OK
                // starts disabled.
                if (LastDigit > 0 && LastDigit <= 255)
                    return true;

                return false;
            }
        }

        void CloseOk(object o)
        {
            // Checked again because Execute can be called directly without CanExecute; setting
            // DialogResult closes a dialog opened with ShowDialog.
            if (IsValid)
            {
                this.DialogResult = true;
            }
        }
        bool CanCloseOk(object o)
        {
            return IsValid;
        }

        DelegateCommand<object> _okCommand;

        #endregion
    }
}
