/*
 * Collects a user name and password, with an option to remember them as defaults. On load it
 * restores the saved login from settings, where the user name and password are stored together as
 * one encrypted string split by a newline. Focus then moves to the first empty field, or to OK
 * when both are filled. Pressing OK copies the password out of the password box into the Password
 * property, sets the dialog result and writes the settings back. The password part is saved only
 * when UseAsDefault is on.
 */
using System.Windows;
using System.Windows.Input;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.CommonUtilities;
using Properties = Siemens.MelveTra.GC.PresentationLogic.BaseUserControls.Properties;

namespace Siemens.MelveTra.GC.PresentationLogic.Dialogs
{
    public partial class LoginDialog : BaseDialogNotTopMost
    {
        /// <summary>
        /// A dependency property, so it can take part in WPF data binding; its default is an empty
        /// string.
        /// </summary>
        public static readonly DependencyProperty UsernameProperty =
            DependencyProperty.Register("Username", typeof(string), typeof(LoginDialog), new UIPropertyMetadata(string.Empty));

        public string Username
        {
            get { return (string)GetValue(UsernameProperty); }
            set { SetValue(UsernameProperty, value); }
        }

        public static readonly DependencyProperty UseAsDefaultProperty =
            DependencyProperty.Register("UseAsDefault", typeof(bool), typeof(LoginDialog), new UIPropertyMetadata(false));

        public bool UseAsDefault
        {
            get { return (bool)GetValue(UseAsDefaultProperty); }
            set { SetValue(UseAsDefaultProperty, value); }
        }

        /// <summary>
        /// A plain property, because a PasswordBox's Password is not bindable. It is set from the
        /// restored settings, or from the box when OK is pressed.
        /// </summary>
        public string Password { get; private set; }

        public LoginDialog()
        {
            InitializeComponent();

            Loaded += LoginDialog_Loaded;
            OkButton.Click += OkButton_Click;
            PasswordTextBox.GotKeyboardFocus += PasswordTextBox_GotKeyboardFocus;
        }

        private void PasswordTextBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            PasswordTextBox.SelectAll();
        }

        private void LoginDialog_Loaded(object sender, RoutedEventArgs e)
        {
            // restore defaults from settings
            restoreDefaults();
            
            UsernameTextBox.SelectAll();

            // The focus handler is attached only after load, so each later focus on the dialog
            // selects the whole user name.
            GotFocus += LoginDialog_GotFocus;
            
            PasswordTextBox.SelectAll();


            // try setting focus
            if (Username == null || Username.Length == 0)
            {
                UsernameTextBox.Focus();
            }
            else if (Password == null || Password.Length == 0)
            {
            	PasswordTextBox.Focus();
            }
            else
            {
            	// With both values restored, the saved password is copied into the box and OK gets
            	// focus, so the user can confirm at once.
            	PasswordTextBox.Password = Password;
                OkButton.Focus();
            }
        }

        private void LoginDialog_GotFocus(object sender, RoutedEventArgs e)
        {
            UsernameTextBox.SelectAll();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // Password must be read here before persistDefaultValues runs, because that method
            // saves it when UseAsDefault is set.
            Password = PasswordTextBox.Password;
            DialogResult = true;
            // save settings
            persistDefaultValues();
        }

        private void persistDefaultValues()
        {
            var settingsValue = string.Empty;
            // Either branch keeps the user name. For example, user "op" with password "x" saves
            // "op\nx" when the option is on and "op\n" when it is off.
            if (UseAsDefault == true)
            {
                var mergedCredential = Username + "\n" + Password;
                settingsValue = mergedCredential;
            }
            else
            {
                var mergedCredential = Username + "\n" + string.Empty;
                settingsValue = mergedCredential;
            }
            // The combined string is encrypted before it goes to settings, and UseDefaultLogin is
            // stored beside it so restoreDefaults knows whether to use the password part.
            Properties.Settings.Default.DefaultLogin = SimpleEncryption.EncryptString(settingsValue);
            Properties.Settings.Default.UseDefaultLogin = UseAsDefault;
            Properties.Settings.Default.SaveEx();
        }

        private void restoreDefaults()
        {
            UseAsDefault = Properties.Settings.Default.UseDefaultLogin;
            
            var credentials = SimpleEncryption.DecryptString(Properties.Settings.Default.DefaultLogin);
            
            // A null or empty decrypted value leaves Username and Password unchanged.
            if (credentials != null && credentials.Length > 0)
            {
                var userNamePassword = credentials.Split('\n');

                // Only a value with exactly one newline is accepted; a stored name or password
                // containing a newline would split into more parts and be ignored.
                if (userNamePassword.Length == 2)
                {
                    Username = userNamePassword[0];
                    // The stored password is used only when the remember option is on; otherwise
                    // Password becomes empty even if one was stored.
                    if (UseAsDefault == true)
                    {
                        Password = userNamePassword[1];
                    }
                    else
                    {
                        Password = string.Empty;
                    }
                }
            }
        }
    }
}
