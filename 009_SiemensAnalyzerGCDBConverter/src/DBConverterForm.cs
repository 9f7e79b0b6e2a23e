/*
 * Partial Windows Forms class that declares the converter window's controls, its helper process
 * handles, its conversion state and a native call for reading version details from a database
 * file. It also releases the component container when the form is disposed.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using Brimetia.PolyProvider;

namespace Siemens.Analyzer.GC.DBConverter
{
    /// <summary>
    /// The user interface for the database conversion utility.
    /// </summary>
    public partial class DBConverterForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Container for designer components, released in Dispose.
        /// </summary>
        private IContainer components;

        private Label label1;
        private TextBox _txtSourceDBFile;
        private Button _btnSourceDBFileBrowse;
        private Button _btnStart;
        private Button _btnExit;
        private Label label3;
        private Label _lblSourceDBVersion;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel _tsslStatus;
        private ToolStripProgressBar _tspbProgress;
        private Button _btnTargetDBFileBrowse;
        private ComboBox _cboTargetDBVersion;
        private Label label2;
        private Panel panel1;
        private TextBox _txtLog;
        private Label label5;
        private Label label7;
        private Label _lblSourceDBPort;
        private Label _lblTargetDBPort;
        private RadioButton radioSourceLang;
        private RadioButton radioSourceTxt;
        private RadioButton radioSourceDB;
        private GroupBox groupBox1;
        private RadioButton radioSourceMod;
        private GroupBox groupBox2;
        private RadioButton radioTargetMod;
        private RadioButton radioTargetTxt;
        private RadioButton radioTargetDB;
        private Button _btnSelectTables;
        private RadioButton radioTargetIP;
        private ListBox _lbxapplications;
        private Label _lblapplications;
        private Label _lbltables;
        private ListView _lvTables;
        private Button _btnDone;
        private Button _btnCancel;
        private RadioButton radioSourceIP;
        private ToolTip toolTip1;
        private Label _lblTargetDBVersion;
        private Button _btnConnectSource;
        private Button _btnConnectTarget;
        private TextBox _txtTargetDBFile;
        private Label label6;
        private CheckBox _cbxViewCompare;
        private RadioButton radioCompare;
        private Label label4;
        private Button _btnUnSel;
        private Label label9;
        private Label label11;
        private CheckBox cbxSysIONoLoad;
        private CheckBox cbxDeleteApps;
        private ComboBox _cboIPsource;
        private ComboBox _cboIPtarget;
        private Label _lblSourceName;
        private Label _lblTargetName;
        private HelpProvider helpProvider1;
        private CheckBox _cbxemSNE;
		private CheckBox _cbxNoemSNE;
        private Process _hSourceDBProcess;
        private Process _hTextDBProcess;
        private Process _hTargetDBProcess;
        /// <summary>
        /// Both tables start null, so readers must check for null before use.
        /// </summary>
        public DataTable alarmsdt = null;
        public DataTable screentextdt = null;

        /// <summary>
        /// Starts null until assigned, so any match attempted before then throws
        /// NullReferenceException.
        /// </summary>
        private Regex _ipRegExPattern;
        /// <summary>
        /// Error and warning counters start at zero.
        /// </summary>
        private int _conversionErrorCount;
        private int _conversionWarningCount;
        private bool _isAlarm = false;
        /// <summary>
        /// A value of -1 marks that no application is selected, matching the ListBox convention of
        /// -1 for no selection.
        /// </summary>
        private int _selectedapp = -1;

        /// <summary>
        /// The native function returns an int status and writes its results into the three ref
        /// arguments. Callers must initialise those arguments before the call. With no CharSet
        /// given, the path is marshalled as an ANSI string.
        /// </summary>
        [DllImport("AMDFileInfo.dll", EntryPoint = "GetDBFileVersionInfo")]
        public static extern int GetDBFileVersionInfo(
          string amdFilePath,
          ref int dbVersion, ref double schemaVersion, ref int hasCL);

        /// <summary>
        /// This follows the standard dispose pattern.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing is true, because on the
            // finalizer path they may already be gone. The null check covers a form with no
            // container.
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }
    }
}
