/*
 * Shows the current SwKey license state and lets the user enter and test a new installation key.
 * Typing in the key box enables the check button and clears the valid-license flag. Checking runs
 * the key test; on success it stores the key, lists the returned messages on a green background
 * and reloads the displayed license data. A failed test shows the test's text, or a fallback
 * message, on a pink background.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Siemens.MelveTra.Common.SwKeyDotNet;

using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.PresentationLogic.Dialogs
{
    public partial class LicenseDialog : BaseDialogNotTopMost
    {
        public LicenseDialog()
        {
            InitializeComponent();
            DisplayLicenseInformation();
        }

        private bool HasValidLicence
        {
            get;
            set;
        }

        private void DisplayLicenseInformation()
        {
            // HasValidLicence is refreshed from SwKeyTest each time the data is reloaded,
            // including after a successful key update.
            HasValidLicence = SwKeyTest.HasValidLicense();
            var licenseDialogData = SwKeyTest.GetCurrentState();
            ContentGrid.DataContext = licenseDialogData;
            // The serial number row is supported only when the current state asks for details.
            if (!licenseDialogData.ShowDetails)
            {
                RowSerialNo.Supported = false;
            }
            else
            {
                RowSerialNo.Supported = true;
            }

            LicenceStateTextBox.Text = licenseDialogData.StateInfo;
            LicensedToTextBox.Text = licenseDialogData.Licensee;
            SerialNumberTextBox.Text = licenseDialogData.SerialNumber;
        }

        private void InstKeyTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The null check keeps the handler from failing if it runs before CheckButton has been
            // assigned.
            if (CheckButton != null)
            {
                CheckButton.IsEnabled = true;
                HasValidLicence = false;
            }
        }

        private void CheckButton_Click(object sender, RoutedEventArgs e)
        {
            // Only the first line of the key box is tested.
            CheckLicense(InstKeyTextBox.GetLineText(0));
        }

        private void CheckLicense(string key)
        {
            string serialNumber;
            var result = SwKeyTest.TestLicenseKey(key, out serialNumber);
            if (result == SwKeyTest.LicenseTestResults.Ok)
            {
                // update serial number
                var messages = SwKeyTest.UpdateLicenseKey(key);
                OutputTextBox.Background = Brushes.LightGreen;
                var sb = new StringBuilder();
                foreach (var msg in messages)
                {
                    sb.AppendLine(msg);
                }
                OutputTextBox.Text = sb.ToString();
                DisplayLicenseInformation();
            }
            else
            {
                OutputTextBox.Background = Brushes.LightPink;
                // On failure the out serialNumber holds the text to show; when it is empty, a
                // message built from the caption key with "Key is invalid" as its default takes
                // its place.
                if (string.IsNullOrEmpty(serialNumber))
                {
                    serialNumber = MessageBuilder.BuildMessage("steCaption_LicenseDialog_KeyInvalid", "Key is invalid");
                }
                OutputTextBox.Text = serialNumber;
            }
        }

        private void InstKeyTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            InstKeyTextBox.SelectAll();
        }
    }
}
