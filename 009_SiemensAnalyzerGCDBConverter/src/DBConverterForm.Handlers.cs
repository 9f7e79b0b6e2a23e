/*
 * Lets the user pick a kind of source and target, connect each side, choose table groups, then
 * start an unload, a compare or a conversion. The source and target radio handlers recompute which
 * inputs are enabled or visible. The Connect buttons store an RtrdbConnection per side, either to
 * an analyzer address or to a local process started for a database file, and show its version,
 * port and name. Select Tables fills a panel from the source applications and
 * ConversionGroups.cfg, and Done saves the choice in _selectedapp and _selectedTables. Start
 * checks that the needed sides are connected, so connecting must come first; closing the form
 * disposes both connections and ends both local processes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Siemens.Analyzer.GC.DBUtil;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.DbFileLoader;

namespace Siemens.Analyzer.GC.DBConverter
{
    public partial class DBConverterForm : Form
    {
        /// <summary>
        /// The table groups offered by Select Tables, and the tables of those checked with Done.
        /// </summary>
        private List<GroupTables> _groupTables = new List<GroupTables>();
        /// <summary>
        /// Union of the tables of the groups checked at the last Done, without duplicates; it
        /// outlives the panel, so reopening Select Tables re-checks the groups it still fully
        /// covers.
        /// </summary>
        private List<string> _selectedTables = new List<string>();

        public DBConverterForm()
        {
            InitializeComponent();
            // Accepts "localhost" or four dot-separated groups of one to three digits; anything
            // else, including a host name or surrounding spaces, is turned away by ConnectAnalyzer
            // before any connection object is made.
            _ipRegExPattern = new Regex(@"^(localhost|\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3})$");
            label9.Text = Application.ProductVersion;
            // The target versions the converters know, for a new target database file.
            _cboTargetDBVersion.Items.AddRange(new object[] { "3.110", "3.200", "4.000", "4.100", "4.200", "4.300", "4.310", "5.000", "5.100" });
            // Setting Checked raises CheckedChanged, so both radio handlers run once here and set
            // the starting enabled and visible states.
            radioSourceIP.Checked = true;
            radioTargetIP.Checked = true;
        }

        /// <summary>
        /// Runs for the radio being unchecked as well as the one being checked; every state is
        /// recomputed from all the radios, so the order of those two calls doesn't matter.
        /// </summary>
        private void radioSource_CheckedChanged(object sender, EventArgs e)
        {
            bool file = !radioSourceIP.Checked;
            _txtSourceDBFile.Enabled = file;
            _btnSourceDBFileBrowse.Enabled = file;
            _cboIPsource.Enabled = radioSourceIP.Checked;
            // Text, Modbus and language files are loaded into the target: only a database is
            // connected as the source.
            _btnConnectSource.Enabled = radioSourceIP.Checked || radioSourceDB.Checked;
            cbxDeleteApps.Visible = radioSourceTxt.Checked;
            cbxSysIONoLoad.Visible = radioSourceTxt.Checked;
            // The emSNE options appear only for analyzer and database file sources, and are hidden
            // for text, Modbus and language files.
            _cbxemSNE.Visible = !file || radioSourceDB.Checked;
            _cbxNoemSNE.Visible = !file || radioSourceDB.Checked;
        }

        private void radioTarget_CheckedChanged(object sender, EventArgs e)
        {
            // Compare only is handled like an analyzer target: the address box is used and the
            // file browse button is disabled.
            bool analyzer = radioTargetIP.Checked || radioCompare.Checked;
            _cboIPtarget.Enabled = analyzer;
            _btnConnectTarget.Enabled = analyzer || radioTargetDB.Checked;
            _btnTargetDBFileBrowse.Enabled = !analyzer;
            _cboTargetDBVersion.Enabled = radioTargetDB.Checked;
            // An analyzer target has no file: the file named here names the log.
            if (radioTargetIP.Checked && _txtTargetDBFile.Text == string.Empty)
                _txtTargetDBFile.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "DBConverter");
        }

        /// <summary>
        /// Shared by both emSNE boxes; clearing the other box raises this handler again, but that
        /// box is then unchecked, so nothing further happens and the calls don't loop.
        /// </summary>
        private void _cbxemSNE_CheckedChanged(object sender, EventArgs e)
        {
            // Converting to and from emSNE exclude each other.
            if (sender == _cbxemSNE && _cbxemSNE.Checked)
                _cbxNoemSNE.Checked = false;
            else if (sender == _cbxNoemSNE && _cbxNoemSNE.Checked)
                _cbxemSNE.Checked = false;
        }

        private void _btnSourceDBFileBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Select Source File";
            // Only a database source gets the database filter; text, Modbus and language sources
            // all share the text filter.
            openFileDialog.Filter = radioSourceDB.Checked ? "Database files (*.amd;*.dat)|*.amd;*.dat|All files (*.*)|*.*"
                : "Text files (*.txt;*.gdb;*.csv)|*.txt;*.gdb;*.csv|All files (*.*)|*.*";
            if (openFileDialog.ShowDialog() != DialogResult.OK)
                return;

            _txtSourceDBFile.Text = openFileDialog.FileName;
            // Only a database file has its version read on browse; for example a schema version of
            // 4.3 is shown as "4.300", in the same form as the target version list.
            if (radioSourceDB.Checked)
            {
                int dbVersion = 0;
                double schemaVersion = 0;
                int hasCL = 0;
                GetDBFileVersionInfo(openFileDialog.FileName, ref dbVersion, ref schemaVersion, ref hasCL);
                _lblSourceDBVersion.Text = schemaVersion.ToString("0.000", CultureInfo.InvariantCulture);
            }
        }

        private void _btnTargetDBFileBrowse_Click(object sender, EventArgs e)
        {
            FileDialog fileDialog;
            // A database target must already exist, so an open dialog is used; other targets use a
            // save dialog, which can name a new file.
            if (radioTargetDB.Checked)
            {
                fileDialog = new OpenFileDialog();
                fileDialog.Title = "Select Target Database File";
                fileDialog.Filter = "Database files (*.amd;*.dat)|*.amd;*.dat|All files (*.*)|*.*";
            }
            else
            {
                fileDialog = new SaveFileDialog();
                fileDialog.Title = "Save Target File";
                fileDialog.Filter = "Text files (*.txt;*.gdb;*.csv)|*.txt;*.gdb;*.csv|All files (*.*)|*.*";
            }
            if (fileDialog.ShowDialog() == DialogResult.OK)
                _txtTargetDBFile.Text = fileDialog.FileName;
        }

        private void _cboTargetDBVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The empty database of each version ships in DBFiles, e.g. db05100.amd for 5.100.
            double version = double.Parse(_cboTargetDBVersion.Text, CultureInfo.InvariantCulture);
            // Choosing a version replaces any target path picked with the browse button.
            _txtTargetDBFile.Text = Path.Combine(Path.Combine(Application.StartupPath, "DBFiles"), GetDatabaseScriptFileName("db", "amd", version));
        }

        private void _btnConnectSource_Click(object sender, EventArgs e)
        {
            // The old connection is disposed first, so a side never holds two; if the new attempt
            // fails, the field is left null.
            CloseConnection(ref _sourcedbConnection);
            // Anything other than a database source goes to the analyzer path; the Connect button
            // is only enabled for those two kinds.
            _sourcedbConnection = radioSourceDB.Checked
                ? ConnectDBFile(_txtSourceDBFile.Text, ref _hSourceDBProcess, _lblSourceDBVersion, _lblSourceDBPort, _lblSourceName)
                : ConnectAnalyzer(_cboIPsource.Text, _lblSourceDBVersion, _lblSourceDBPort, _lblSourceName);
        }

        private void _btnConnectTarget_Click(object sender, EventArgs e)
        {
            CloseConnection(ref _targetdbConnection);
            _targetdbConnection = radioTargetDB.Checked
                ? ConnectDBFile(_txtTargetDBFile.Text, ref _hTargetDBProcess, _lblTargetDBVersion, _lblTargetDBPort, _lblTargetName)
                : ConnectAnalyzer(_cboIPtarget.Text, _lblTargetDBVersion, _lblTargetDBPort, _lblTargetName);
        }

        private RtrdbConnection ConnectAnalyzer(string ipAddress, Label version, Label port, Label name)
        {
            // An address that fails the pattern clears the labels, logs the message and returns
            // null without trying to connect.
            if (!_ipRegExPattern.IsMatch(ipAddress))
            {
                ShowConnection(null, "Invalid IP address: " + ipAddress, version, port, name);
                return null;
            }
            return Connect(new RtrdbConnection(ipAddress), version, port, name);
        }

        /// <summary>
        /// A database file is opened by a local database process (Windows only) and connected
        /// through it.
        /// </summary>
        private RtrdbConnection ConnectDBFile(string dbFilePath, ref Process dbProcess, Label version, Label port, Label name)
        {
            // Any earlier local process for this side is ended first, so each side runs at most
            // one; the caller has already disposed the connection that used it.
            TerminateProcess(ref dbProcess);
            LocalRtrdbProcessInfo dbProcessInfo = DbFileLoader.LoadDbFile(dbFilePath);
            dbProcess = dbProcessInfo.LocalRtrdbProcess;
            // The connection goes to localhost on the port the loader reports for the process it
            // started.
            return Connect(new RtrdbConnection("localhost", dbProcessInfo.DbPort, dbProcessInfo.PbRequired), version, port, name);
        }

        /// <summary>
        /// A false return and an exception both give null; an exception's message is added to the
        /// status text so the log shows why.
        /// </summary>
        private RtrdbConnection Connect(RtrdbConnection connection, Label version, Label port, Label name)
        {
            _tsslStatus.Text = "Connecting to " + connection.IpAddress + " ...";
            Cursor.Current = Cursors.WaitCursor;
            string error = string.Empty;
            bool connected = false;
            try
            {
                connected = connection.Connect();
            }
            catch (Exception ex)
            {
                error = ": " + ex.Message;
            }
            // The form's own cursor is put back before the result is shown, on success and on
            // failure alike.
            Cursor.Current = this.Cursor;

            if (!connected)
            {
                ShowConnection(null, "Cannot connect to " + connection.IpAddress + error, version, port, name);
                return null;
            }
            ShowConnection(connection, "Connected to " + connection.IpAddress, version, port, name);
            return connection;
        }

        /// <summary>
        /// With a null connection the version, port and name labels are cleared, so a failed
        /// connect removes what the previous connection on that side had shown.
        /// </summary>
        private void ShowConnection(RtrdbConnection connection, string status, Label version, Label port, Label name)
        {
            version.Text = connection == null ? string.Empty : connection.DbVersion;
            port.Text = connection == null ? string.Empty : connection.Port.ToString();
            // Convert.ToString gives an empty string for null or DBNull, so a missing name shows
            // as blank.
            name.Text = connection == null ? string.Empty : System.Convert.ToString(connection.ExecuteScalar("select name from system_control"));
            _tsslStatus.Text = status;
            AppendLogText(status);
        }

        /// <summary>
        /// Takes the field by ref so it is also cleared; calling it again on a closed side does
        /// nothing.
        /// </summary>
        private static void CloseConnection(ref RtrdbConnection connection)
        {
            if (connection != null)
            {
                connection.Dispose();
                connection = null;
            }
        }

        private static void TerminateProcess(ref Process process)
        {
            if (process != null)
            {
                // Kills the process only if it is still running, but always disposes and clears
                // the handle.
                if (!process.HasExited)
                    process.Kill();
                process.Dispose();
                process = null;
            }
        }

        private void _btnSelectTables_Click(object sender, EventArgs e)
        {
            // Applications are listed only while the source is connected; otherwise the list stays
            // empty.
            _lbxapplications.Items.Clear();
            if (_sourcedbConnection != null && _sourcedbConnection.IsConnected)
            {
                foreach (System.Data.DataRow row in _sourcedbConnection.CreateStaticTable("select application_id, application_name from application").Rows)
                    _lbxapplications.Items.Add(row["application_id"] + ": " + row["application_name"]);
            }

            _groupTables.Clear();
            _lvTables.Items.Clear();
            // Empty lines and lines starting with "/" or "(" are skipped; each other line goes to
            // AddGroupTables together with the reader, which may read further lines itself.
            string filename = Application.StartupPath + "\\ConversionGroups.cfg";
            if (File.Exists(filename))
            {
                using (StreamReader sr = new StreamReader(filename, Encoding.UTF8))
                {
                    while (sr.Peek() >= 0)
                    {
                        string record = sr.ReadLine().Trim();
                        if (record.Length > 0 && !record.StartsWith("/") && !record.StartsWith("("))
                            AddGroupTables(_groupTables, record, sr);
                    }
                }
            }
            // item.Index is used to index _groupTables, so this relies on one list item per group
            // in the same order; TrueForAll is true for a group with no tables, so such a group is
            // always checked.
            foreach (ListViewItem item in _lvTables.Items)
                item.Checked = _groupTables[item.Index].Tables.TrueForAll(t => _selectedTables.Contains(t));
            // A stored -1 from a Done with nothing selected passes this check and leaves the list
            // unselected.
            if (_selectedapp < _lbxapplications.Items.Count)
                _lbxapplications.SelectedIndex = _selectedapp;

            // The panel has the same bounds as the log; BringToFront keeps it above the log while
            // it is open.
            panel1.Visible = true;
            panel1.BringToFront();
        }

        private void _btnDone_Click(object sender, EventArgs e)
        {
            // The selection is rebuilt from scratch: for example, checked groups {A, B} and {B, C}
            // give A, B, C.
            _selectedapp = _lbxapplications.SelectedIndex;
            _selectedTables.Clear();
            foreach (ListViewItem item in _lvTables.CheckedItems)
            {
                foreach (string table in _groupTables[item.Index].Tables)
                {
                    if (!_selectedTables.Contains(table))
                        _selectedTables.Add(table);
                }
            }
            panel1.Visible = false;
        }

        /// <summary>
        /// Cancel keeps the stored selection, so the next opening re-checks from the last Done.
        /// </summary>
        private void _btnCancel_Click(object sender, EventArgs e)
        {
            panel1.Visible = false;
        }

        /// <summary>
        /// Only the panel's controls change; the stored selection changes only on Done.
        /// </summary>
        private void _btnUnSel_Click(object sender, EventArgs e)
        {
            _lbxapplications.ClearSelected();
            foreach (ListViewItem item in _lvTables.Items)
                item.Checked = false;
        }

        private void _btnStart_Click(object sender, EventArgs e)
        {
            // Unloading to a text or Modbus file needs a connected source database but no target
            // connection.
            bool unload = radioTargetTxt.Checked || radioTargetMod.Checked;
            // Example: a text source with an analyzer target needs only the target connected,
            // while an analyzer source with Compare only needs both.
            bool sourceDatabase = radioSourceIP.Checked || radioSourceDB.Checked || unload;
            if ((sourceDatabase && (_sourcedbConnection == null || !_sourcedbConnection.IsConnected)) ||
                (!unload && (_targetdbConnection == null || !_targetdbConnection.IsConnected)))
            {
                _tsslStatus.Text = "Connect the source and the target first";
                AppendLogText(_tsslStatus.Text);
                return;
            }
            // Unlike the connection message above, this message is shown in the status bar only
            // and is not added to the log.
            if (unload && _txtTargetDBFile.Text == string.Empty)
            {
                _tsslStatus.Text = "Select the target file first";
                return;
            }

            // For an analyzer side the address is kept in place of a path.
            _sourceDBFilePath = radioSourceIP.Checked ? _cboIPsource.Text : _txtSourceDBFile.Text;
            _targetDBFilePath = radioTargetIP.Checked || radioCompare.Checked ? _cboIPtarget.Text : _txtTargetDBFile.Text;
            _conversionErrorCount = 0;
            _conversionWarningCount = 0;
            // Start is hidden here and is not shown again anywhere in this handler.
            DisableAll();
            _btnStart.Visible = false;
            panel1.Visible = false;

            if (unload)
            {
                _saveTargetFilePath = _txtTargetDBFile.Text;
                _txtLog.Text = string.Empty;
                if (radioTargetMod.Checked)
                    UnLoadModbus();
                else
                    UnLoadDBText();
                _tsslStatus.Text = "Unload completed: " + _saveTargetFilePath;
                // The log is saved beside the target file, e.g. C:\out\db.txt gives
                // C:\out\db_log.txt.
                logFilePath = Path.Combine(Path.GetDirectoryName(_saveTargetFilePath), Path.GetFileNameWithoutExtension(_saveTargetFilePath) + "_log.txt");
                SaveLog(logFilePath);
            }
            else if (radioCompare.Checked)
            {
                _txtLog.Text = string.Empty;
                AppendLogText("Maxum Database Compare (" + label9.Text + ")\r\n" + DateTime.Now + "\r\n\r\nSource database:\r\n    " +
                    _sourceDBFilePath + "\r\n\r\nTarget database:\r\n    " + _targetDBFilePath);
                // The compare runs only when ReadConversionConfig returns true; its differences
                // are counted in _conversionWarningCount, which was reset above.
                if (ReadConversionConfig())
                {
                    _tspbProgress.Value = 0;
                    _tspbProgress.Maximum = 1;
                    CompareSourceTargetContents();
                    _tsslStatus.Text = "Compare completed with " + _conversionWarningCount + " difference(s)";
                    AppendLogText(_tsslStatus.Text);
                }
            }
            else
            {
                // A database file target is saved under a new name; the file named here is the
                // empty database it was loaded from.
                Convert(radioTargetDB.Checked ? string.Empty : _txtTargetDBFile.Text, false);
            }
        }

        private void _btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Both connections are disposed before the local database processes they used are ended.
        /// </summary>
        private void DBConverterForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            CloseConnection(ref _sourcedbConnection);
            CloseConnection(ref _targetdbConnection);
            TerminateProcess(ref _hSourceDBProcess);
            TerminateProcess(ref _hTargetDBProcess);
        }
    }

    internal static class Program
    {
        /// <summary>
        /// Windows Forms and its file dialogs need the UI thread to be a single-threaded apartment.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new DBConverterForm());
        }
    }
}
