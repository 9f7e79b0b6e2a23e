/*
 * Runs a Windows Forms window that keeps an editable table of analyzer entries and polls them for
 * print jobs on a timer. The entries live in a BindingList shown in the grid, mirrored index for
 * index by a list of PrintJob objects: ReadList builds the mirror at load, and the ListChanged
 * handler keeps it in step afterwards. Each polling tick signals a named wait handle and, while
 * polling is on, queues every completed job whose address passes the IP pattern onto the thread
 * pool. Print takes a table of returned rows, appends their printout bytes to the entry's report
 * file, updates the row status and can send the decoded text to the default printer. Entries and
 * the polling period persist in anlz.ini beside the executable; the file is read at startup and
 * rewritten on Save and on close.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Brimetia.PolyProvider;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using PropertyChangedEventHandler = System.ComponentModel.PropertyChangedEventHandler;
using Timer = System.Windows.Forms.Timer;

namespace SyvaDex
{
    public class MainWindow: Form, INotifyPropertyChanged
    {
        /// <summary>
        /// ---&main
        /// </summary>
        public MainWindow()
        {
            bool    eInitState;                 // False-already exists; true-new creation

            // The named event is visible to other processes by that name and starts signaled;
            // being auto-reset, each Set from the polling tick releases one waiter and then clears
            // itself, so the event acts as a periodic heartbeat.
            _ewhAppHeartbeat = new EventWaitHandle(true, EventResetMode.AutoReset, "MaxPrintClientPollEvent", out eInitState);
            _ipRegExPattern  = new Regex(@"localhost|^(?:(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$");

            Width = 800;
            Height = 500;
            Padding = new Padding(10);
            Text = String.Format("SyvaDex {0}", GetVersion(3));
            StartPosition = FormStartPosition.CenterScreen;

            Label polling = new Label();
            polling.Text = "Polling following analyzers for print jobs:";
            polling.AutoSize = true;
            polling.Dock = DockStyle.Top;

            TableLayoutPanel table = new TableLayoutPanel();
            table.RowCount = 1;
            table.ColumnCount = 2;
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.AutoSize = true;
            table.Dock = DockStyle.Fill;

            _dataGrid.AutoGenerateColumns = false;
            _dataGrid.AllowUserToAddRows = false;
            _dataGrid.Dock = DockStyle.Fill;
            _dataGrid.BackgroundColor = SystemColors.Window;
            _dataGrid.CellClick += new DataGridViewCellEventHandler(_dataGrid_CellClick);
            // The validating handler only recolors the IP cell green or red and never cancels, so
            // an invalid address is still committed; later, polling and saving skip it because
            // they test the same pattern.
            _dataGrid.CellValidating += new DataGridViewCellValidatingEventHandler(_dataGrid_CellValidating);
            table.Controls.Add(_dataGrid, 0, 0);

            DataGridViewColumn analyzerIp = new DataGridViewTextBoxColumn();
            analyzerIp.Name = "IP Address";
            analyzerIp.DataPropertyName = "IpAddress";
            analyzerIp.SortMode = DataGridViewColumnSortMode.NotSortable;
            analyzerIp.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            _dataGrid.Columns.Add(analyzerIp);

            DataGridViewColumn status = new DataGridViewTextBoxColumn();
            status.Name = "Status";
            status.DataPropertyName = "Status";
            status.SortMode = DataGridViewColumnSortMode.NotSortable;
            status.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            status.ReadOnly = true;
            _dataGrid.Columns.Add(status);

            DataGridViewColumn printerId = new DgvNumericTextBoxColumn();
            printerId.Name = "Printer ID";
            printerId.DataPropertyName = "PrinterId";
            printerId.SortMode = DataGridViewColumnSortMode.NotSortable;
            printerId.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            _dataGrid.Columns.Add(printerId);

            DataGridViewColumn print = new DataGridViewCheckBoxColumn();
            print.Name = "Print";
            print.DataPropertyName = "Print";
            print.SortMode = DataGridViewColumnSortMode.NotSortable;
            print.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            _dataGrid.Columns.Add(print);

            DataGridViewColumn totalJobs = new DataGridViewTextBoxColumn();
            totalJobs.Name = "Total Print Jobs";
            totalJobs.DataPropertyName = "TotalPrintJobCount";
            totalJobs.SortMode = DataGridViewColumnSortMode.NotSortable;
            totalJobs.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            totalJobs.ReadOnly = true;
            _dataGrid.Columns.Add(totalJobs);

            DataGridViewColumn lastRetrieved = new DataGridViewTextBoxColumn();
            lastRetrieved.Name = "Last Retrieved";
            lastRetrieved.DataPropertyName = "LastRetrieved";
            lastRetrieved.SortMode = DataGridViewColumnSortMode.NotSortable;
            lastRetrieved.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            lastRetrieved.ReadOnly = true;
            _dataGrid.Columns.Add(lastRetrieved);

            // This button column is the seventh column added, index 6, which is the index
            // _dataGrid_CellClick tests; inserting or reordering columns ahead of it changes which
            // column opens the save dialog.
            DataGridViewColumn reportFilePath = new DataGridViewButtonColumn();
            reportFilePath.Name = "Report File Path";
            reportFilePath.DataPropertyName = "ReportFilePath";
            reportFilePath.SortMode = DataGridViewColumnSortMode.NotSortable;
            reportFilePath.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            reportFilePath.MinimumWidth = 100;
            _dataGrid.Columns.Add(reportFilePath);

            FlowLayoutPanel buttonPanel = new FlowLayoutPanel();
            buttonPanel.FlowDirection = FlowDirection.TopDown;
            buttonPanel.Padding = new Padding(5, 0, 0, 0);
            buttonPanel.AutoSize = true;
            buttonPanel.Dock = DockStyle.Fill;
            table.Controls.Add(buttonPanel, 1, 0);

            Button btnHalt = new Button();
            btnHalt.Text = "Stop All";
            btnHalt.AutoSize = true;
            btnHalt.Margin = new Padding(0);
            // This button is wired to btnStart_Click, which flips _pollingPrintJobs and swaps this
            // label between Stop All and Start All; the initial text matches the flag's initial
            // value of true.
            btnHalt.Click += new EventHandler(btnStart_Click);
            buttonPanel.Controls.Add(btnHalt);

            Button btnAdd = new Button();
            btnAdd.Text = "Add";
            btnAdd.AutoSize = true;
            btnAdd.Margin = new Padding(0, 5, 0, 0);
            btnAdd.Click += new EventHandler(btnAdd_Click);
            buttonPanel.Controls.Add(btnAdd);

            Button btnDelete = new Button();
            btnDelete.Text = "Delete";
            btnDelete.AutoSize = true;
            btnDelete.Margin = new Padding(0, 5, 0, 0);
            btnDelete.Click += new EventHandler(btnDelete_Click);
            buttonPanel.Controls.Add(btnDelete);

            Button btnSave = new Button();
            btnSave.Text = "Save";
            btnSave.AutoSize = true;
            btnSave.Margin = new Padding(0, 5, 0, 0);
            btnSave.Click += (s, o) =>
            {
                WriteList();
            };
            buttonPanel.Controls.Add(btnSave);

            Button btnClose = new Button();
            btnClose.Text = "Exit";
            btnClose.AutoSize = true;
            btnClose.Margin = new Padding(0, 5, 0, 0);
            btnClose.Click += (o, s) => Close();
            buttonPanel.Controls.Add(btnClose);

            Label lblInstructions = new Label();
            lblInstructions.Text = "Add a new analyzer by clicking the Add button.\n";
            lblInstructions.Text += "Delete an analyzer by selecting the analyzer and clicking the Delete button.\n";
            lblInstructions.Text += "Edit an analyzer property by typing over the associated table cell.\n";
            lblInstructions.Text += "There may be multiple entries per analyzer.";
            lblInstructions.AutoSize = true;
            lblInstructions.Dock = DockStyle.Bottom;

            Controls.Add(table);
            Controls.Add(polling);
            Controls.Add(lblInstructions);
            
            // The list is loaded before ListChanged is subscribed, so loaded entries raise no
            // ItemAdded; ReadList therefore builds the matching PrintJob list itself.
            ReadList();
            _dataGrid.DataSource = _analyzerInfoList;
            _analyzerInfoList.ListChanged += new ListChangedEventHandler(_analyzerInfoList_ListChanged);

            // Seconds are converted to timer milliseconds, so the default of 30 gives 30000; this
            // also applies any poll= value read from the file.
            _dbPollingTimer.Interval = AnalyzerPollingRateS * 1000;
            _dbPollingTimer.Tick += new EventHandler(_dbPollingTimer_Tick);
            _dbPollingTimer.Enabled = true;

            _statusStrip.Dock = DockStyle.Bottom;
            _tsslGcMemory.AutoToolTip = true;
            _tsslGcMemory.ToolTipText = "Total bytes allocated in managed memory. Click to force garbage collection.";
            _tsslGcMemory.Click += new EventHandler(_tsslGcMemory_Click);
            _statusStrip.ShowItemToolTips = true;
            _statusStrip.Items.Add(_tsslGcMemory);
            Controls.Add(_statusStrip);

            _memoryTimer = new Timer();
            _memoryTimer.Interval = 1000;
            _memoryTimer.Tick += new EventHandler(_memoryTimer_Tick);
            _memoryTimer.Enabled = true;
        }

        /// <summary>
        /// ---&MainWindow_Shown
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Runs one tick as soon as the window appears, so the first poll does not wait a full
            // interval.
            _dbPollingTimer_Tick(_dbPollingTimer, new EventArgs());
        }

        /// <summary>
        /// ---&MainWindow_FormClosed
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Saves the table whatever the close reason, then records that reason in the error
            // log.
            WriteList();
            string message = string.Format("SyvaDex window is closed by {0}", e.CloseReason);
            LogToFile(message);

            base.OnFormClosed(e);
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            // Only the flag changes; the polling timer keeps running, so the heartbeat is still
            // signaled while jobs are stopped.
            if( _pollingPrintJobs )
            {
                _pollingPrintJobs = false;
                btn.Text = "Start All";
            }
            else
            {
                _pollingPrintJobs = true;
                btn.Text = "Stop All";
            }

        }

        /// <summary>
        /// ---&_dbPollingTimer_Tick
        /// </summary>
        private void _dbPollingTimer_Tick(Object sender, EventArgs e)
        {
            try
            {
                // The heartbeat is set on every tick, before the polling check, and any exception
                // from Set is swallowed so job polling still runs.
                _ewhAppHeartbeat.Set();
            }
            catch
            {
            }

            if( _pollingPrintJobs )
            {
                foreach (PrintJob printJob in _printJobList)
                {
                    if (_ipRegExPattern.IsMatch(printJob.IpAddress))
                    {
                        // Only jobs reporting Completed are queued, so a job still running from an
                        // earlier tick is skipped rather than started a second time.
                        if (printJob.Completed) ThreadPool.QueueUserWorkItem(new WaitCallback(printJob.Start));
                    }
                }
            }
        }

        /// <summary>
        /// ---&_dataGrid_CellClick
        /// </summary>
        private void _dataGrid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Ignore header cell clicks
            if (e.RowIndex >= 0)
            {
                // is report file button cell
                if (e.ColumnIndex == 6)
                {
                    // The row's bound item is the AnalyzerInfo at the same index in
                    // _analyzerInfoList.
                    AnalyzerInfo analyzerInfo = _dataGrid.Rows[e.RowIndex].DataBoundItem as AnalyzerInfo;

                    SaveFileDialog sfdReportFile = new SaveFileDialog();
                    sfdReportFile.Title = "Save Report To Text File";
                    // An existing report path seeds the dialog's folder and file name; otherwise a
                    // name is built as Report_<ip>_<yyyy-MM-dd_HH-mm-ss>.txt from the row's
                    // address and the current time.
                    if (analyzerInfo.ReportFilePath.Length > 0)
                    {
                        sfdReportFile.InitialDirectory = Path.GetDirectoryName(analyzerInfo.ReportFilePath);
                        sfdReportFile.FileName = Path.GetFileName(analyzerInfo.ReportFilePath);
                    }
                    else
                    {
                        sfdReportFile.FileName = string.Format("Report_{0}_{1}.txt", analyzerInfo.IpAddress, DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
                    }
                    sfdReportFile.DefaultExt = "txt";
                    sfdReportFile.Filter = "Text File (*.txt)|*.txt|All Files (*.*)|*.*";
                    sfdReportFile.ValidateNames = true;
                    sfdReportFile.OverwritePrompt = true;
                    if (sfdReportFile.ShowDialog() == DialogResult.OK)
                    {
                        // The chosen path is set directly on the bound entry, and CommitEdit then
                        // commits any edit pending in the grid.
                        analyzerInfo.ReportFilePath = sfdReportFile.FileName;
                        _dataGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
                    }
                }
            }
        }

        /// <summary>
        /// ---&_dataGrid_CellValidating
        /// </summary>
        private void _dataGrid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            string value = e.FormattedValue.ToString();

            string columnName = _dataGrid.Columns[e.ColumnIndex].Name;
            if (columnName == "IP Address")
            {
                if (_ipRegExPattern.IsMatch(value))
                    _dataGrid[e.ColumnIndex, e.RowIndex].Style.ForeColor = Color.Green;
                else
                    _dataGrid[e.ColumnIndex, e.RowIndex].Style.ForeColor = Color.Red;
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            int defaultPrinterId = 1;
            // A new entry starts with an empty address and printer ID 1; the empty address fails
            // the IP pattern, so it is neither polled nor saved until edited.
            AnalyzerInfo analyzerInfo = new AnalyzerInfo(string.Empty, defaultPrinterId);
            // Adding to the BindingList raises ItemAdded, and the handler inserts the PrintJob at
            // this index.
            _analyzerInfoList.Add(analyzerInfo);
            // Row Count - 1, column 0 is the IP Address cell of the row just added.
            _dataGrid.SetAndEditCurrentCell(_analyzerInfoList.Count - 1, 0);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (_dataGrid.CurrentRow != null)
            {
                int currentRowIndex = _dataGrid.CurrentRow.Index;
                // RemoveAt raises ItemDeleted, and the ListChanged handler then removes the
                // PrintJob at the same index, keeping both lists aligned.
                _analyzerInfoList.RemoveAt(currentRowIndex);
            }
        }

        /// <summary>
        /// ---&_analyzerInfoList_ListChanged
        /// </summary>
        private void _analyzerInfoList_ListChanged(Object sender, ListChangedEventArgs e)
        {
            AnalyzerInfo analyzerInfo = null;
            PrintJob printJob = null;

            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    analyzerInfo = _analyzerInfoList[e.NewIndex];
                    // Inserting at NewIndex, not appending, keeps _printJobList[i] paired with
                    // _analyzerInfoList[i].
                    printJob = new PrintJob(analyzerInfo.IpAddress, -1, analyzerInfo.PrinterId, this);
                    _printJobList.Insert(e.NewIndex, printJob);
                    break;
                case ListChangedType.ItemChanged:
                    analyzerInfo = _analyzerInfoList[e.NewIndex];
                    printJob = _printJobList[e.NewIndex];
                    // Only IpAddress and PrinterId are copied to the job; changes to Status,
                    // Print, ReportFilePath and the other properties leave the job untouched, and
                    // other change kinds are ignored.
                    switch(e.PropertyDescriptor.Name)
                    {
                        case "IpAddress":
                            printJob.IpAddress = analyzerInfo.IpAddress;
                            break;
                        case "PrinterId":
                            printJob.PrinterId = analyzerInfo.PrinterId;
                            break;
                    }
                    break;
                case ListChangedType.ItemDeleted:
                    _printJobList.RemoveAt(e.NewIndex);
                    break;
            }
        }

        /// <summary>
        /// ---&_memoryTimer_Tick
        /// </summary>
        private void _memoryTimer_Tick(Object sender, EventArgs e)
        {
            long size = GC.GetTotalMemory(false);
            // Integer division truncates to whole kilobytes, so 5,300,000 bytes shows as 5175 kB.
            size /= 1024;
            _tsslGcMemory.Text = string.Format("{0} kB", size);
        }

        /// <summary>
        /// ---&_tsslGcMemory_Click
        /// </summary>
        private void _tsslGcMemory_Click(Object sender, EventArgs e)
        {
            // Forces a collection of all generations; the label shows the new total on the next
            // one-second memory tick.
            GC.Collect();
        }

        /// <summary>
        /// ---&PrintDocument_PrintPage
        /// </summary>
        private void PrintDocument_PrintPage(Object sender, PrintPageEventArgs e)
        {
            float  linesPerPage       = 0;
            float  yPos               = 0;
            int    count              = 0;
            float  leftMargin         = e.MarginBounds.Left;
            float  topMargin          = e.MarginBounds.Top;
            Font   printFont          = new Font("Arial", 8);

            // Calculate the number of lines per page
            linesPerPage = e.MarginBounds.Height / printFont.GetHeight(e.Graphics);

            // Print the page text
            if (!string.IsNullOrEmpty(_page))
            {
                // count stays 0, so yPos equals the top margin and the whole of _page is drawn in
                // one call from the top-left margin corner; HasMorePages is never set, so each
                // PrintDocument prints one page.
                yPos = topMargin + (count * printFont.GetHeight(e.Graphics));
                e.Graphics.DrawString(_page, printFont, Brushes.Black, leftMargin, yPos, new StringFormat());
            }
        }

        private string ByteArrayToString(byte[] input)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            // Decodes the printout bytes as UTF-8; with this encoder, invalid byte sequences
            // become replacement characters instead of throwing.
            return encoding.GetString(input);
        }

        private void ReadList()
        {
            string iniFilePath = Application.StartupPath + "\\anlz.ini";
            if (File.Exists(iniFilePath))
            {
                string anlzLine;
                using (FileStream fs = File.OpenRead(iniFilePath))
                {
                    using (StreamReader reader = new StreamReader(fs, Encoding.UTF8))
                    {
                        // Peek returns -1 at end of stream, which ends the loop.
                        while (reader.Peek() > 0)
                        {
                            anlzLine = reader.ReadLine().Trim();
                            if (anlzLine.StartsWith("poll="))
                            {
                                // Going through the property setter also resets the polling timer
                                // interval and runs a tick; int.Parse throws on a non-numeric
                                // value, and nothing here catches it.
                                AnalyzerPollingRateS = int.Parse(anlzLine.Substring(5));
                            }
                            else if (anlzLine.Length > 0)
                            {
                                // Fields missing from a short line read as empty. A comma inside
                                // the file path shifts every later field.
                                string[] line = (anlzLine + ",,,,").Split(','); // ipAddress,printerId,printerName,filePath,Print

                                string ipAddress = line[0];
                                int printerId = 1;
                                // TryParse sets the out value to 0 when it fails, so a missing or
                                // non-numeric printer ID loads as 0 rather than the initial 1.
                                int.TryParse(line[1], out printerId);          // convert string to int
                                // The third field is not read; the print flag is read by
                                // bool.TryParse, which accepts True or False in any letter case
                                // and gives false otherwise.
                                AnalyzerInfo analyzerInfo = new AnalyzerInfo(line[0], printerId);
                                analyzerInfo.ReportFilePath = line[3];
                                bool print = false;
                                bool.TryParse(line[4], out print);      //convert string to bool
                                analyzerInfo.Print = print;
                                _analyzerInfoList.Add(analyzerInfo);
                            }
                        }
                    }
                }

                // Builds one PrintJob per loaded entry in the same order, so both lists line up by
                // index; a tick fired earlier by a poll= line found this list still empty.
                foreach (AnalyzerInfo analyzerInfo in _analyzerInfoList)
                {
                    PrintJob printJob = new PrintJob(analyzerInfo.IpAddress, -1, analyzerInfo.PrinterId, this);
                    _printJobList.Add(printJob);
                }
            }
        }

        private void WriteList()
        {
            string iniFilePath = Application.StartupPath + "\\anlz.ini";
            // FileMode.Create truncates any existing file, so the file holds only what this call
            // writes.
            using (FileStream fs = new FileStream(iniFilePath, FileMode.Create, FileAccess.Write))
            {
                using (StreamWriter writer = new StreamWriter(fs))
                {
                    string aLine;
                    foreach (AnalyzerInfo analyzerInfo in _analyzerInfoList)
                    {
                        // Entries whose address fails the IP pattern, such as a freshly added
                        // blank row, are dropped from the saved file.
                        if (_ipRegExPattern.IsMatch(analyzerInfo.IpAddress))
                        {
                            // Writes ip,printerId,,reportPath,Print with an empty third field;
                            // bool.ToString gives True or False, which ReadList parses back.
                            aLine = analyzerInfo.IpAddress + "," + analyzerInfo.PrinterId.ToString() + ",," + analyzerInfo.ReportFilePath + "," + analyzerInfo.Print.ToString();
                            writer.Write(aLine + Environment.NewLine);
                        }
                    }

                    // Write polling period to end of file
                    writer.Write("poll=" + AnalyzerPollingRateS + Environment.NewLine);
                }
            }
        }

        /// <summary>
        ///    ---&GetVersion
        /// </summary>
        private static string GetVersion(int versionNumberCount)
        {
            // Takes at most four dotted parts, and only as many as versionNumberCount asks for; a
            // part that is not an integer becomes 0, so 1.x.3 with a count of 3 gives 1.0.3.
            string version = string.Empty;
            string assemblyVersion = GetAssemblyVersion();
            string[] parts = assemblyVersion.Split('.');
            if( parts.Length > 0 )
            {
                int iValue = 0;
                try
                {
                    iValue = Int32.Parse(parts[0]);
                }
                catch
                {
                }
                version = iValue.ToString();
            }
            // A count of 1 or less stops after the first part; asking for more parts than exist
            // just returns the parts present.
            if( parts.Length > 1 && versionNumberCount > 1 )
            {
                int iValue = 0;
                try
                {
                    iValue = Int32.Parse(parts[1]);
                }
                catch
                {
                }
                version += "." + iValue.ToString();
            }
            if( parts.Length > 2 && versionNumberCount > 2 )
            {
                int iValue = 0;
                try
                {
                    iValue = Int32.Parse(parts[2]);
                }
                catch
                {
                }
                version += "." + iValue.ToString();
            }
            if( parts.Length > 3 && versionNumberCount > 3 )
            {
                int iValue = 0;
                try
                {
                    iValue = Int32.Parse(parts[3]);
                }
                catch
                {
                }
                version += "." + iValue.ToString();
            }
            return version;
        }

        /// <summary>
        /// ---&GetAssemblyVersion
        /// </summary>
        private static string GetAssemblyVersion()
        {
            string name, value, versionString;
            int nameIndex, valueIndex, valueEnd;
            // The entry assembly's full name has the form Name, Version=a.b.c.d, Culture=..., so
            // the version is the text between Version= and the next comma.
            versionString = System.Reflection.Assembly.GetEntryAssembly().FullName;
            name = "Version=";
            nameIndex = versionString.IndexOf(name);
            valueIndex = nameIndex + name.Length;
            valueEnd = versionString.IndexOf(',', valueIndex);
            value = versionString.Substring(valueIndex, valueEnd - valueIndex);
            return value;
        }

        /// <summary>
        /// ---&LogToFile
        /// </summary>
        internal static void LogToFile(string message)
        {
            string filePath = Application.StartupPath + "\\ErrorLog.txt";
            try
            {
                if (File.Exists(filePath))
                {
                    FileInfo fileInfo = new FileInfo(filePath);
                    // The limit is 65535 KB, 67,107,840 bytes; once the file is larger it is
                    // deleted before the append, so the log restarts from empty.
                    int maxSizeInKs = 65535;
                    if (fileInfo.Length > (maxSizeInKs * 1024))
                    {
                        File.Delete(filePath);
                    }
                }
                StreamWriter sw = File.AppendText(filePath);
                // Each entry is the local time, a tab and the message, followed by a blank line.
                sw.WriteLine(DateTime.Now + "\t" + message);
                sw.WriteLine();
                sw.Close();
            }
            catch (Exception ex)
            {
                // Logging failures go only to debug output, so callers never see an exception from
                // here.
                Debug.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// ---&Print
        /// </summary>
        internal bool Print(string ipAddress, int printerId, System.Data.DataTable printjob)
        {
            bool     results      = false;

            // Get anlyzer
            AnalyzerInfo analyzerInfo = _analyzerInfoList.FirstOrDefault(p => p.IpAddress == ipAddress && p.PrinterId == printerId);
            // Matches on both address and printer ID and takes the first such entry; with no match
            // the method returns false and no status changes.
            if( analyzerInfo != null )
            {
                // Test for null or empty
                if (printjob != null)
                {
                    if (printjob.Rows.Count > 0)
                    {
                        // An empty report path leaves the rows unprocessed and shows No File; a
                        // null table shows Error and an empty one No jobs.
                        if (analyzerInfo.ReportFilePath.Length > 0)
                        {
                            // The status, running total and time are updated before the file
                            // write, so they change even if the write then fails.
                            analyzerInfo.Status = string.Format("{0} jobs", printjob.Rows.Count);
                            analyzerInfo.TotalPrintJobCount += printjob.Rows.Count;
                            analyzerInfo.LastRetrieved = DateTime.Now;
                            try
                            {
                                // FileMode.Append creates the report file if needed and adds each
                                // job's raw bytes after any earlier contents, with no separator
                                // between jobs.
                                using (FileStream fs = new FileStream(analyzerInfo.ReportFilePath, FileMode.Append, FileAccess.Write))
                                {
                                    using (BinaryWriter writer = new BinaryWriter(fs))
                                    {
                                        foreach (System.Data.DataRow row in printjob.Rows)
                                        {
                                            if (!row.IsNull("printout"))
                                            {
                                                byte[] printItem = (byte[])row["printout"];
                                                writer.Write(printItem);

                                                // _page is shared with PrintDocument_PrintPage,
                                                // which reads it while Print() runs, so it must be
                                                // set before each print call; it ends holding the
                                                // last row's text.
                                                _page = ByteArrayToString(printItem);
                                                if (analyzerInfo.Print && _page != null)
                                                {
                                                    PrintDocument _printDocument = new PrintDocument();
                                                    _printDocument.PrintPage += new PrintPageEventHandler(PrintDocument_PrintPage);
                                                    // One PrintDocument is printed per non-null printout
                                                    // row when the entry's Print flag is on.
                                                    _printDocument.Print();
                                                }
                                            }
                                        }
                                        writer.Close();
                                        // true is returned only when every row was written without
                                        // an exception; any exception is logged and leaves the
                                        // result false.
                                        results = true;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                string message = "Exception\r\n" + ex.ToString();
                                LogToFile(message);
                            }
                        }
                        else
                        {
                            analyzerInfo.Status = "No File";
                        }
                    }
                    else
                    {
                        analyzerInfo.Status = "No jobs";
                    }
                }
                else
                {
                    analyzerInfo.Status = "Error";
                }
            }

            return results;
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Within the shown code only the AnalyzerPollingRateS setter raises this event.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion INotifyPropertyChanged Members

        #region Fields     

        /// <summary>
        /// Grid data source; index i here always pairs with index i in _printJobList, which the
        /// ListChanged handler and ReadList maintain.
        /// </summary>
        private BindingList<AnalyzerInfo> _analyzerInfoList = new BindingList<AnalyzerInfo>();
        private List<PrintJob> _printJobList = new List<PrintJob>();

        private EventWaitHandle _ewhAppHeartbeat = null;
        /// <summary>
        /// Polling period in seconds, overwritten by a poll= line in anlz.ini.
        /// </summary>
        private int _analyzerPollingRateS = 30;
	    public int AnalyzerPollingRateS
	    {
		    get { return _analyzerPollingRateS; }
		    set 
            {
                // Setting the same value does nothing, so it neither raises PropertyChanged nor
                // runs an extra tick.
                if (value != _analyzerPollingRateS)
                { 
                    _analyzerPollingRateS = value;
                    OnPropertyChanged("AnalyzerPollingRateS"); 

                    bool bEnabled = _dbPollingTimer.Enabled;
                    // The timer is stopped while its interval changes and then returns to its
                    // earlier enabled state; Windows Forms timers reject intervals below 1 ms, so
                    // a value of 0 throws here.
                    _dbPollingTimer.Enabled = false;
                    _dbPollingTimer.Interval = (_analyzerPollingRateS * 1000);
                    _dbPollingTimer.Enabled = bEnabled;
                    // An immediate tick means a new period takes effect now instead of after the
                    // next full interval.
                    _dbPollingTimer_Tick(_dbPollingTimer, new EventArgs());
                }
            }
	    }

        /// <summary>
        /// Gates only the queueing of print jobs in the polling tick, toggled by the Stop All and
        /// Start All button.
        /// </summary>
        private bool _pollingPrintJobs = true;

        private DataGridView _dataGrid = new DataGridViewWithRowNumber();
        private Timer _dbPollingTimer = new Timer();

        /// <summary>
        /// Text of the printout currently being printed, set in Print and read by the PrintPage
        /// handler.
        /// </summary>
        private string _page = string.Empty;

        /// <summary>
        /// Shared by polling, cell validation and saving, so an address gets the same accept or
        /// reject result in all three places.
        /// </summary>
        private Regex _ipRegExPattern = null;
        
        private StatusStrip _statusStrip = new StatusStrip();
        private ToolStripStatusLabel _tsslGcMemory = new ToolStripStatusLabel();
        private Timer _memoryTimer = new Timer();

        #endregion Fields
    }
}
