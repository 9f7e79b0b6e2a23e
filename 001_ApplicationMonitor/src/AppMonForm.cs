/*
 * Loads the monitor's settings from the application config file when the form loads, shows them in
 * a rich text box and puts the assembly version in the window title. It then builds an AppMonLib
 * from those settings, passing the form itself as the last argument. LoadConfiguration must run
 * before DisplayConfiguration and before the AppMonLib constructor, since both read the fields it
 * fills. Closing the form first asks the user to confirm with an OK/Cancel prompt.
 */
using System;
using System.Windows.Forms;
using System.Configuration;
using System.Text;
using System.Reflection;

namespace ApplicationMonitor
{
    public partial class AppMonForm : Form
    {
        //Application Monitor Configuration Settings
        #region Private Attributes

        private string _sAppWorkingDirectory;
        private string _sProcessName;
        private string _sAppFileName;
        private string _sAppHeartbeatEventName;
        private string _sLogFullFilename;
        private UInt32 _uiProcessCheckPeriodMS;

        private int _iHeartbeatTimeoutMS;
 
        /// <summary>
        /// Stays null until AppMonForm_Load runs; it is created only there.
        /// </summary>
        private AppMonLib _AppMonLib;

        #endregion

        public AppMonForm()
        {
            InitializeComponent();
        }
        
        #region Private Methods

        //Load Configuration Settings from App.Config file.
        private void AppMonForm_Load(object sender, EventArgs e)
        {
            // The order matters: the fields read by the display and by the AppMonLib constructor
            // are empty until this call sets them.
            LoadConfiguration();
            
            DisplayConfiguration();

            this.Text = string.Format("Application Monitor {0}", GetVersion());
            
            _AppMonLib = new AppMonLib(_sProcessName, _sAppFileName, _sAppWorkingDirectory, _sAppHeartbeatEventName, _sLogFullFilename, 
                                        _uiProcessCheckPeriodMS, _iHeartbeatTimeoutMS, this);
        }
        
        public void LoadConfiguration()
        {            
            AppSettingsReader settingsReader = new AppSettingsReader();

            // Every key must exist in the appSettings section, because AppSettingsReader.GetValue
            // throws when a key is missing, which stops the rest of Load.
            _sAppWorkingDirectory = settingsReader.GetValue("AppWorkingDirectory", typeof(string)).ToString();
            _sProcessName = settingsReader.GetValue("ProcessName", typeof(string)).ToString();
            _sAppFileName = settingsReader.GetValue("AppFileName", typeof(string)).ToString();
            _sAppHeartbeatEventName = settingsReader.GetValue("AppHeartbeatEventName", typeof(string)).ToString();
            _sLogFullFilename = settingsReader.GetValue("LogFullFilename", typeof(string)).ToString();
            string sPollRateMS = settingsReader.GetValue("PollRateMS", typeof(string)).ToString();
            // The text must be a whole number from 0 to UInt32.MaxValue: "abc" throws
            // FormatException and "-1" throws OverflowException. The heartbeat timeout below is
            // parsed as Int32, so a negative value is accepted there.
            _uiProcessCheckPeriodMS = Convert.ToUInt32(sPollRateMS);
            string sHeartbeatTimeoutMS = settingsReader.GetValue("HeartbeatTimeoutMS", typeof(string)).ToString();
            _iHeartbeatTimeoutMS = Convert.ToInt32(sHeartbeatTimeoutMS);
        }
        
        //Display loaded settings in richtextbox
        public void DisplayConfiguration()
        {
            //Display the loaded configuration         
            StringBuilder sbConfigSettings = new StringBuilder();
            
            sbConfigSettings.AppendFormat("{0} = {1}\n", "Application Working Directory", _sAppWorkingDirectory);
            // Joins directory and file with a backslash for display only. For example, "C:\App"
            // and "mon.exe" give "C:\App\mon.exe", while a directory that already ends in a
            // backslash shows a doubled one.
            sbConfigSettings.AppendFormat("{0} = {1}{2}{3}\n", "Monitored Application Filename", _sAppWorkingDirectory, "\\", _sAppFileName);
            // The log filename is shown joined to the working directory in the same way.
            sbConfigSettings.AppendFormat("{0} = {1}{2}{3}\n", "Log Filename", _sAppWorkingDirectory, "\\", _sLogFullFilename);
            sbConfigSettings.AppendFormat("{0} = {1} milliseconds\n", "Process Check Period", _uiProcessCheckPeriodMS );
            sbConfigSettings.AppendFormat("{0} = {1} milliseconds", "Heartbeat Timeout", _iHeartbeatTimeoutMS);

            rtbConfiguration.Text = sbConfigSettings.ToString();
        }

        //Get the version of the assembly for display
        private static string GetVersion()
        {
            string sVersion = string.Empty;
            
            string sTempVersion = GetAssemblyVersion();
            
            // Returns an empty title suffix when no version text is found.
            if (sTempVersion.Length > 0)
            {
                sVersion = sTempVersion.ToString();
            }

            return sVersion;
        }

        //Get the version of the assembly
        private static string GetAssemblyVersion()
        {
            // Get the fully qualified name of the current assembly
            string s = Assembly.GetEntryAssembly().FullName;
            
            // Set the match string "Version=" and compute its length
            string sMatch = "Version=";
            int iStart = s.IndexOf(sMatch) + sMatch.Length;
            
            int iEnd = s.IndexOf(',', iStart);
            return s.Substring(iStart, iEnd - iStart);
        }

        //Form closing event.  Verify that the user wants to close.
        private void AppMonForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("Application Montior is monitoring {0}.", _sProcessName);
            builder.AppendLine();
            builder.AppendFormat("If you select [OK] application monitor will close and {0} will not be monitored.", _sProcessName);
            builder.AppendLine();
            builder.AppendFormat("If you select [Cancel] application monitor will continue.");
            DialogResult result = MessageBox.Show( builder.ToString(), "FormClosing Event", MessageBoxButtons.OKCancel);
            // Setting e.Cancel keeps the form open and monitoring, and choosing OK lets the close
            // go ahead. The prompt appears for every close request this event receives.
            if (result == DialogResult.Cancel)
            {
                e.Cancel = true;
            }
        }
        #endregion
    }
}
