/*
 * A WPF dialog that asks for an application ID as text and checks it each time the text changes.
 * The check rejects an empty value, text that is not an integer, and integers already in
 * ExistingIds. It shows the reason in ErrorMessage and disables the OK button. Callers should set
 * ExistingIds before the ID changes and read GetApplicationId after the dialog returns true.
 */
using Siemens.MelveTra.GC.CommonUtilities;
using System;
using System.Collections.Generic;
using System.Windows;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{

    public partial class AddApplicationDialog : BaseDialog
    {

        /// <summary>
        /// The default "0" is not a change, so no validation runs until the value is first set.
        /// </summary>
        public static readonly DependencyProperty ApplicationIdProperty =
            DependencyProperty.Register("ApplicationId", typeof(string), typeof(AddApplicationDialog), new UIPropertyMetadata("0"));

        public string ApplicationId
        {
            get { return (string)GetValue(ApplicationIdProperty); }
            set { SetValue(ApplicationIdProperty, value); }
        }

        /// <summary>
        /// Gives null for text that int.TryParse rejects, such as "12a" or "99999999999", which
        /// overflows int.
        /// </summary>
        public int? GetApplicationId()
        {
            if (int.TryParse(ApplicationId, out var result))
                return result;
            return null;
        }

        /// <summary>
        /// While this stays null, the duplicate check is skipped and any parseable ID is accepted.
        /// </summary>
        public static readonly DependencyProperty ExistingIdsProperty =
            DependencyProperty.Register("ExistingIds", typeof(List<int>), typeof(AddApplicationDialog), new UIPropertyMetadata(null));

        public List<int> ExistingIds
        {
            get { return (List<int>)GetValue(ExistingIdsProperty); }
            set { SetValue(ExistingIdsProperty, value); }
        }

        public static readonly DependencyProperty ErrorMessageProperty =
            DependencyProperty.Register("ErrorMessage", typeof(string), typeof(AddApplicationDialog), new UIPropertyMetadata(""));

        public string ErrorMessage
        {
            get { return (string)GetValue(ErrorMessageProperty); }
            set { SetValue(ErrorMessageProperty, value); }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // Only ApplicationId changes run validation, so setting ExistingIds later does not
            // re-check the current ID.
            if (e.Property == ApplicationIdProperty)
            {
                if (string.IsNullOrEmpty(ApplicationId))
                {
                    ErrorMessage = MessageBuilder.BuildMessage("steValidation_AddApplication_ProvideApplicationId", "°Please provide an Application ID.");
                    OkButton.IsEnabled = false;
                }
                else if (!int.TryParse(ApplicationId, out var tempId))
                {
                    ErrorMessage = MessageBuilder.BuildMessage("steValidation_AddApplication_ProvideApplicationId", "°Please provide an Application ID.");
                    OkButton.IsEnabled = false;
                }
                else if (ExistingIds != null)
                {
                    if (ExistingIds.Contains(tempId))
                    {
                        ErrorMessage = MessageBuilder.BuildMessage("steValidation_AddApplication_ProvideApplicationIdAlreadyInUse", "°This ID is already in use. Please provide a different ID.");
                        OkButton.IsEnabled = false;
                    }
                    else
                    {
                        ErrorMessage = string.Empty;
                        OkButton.IsEnabled = true;
                    }
                }
                else
                {
                    ErrorMessage = string.Empty;
                    OkButton.IsEnabled = true;
                }
            }
        }

        public AddApplicationDialog()
        {
            InitializeComponent();
            // Binding the dialog to itself lets the XAML bind directly to ApplicationId and
            // ErrorMessage.
            this.DataContext = this;
            this.OkButton.Click += OkButton_Click;

            this.ApplicationIdTextBox.Focus();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // This makes ShowDialog return true, which tells the caller the ID was confirmed.
            this.DialogResult = true;
            Close();
        }
    }
}
