/*
 * Provides a Windows Forms editor in which the result formulas of a chosen application and stream
 * are edited and test-evaluated against a database reached through the connection toolbar.
 * Connecting runs TBConnected and then OnConnected, which fill the application and stream combos;
 * changing either combo reloads the results grid through GetResults, where only the formula and
 * disableformula columns are editable. The build panel lists functions, and BuildFunctionList or
 * BuildAttributeList queries the matching table to show ready-made references that are dragged
 * into a formula cell. The Test button runs each formula through one MathParser whose custom
 * functions, registered once in CreateFunctions, read the static connection, tables and current
 * application, stream and row held on this class, so those statics must be set before evaluation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Data;
using System.Threading;
using System.Windows.Forms;

using Siemens.Analyzer.Formula;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.DbFileLoader;
using Bestcode.MathParser;

namespace Siemens.Analyzer.Formula
{
	/// <summary>
	/// Summary description for Formula
	/// </summary>
	public class Formula : Form
	{
        #region Fields

        /// <summary>
        /// Culture used by GetScreenText to pick localized resource strings; it starts as English
        /// and changes only through FormulaCI, which also sets the thread UI culture.
        /// </summary>
        public System.Globalization.CultureInfo _ci = new System.Globalization.CultureInfo("en");
	    #region WinForm Designer Handled Fields

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Results grid; GetResults binds it to _dvResultsUI and then configures its columns by
        /// index, so that method must run before any code that reads grid columns.
        /// </summary>
        private DataGridView _dgResults;
        private Button _btnEvaluate;
        private Button _btnExit;
        private ComboBox _cboApplication;
        private ComboBox _cboStream;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        public ConnectionToolBar _tbConnection;
        private ComboBox _cboFunctions;
        private Label label5;
        private ComboBox _cbo_FunctionTableAttributes;
        private Label label6;
        private Label label7;
        /// <summary>
        /// Holds either plain template strings or DataRowView items from a BindingSource whose
        /// DisplayMember is formName; the selection handler checks which kind it holds.
        /// </summary>
        private ListBox _lbxfunctionTable;
        private ToolTip toolTip1;
        private StatusStrip _statusBar;
        private ToolStripStatusLabel _lblstatus;
        private Label label8;
        private Label label9;
        private ComboBox _cboFunctionStream;
        private ComboBox _cboFunctionApplication;
        private Label label10;
        private GroupBox groupBox1;
        /// <summary>
        /// Help area: each builder method overwrites it with a localized description followed by a
        /// line giving the reference syntax, such as R[application,result_index].
        /// </summary>
        private TextBox _txtFunction;
        private Button _btnTest;
        private Button _addbtn;
        private ComboBox _cboFavorites;
        private Button _addFavbtn;
        private Label label11;
        private Label label12;
        private Button Helpbtn;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private Label label13;

        #endregion

        #region Form Variables

        /// <summary>
        /// Both tables are loaded in OnConnected; _StreamTable keeps the streams of every
        /// application, so LoadStreams and ProgramFn filter it by application_id.
        /// </summary>
        public static DataTable _AppTable;
		public static DataTable _StreamTable;

		/// <summary>
		/// Static so that the parser function classes can read them; _btnEvaluate_Click resets
		/// application and stream from each row before evaluating it, and BuildFunctionList
		/// compares against them to decide whether a reference needs explicit application or stream
		/// numbers.
		/// </summary>
		public static int		_currentApplication;
		public static string    _currentApplicationName;
        public static string _currentAnlzName;
		public static string    _currentStreamName;
		public static int       _currentStream;
		/// <summary>
		/// Row currently being evaluated, set just before its formula runs so the function classes
		/// can reach it.
		/// </summary>
		public static DataRowView _currentRow;

		/// <summary>
		/// Reference text that a drag drops into a formula cell; only the list box selection
		/// handler sets it.
		/// </summary>
		private static string _functionTable_item;
		
        /// <summary>
        /// Last FormTest, FormAdd and FormFavorites opened from this form; each button click
        /// replaces the reference with a new instance.
        /// </summary>
        public Form tf;
        public Form addform;
        public Form favform;

        /// <summary>
        /// Guards CreateFunctions so the custom functions are registered on the parser only once
        /// per form, even if OnLoad runs again.
        /// </summary>
        private bool isRegistered;

		#endregion

        #region Form Variables Referenced within Multiple Form and

	    #region Tables
	    /// <summary>
	    /// Receives the numbers produced by expandResults; it is static and is never cleared in
	    /// this class, so repeated calls keep appending.
	    /// </summary>
	    public static List<int>	_resultlist = new List<int>();
		public static List<double> _normvalues = new List<double>();

        /// <summary>
        /// _tblResults is replaced by every GetResults call and carries two extra text columns,
        /// testvalue and error, that exist only in memory; _dvResultsUI is the sorted, filtered
        /// view shown in the grid.
        /// </summary>
        public static DataTable _tblResults = null;
        public static DataView _dvResultsUI = null;
        /// <summary>
        /// These tables start null; ProgramFn fills _tblProgram on its first call and reuses it
        /// afterwards, and TBConnected fills _tblusers.
        /// </summary>
        public static DataTable _tblExResults = null;
        public static DataTable _tblResPeak = null;
        public static DataTable _tblResGroup = null;
		public static DataTable _tblCalpeak = null;
		public static DataTable _tblCalgroup = null;
		public static DataTable _tblCallevel = null;
		public static DataTable _tblAppai = null;
        public static DataTable _tblAppdi = null;
        public static DataTable _tblAppao = null;
        public static DataTable _tblAppdo = null;
        public static DataTable _tblParameter = null;
        public static DataTable _tblProgram = null;
        public static DataTable _tblusers = null;

        #endregion

        #region Rtrdb Database Connection
        /// <summary>
        /// Set from the toolbar in TBConnected and cleared in OnDisconnecting; _btnTest_Click
        /// treats null as not connected.
        /// </summary>
        public static RtrdbConnection _dbconnection = null;
	    #endregion

	    public static int _numparams = 0;

        #region Function Definitions
        /// <summary>
        /// Each attribute name is both a column selected in BuildAttributeList and an option in the
        /// attribute combo, and the chosen name is written quoted into the reference, so
        /// "concentration" ends a reference as ,"concentration"].
        /// </summary>
        public static string[] _PeakResAttributes = new string[] { "front_time", "back_time", "retention_time", 
		    "raw_area", "corrected_area", "concentration", "area_percent", "height_percent",
		    "peak_height", "asymmetry", "peak_base_width","peak_noise","peak_signal_to_noise"};

		public static string[] _GroupResAttributes = new string[] { "corrected_area", "concentration", "area_percent", "height_percent",
		  "group_height"};

		/// <summary>
		/// Calgroup attributes; _PeakAttributes serves Calpeak and _LevelAttributes serves
		/// Calibration_Level, as mapped in addAttributes.
		/// </summary>
		public static string[] _GroupAttributes = new string[] { "margin", "manual_rf" };
		public static string[] _PeakAttributes = new string[] { "exp_ret_time", "meas_ret_time", "ret_time_win", "margin", "manual_rf" };
		public static string[] _LevelAttributes = new string[] { "measured_value", "old_measured_value", "response_factor",
									 "new_response_factor", "known_conc", "new_blend", "residual" };

        //database functions: A - z function entries for Build list box
        public static string[] _functionArray = new string[]{"AI", "Result","SavedResult", "DI", "AO", "DO", "Extresult",
                               "Parameter","Limit","Program", "Ezchrom_Result_Chrompeak", "Ezchrom_Result_Group", "Calibration_Level",
			                   "Startcal", "Startval", "Calpeak", "Calgroup", 
			                      "Normalize", "Alarm", "Run",  "Hold","Inservice","Outservice", "if",
			                      "sqrt","sum", "min", "max", "square","Rempgm" };
        #endregion

        #endregion

        #endregion

        #region Private Form Variables

	    /// <summary>
	    /// Mirrors the favorites combo text and is updated in its selection handler.
	    /// </summary>
	    private string CurrentFavorite = string.Empty;
        public string IPaddress;
	    /// <summary>
	    /// One parser instance serves every evaluation; CreateFunctions adds the custom functions
	    /// to it and _btnEvaluate_Click sets its Expression for each formula part.
	    /// </summary>
	    private Bestcode.MathParser.MathParser parser = new Bestcode.MathParser.MathParser();
        /// <summary>
        /// With the default SYSTEM name TBConnected uses the toolbar connection as it is; any other
        /// name with an empty userpassword triggers a lookup in the users table and a login
        /// reconnect.
        /// </summary>
        public string username = "SYSTEM";
        public string systempassword = "<system-password>";
        public string userpassword = "";
	    #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container's components are released only on an explicit Dispose, not when called
            // from a finalizer.
            if (disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
	
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Formula));
            this._dgResults = new System.Windows.Forms.DataGridView();
            this._btnEvaluate = new System.Windows.Forms.Button();
            this._btnExit = new System.Windows.Forms.Button();
            this._cboApplication = new System.Windows.Forms.ComboBox();
            this._cboStream = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this._tbConnection = new Siemens.MelveTra.GC.DbFileLoader.ConnectionToolBar();
            this._cboFunctions = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this._cbo_FunctionTableAttributes = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this._lbxfunctionTable = new System.Windows.Forms.ListBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._statusBar = new System.Windows.Forms.StatusStrip();
            this._lblstatus = new System.Windows.Forms.ToolStripStatusLabel();
            this._cboFunctionStream = new System.Windows.Forms.ComboBox();
            this._cboFunctionApplication = new System.Windows.Forms.ComboBox();
            this._addbtn = new System.Windows.Forms.Button();
            this._addFavbtn = new System.Windows.Forms.Button();
            this._cboFavorites = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._txtFunction = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this._btnTest = new System.Windows.Forms.Button();
            this.Helpbtn = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label13 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._dgResults)).BeginInit();
            this._statusBar.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // _dgResults
            // 
            this._dgResults.AllowDrop = true;
            this._dgResults.AllowUserToAddRows = false;
            this._dgResults.AllowUserToDeleteRows = false;
            this._dgResults.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this._dgResults.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this._dgResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this._dgResults, "_dgResults");
            this._dgResults.EnableHeadersVisualStyles = false;
            this._dgResults.MultiSelect = false;
            this._dgResults.Name = "_dgResults";
            this._dgResults.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToFirstHeader;
            this._dgResults.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this._dgResults_MouseDoubleClick);
            this._dgResults.DragEnter += new System.Windows.Forms.DragEventHandler(this._dgResults_DragEnter);
            this._dgResults.DragDrop += new System.Windows.Forms.DragEventHandler(this._dgResults_DragDrop);
            // 
            // _btnEvaluate
            // 
            resources.ApplyResources(this._btnEvaluate, "_btnEvaluate");
            this._btnEvaluate.BackColor = System.Drawing.Color.WhiteSmoke;
            this._btnEvaluate.ForeColor = System.Drawing.Color.Green;
            this._btnEvaluate.Name = "_btnEvaluate";
            this._btnEvaluate.UseVisualStyleBackColor = false;
            this._btnEvaluate.Click += new System.EventHandler(this._btnEvaluate_Click);
            // 
            // _btnExit
            // 
            resources.ApplyResources(this._btnExit, "_btnExit");
            this._btnExit.BackColor = System.Drawing.Color.WhiteSmoke;
            this._btnExit.ForeColor = System.Drawing.Color.Black;
            this._btnExit.Name = "_btnExit";
            this._btnExit.UseVisualStyleBackColor = false;
            this._btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // _cboApplication
            // 
            resources.ApplyResources(this._cboApplication, "_cboApplication");
            this._cboApplication.ForeColor = System.Drawing.Color.Black;
            this._cboApplication.FormattingEnabled = true;
            this._cboApplication.Name = "_cboApplication";
            this._cboApplication.TabStop = false;
            this._cboApplication.SelectedIndexChanged += new System.EventHandler(this._cboApplication_SelectedIndexChanged);
            // 
            // _cboStream
            // 
            resources.ApplyResources(this._cboStream, "_cboStream");
            this._cboStream.ForeColor = System.Drawing.Color.Black;
            this._cboStream.FormattingEnabled = true;
            this._cboStream.Name = "_cboStream";
            this._cboStream.TabStop = false;
            this._cboStream.SelectedIndexChanged += new System.EventHandler(this._cboStream_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Green;
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Name = "label4";
            // 
            // _tbConnection
            // 
            this._tbConnection.BackColor = System.Drawing.SystemColors.Window;
            this._tbConnection.ConnectionEnvironment = "";
            resources.ApplyResources(this._tbConnection, "_tbConnection");
            this._tbConnection.LaunchPbForNewDb = false;
            this._tbConnection.LoadDbScript = true;
            this._tbConnection.Name = "_tbConnection";
            this._tbConnection.RequireLogin = false;
            this._tbConnection.ShowOpenButton = false;
            this._tbConnection.ShowOpenOption = false;
            this._tbConnection.ShowPortComboBox = false;
            this._tbConnection.TabStop = true;
            this._tbConnection.UseDefaultDbPort = true;
            // 
            // _cboFunctions
            // 
            resources.ApplyResources(this._cboFunctions, "_cboFunctions");
            this._cboFunctions.FormattingEnabled = true;
            this._cboFunctions.Name = "_cboFunctions";
            this._cboFunctions.Sorted = true;
            this._cboFunctions.TabStop = false;
            this.toolTip1.SetToolTip(this._cboFunctions, resources.GetString("_cboFunctions.ToolTip"));
            this._cboFunctions.SelectedIndexChanged += new System.EventHandler(this._cboFunctionTables_SelectedIndexChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // _cbo_FunctionTableAttributes
            // 
            resources.ApplyResources(this._cbo_FunctionTableAttributes, "_cbo_FunctionTableAttributes");
            this._cbo_FunctionTableAttributes.FormattingEnabled = true;
            this._cbo_FunctionTableAttributes.Name = "_cbo_FunctionTableAttributes";
            this._cbo_FunctionTableAttributes.TabStop = false;
            this.toolTip1.SetToolTip(this._cbo_FunctionTableAttributes, resources.GetString("_cbo_FunctionTableAttributes.ToolTip"));
            this._cbo_FunctionTableAttributes.SelectedIndexChanged += new System.EventHandler(this._cbo_FunctionTableAttributes_SelectedIndexChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            this.toolTip1.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
            // 
            // _lbxfunctionTable
            // 
            resources.ApplyResources(this._lbxfunctionTable, "_lbxfunctionTable");
            this._lbxfunctionTable.FormattingEnabled = true;
            this._lbxfunctionTable.Name = "_lbxfunctionTable";
            this._lbxfunctionTable.TabStop = false;
            this.toolTip1.SetToolTip(this._lbxfunctionTable, resources.GetString("_lbxfunctionTable.ToolTip"));
            this._lbxfunctionTable.MouseClick += new System.Windows.Forms.MouseEventHandler(this._lbxfunctionTable_MouseClick);
            this._lbxfunctionTable.SelectedIndexChanged += new System.EventHandler(this._lbxfunctionTable_SelectedIndexChanged);
            this._lbxfunctionTable.MouseDown += new System.Windows.Forms.MouseEventHandler(this._lbxfunctionTable_MouseDown);
            // 
            // _statusBar
            // 
            this._statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._lblstatus});
            resources.ApplyResources(this._statusBar, "_statusBar");
            this._statusBar.Name = "_statusBar";
            this.toolTip1.SetToolTip(this._statusBar, resources.GetString("_statusBar.ToolTip"));
            // 
            // _lblstatus
            // 
            this._lblstatus.Name = "_lblstatus";
            resources.ApplyResources(this._lblstatus, "_lblstatus");
            // 
            // _cboFunctionStream
            // 
            this._cboFunctionStream.DisplayMember = "Set different stream for function";
            this._cboFunctionStream.FormattingEnabled = true;
            resources.ApplyResources(this._cboFunctionStream, "_cboFunctionStream");
            this._cboFunctionStream.Name = "_cboFunctionStream";
            this._cboFunctionStream.TabStop = false;
            this.toolTip1.SetToolTip(this._cboFunctionStream, resources.GetString("_cboFunctionStream.ToolTip"));
            this._cboFunctionStream.SelectedIndexChanged += new System.EventHandler(this._cboFunctionStream_SelectedIndexChanged);
            // 
            // _cboFunctionApplication
            // 
            this._cboFunctionApplication.FormattingEnabled = true;
            resources.ApplyResources(this._cboFunctionApplication, "_cboFunctionApplication");
            this._cboFunctionApplication.Name = "_cboFunctionApplication";
            this._cboFunctionApplication.TabStop = false;
            this.toolTip1.SetToolTip(this._cboFunctionApplication, resources.GetString("_cboFunctionApplication.ToolTip"));
            this._cboFunctionApplication.SelectedIndexChanged += new System.EventHandler(this._cboFunctionApplication_SelectedIndexChanged);
            // 
            // _addbtn
            // 
            resources.ApplyResources(this._addbtn, "_addbtn");
            this._addbtn.ForeColor = System.Drawing.Color.Black;
            this._addbtn.Name = "_addbtn";
            this.toolTip1.SetToolTip(this._addbtn, resources.GetString("_addbtn.ToolTip"));
            this._addbtn.UseVisualStyleBackColor = true;
            this._addbtn.Click += new System.EventHandler(this._addbtn_Click);
            // 
            // _addFavbtn
            // 
            resources.ApplyResources(this._addFavbtn, "_addFavbtn");
            this._addFavbtn.ForeColor = System.Drawing.Color.Black;
            this._addFavbtn.Name = "_addFavbtn";
            this.toolTip1.SetToolTip(this._addFavbtn, resources.GetString("_addFavbtn.ToolTip"));
            this._addFavbtn.UseVisualStyleBackColor = true;
            this._addFavbtn.Click += new System.EventHandler(this._addFavbtn_Click);
            // 
            // _cboFavorites
            // 
            resources.ApplyResources(this._cboFavorites, "_cboFavorites");
            this._cboFavorites.ForeColor = System.Drawing.Color.Black;
            this._cboFavorites.FormattingEnabled = true;
            this._cboFavorites.Name = "_cboFavorites";
            this._cboFavorites.TabStop = false;
            this.toolTip1.SetToolTip(this._cboFavorites, resources.GetString("_cboFavorites.ToolTip"));
            this._cboFavorites.SelectedIndexChanged += new System.EventHandler(this._cboFavorites_SelectedIndexChanged);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            this.toolTip1.SetToolTip(this.label12, resources.GetString("label12.ToolTip"));
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Name = "label10";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.LightCyan;
            this.groupBox1.Controls.Add(this._txtFunction);
            this.groupBox1.Controls.Add(this._cboFunctionApplication);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this._lbxfunctionTable);
            this.groupBox1.Controls.Add(this._cboFunctionStream);
            this.groupBox1.Controls.Add(this._cboFunctions);
            this.groupBox1.Controls.Add(this._cbo_FunctionTableAttributes);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label6);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox1.Name = "groupBox1";
            this.tableLayoutPanel1.SetRowSpan(this.groupBox1, 2);
            this.groupBox1.TabStop = false;
            // 
            // _txtFunction
            // 
            this._txtFunction.BackColor = System.Drawing.Color.LightCyan;
            resources.ApplyResources(this._txtFunction, "_txtFunction");
            this._txtFunction.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this._txtFunction.Name = "_txtFunction";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.ForeColor = System.Drawing.Color.Black;
            this.label11.Name = "label11";
            // 
            // _btnTest
            // 
            this._btnTest.AllowDrop = true;
            resources.ApplyResources(this._btnTest, "_btnTest");
            this._btnTest.ForeColor = System.Drawing.Color.Black;
            this._btnTest.Name = "_btnTest";
            this._btnTest.UseVisualStyleBackColor = true;
            this._btnTest.Click += new System.EventHandler(this._btnTest_Click);
            // 
            // Helpbtn
            // 
            resources.ApplyResources(this.Helpbtn, "Helpbtn");
            this.Helpbtn.ForeColor = System.Drawing.Color.Black;
            this.Helpbtn.Name = "Helpbtn";
            this.Helpbtn.UseVisualStyleBackColor = true;
            this.Helpbtn.Click += new System.EventHandler(this.Helpbtn_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._dgResults, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 1, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label13);
            this.panel1.Controls.Add(this.Helpbtn);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this._addFavbtn);
            this.panel1.Controls.Add(this._btnTest);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this._addbtn);
            this.panel1.Controls.Add(this._cboFavorites);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this._cboApplication);
            this.panel2.Controls.Add(this.label12);
            this.panel2.Controls.Add(this._btnEvaluate);
            this.panel2.Controls.Add(this._cboStream);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.label3);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this._btnExit);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.ForeColor = System.Drawing.Color.Black;
            this.label13.Name = "label13";
            this.label13.Click += new System.EventHandler(this.label13_Click);
            // 
            // Formula
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Menu;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this._statusBar);
            this.Controls.Add(this._tbConnection);
            this.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.Name = "Formula";
            this.Load += new System.EventHandler(this.Formula_Load);
            ((System.ComponentModel.ISupportInitialize)(this._dgResults)).EndInit();
            this._statusBar.ResumeLayout(false);
            this._statusBar.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Construction

        /// <summary>
        /// Creates the designer controls, subscribes to the toolbar's Connected and Disconnecting
        /// events and shows the assembly version; no database work happens until a connection is
        /// made.
        /// </summary>
        public Formula()
        {
            InitializeComponent();

	        _tbConnection.ShowOpenButton = false;
            //set toolbar event handlers
            _tbConnection.Connected += new EventHandler<ConnectionToolBar.DbConnectionEventArgs>(TBConnected);
            _tbConnection.Disconnecting += new EventHandler<CancelEventArgs>(OnDisconnecting);

            //determine version based on assembly number
            String fullname = System.Reflection.Assembly.GetExecutingAssembly().FullName;
            string marker = "Version=";
            int start = fullname.IndexOf(marker) + marker.Length;
            int end = fullname.IndexOf(',', start);
            string version = fullname.Substring(start, end - start);
            label12.Text = version;

            // An empty address makes OnLoad wait for the user to connect; a caller can set
            // IPaddress after construction and before the form loads to connect automatically.
            IPaddress = string.Empty;

        }

        #endregion

        #region Overrides

        /// <summary>
        /// base.OnLoad raises Load, so Formula_Load localizes the texts before the steps below run.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!isRegistered)
            {
                CreateFunctions();
            }

            if (IPaddress == string.Empty)
            {
                _lblstatus.Text = "Enter IP address and Press Connect";
            }
            else
            {
                // Connecting here raises the toolbar's Connected event, which leads to TBConnected
                // and OnConnected.
                _tbConnection.Connect(IPaddress);
            }
            // Stores this form in the named thread data slot "MainWindow" so code on the same
            // thread can fetch it with Thread.GetData.
            Thread.SetData(Thread.GetNamedDataSlot("MainWindow"), this);
            // Invariant culture makes number parsing and formatting on this thread use '.' as the
            // decimal separator, whatever the system locale.
            Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
			
        }

        #endregion

        #region Screen Text Functions
        /// <summary>
        /// Replaces designer captions and tool tips with resource strings for _ci; any id missing
        /// from the resources shows as "Unknown".
        /// </summary>
        private void LoadText()
        {
            label2.Text = GetScreenText("Application");
            label3.Text = GetScreenText("Stream");
            label4.Text = GetScreenText("Results");
            groupBox1.Text = GetScreenText("Build");
            _btnEvaluate.Text = GetScreenText("Test");
            _addbtn.Text = GetScreenText("AddRes");//add results
            Helpbtn.Text = GetScreenText("Help");
            _addFavbtn.Text = GetScreenText("Favorites");
            _btnExit.Text = GetScreenText("Close");
            label5.Text = GetScreenText("Function");
            label6.Text = GetScreenText("Attribute");
            label7.Text = GetScreenText("Label7");//function
            label10.Text = GetScreenText("Label10");//formula
            label8.Text = GetScreenText("OtherStream");
            label9.Text = GetScreenText("OtherApplication");

            toolTip1.SetToolTip(_cboApplication, GetScreenText("Tool_Application"));
            toolTip1.SetToolTip(_cboStream, GetScreenText("Tool_Stream"));
            toolTip1.SetToolTip(_addbtn, GetScreenText("Tool_AddRes"));//add results
            toolTip1.SetToolTip(label12, GetScreenText("Tool_Version"));
            toolTip1.SetToolTip(_cboFunctions, GetScreenText("Tool_Functions"));
            toolTip1.SetToolTip(_cbo_FunctionTableAttributes, GetScreenText("Tool_Attributes"));
            toolTip1.SetToolTip(_lbxfunctionTable, GetScreenText("Tool_FunctionList"));
            toolTip1.SetToolTip(_dgResults, GetScreenText("Tool_dbResults"));
            toolTip1.SetToolTip(_txtFunction, GetScreenText("Tool_txtFunction"));
            toolTip1.SetToolTip(_cboFunctionApplication, GetScreenText("Tool_OtherApplication"));
            toolTip1.SetToolTip(_cboFunctionStream, GetScreenText("Tool_OtherStream"));
            toolTip1.SetToolTip(_cboFavorites, GetScreenText("Tool_Favorites"));
            toolTip1.SetToolTip(Helpbtn, GetScreenText("Tool_Help"));

        
        }
        #endregion

        #region TBConnection Event Handler Functions
        /// <summary>
        /// Runs once a usable connection exists: builds the window title from row 0 of
        /// system_control, rejects older databases, loads applications and streams, then fills the
        /// function list, the results grid and the favorites.
        /// </summary>
        private void OnConnected(RtrdbConnection _dbconnection)
        {
            string text = "Unnamed";
            object value = _dbconnection.system_control.Rows[0]["name"];
            if (value != null)
            {
                text = value.ToString();
            }
            _currentAnlzName = text;

	        //verify database version
	        value = _dbconnection.system_control.Rows[0]["version"];
	        if (value != null)
	        {
		        text = text + " - " + value.ToString();
	        }

	        // Versions are compared as invariant floats: "5.08" is below 5.09 and closes the
	        // connection, while "5.1" passes.
	        if (float.Parse(value.ToString(), System.Globalization.NumberFormatInfo.InvariantInfo) < 5.09)
	        {
                MessageBox.Show("Formulas not available for this version database, please select a 5.1+ version");
                _dbconnection.Close();
		        return;
	        }
	        value = _dbconnection.system_control.Rows[0]["revision"];
	        if (value != null)
	        {
		        text = text + "-" + value.ToString();
	        }

	        // The title reads name - version-revision.
	        Text = text;
	        _lblstatus.Text = "Select Application and Stream";

	        //create applications dataset
	        string select = "select application_id,application_name from application order by application_id";
	        _AppTable = _dbconnection.CreateActiveTable(select);
	        // With no application rows nothing else is loaded and the combos stay empty.
	        if (_AppTable.Rows.Count > 0)
	        {
		        SqlSelectBuilder sp = new SqlSelectBuilder("stream");
		        sp.AddSelectField("application_id");
		        sp.AddSelectField("stream_id");
		        sp.AddSelectField("stream_name");
		        sp.AddSelectField("triggerformula");
		        _StreamTable = _dbconnection.CreateActiveTable(sp);

		        // Both the main and the build-panel application combos receive every application
		        // id.
		        foreach (DataRow row in _AppTable.Rows)
		        {
			        //add application items
			        _cboApplication.Items.Add(row["application_id"].ToString());
                    _cboFunctionApplication.Items.Add(row["application_id"].ToString());
		        }
		        _cboApplication.Text = _cboApplication.Items[0].ToString();
                // Moving from the cleared index -1 to 0 fires
                // _cboApplication_SelectedIndexChanged, which sets _currentApplication and loads
                // streams and results before the calls below.
                _cboApplication.SelectedIndex = 0;
	            AddFunctions();
                GetResults();
                GetFavorites();
                _addbtn.Visible = true;
            }
	        else
	        {
                MessageBox.Show("There are no applications for this unit, please pick another unit");
	        }
        }

	    /// <summary>
	    /// Handler for the toolbar's Connected event; clears the grid and combos, then either
	    /// continues to OnConnected or first reconnects with a login.
	    /// </summary>
	    private void TBConnected(object sender, ConnectionToolBar.DbConnectionEventArgs e)
	    {
	        _dbconnection = e.DbConnection;
            _dgResults.DataSource = null;
            _cboApplication.Items.Clear();
            _cboStream.Items.Clear();
            _cboApplication.Text = "none";
            _cboStream.Text = "none";

            // For a named user without a known password, the password is looked up in the users
            // table, the connection is closed and reopened with RequireLogin under the WSFormula
            // environment; OnConnected then runs from _dbconnection_Connected once that reconnect
            // completes.
            if (this.userpassword == string.Empty && username != "SYSTEM")
            {
                _tblusers = _dbconnection.CreateStaticTable("select * from users");
                foreach (DataRow row in _tblusers.Rows)
                {
                    // When several rows share the name the last match wins; no match leaves the
                    // password empty.
                    if (row["name"].ToString() == username)
                        this.userpassword = row["password"].ToString();
                }
                _dbconnection.Close();
                _dbconnection.Connected += new EventHandler<EventArgs>(_dbconnection_Connected);
                _dbconnection.Environment = "WSFormula";
                _dbconnection.RequireLogin = true;
                _dbconnection.UserName = this.username;
                _dbconnection.Passsword = this.userpassword;
                _dbconnection.Connect(this.IPaddress, TcpPort.DefaultNewDbPort, false);
            
            }
            else
            {
	            	  OnConnected(_dbconnection);
            }           
		}

        /// <summary>
        /// Completes the login reconnect started in TBConnected.
        /// </summary>
        void _dbconnection_Connected(object sender, EventArgs e)
        {
            OnConnected(_dbconnection);
        }

       /// <summary>
       /// Fills the stream combo with the streams of _currentApplication, found by a
       /// DataTable.Select filter such as "application_id = 2", and shows the first one.
       /// </summary>
       private void LoadStreams()
	{
		_cboStream.Items.Clear();
		//find streams
		DataRow[] selectedRows;
		selectedRows = _StreamTable.Select("application_id = " + _currentApplication);

		if (selectedRows.Length > 0)
		{
			foreach (DataRow row in selectedRows)
			{
				_cboStream.Items.Add(row["stream_id"].ToString());
                _cboFunctionStream.Items.Add(row["stream_id"].ToString());
			}

			_cboStream.Text = _cboStream.Items[0].ToString();
		}
		else
		{
			// With no streams the combo shows "none" and _currentStream keeps its previous value.
			MessageBox.Show("There are no streams for this application, please pick another application");
			_cboStream.Text = "none";
			return;
		}
	}

		/// <summary>
		/// Only drops the static connection reference; the disconnect is never cancelled.
		/// </summary>
		private void OnDisconnecting(object sender, CancelEventArgs e)
		{
			if(_dbconnection != null)
			{
				_dbconnection = null;
			}
		}
		
		#endregion

        #region Populate Form Control Function
        /// <summary>
        /// The combo is Sorted, so entries appear alphabetically whatever the order of
        /// _functionArray.
        /// </summary>
        private void AddFunctions()
	{
		_cboFunctions.Items.Clear();
		_cboFunctions.Items.AddRange((object[])_functionArray);
	}

	/// <summary>
	/// Appends the attribute names for the five table functions, and any other name adds nothing;
	/// callers clear the combo beforehand.
	/// </summary>
	private void addAttributes(string table)
	{
		if (table == "Ezchrom_Result_Chrompeak")
		{
		    _cbo_FunctionTableAttributes.Items.AddRange(_PeakResAttributes);
		}
        else if (table == "Ezchrom_Result_Group")
		{
            _cbo_FunctionTableAttributes.Items.AddRange(_GroupResAttributes);
		}
        else if (table == "Calpeak")
		{
            _cbo_FunctionTableAttributes.Items.AddRange(_PeakAttributes);
		}
        else if (table == "Calgroup")
		{
            _cbo_FunctionTableAttributes.Items.AddRange(_GroupAttributes);
		}
        else if (table == "Calibration_Level")
		{
            _cbo_FunctionTableAttributes.Items.AddRange(_LevelAttributes);
		}

		if (_cbo_FunctionTableAttributes.Items.Count > 0)
		{
            // Selecting the first attribute fires
            // _cbo_FunctionTableAttributes_SelectedIndexChanged, which builds the item list.
            _cbo_FunctionTableAttributes.SelectedIndex = 0;
		}
	}
        #endregion

        #region Load Form Datastructure Function

        /// <summary>
        /// Reloads every result row, adds in-memory testvalue and error columns and binds a view
        /// filtered to the current application and stream; earlier test outputs are discarded with
        /// the old table.
        /// </summary>
        private void GetResults()
	{
	    	//get application and stream data into editable table with DataView
		if (_cboApplication.Text != "" && _cboStream.Text != "")
		{
			SqlSelectBuilder sp = new SqlSelectBuilder("result");
			sp.AddSelectField("application_id");
			sp.AddSelectField("stream_id");
			sp.AddSelectField("result_index");
			sp.AddSelectField("result_name");
			sp.AddSelectField("buffered_value");
			sp.AddSelectField("value_units");
			sp.AddSelectField("formula");
			sp.AddSelectField("disableformula");
			_tblResults = _dbconnection.CreateActiveTable(sp);

			// Grid column indexes follow the select order and then the added columns: 0
			// application_id, 1 stream_id, 2 result_index, 3 result_name, 4 buffered_value, 5
			// value_units, 6 formula, 7 disableformula, 8 testvalue, 9 error.
			DataColumn col;
			col = new DataColumn("testvalue",Type.GetType("System.String"));
			_tblResults.Columns.Add(col);
            DataColumn col2;
            col2 = new DataColumn("error", Type.GetType("System.String"));
			_tblResults.Columns.Add(col2);

			_lblstatus.Text = "Select Application/Stream. Enter/Edit Formulas. Press Test Formulas. ";
			_dvResultsUI = new DataView(_tblResults);
			_dvResultsUI.Sort = "application_id,stream_id,result_index";
			// For application 2 and stream 1 the filter reads "application_id= 2 and stream_id=1".
			_dvResultsUI.RowFilter = "application_id= " + _currentApplication + " and stream_id=" + _currentStream;
			_dgResults.DataSource = _dvResultsUI;

			// The id columns stay bound for sorting and filtering but are hidden.
			_dgResults.Columns[0].Visible = false;
			_dgResults.Columns[1].Visible = false;
			_dgResults.Columns[2].Visible = true;
			_dgResults.Columns[3].Visible = true;
			_dgResults.Columns[4].Visible = true;
			_dgResults.Columns[5].Visible = true;
			_dgResults.Columns[6].Visible = true;
			_dgResults.Columns[7].Visible = true;
			_dgResults.Columns[8].Visible = true;
			_dgResults.Columns[9].Visible = true;

			_dgResults.Columns[2].Width = 20;
			_dgResults.Columns[3].Width = 50;
			_dgResults.Columns[4].Width = 30;
			_dgResults.Columns[5].Width = 20;
			_dgResults.Columns[6].Width = 150;
			_dgResults.Columns[7].Width = 10;
			_dgResults.Columns[8].Width = 30;
			_dgResults.Columns[9].Width = 150;

			// Leaves only formula (6) and disableformula (7) editable; _dgResults_DragDrop also
			// writes to index 6.
			_dgResults.Columns[2].ReadOnly = true;
			_dgResults.Columns[3].ReadOnly = true;
			_dgResults.Columns[4].ReadOnly = true;
			_dgResults.Columns[5].ReadOnly = true;
			_dgResults.Columns[8].ReadOnly = true;
			_dgResults.Columns[9].ReadOnly = true;

			_dgResults.DefaultCellStyle.BackColor = System.Drawing.Color.White;
			_dgResults.DefaultCellStyle.ForeColor = Color.Black;
			_dgResults.ColumnHeadersDefaultCellStyle.BackColor = Color.LightGray;
			_dgResults.RowHeadersDefaultCellStyle.BackColor = Color.LightGray;

			if (_dgResults.Rows.Count > 0)
			{
				// Puts the current cell on the first row's formula column.
				_dgResults.Rows[0].Cells[6].Selected = true;
			}
			_lblstatus.Text = "enter formulas by selecting Function or type formulas freeform";
		}
	}
	/// <summary>
	/// The combo holds application ids, so its text parses to the id; a non-numeric text throws
	/// FormatException.
	/// </summary>
	private void _cboApplication_SelectedIndexChanged(object sender, EventArgs e)
	{
		_currentApplication = Int32.Parse(_cboApplication.Text);
		LoadStreams();
		GetResults();
	}

     /// <summary>
     /// Refills the build-panel stream combo with the stream ids of every row in the stream table
     /// and shows the first one; BuildFunctionList then uses the chosen pair for references.
     /// </summary>
     private void _cboFunctionApplication_SelectedIndexChanged(object sender, EventArgs e)
        {
            _cboFunctionStream.Items.Clear();
            SqlSelectBuilder sp = new SqlSelectBuilder("stream");
            sp.AddSelectField("application_id");
            sp.AddSelectField("stream_id");
            sp.AddSelectField("stream_name");
            DataTable apptable = _dbconnection.CreateStaticTable(sp);

            foreach (DataRow row in apptable.Rows)
            {
                _cboFunctionStream.Items.Add(row["stream_id"].ToString());
            }
            _cboFunctionStream.Text = _cboFunctionStream.Items[0].ToString();
        }


        #endregion

        #region Post Form Datastructure Event Handler

        /// <summary>
        /// Looks up the stream name by the combo index in _StreamTable, parses the combo text as
        /// the current stream id and reloads the results.
        /// </summary>
        private void _cboStream_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (_StreamTable != null)
		{
			_currentStreamName = _StreamTable.Rows[_cboStream.SelectedIndex]["stream_name"].ToString();
		}
		_currentStream = Int32.Parse(_cboStream.Text);
		GetResults();
	}

        /// <summary>
        /// BuildFunctionList reads SelectedItem of the functions combo, so it is called only once a
        /// function is chosen.
        /// </summary>
        private void _cboFunctionStream_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_cboFunctions.SelectedIndex >= 0)
            {
                BuildFunctionList();
            }
        }
        #endregion

        #region Table Function Event Handler

        /// <summary>
        /// Resets the build panel, dropping any earlier list source and attributes, shows its
        /// controls, then builds the list for the new function.
        /// </summary>
        private void _cboFunctionTables_SelectedIndexChanged(object sender, EventArgs e)
		{
			_lbxfunctionTable.DataSource = null;
			_lbxfunctionTable.Items.Clear();
			label6.Visible = false;
			_cbo_FunctionTableAttributes.Visible = false;
			_cbo_FunctionTableAttributes.Items.Clear();
            _lbxfunctionTable.Visible = true;
            _cboFunctionApplication.Visible = true;
            _cboFunctionStream.Visible = true;
            label7.Visible = true;
            label8.Visible = true;
            label9.Visible = true;
            label10.Visible = true;
            _txtFunction.Visible = true;
            _lblstatus.Text = "Drag and drop items from function listbox to formulas to append; Formulas cells can be edited by clicking twice; Select Test Formulas to evaluate";
			BuildFunctionList();
		}
		/// <summary>
		/// Takes application and stream from the build-panel combos when they hold text, else from
		/// the main combos, then fills the list with references for the chosen function and writes
		/// the syntax help into _txtFunction.
		/// </summary>
		private void BuildFunctionList()
		{
			BindingSource bs  = new BindingSource();
			int appid = 0;
			int strid = 0;
			string ftable = _cboFunctions.SelectedItem.ToString();
			DataColumn tempcol = null;
			DataTable tmpTbl = null;

			if (_cboFunctionApplication.Text == string.Empty)
			{
				appid = Int32.Parse(_cboApplication.Text);
			}
			else
			{
				appid = Int32.Parse(_cboFunctionApplication.Text);
			}
			if (_cboFunctionStream.Text == string.Empty)
			{
				strid = Int32.Parse(_cboStream.Text);
			}
			else
			{
				strid = Int32.Parse(_cboFunctionStream.Text);
			}

			// For calibration and chromatography tables only the attribute combo is set up here;
			// the list itself is built by BuildAttributeList once an attribute is selected.
			if (ftable.StartsWith("Cal") || ftable.StartsWith("Ezc"))
			{
				if (ftable == "Ezchrom_Result_Chrompeak" || ftable == "Ezchrom_Result_Group" || ftable == "Calpeak"
					|| ftable == "Calgroup" || ftable == "Calibration_Level")
				{
					label6.Visible = true;
					_cbo_FunctionTableAttributes.Visible = true;
					addAttributes(ftable);
				}
				_cbo_FunctionTableAttributes.SelectedIndex = 0;
			}
			else if (ftable == "Result" || ftable == "AI" || ftable == "AO" || ftable == "DI" || ftable == "DO"
                 || ftable == "Program" || ftable == "Parameter" || ftable == "Extresult" || ftable == "Limit" || ftable == "Modbus" || ftable == "SavedResult")
			{
				//create appropropriate tables
				if (ftable == "Result")
				{
					SqlSelectBuilder sp = new SqlSelectBuilder("result");
					sp.AddSelectField("application_id");
					sp.AddSelectField("stream_id");
					sp.AddSelectField("result_index");
					sp.AddSelectField("result_name");
					sp.AddSelectField("buffered_value");
					sp.AddValueArgument("application_id", appid);
					sp.AddValueArgument("stream_id", strid);
					tmpTbl = _dbconnection.CreateStaticTable(sp);
					tmpTbl.DefaultView.Sort = "application_id, stream_id, result_index";

					tempcol = new DataColumn("formName", Type.GetType("System.String"));
					tmpTbl.Columns.Add(tempcol);
					// htext is the reference prefix; application and stream numbers are inserted
					// only when they differ from the current ones, so results of the formula's own
					// stream need just the index.
					string htext = "R[";
					string htext2 = htext;
					if (appid != _currentApplication)
					{
						htext = htext + appid + ",";
						htext2 += "application,";
					}
					if (strid != _currentStream)
					{
						htext = htext + strid + ",";
						htext2 += "stream,";
					}
                    foreach (DataRow row in tmpTbl.Rows)
					{
						// With current application 1 and stream 2, choosing application 3 and
						// stream 2 turns index 5 into "R[3,5] : name : value"; with both current
						// it is "R[5] : name : value".
						row["formName"] = htext + row["result_index"].ToString()
							+ "] : " + row["result_name"].ToString() + " : " + row["buffered_value"].ToString();
					}

					// htext2 builds the matching syntax line, R[application,result_index] in the
					// first case above.
					htext2 += "result_index]";
					//finish formtable
					_txtFunction.Text = GetScreenText("FunctionR");
					_txtFunction.Text += "\r\n" + htext2;
				}
				else if (ftable == "SavedResult")
				{
					SqlSelectBuilder sp = new SqlSelectBuilder("result");
					sp.AddSelectField("application_id");
					sp.AddSelectField("stream_id");
					sp.AddSelectField("result_index");
					sp.AddSelectField("result_name");
					sp.AddSelectField("saved_value");
					sp.AddValueArgument("application_id", appid);
					sp.AddValueArgument("stream_id", strid);
					tmpTbl = _dbconnection.CreateStaticTable(sp);
					tmpTbl.DefaultView.Sort = "application_id, stream_id, result_index";

					tempcol = new DataColumn("formName", Type.GetType("System.String"));
					tmpTbl.Columns.Add(tempcol);
					// Same pattern as Result, but reading saved_value and using the SR prefix.
					string htext = "SR[";
					string htext2 = htext;
					if (appid != _currentApplication)
					{
						htext = htext + appid + ",";
						htext2 += "application,";
					}
					if (strid != _currentStream)
					{
						htext = htext + strid + ",";
						htext2 += "stream,";
					}
					foreach (DataRow row in tmpTbl.Rows)
					{
						row["formName"] = htext + row["result_index"].ToString()
							+ "] : " + row["result_name"].ToString() + " : " + row["saved_value"].ToString();
					}

					htext2 += "result_index]";
					//finish formtable
					_txtFunction.Text = GetScreenText("FunctionSR");
					_txtFunction.Text += "\r\n" + htext2;
				}
				else if (ftable == "AI")
				{
					SqlSelectBuilder sp = new SqlSelectBuilder("appai");
					sp.AddSelectField("application_id");
					sp.AddSelectField("id");
					sp.AddSelectField("value");
					sp.AddSelectField("name");
					sp.AddValueArgument("application_id", appid);
					tmpTbl = _dbconnection.CreateStaticTable(sp);

					tempcol = new DataColumn("formName", Type.GetType("System.String"));
					tmpTbl.Columns.Add(tempcol);
					// These I/O tables are per application only, so just the application number
					// can be added.
					string htext = "AI[";
					string htext2 = htext;
					if (appid != _currentApplication)
					{
						htext = htext + appid + ",";
						htext2 += "application,";
					}
					foreach (DataRow row in tmpTbl.Rows)
					{
						row["formName"] = htext + row["id"].ToString()
							+ "] : " + row["name"].ToString() + " : " + row["value"].ToString();
					}

					htext2 += "id]";
					//finish formtable
					_txtFunction.Text = GetScreenText("FunctionAI");
					_txtFunction.Text += "\r\n" + htext2;
				}
				else if (ftable == "AO")
				{
					SqlSelectBuilder sp = new SqlSelectBuilder("appao");
					sp.AddSelectField("application_id");
					sp.AddSelectField("id");
					sp.AddSelectField("value");
					sp.AddSelectField("name");
					sp.AddValueArgument("application_id", appid);
					tmpTbl = _dbconnection.CreateStaticTable(sp);

					tempcol = new DataColumn("formName", Type.GetType("System.String"));
					tmpTbl.Columns.Add(tempcol);
					string htext = "AO[";
					string htext2 = htext;
					if (appid != _currentApplication)
					{
						htext = htext + appid + ",";
						htext2 += "application,";
					}
					foreach (DataRow row in tmpTbl.Rows)
					{
						row["formName"] = htext + row["id"].ToString()
							+ "] : " + row["name"].ToString() + " : " + row["value"].ToString();
					}

					htext2 += "id]";
					//finish formtable
					_txtFunction.Text = GetScreenText("FunctionAO");
					_txtFunction.Text += "\r\n" + htext2;
				}
				else if (ftable == "DI")
				{
					SqlSelectBuilder sp = new SqlSelectBuilder("appdi");
					sp.AddSelectField("application_id");
					sp.AddSelectField("id");
					sp.AddSelectField("name");
					sp.AddSelectField("value");
					sp.AddValueArgument("application_id", appid);
					tmpTbl = _dbconnection.CreateStaticTable(sp);

					tempcol = new DataColumn("formName", Type.GetType("System.String"));
					tmpTbl.Columns.Add(tempcol);
					string htext = "DI[";
					string htext2 = htext;
					if (appid != _currentApplication)
					{
						htext = htext + appid + ",";
						htext2 += "application,";
					}
					foreach (DataRow row in tmpTbl.Rows)
					{
						row["formName"] = htext + row["id"].ToString()
							+ "] : " + row["name"].ToString() + " : " + row["value"].ToString();
					}

					htext2 += "id]";
					//finish formtable
					_txtFunction.Text = GetScreenText("FunctionDI");
					_txtFunction.Text += "\r\n" + htext2;
				}
				else if (ftable == "DO")
				{
					SqlSelectBuilder sp = new SqlSelectBuilder("appdo");
					sp.AddSelectField("application_id");
					sp.AddSelectField("id");
					sp.AddSelectField("name");
					sp.AddSelectField("value");
					sp.AddValueArgument("application_id", appid);
					tmpTbl = _dbconnection.CreateStaticTable(sp);
					tempcol = new DataColumn("formName", Type.GetType("System.String"));
					tmpTbl.Columns.Add(tempcol);
					string htext = "DO[";
					string htext2 = htext;
					if (appid != _currentApplication)
					{
						htext = htext + appid + ",";
						htext2 += "application,";
					}
					foreach (DataRow row in tmpTbl.Rows)
					{
						// Each DO reference carries a value argument fixed at 1, for example
						// DO[4,1].
						row["formName"] = htext + row["id"].ToString() + ",1"
							+ "] : " + row["name"].ToString() + " : " + row["value"].ToString();
					}

					htext2 += "id,value]";
					//finish formtable
					_txtFunction.Text = GetScreenText("FunctionDO");
					_txtFunction.Text += "\r\n" + htext2;
				}
				else if (ftable == "Extresult")
				{
					SqlSelectBuilder sp = new SqlSelectBuilder("extresult");
					sp.AddSelectField("anlz_id");
					sp.AddSelectField("remapp");
					sp.AddSelectField("remstr");
					sp.AddSelectField("resnum");
					sp.AddSelectField("saved_value");
					sp.AddSelectField("result_name");
					tempcol = new DataColumn("formName", Type.GetType("System.String"));
					tmpTbl = _dbconnection.CreateStaticTable(sp);
					tmpTbl.Columns.Add(tempcol);
					foreach (DataRow row in tmpTbl.Rows)
					{
						// Extresult references always carry analyzer, remote application, remote
						// stream and result number, and every row of the table is listed whatever
						// application is chosen.
						row["formName"] = "EXR[" + row["anlz_id"].ToString() + "," + row["remapp"].ToString() + "," + row["remstr"].ToString() + "," + row["resnum"].ToString()
							+ "] : " + row["result_name"].ToString() + " : " + row["saved_value"].ToString();
					}
					//finish formtable
					_txtFunction.Text = GetScreenText("FunctionExr");
					_txtFunction.Text += "\r\nExRes[anlz,remapp, remstr,resnum]";
				}
				else if (ftable == "Limit")
				{
					SqlSelectBuilder sp = new SqlSelectBuilder("limit");
					sp.AddSelectField("application_id");
					sp.AddSelectField("limit_id");
					sp.AddSelectField("name");
					sp.AddValueArgument("application_id", appid);
					tmpTbl = _dbconnection.CreateStaticTable(sp);
					tempcol = new DataColumn("formName", Type.GetType("System.String"));
					tmpTbl.Columns.Add(tempcol);
					string htext = "Limit[";
					string htext2 = htext;
					if (appid != _currentApplication)
					{
						htext = htext + appid + ",";
						htext2 += "application,";
					}
					foreach (DataRow row in tmpTbl.Rows)
					{
						// Limit entries show only the name, with no value.
						row["formName"] = htext + row["limit_id"].ToString() + "] : " + row["name"].ToString();
					}
					htext2 += "limit_id]";
					//finish formtable
					_txtFunction.Text = GetScreenText("FunctionLimit");
					_txtFunction.Text += "with the current result's buffered_value and performs any limit actions";
					_txtFunction.Text += "\r\n" + htext2;

				}
				else if (ftable == "Program")
				{
					// Every program row is listed, without filtering by application.
					SqlSelectBuilder sp = new SqlSelectBuilder("program");
					sp.AddSelectField("appcontext");
					sp.AddSelectField("streamcontext");
					sp.AddSelectField("name");
					sp.AddSelectField("id");
					tmpTbl = _dbconnection.CreateStaticTable(sp);
					tempcol = new DataColumn("formName", Type.GetType("System.String"));
					tmpTbl.Columns.Add(tempcol);
					string htext = "Program[";
					string htext2 = htext;
					if (appid != _currentApplication)
					{
						htext = htext + appid + ",";
						htext2 += "application,";
					}
					if (strid != _currentStream)
					{
						htext = htext + strid + ",";
						htext2 += "stream,";
					}
					foreach (DataRow row in tmpTbl.Rows)
					{
						row["formName"] = htext + row["id"].ToString() + "] : " + row["name"].ToString();
					}
					htext2 += "id]";
					//finish formtable
					_txtFunction.Text = GetScreenText("FunctionProgram");
					_txtFunction.Text += "\r\n" + htext2;

				}
				else if (ftable == "Parameter")
				{
					SqlSelectBuilder sp = new SqlSelectBuilder("parameter");
					sp.AddSelectField("appcontext");
					sp.AddSelectField("streamcontext");
					sp.AddSelectField("parameter_id");
					sp.AddSelectField("parameter_name");
					sp.AddSelectField("qtype");
					sp.AddSelectField("value");
					tmpTbl = _dbconnection.CreateStaticTable(sp);
					tempcol = new DataColumn("formName", Type.GetType("System.String"));
					tmpTbl.Columns.Add(tempcol);
					// htext serves only as syntax help; each list entry takes its context numbers
					// from its own row.
					string htext = "P[";
					htext += "appcontext,";
					htext += "streamcontext,";
					foreach (DataRow row in tmpTbl.Rows)
					{
						// Only rows with a null or zero qtype get a formName; other rows stay in
						// the bound table without one.
						if (row.IsNull("qtype") || Int32.Parse(row["qtype"].ToString()) == 0)
						{
							row["formName"] = "P[" + row["appcontext"].ToString() + "," + row["streamcontext"].ToString() + "," + row["parameter_id"].ToString()
							+ "] : " + row["parameter_name"].ToString() + " : " + row["value"].ToString();
						}
					}
					htext += "parameter_id]";
					//finish formtable
					_txtFunction.Text = GetScreenText("FunctionP");
					_txtFunction.Text += "\r\n" + htext;
				}
				//set datasource and display formName column
				bs.DataSource = tmpTbl;
				// The list shows formName through a BindingSource;
				// _lbxfunctionTable_SelectedIndexChanged later trims it to the reference part.
				_lbxfunctionTable.DataSource = bs;
				_lbxfunctionTable.DisplayMember = "formName";
			}
			else if (ftable == "if")
			{
				// Functions without table data get one fixed template string, which the selection
				// handler passes on unchanged.
				_lbxfunctionTable.Items.Add("IF[ , , ]");
				_lbxfunctionTable.SelectedIndex = 0;
				_txtFunction.Text = GetScreenText("FunctionIf");
				_txtFunction.Text += "\r\nIF[condition,trueformula,falseformula]";
			}
            else if (ftable == "Normalize")
			{
				_lbxfunctionTable.Items.Add("NORMALIZE[ , , ]");
				// The second template adds the "replace" option as the last argument.
				_lbxfunctionTable.Items.Add("NORMALIZE[ , , \"replace\"]");
				_lbxfunctionTable.SelectedIndex = 0;
				_txtFunction.Text = GetScreenText("FunctionNormalize");
				_txtFunction.Text += "\r\nNORMALIZE[item,item,...replaceoption]";
			}
			else if (ftable == "sum")
			{
				_lbxfunctionTable.Items.Add("SUM[ , , ]");
				_lbxfunctionTable.SelectedIndex = 0;
				_txtFunction.Text = GetScreenText("FunctionSum");
				_txtFunction.Text += "\r\nSUM[item,item..]";
			}
            else if (ftable == "Alarm")
            {
                _lbxfunctionTable.Items.Add("Alarm[ ,\"\" ]");
                _lbxfunctionTable.SelectedIndex = 0;
                _txtFunction.Text = GetScreenText("FunctionAlarm");
                _txtFunction.Text += "\r\nALARM[app(opt),strm(opt),code,param3]";
            }
			else if (ftable == "min")
			{
				_lbxfunctionTable.Items.Add("MIN[ , , ]");
				_lbxfunctionTable.SelectedIndex = 0;
				_txtFunction.Text = GetScreenText("FunctionMin");
				_txtFunction.Text += "\r\nMIN[item,item..]";
			}
			else if (ftable == "max")
			{
				_lbxfunctionTable.Items.Add("MAX[ , , ]");
				_lbxfunctionTable.SelectedIndex = 0;
				_txtFunction.Text = GetScreenText("FunctionMax");
				_txtFunction.Text += "\r\nMAX[item,item..]";
			}
			else if (ftable == "abs")
			{
				_lbxfunctionTable.Items.Add("ABS[  ]");
				_lbxfunctionTable.SelectedIndex = 0;
				_txtFunction.Text = GetScreenText("FunctionAbs");
				_txtFunction.Text += "\r\nABS[item]";
			}
			else if (ftable == "sqrt")
			{
				_lbxfunctionTable.Items.Add("SQRT[  ]");
				_lbxfunctionTable.SelectedIndex = 0;
				_txtFunction.Text = GetScreenText("FunctionSqrt");
				_txtFunction.Text += "\r\nSQRT[item]";
			}
			else if (ftable == "square")
			{
				_lbxfunctionTable.Items.Add("SQUARE[  ]");
				_lbxfunctionTable.SelectedIndex = 0;
				_txtFunction.Text = GetScreenText("FunctionSquare");
				_txtFunction.Text += "\r\nSQUARE[item]";
			}
			else if (ftable == "Startcal")
			{
				// Application-level commands get the chosen application id filled in, for example
				// STARTCAL[2].
				_lbxfunctionTable.Items.Add("STARTCAL[" + appid + "]");
				_lbxfunctionTable.SelectedIndex = 0;
				_txtFunction.Text = GetScreenText("FunctionStartcal");
				_txtFunction.Text+= "\r\nSTARTCAL[application]";
			}
			else if (ftable == "Startval")
			{
				_lbxfunctionTable.Items.Add("STARTVAL[" + appid + "]");
				_lbxfunctionTable.SelectedIndex = 0;
				_txtFunction.Text = GetScreenText("FunctionStartval");
				_txtFunction.Text += "\r\nSTARTVAL[application]";
			}
			else if (ftable == "Run")
			{
				_lbxfunctionTable.Items.Add("RUN[" + appid + "]");
				_lbxfunctionTable.SelectedIndex = 0;
				_txtFunction.Text = GetScreenText("FunctionRun");
				_txtFunction.Text += "\r\nRUN[application]";
			}
			else if (ftable == "Hold")
			{
				_lbxfunctionTable.Items.Add("HOLD[" + appid + "]");
				_lbxfunctionTable.SelectedIndex = 0;
				_txtFunction.Text = GetScreenText("FunctionHold");
				_txtFunction.Text += "\r\nHOLD[application]";
			}
			else if (ftable == "Inservice")
			{
				_lbxfunctionTable.Items.Add("INSERVICE[" + appid + "]");
				_lbxfunctionTable.SelectedIndex = 0;
				_txtFunction.Text = GetScreenText("FunctionInservice");
				_txtFunction.Text += "\r\nINSERVICE[application]";
			}
			else if (ftable == "Outservice")
			{
				_lbxfunctionTable.Items.Add("OUTSERVICE[" + appid + "]");
				_lbxfunctionTable.SelectedIndex = 0;
				_txtFunction.Text = GetScreenText("FunctionOutservice");
				_txtFunction.Text += "\r\nOUTSERVICE[application]";
			}
            else if (ftable == "Rempgm")
			{
				_lbxfunctionTable.Items.Add("REMPGM[ , , , ]");
                _lbxfunctionTable.SelectedIndex = 0;
                _txtFunction.Text = GetScreenText("FunctionRempgm");
                _txtFunction.Text += "\r\nREMPGM[anlz,remapp,remstrm,rempgm]";
			}
		}

		private void _lbxfunctionTable_MouseClick(object sender, MouseEventArgs e)
		{ 
		}

		/// <summary>
		/// Rebuilds the item list whenever the attribute changes.
		/// </summary>
		private void _cbo_FunctionTableAttributes_SelectedIndexChanged(object sender, EventArgs e)
		{
			BuildAttributeList();
		}

		/// <summary>
		/// Builds references for the attribute-based tables: each entry names method, channel, the
		/// item id and the quoted attribute, and shows that attribute's value from the row.
		/// </summary>
		private void BuildAttributeList()
		{
			BindingSource bs = new BindingSource();
			_lbxfunctionTable.DataSource = null;
			_lbxfunctionTable.Items.Clear();
			// Starting from an empty table keeps the list empty when the function is none of the
			// five handled names.
			DataTable tmpTbl = new DataTable();
			string fatt = _cbo_FunctionTableAttributes.SelectedItem.ToString();
			int appid = 0;
			int strid = 0;
			string ftable = _cboFunctions.SelectedItem.ToString();
			if (_cboFunctionApplication.Text == string.Empty)
			{
				appid = Int32.Parse(_cboApplication.Text);
			}
			else
			{
				appid = Int32.Parse(_cboFunctionApplication.Text);
			}
			if (_cboFunctionStream.Text == string.Empty)
			{
				strid = Int32.Parse(_cboStream.Text);
			}
			else
			{
				strid = Int32.Parse(_cboFunctionStream.Text);
			}
			//create appropropriate tables
			if (ftable == "Ezchrom_Result_Chrompeak")
			{
				SqlSelectBuilder sp = new SqlSelectBuilder("ezchrom_result_chrompeak");
				sp.AddSelectField("application_id");
				sp.AddSelectField("stream_id");
				sp.AddSelectField("method_id");
				sp.AddSelectField("channel");
				sp.AddSelectField("peak_index");
				sp.AddSelectField("peak_name");
				foreach (string o in _PeakResAttributes)
				{
					sp.AddSelectField(o);
				}
				sp.AddValueArgument("application_id", appid);
				sp.AddValueArgument("stream_id", strid);
				tmpTbl = _dbconnection.CreateStaticTable(sp);
				DataColumn tempcol = new DataColumn("formName", Type.GetType("System.String"));
				tmpTbl.Columns.Add(tempcol);
				string htext = "PeakRes[";
				string htext2 = htext;
				if (appid != _currentApplication)
				{
					htext = htext + appid + ",";
					htext2 += "application,";
				}
				if (strid != _currentStream)
				{
					htext = htext + strid + ",";
					htext2 += "stream,";
				}
				foreach (DataRow row in tmpTbl.Rows)
				{
					// With application and stream current, method 1, channel 2, peak 3 and
					// attribute "concentration", the entry is PeakRes[1,2,3,"concentration"] :
					// name : value.
					row["formName"] = htext + row["method_id"].ToString() + "," + row["channel"].ToString() + "," + row["peak_index"].ToString()
						+ ",\"" + fatt + "\"] : " + row["peak_name"].ToString() + " : " + row[fatt].ToString();
				}
				htext2 += "method,channel,peak,attribute]";
				//finish formtable
				_txtFunction.Text = GetScreenText("FunctionPeakres");
				_txtFunction.Text += "\r\n" + htext2;
			}
			else if (ftable == "Ezchrom_Result_Group")
			{
				SqlSelectBuilder sp = new SqlSelectBuilder("ezchrom_result_group");
				sp.AddSelectField("application_id");
				sp.AddSelectField("stream_id");
				sp.AddSelectField("method_id");
				sp.AddSelectField("channel");
				sp.AddSelectField("group_id");
                foreach (string o in _GroupResAttributes)
				{
					sp.AddSelectField(o);
				}
				sp.AddValueArgument("application_id", appid);
				sp.AddValueArgument("stream_id", strid);
				tmpTbl = _dbconnection.CreateStaticTable(sp);
				DataColumn tempcol = new DataColumn("formName", Type.GetType("System.String"));
				tmpTbl.Columns.Add(tempcol);
				string htext = "GroupRes[";
				string htext2 = htext;
				if (appid != _currentApplication)
				{
					htext = htext + appid + ",";
					htext2 += "application,";
				}
				if (strid != _currentStream)
				{
					htext = htext + strid + ",";
					htext2 += "stream,";
				}
				foreach (DataRow row in tmpTbl.Rows)
				{
					// No name column is selected for group results, so the name slot stays empty
					// between the two colons.
					row["formName"] = htext + row["method_id"].ToString() + "," + row["channel"].ToString() + "," + row["group_id"].ToString()
						+ ",\"" + fatt + "\"] :  : " + row[fatt].ToString();
				}
				htext2 += "method,channel,group,attribute]";
				//finish formtable
				_txtFunction.Text = GetScreenText("FunctionGroupres");
				_txtFunction.Text += "\r\n" + htext2;
			}
			else if (ftable == "Calgroup")
			{
				SqlSelectBuilder sp = new SqlSelectBuilder("calgroup");
				sp.AddSelectField("application_id");
				sp.AddSelectField("method_id");
				sp.AddSelectField("channel");
				sp.AddSelectField("ref_type");
				sp.AddSelectField("cal_id");
				sp.AddSelectField("name");
				foreach (string o in _GroupAttributes)
				{
					sp.AddSelectField(o);
				}
				sp.AddValueArgument("application_id", appid);
				tmpTbl = _dbconnection.CreateStaticTable(sp);
				DataColumn tempcol = new DataColumn("formName", Type.GetType("System.String"));
				tmpTbl.Columns.Add(tempcol);
				// Calibration group, peak and level references include the application only when
				// it differs, and never the stream.
				string htext = "Group[";
				string htext2 = htext;
				if (appid != _currentApplication)
				{
					htext = htext + appid + ",";
					htext2 += "application,";
				}
				foreach (DataRow row in tmpTbl.Rows)
				{
					row["formName"] = htext + row["method_id"].ToString() + "," + row["channel"].ToString() + "," + row["cal_id"].ToString()
						+ ",\"" + fatt + "\"] : " + row["name"].ToString() + " : " + row[fatt].ToString();
				}
				htext2 += "method,channel,id,attribute]";
				//finish formtable
				_txtFunction.Text = GetScreenText("FunctionGroup");
				_txtFunction.Text += "\r\n" + htext2;
			}
			else if (ftable == "Calpeak")
			{
			    SqlSelectBuilder sp = new SqlSelectBuilder("calpeak");
				sp.AddSelectField("application_id");
				sp.AddSelectField("method_id");
				sp.AddSelectField("channel");
				sp.AddSelectField("ref_type");
				sp.AddSelectField("cal_id");
				sp.AddSelectField("name");
				foreach (string o in _PeakAttributes)
				{
					sp.AddSelectField(o);
				}
				sp.AddValueArgument("application_id", appid);
				tmpTbl = _dbconnection.CreateStaticTable(sp);
				DataColumn tempcol = new DataColumn("formName", Type.GetType("System.String"));
				tmpTbl.Columns.Add(tempcol);
				string htext = "Peak[";
				string htext2 = htext;
				if (appid != _currentApplication)
				{
					htext = htext + appid + ",";
					htext2 += "application,";
				}
				foreach (DataRow row in tmpTbl.Rows)
				{
					row["formName"] = htext + row["method_id"].ToString() + "," + row["channel"].ToString() + "," + row["cal_id"].ToString()
						+ ",\"" + fatt + "\"] : " + row["name"].ToString() + " : " + row[fatt].ToString();
				}
				htext2 += "method,channel,id,attribute]";
				//finish formtable
				_txtFunction.Text = GetScreenText("FunctionPeak");
				_txtFunction.Text += "\r\n" + htext2;
			}
			else if (ftable == "Calibration_Level")
			{
				SqlSelectBuilder sp = new SqlSelectBuilder("calibration_level");
				sp.AddSelectField("application_id");
				sp.AddSelectField("method_id");
				sp.AddSelectField("channel");
				sp.AddSelectField("ref_type");
				sp.AddSelectField("cal_id");
				sp.AddSelectField("level");
				foreach (string o in _LevelAttributes)
				{
					sp.AddSelectField(o);
				}
				sp.AddValueArgument("application_id", appid);
				tmpTbl = _dbconnection.CreateStaticTable(sp);
				DataColumn tempcol = new DataColumn("formName", Type.GetType("System.String"));
				tmpTbl.Columns.Add(tempcol);
				string htext = "Level[";
				string htext2 = htext;
				if (appid != _currentApplication)
				{
					htext = htext + appid + ",";
					htext2 += "application,";
				}
				foreach (DataRow row in tmpTbl.Rows)
				{
					// The stored level is shifted up by one for the reference, so level 0 becomes
					// 1.
					int i2 = Int32.Parse(row["level"].ToString()) + 1;
					// Level references also carry ref_type: method 1, channel 2, ref_type 0, id 7,
					// stored level 0 and attribute "residual" give Level[1,2,0,7,1,"residual"] :
					// value.
					row["formName"] = htext + row["method_id"].ToString() + "," + row["channel"].ToString() + "," + row["ref_type"].ToString() 
						+ "," + row["cal_id"].ToString() + "," + i2 + ",\"" + fatt + "\"] : "	+ row[fatt].ToString();
				}
				htext2 += "method,channel,ref_type,id,level,attribute]";
				//finish formtable
				_txtFunction.Text = GetScreenText("FunctionLevel");
				_txtFunction.Text += "\r\n" + htext2;
			}
			//set datasource and display formName column
			bs.DataSource = tmpTbl;
			_lbxfunctionTable.DataSource = bs;
			_lbxfunctionTable.DisplayMember = "formName";
		}

		/// <summary>
		/// Stores the text to drag: plain strings are used whole, while bound rows are cut at the
		/// first " :", so "R[5] : name : 1.2" yields "R[5]".
		/// </summary>
		private void _lbxfunctionTable_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_lbxfunctionTable.Items.Count > 0 && _lbxfunctionTable.SelectedItem != null)
			{
				if (_lbxfunctionTable.SelectedItem.GetType().ToString() == "System.String")
				{
					_functionTable_item = _lbxfunctionTable.SelectedItem.ToString();
				}
				else
				{
					DataRowView item = (DataRowView)_lbxfunctionTable.SelectedItem;
					string str = item["formName"].ToString();
					int sepIndex = str.IndexOf(" :");
					_functionTable_item = sepIndex >= 0 ? str.Substring(0, sepIndex) : str;
				}
			}
		}

		/// <summary>
		/// Refreshes the item before starting the drag so the dragged text follows the current
		/// selection; the drag offers a copy of that text.
		/// </summary>
		private void _lbxfunctionTable_MouseDown(object sender, MouseEventArgs e)
		{
			//set item to be dragged
			_lbxfunctionTable_SelectedIndexChanged(sender, e);
			_lbxfunctionTable.DoDragDrop(_functionTable_item, DragDropEffects.Copy);
		}

		#endregion

		#region Drag and Drop Functions
		/// <summary>
		/// Only text drops are accepted, which is what the list box drags.
		/// </summary>
		private void _dgResults_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.Text))
			{
			   e.Effect = DragDropEffects.Copy;
			}
			else
			{
			   e.Effect = DragDropEffects.None;
			}
		}

		private void _dgResults_MouseDoubleClick(object sender, MouseEventArgs e)
		{ 
		}

		/// <summary>
		/// Converts the drop point from screen to grid coordinates and appends the dragged text to
		/// the formula cell (column 6) of the hit row; drops outside a row, where RowIndex is -1,
		/// are ignored.
		/// </summary>
		private void _dgResults_DragDrop(object sender, DragEventArgs e)
		{
			DataGridView grid = ((DataGridView)sender);

			Point clientPoint = grid.PointToClient(
				new Point(e.X, e.Y));

			DataGridView.HitTestInfo hitTestInfo = grid.HitTest(clientPoint.X, clientPoint.Y);
			int row = hitTestInfo.RowIndex;
			int column = hitTestInfo.ColumnIndex;

			if (e.Effect == DragDropEffects.Copy && row >= 0)
			{
                DataGridViewCell cell = grid[6, row];
		        // Appends rather than replaces, so several drops build up one formula.
		        cell.Value = cell.Value + _functionTable_item;
			}
		}
		#endregion

        #region Form Button Event Handler

        /// <summary>
        /// Evaluates every formula in the displayed view; the custom functions run for real, so
        /// action functions such as Program write to the database during a test.
        /// </summary>
        private void _btnEvaluate_Click(object sender, EventArgs e)
	{
		//parse formula using MathParser objects
		if (_dvResultsUI != null && _dvResultsUI.Count > 0)
		{
			_lblstatus.Text = "Re-evaluate formulas by selecting Test Formula; Once all formulas are successful and analyzer is running, formula processing is automatic";
			//initialize values
			foreach (DataRowView row in _dvResultsUI)
			{
				// Clears earlier outputs so that skipped rows show blank results.
				row["testvalue"] = "";
				row["error"] = "";
				}


			foreach (DataRowView row in _dvResultsUI)
			{
				// Published before evaluation so the function classes can see which row they
				// serve.
				_currentRow = row;
				//process only if non-empty formula
				if (!row.Row.IsNull("formula") && row["formula"].ToString().Length > 0 && IsEnabled(row))
				{
					row["error"] = "Evaluating";
					//need to reset _currentApplication stream in case any use formulas
					_currentApplication = Int32.Parse(row["application_id"].ToString());
					_currentStream = Int32.Parse(row["stream_id"].ToString());
					string _formulastring = row["formula"].ToString();
					//separate string on semicolons
					string[] expresstrings = _formulastring.Split(';');
					// Parts run in order and each overwrites error: for "R[1]*2;Limit[4]" the
					// first part's value goes to testvalue, the second's is not stored because it
					// contains LIMIT[, and error reflects the second part.
					foreach (string s in expresstrings)
					{
						parser.Expression = s;
						try
						{
							string ustring = s.ToUpper();
							double d = parser.Value;
							// Infinity or NaN is reported as an error but still reaches testvalue
							// unless the part calls an action function.
							if (Double.IsInfinity(d) || Double.IsNaN(d))
							{
								row["error"] = " Divide by zero or other invalid expression";
							}
							else
							{
								row["error"] = "Successful Evaluation";
							}
							// Upper-casing makes the check case-insensitive; a part that calls an
							// action function leaves testvalue as an earlier part set it.
							if (!ustring.Contains("MODBUS[") && !ustring.Contains("PRINT[")
								&& !ustring.Contains("AO[") && !ustring.Contains("DO[") && !ustring.Contains("LIMIT[")
								&& !ustring.Contains("STARTVAL[") && !ustring.Contains("ALARM[") && !ustring.Contains("RUN[") && !ustring.Contains("PROGRAM[") && !ustring.Contains("HOLD[")
								&& !ustring.Contains("ACTIVE[") && !ustring.Contains("STEP[") && !ustring.Contains("INSERVICE[") && !ustring.Contains("OUTSERVICE[")
								&& !ustring.Contains("STARTCAL["))
							{
								row["testvalue"] = d;
							}
						}
						catch (ParserException e2)
						{
							// ParserException comes from the parser; any other exception, such as
							// those thrown by the function classes, lands in the second handler.
							row["error"] = " Error at " + e2.Message;
						}
						catch (Exception e2)
						{
							row["error"] = " Function Error at " + e2.Message;
						}
					}
				}
				else if (!IsEnabled(row))
				{
					// Empty formulas that are enabled fall through both branches and keep blank
					// outputs.
					row["error"] = " Formula disabled";
				}
			}
		}
	}
	/// <summary>
	/// A null disableformula counts as enabled; only a stored true disables the formula.
	/// </summary>
	private bool IsEnabled(DataRowView dr)
	{
		bool ok = true;

		if (!dr.Row.IsNull("disableformula") && (bool)dr["disableformula"] == true)
		{
			ok = false;
		}
		return ok;
	}
	/// <summary>
	/// Closes the toolbar's connection if it is open, then closes the form.
	/// </summary>
	private void btnExit_Click(object sender, EventArgs e)
	{
		if (_tbConnection.DbConnection.IsConnected)
		{
			_tbConnection.DbConnection.Close();
		}
		Close();
	}
		#endregion

	#region Formula Functions
	/// <summary>
	/// Maps the names used inside formulas to function classes; the list box builds references with
	/// these short names, such as R for Result and P for Parameter.
	/// </summary>
	private void CreateFunctions()
	{
		isRegistered = true;
		parser.CreateFunc("R", new ResultFn());
        parser.CreateFunc("SR", new SavedResultFn());
		parser.CreateFunc("AI", new AIFn());
		parser.CreateFunc("DI", new DIFn());
		parser.CreateFunc("P", new ParamFn());
		parser.CreateFunc("EXR", new ExResFn());
		parser.CreateFunc("PeakRes", new PeakResultFn());
		parser.CreateFunc("GroupRes", new GroupResultFn());
		parser.CreateFunc("Level", new CallevelFn());
		parser.CreateFunc("Peak", new CalpeakFn());
		parser.CreateFunc("Group", new CalgroupFn());
		parser.CreateFunc("Normalize", new NormFn());
		parser.CreateFunc("Alarm", new AlarmFn());
		parser.CreateFunc("Hold", new HoldFn());
		parser.CreateFunc("Run", new RunFn());
		parser.CreateFunc("Inservice", new InserviceFn());
		parser.CreateFunc("Outservice", new OutserviceFn());
		parser.CreateFunc("AO", new AOFn());
		parser.CreateFunc("DO", new DOFn());
		parser.CreateFunc("Program", new ProgramFn());
		parser.CreateFunc("Limit", new LimitFn());
        parser.CreateFunc("RemPgm", new RemPgmFn());
	    parser.CreateFunc("ChangeSequence", new ChangeSequenceFn());
	}
	/// <summary>
	/// Adds every integer of an inclusive range written "first-last": "3-5" adds 3, 4 and 5; a text
	/// without '-' makes Substring throw, and a first value greater than the last adds nothing.
	/// </summary>
	public static void expandResults(string p)
	{
		int i1 = Int32.Parse(p.Substring(0,p.IndexOf("-")));
		int i2 = Int32.Parse(p.Substring(p.IndexOf("-") + 1));
		for (int i = i1; i <= i2; i++)
		{
			_resultlist.Add(i);
		}
	}

	/// <summary>
	/// Setting a different culture updates _ci and the thread UI culture; texts already shown keep
	/// their language until LoadText runs again.
	/// </summary>
	public System.Globalization.CultureInfo FormulaCI
	{
		get { return _ci; }
		set
		{
			if (_ci != value)
			{
				_ci = value;
				Thread.CurrentThread.CurrentUICulture = _ci;
			}
		}
	}
        #endregion

        #region Resource methods

        /// <summary>
        /// Opens FormTest without blocking, and only when a connection exists.
        /// </summary>
        private void _btnTest_Click(object sender, EventArgs e)
        {
            if (_dbconnection != null)
            {
                tf = new FormTest();
                tf.Visible = true;
            }
            else
            {
                MessageBox.Show("Connect to database");
            }
        }

        private void _addbtn_Click(object sender, EventArgs e)
        {
           // FormAdd receives this form, the current application and stream, the connection and
           // the results table.
           addform = new FormAdd(this, _currentApplication, _currentStream, _dbconnection, _tblResults);
           addform.ShowDialog();
        }

        /// <summary>
        /// Reads favorites.ini beside the executable, creating it empty if absent, and lists each
        /// non-blank trimmed line; the first line becomes the current favorite.
        /// </summary>
        private void GetFavorites()
        {
            string _fileName;
            _fileName = Application.StartupPath + "\\favorites.ini";
            if (!System.IO.File.Exists(_fileName))
            {
                // File.Create returns an open stream, closed at once so the OpenRead below is not
                // blocked.
                System.IO.File.Create(_fileName).Close();
            }
            if (_cboFavorites.Items.Count > 0)
            {
                _cboFavorites.Items.Clear();
            }

            using (System.IO.FileStream fs = System.IO.File.OpenRead(_fileName))
            {
                using (System.IO.StreamReader reader = new System.IO.StreamReader(fs, System.Text.Encoding.UTF8))
                {
                    while (reader.Peek() >= 0)
                    {
                        String line = reader.ReadLine().Trim();
                        if (line.Length > 0)
                        {
                            _cboFavorites.Items.Add(line);
                        }
                    }
                    reader.Close();
                }
                fs.Close();
            }
            if (_cboFavorites.Items.Count > 0)
            {
                _cboFavorites.Text = _cboFavorites.Items[0].ToString();
                _cboFavorites.SelectedIndex = 0;
            }
        }

        private void _cboFavorites_SelectedIndexChanged(object sender, EventArgs e)
        {
            CurrentFavorite = _cboFavorites.Text;
        }


        private void _addFavbtn_Click(object sender, EventArgs e)
        {
            favform = new FormFavorites(this);
            favform.ShowDialog();
            // Reloads the list after the dialog closes so any changes appear.
            GetFavorites();
        }

        /// <summary>
        /// Opens Formula.chm, resolved against the current working directory, with its associated
        /// viewer.
        /// </summary>
        private void Helpbtn_Click(object sender, EventArgs e)
        {
            //start help file in full window
            Process.Start("Formula.chm");
        }

        /// <summary>
        /// Builds a ResourceManager for the FormulaResources set of this assembly on each call and
        /// looks the id up for _ci, falling back to "Unknown" for missing ids.
        /// </summary>
        public string GetScreenText(string textid)
        {
            String ret = "";
            System.Resources.ResourceManager rdm = new System.Resources.ResourceManager("Formula.Resx.FormulaResources", this.GetType().Assembly);
            ret = rdm.GetString(textid, _ci);
            if (ret == null)
            {
                ret = "Unknown";
            }
            return ret;
        }
        #endregion

        /// <summary>
        /// Load handler run inside base.OnLoad: localizes texts and, when an address was supplied,
        /// disables the toolbar's address combo and its item at index 1.
        /// </summary>
        private void Formula_Load(object sender, EventArgs e)
        {
            LoadText();
            if (IPaddress != string.Empty)
            {
                _tbConnection.IpAddressComboBox.Enabled = false;
                _tbConnection.Items[1].Enabled = false;
            }
        }

        private void label13_Click(object sender, EventArgs e)
        {

        }
  
    }
}
