/*
 * Runs formula tests against a live application: test rows are read from a local OLE DB database
 * into a grid, and their formulas and starting values are written into the result table of one
 * application and stream. The stream is then flagged for evaluation. Results are checked later,
 * not inside the click handler. They are checked when the shared stream table reports that
 * triggerformula changed to 0 or 2. CheckResults then compares each row's expectation with result
 * buffers, the appao and appdo tables, application mode or the alarm log. It writes Pass or Fail
 * into the grid and into a log file. loadDataGrid must have filled the static data table and the
 * grid before DoTest or CheckResults run, because both read rows from them.
 */
namespace Siemens.Analyzer.Formula
{
    using Siemens.MelveTra.GC.DbAccess;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.OleDb;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Window that drives one lettered test set at a time; grid cells 2 to 5 of each row are read
    /// as formula, application_id, stream_id and result_index when commands are built.
    /// </summary>
    public class FormTest : Form
    {
        private IContainer components = null;
        /// <summary>
        /// Rows of the currently loaded test set, replaced on every loadDataGrid call and bound to
        /// the grid, so edits to it show on screen.
        /// </summary>
        public static System.Data.DataTable data = null;
        public static int autotestindex = 0;
        /// <summary>
        /// Connection opened once in the constructor and reused by every loadDataGrid call.
        /// </summary>
        public static OleDbConnection database;
        private DataGridView dataGridView1;
        /// <summary>
        /// Test letters walked in order by DoAutoTest; they match the combo box items.
        /// </summary>
        private string[] Tests = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P" };
        public static bool waiting = false;
        /// <summary>
        /// Seventeen starting buffers written by ResetResults to result_index 1 through 17 in array
        /// order.
        /// </summary>
        private double[] resultvalues = new double[] { 0.135039, 0.093699, 4.134148, 0.188941, 0.357924, 2.459541, 0.336585, 0.73032, 1.0, 538584.0, 0.748854, 0.1011115, 0.82545, 0.228738, 4.269187, 4.227847, 0.5468685 };
        /// <summary>
        /// Upper-cased formula of the row CheckResults is evaluating, kept in a static field.
        /// </summary>
        public static string _formula = string.Empty;
        /// <summary>
        /// Application id parsed by CheckAO or CheckDO, either from the formula arguments or from
        /// Formula._currentApplication.
        /// </summary>
        public static int _formapp = 0;
        private Button button1;
        private Button button3;
        private ComboBox comboBox1;
        private Label label1;

        /// <summary>
        /// The handler is attached before anything else, so stream changes reach CheckResults even
        /// if opening the database fails; that failure is only shown in a message box and the form
        /// still opens.
        /// </summary>
        public FormTest()
        {
            this.InitializeComponent();
            Formula._StreamTable.ColumnChanged += new DataColumnChangeEventHandler(this.OnStreamColumnChanged);
            string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=Tests.mdb";
            try
            {
                database = new OleDbConnection(connectionString);
                database.Open();
                // The combo box text is "A" at this point, as set in InitializeComponent; doubling
                // quotes keeps the letter a literal inside the IN clause, and rows are ordered by
                // test and test number.
                string sqlQueryString = "select * from testtable where Test in('" + this.comboBox1.Text.Replace("'", "''") + "') order by test,testnum";
                this.loadDataGrid(sqlQueryString);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// The application row is found through the application_id in the first grid row, so an
        /// empty grid or an unknown id throws here; after the hold warning, DoTest runs either way.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            DataRow[] rowArray = Formula._dbconnection.application.Select("application_id = " + this.dataGridView1.Rows[0].Cells[3].Value);
            if ((rowArray[0]["mode"].ToString() != "0") || rowArray[0].IsNull("mode"))
            {
                MessageBox.Show("Wait for application to go into hold before proceeding");
            }
            this.DoTest(this.comboBox1.Text);
        }

        /// <summary>
        /// Same hold check as button1_Click without the null test on mode, followed by a run of
        /// every lettered test.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            DataRow[] rowArray = Formula._dbconnection.application.Select("application_id = " + this.dataGridView1.Rows[0].Cells[3].Value);
            if (rowArray[0]["mode"].ToString() != "0")
            {
                MessageBox.Show("Wait for application to go into hold before proceeding");
            }
            this.DoAutoTest();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // Removing with a new delegate works because delegates compare equal by target and
            // method; after this, stream changes no longer start CheckResults for this form.
            Formula._StreamTable.ColumnChanged -= new DataColumnChangeEventHandler(this.OnStreamColumnChanged);
            base.Close();
        }

        private bool CheckALARM(string p)
        {
            // Always false, so any formula routed here by CheckResults is logged as Fail.
            return false;
        }

        /// <summary>
        /// p is the text between the outer brackets. "12" means output 12 of the current
        /// application, "3,12" means application 3, output 12. With three parts the third is
        /// ignored. Any parse error returns false. Passes only when exactly one appao row matches
        /// and its value is within 0.001 of expectedvalue. For example, with "3,12", an expected
        /// value of 1.5 and a stored value of 1.5004, the difference is 0.0004 and the check
        /// passes.
        /// </summary>
        private bool CheckAO(DataRow drtest, string p)
        {
            // A bracket inside p means the formula held several bracket groups (see CheckResults),
            // which this check does not handle.
            if (p.Contains("[") || p.Contains("["))
            {
                return false;
            }
            int num = 0;
            drtest["expectedvalue"].ToString();
            string[] strArray = p.Split(new char[] { ',' });
            try
            {
                if (strArray.Length == 1)
                {
                    _formapp = Formula._currentApplication;
                    num = int.Parse(strArray[0]);
                }
                else if (strArray.Length == 2)
                {
                    _formapp = int.Parse(strArray[0]);
                    num = int.Parse(strArray[1]);
                }
                else if (strArray.Length == 3)
                {
                    _formapp = int.Parse(strArray[0]);
                    num = int.Parse(strArray[1]);
                    string str = strArray[2];
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            SqlSelectBuilder builder = new SqlSelectBuilder("appao");
            builder.AddSelectField("application_id");
            builder.AddSelectField("id");
            builder.AddSelectField("value");
            // The whole appao table is loaded and then filtered in memory by application and
            // output id.
            DataTable table = Formula._dbconnection.CreateStaticTable(builder);
            DataRow[] rowArray = table.Select("application_id = " + _formapp + " and id =" + num);
            if (rowArray.Length == 1)
            {
                if (Math.Abs(float.Parse(drtest["expectedvalue"].ToString()) - float.Parse(rowArray[0]["value"].ToString())) > 0.001)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike CheckAO, two parts mean "id,state" on the current application; only three parts
        /// carry an application id. A state of "1" expects true and anything else expects false.
        /// With no state given, true is expected. For example, "5,0" expects output 5 of the
        /// current application to be false.
        /// </summary>
        private bool CheckDO(string p)
        {
            if (p.Contains("[") || p.Contains("["))
            {
                return false;
            }
            int num = 0;
            string str = "1";
            string[] strArray = p.Split(new char[] { ',' });
            try
            {
                if (strArray.Length == 1)
                {
                    _formapp = Formula._currentApplication;
                    num = int.Parse(strArray[0]);
                }
                else if (strArray.Length == 2)
                {
                    _formapp = Formula._currentApplication;
                    num = int.Parse(strArray[0]);
                    str = strArray[1];
                }
                else if (strArray.Length == 3)
                {
                    _formapp = int.Parse(strArray[0]);
                    num = int.Parse(strArray[1]);
                    str = strArray[2];
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            SqlSelectBuilder builder = new SqlSelectBuilder("appdo");
            builder.AddSelectField("application_id");
            builder.AddSelectField("id");
            builder.AddSelectField("value");
            DataTable table = Formula._dbconnection.CreateStaticTable(builder);
            DataRow[] rowArray = table.Select("application_id = " + _formapp + " and id =" + num);
            bool flag = false;
            if (str == "1")
            {
                flag = true;
            }
            if (rowArray.Length == 1)
            {
                // The stored value is compared as text against "True" or "False", so it passes
                // only when the value column's string form is exactly one of those.
                if (rowArray[0]["value"].ToString() == flag.ToString())
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// p is an application id. Mode "0" counts as hold, the same meaning the button handlers
        /// use. An id with no application row throws on the [0] index.
        /// </summary>
        private bool CheckHOLD(string p)
        {
            if (Formula._dbconnection.application.Select("application_id = " + p)[0]["mode"].ToString() == "0")
            {
                return true;
            }
            return false;
        }

        private bool CheckIN(string p)
        {
            // Always false, so INSERVICE formulas are logged as Fail.
            return false;
        }

        private bool CheckLIMIT(string p)
        {
            // Always false, so LIMIT formulas are logged as Fail.
            return false;
        }

        private bool CheckOUT(string p)
        {
            // Always false, so OUTSERVICE formulas are logged as Fail.
            return false;
        }

        private bool CheckPROGRAM(string p)
        {
            // Always false, so PROGRAM formulas are logged as Fail.
            return false;
        }

        private bool CheckRUN(string p)
        {
            // Mode "1" counts as running; otherwise this works like CheckHOLD, including the throw
            // on an unknown id.
            if (Formula._dbconnection.application.Select("application_id = " + p)[0]["mode"].ToString() == "1")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The log file formulatest plus the letter is overwritten on each call. alarm_log is read
        /// once, before the loop, as a snapshot. Rows of other tests still write their formula
        /// prefix but receive no verdict. Each matching row's verdict goes to both the log and grid
        /// column 9.
        /// </summary>
        private void CheckResults(string test)
        {
            using (FileStream stream = new FileStream("formulatest" + test + ".log", FileMode.Create, FileAccess.Write))
            {
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    writer.Write("\r\n\r\nFormula Test Output\r\n");
                    writer.Write(DateTime.Now.ToString() + "\r\n\r\n");
                    string sqlQueryString = "select * from alarm_log";
                    DataTable table = Formula._dbconnection.CreateStaticTable(sqlQueryString);
                    foreach (DataRow row in data.Rows)
                    {
                        _formula = row["formula"].ToString().ToUpper();
                        writer.Write(_formula + " => ");
                        if (row["test"].ToString() == test)
                        {
                            // Rows.Find needs _tblResults to have a primary key of application,
                            // stream and index in this order; the casts throw if those testtable
                            // columns are not integers.
                            object[] keys = new object[] { (int) row["resultapp"], (int) row["resultstream"], (int) row["resultindex"] };
                            DataRow row2 = Formula._tblResults.Rows.Find(keys);
                            if (row2 == null)
                            {
                                MessageBox.Show("cant find result" + row["result"]);
                            }
                            else
                            {
                                bool flag;
                                // An alarm code above zero makes the alarm log decide on its own:
                                // the row passes if any logged alarm has that code and a param3
                                // equal to alarmtext, whatever the formula contains.
                                if ((int) row["alarm"] > 0)
                                {
                                    flag = false;
                                    foreach (DataRow row3 in table.Rows)
                                    {
                                        if ((row3["alarm_code"].ToString() == row["alarm"].ToString()) && (row["alarmtext"].ToString() == row3["param3"].ToString()))
                                        {
                                            flag = true;
                                        }
                                    }
                                    if (!flag)
                                    {
                                        this.ReportFailure(writer, row, _formula);
                                    }
                                    else
                                    {
                                        this.ReportSuccess(writer, row, _formula);
                                    }
                                    continue;
                                }
                                // A non-alarm formula without both bracket characters cannot be
                                // matched to a check and fails.
                                if ((_formula.IndexOf("[") < 0) || (_formula.IndexOf("]") < 0))
                                {
                                    this.ReportFailure(writer, row, _formula);
                                    continue;
                                }
                                // Argument text runs from the first "[" to the last "]". For
                                // "AO[3,12]" this gives "3,12"; for "A[1]+B[2]" it gives "1]+B[2",
                                // which CheckAO and CheckDO reject.
                                string str2 = _formula.Substring(_formula.IndexOf("[") + 1);
                                str2 = str2.Substring(0, str2.LastIndexOf("]"));
                                // The keywords are tested as substrings in this fixed order and
                                // the first hit decides, so a formula containing several keywords
                                // goes only to the earliest branch listed.
                                if (_formula.Contains("AO"))
                                {
                                    if (this.CheckAO(row, str2))
                                    {
                                        this.ReportSuccess(writer, row, _formula);
                                    }
                                    else
                                    {
                                        this.ReportFailure(writer, row, _formula);
                                    }
                                    continue;
                                }
                                if (_formula.Contains("DO"))
                                {
                                    if (this.CheckDO(str2))
                                    {
                                        this.ReportSuccess(writer, row, _formula);
                                    }
                                    else
                                    {
                                        this.ReportFailure(writer, row, _formula);
                                    }
                                    continue;
                                }
                                if (_formula.Contains("RUN"))
                                {
                                    if (this.CheckRUN(str2))
                                    {
                                        this.ReportSuccess(writer, row, _formula);
                                    }
                                    else
                                    {
                                        this.ReportFailure(writer, row, _formula);
                                    }
                                    continue;
                                }
                                if (_formula.Contains("HOLD"))
                                {
                                    if (this.CheckHOLD(str2))
                                    {
                                        this.ReportSuccess(writer, row, _formula);
                                    }
                                    else
                                    {
                                        this.ReportFailure(writer, row, _formula);
                                    }
                                    continue;
                                }
                                if (_formula.Contains("INSERVICE"))
                                {
                                    if (this.CheckIN(str2))
                                    {
                                        this.ReportSuccess(writer, row, _formula);
                                    }
                                    else
                                    {
                                        this.ReportFailure(writer, row, _formula);
                                    }
                                    continue;
                                }
                                if (_formula.Contains("OUTSERVICE"))
                                {
                                    if (this.CheckOUT(str2))
                                    {
                                        this.ReportSuccess(writer, row, _formula);
                                    }
                                    else
                                    {
                                        this.ReportFailure(writer, row, _formula);
                                    }
                                    continue;
                                }
                                if (_formula.Contains("LIMIT"))
                                {
                                    if (this.CheckLIMIT(str2))
                                    {
                                        this.ReportSuccess(writer, row, _formula);
                                    }
                                    else
                                    {
                                        this.ReportFailure(writer, row, _formula);
                                    }
                                    continue;
                                }
                                if (_formula.Contains("PROGRAM"))
                                {
                                    if (this.CheckPROGRAM(str2))
                                    {
                                        this.ReportSuccess(writer, row, _formula);
                                    }
                                    else
                                    {
                                        this.ReportFailure(writer, row, _formula);
                                    }
                                    continue;
                                }
                                if (_formula.Contains("ALARM"))
                                {
                                    if (this.CheckALARM(str2))
                                    {
                                        this.ReportSuccess(writer, row, _formula);
                                    }
                                    else
                                    {
                                        this.ReportFailure(writer, row, _formula);
                                    }
                                    continue;
                                }
                                // Formulas with brackets but no keyword are judged by the result
                                // buffer itself: a difference above 0.001 between the expected and
                                // buffered value fails. Both values are parsed with the current
                                // culture.
                                if (Math.Abs(float.Parse(row["expectedvalue"].ToString()) - float.Parse(row2["buffered_value"].ToString())) > 0.001)
                                {
                                    this.ReportFailure(writer, row, _formula);
                                }
                                else
                                {
                                    this.ReportSuccess(writer, row, _formula);
                                }
                            }
                        }
                    }
                }
            }
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each selection reloads the grid and replaces the static data table with that test's
            // rows.
            this.LoadTest(this.comboBox1.Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            if (disposing)
            {
                // Also detached here so a form closed without the Exit button stops receiving
                // stream changes; removing a handler that is not attached has no effect.
                Formula._StreamTable.ColumnChanged -= new DataColumnChangeEventHandler(this.OnStreamColumnChanged);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// DoTest only flags the stream and returns, so this loop does not wait for verdicts.
        /// CheckResults runs whenever triggerformula later changes, using whatever letter the combo
        /// box shows at that moment.
        /// </summary>
        private void DoAutoTest()
        {
            foreach (string str in this.Tests)
            {
                this.comboBox1.Text = str;
                this.LoadTest(str);
                // Repaints the freshly loaded grid before the database updates begin.
                base.Refresh();
                this.DoTest(str);
            }
        }

        /// <summary>
        /// Does nothing when no rows are loaded. Otherwise it sets starting buffers, blanks every
        /// formula of the stream taken from the first grid row, and empties the alarm log. It then
        /// writes each row's formula into its result_index. triggerformula is set to 1 only after
        /// all formulas are in place. A value of 1 does not satisfy OnStreamColumnChanged, so
        /// checking waits for the change to 0 or 2.
        /// </summary>
        private void DoTest(string test)
        {
            if (data.Rows.Count > 0)
            {
                foreach (DataRow row in data.Rows)
                {
                    // Index 9 is the testresult column that loadDataGrid appends after the nine
                    // columns it sizes; rows show this text until a verdict overwrites it.
                    row[9] = "Testing..Please Wait.";
                }
                this.ResetResults();
                // Results of this stream that no test row writes keep an empty formula during the
                // run.
                string sqlCommand = "update result set formula = '' where application_id = " + this.dataGridView1.Rows[0].Cells[3].Value + " and stream_id = " + this.dataGridView1.Rows[0].Cells[4].Value;
                Formula._dbconnection.ExecuteNonQuery(sqlCommand);
                sqlCommand = "delete from alarm_log";
                Formula._dbconnection.ExecuteNonQuery(sqlCommand);
                foreach (DataGridViewRow row2 in this.dataGridView1.Rows)
                {
                    sqlCommand = "update result set formula = '" + Convert.ToString(row2.Cells[2].Value).Replace("'", "''") + "' where application_id = " + row2.Cells[3].Value + " and stream_id = " + row2.Cells[4].Value + " and result_index = " + row2.Cells[5].Value;
                    Formula._dbconnection.ExecuteNonQuery(sqlCommand);
                }
                sqlCommand = "update stream set triggerformula = 1 where application_id = " + this.dataGridView1.Rows[0].Cells[3].Value + " and stream_id = " + this.dataGridView1.Rows[0].Cells[4].Value;
                Formula._dbconnection.ExecuteNonQuery(sqlCommand);
            }
        }

        /// <summary>
        /// Layout and event wiring; the combo box starts at "A", which the constructor's first
        /// query relies on.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridView1 = new DataGridView();
            this.comboBox1 = new ComboBox();
            this.label1 = new Label();
            this.button1 = new Button();
            this.button3 = new Button();
            ((ISupportInitialize) this.dataGridView1).BeginInit();
            base.SuspendLayout();
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new Point(0x45, 0x1c);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new Size(0x2a2, 0x11b);
            this.dataGridView1.TabIndex = 0;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P" });
            this.comboBox1.Location = new Point(13, 0x1c);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(0x32, 0x15);
            this.comboBox1.TabIndex = 1;
            this.comboBox1.Text = "A";
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(13, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x1c, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Test";
            this.button1.Location = new Point(13, 0x13d);
            this.button1.Name = "button1";
            this.button1.Size = new Size(0x4b, 0x17);
            this.button1.TabIndex = 3;
            this.button1.Text = "Test";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button3.Location = new Point(0x2a7, 0x13d);
            this.button3.Name = "button3";
            this.button3.Size = new Size(0x4b, 0x17);
            this.button3.TabIndex = 5;
            this.button3.Text = "Exit Test";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new EventHandler(this.button3_Click);
            base.AllowDrop = true;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.AutoValidate = AutoValidate.Disable;
            base.ClientSize = new Size(0x2fe, 0x160);
            base.Controls.Add(this.button3);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.comboBox1);
            base.Controls.Add(this.dataGridView1);
            base.MaximizeBox = false;
            base.Name = "FormTest";
            base.ShowIcon = false;
            base.SizeGripStyle = SizeGripStyle.Hide;
            this.Text = "FormTest";
            ((ISupportInitialize) this.dataGridView1).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// The caller supplies a complete query. The result is filled into a new table that becomes
        /// the static data. A string testresult column is appended, then the table is bound to a
        /// read-only grid that offers no blank new row. Setting widths on columns 0 through 8
        /// throws if the query returns fewer than nine columns.
        /// </summary>
        public void loadDataGrid(string sqlQueryString)
        {
            this.dataGridView1.Columns.Clear();
            OleDbCommand command = new OleDbCommand();
            this.dataGridView1.DataSource = null;
            command.Connection = null;
            OleDbDataAdapter adapter = null;
            command.CommandText = sqlQueryString;
            command.Connection = database;
            data = new System.Data.DataTable();
            adapter = new OleDbDataAdapter(command);
            adapter.Fill(data);
            data.Columns.Add("testresult", System.Type.GetType("System.String"));
            this.dataGridView1.DataSource = data;
            this.dataGridView1.Columns[0].Width = 15;
            this.dataGridView1.Columns[1].Width = 15;
            this.dataGridView1.Columns[2].Width = 150;
            this.dataGridView1.Columns[3].Width = 30;
            this.dataGridView1.Columns[4].Width = 15;
            this.dataGridView1.Columns[5].Width = 15;
            this.dataGridView1.Columns[6].Width = 0x4b;
            this.dataGridView1.Columns[7].Width = 30;
            this.dataGridView1.Columns[8].Width = 200;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.ReadOnly = true;
        }

        /// <summary>
        /// Unlike the constructor's query, no ordering is requested, so rows appear in the order
        /// the database returns them.
        /// </summary>
        private void LoadTest(string test)
        {
            string sqlQueryString = "select * from testtable where Test in('" + test.Replace("'", "''") + "')";
            this.loadDataGrid(sqlQueryString);
        }

        /// <summary>
        /// Runs for every column change in any row of the shared stream table. Only a proposed
        /// triggerformula of "0" or "2" starts CheckResults, and the letter checked is the one
        /// currently in the combo box.
        /// </summary>
        public void OnStreamColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Column.ColumnName == "triggerformula")
            {
                string str = e.ProposedValue.ToString();
                if ((str == "0") || (str == "2"))
                {
                    this.CheckResults(this.comboBox1.Text);
                }
            }
        }

        private void ReportFailure(StreamWriter sw, DataRow dr, string _formula)
        {
            // Marks the grid row and ends the log line started by CheckResults; the formula
            // argument is not used.
            dr[9] = "Fail";
            sw.Write("Fail\r\n");
        }

        private void ReportSuccess(StreamWriter sw, DataRow dr, string _formula)
        {
            // Counterpart of ReportFailure writing "Pass" to the same places.
            dr[9] = "Pass";
            sw.Write("Pass\r\n");
        }

        /// <summary>
        /// Each array position j targets result_index j + 1 of the first grid row's application and
        /// stream; for j = 0, result_index 1 is set to 0.135039.
        /// </summary>
        private void ResetResults()
        {
            for (int j = 0; j < this.resultvalues.Length; j++)
            {
                string sqlCommand = "update result set buffered_value = " + this.resultvalues[j] + " where application_id = " + this.dataGridView1.Rows[0].Cells[3].Value + " and stream_id = " + this.dataGridView1.Rows[0].Cells[4].Value + " and result_index = " + (j + 1);
                Formula._dbconnection.ExecuteNonQuery(sqlCommand);
            }
        }
    }
}
