using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Analyzer.GC.DBConverter
{
    public partial class DBConverterForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new GroupBox();
            this.radioSourceDB = new RadioButton();
            this.radioSourceIP = new RadioButton();
            this.radioSourceTxt = new RadioButton();
            this.radioSourceMod = new RadioButton();
            this.radioSourceLang = new RadioButton();
            this.groupBox2 = new GroupBox();
            this.radioTargetDB = new RadioButton();
            this.radioTargetIP = new RadioButton();
            this.radioTargetTxt = new RadioButton();
            this.radioTargetMod = new RadioButton();
            this.radioCompare = new RadioButton();
            this.label1 = new Label();
            this._txtSourceDBFile = new TextBox();
            this._btnSourceDBFileBrowse = new Button();
            this.label11 = new Label();
            this._cboIPsource = new ComboBox();
            this._btnConnectSource = new Button();
            this.label3 = new Label();
            this._lblSourceDBVersion = new Label();
            this.label5 = new Label();
            this._lblSourceDBPort = new Label();
            this._lblSourceName = new Label();
            this.label2 = new Label();
            this._txtTargetDBFile = new TextBox();
            this._btnTargetDBFileBrowse = new Button();
            this.label4 = new Label();
            this._cboIPtarget = new ComboBox();
            this._btnConnectTarget = new Button();
            this.label7 = new Label();
            this._lblTargetDBVersion = new Label();
            this.label6 = new Label();
            this._lblTargetDBPort = new Label();
            this._cboTargetDBVersion = new ComboBox();
            this._lblTargetName = new Label();
            this.cbxDeleteApps = new CheckBox();
            this.cbxSysIONoLoad = new CheckBox();
            this._cbxemSNE = new CheckBox();
            this._cbxNoemSNE = new CheckBox();
            this._cbxViewCompare = new CheckBox();
            this._btnSelectTables = new Button();
            this.label9 = new Label();
            this._btnStart = new Button();
            this._btnExit = new Button();
            this._txtLog = new TextBox();
            this.panel1 = new Panel();
            this._lblapplications = new Label();
            this._lbxapplications = new ListBox();
            this._lbltables = new Label();
            this._lvTables = new ListView();
            this._btnUnSel = new Button();
            this._btnDone = new Button();
            this._btnCancel = new Button();
            this.statusStrip1 = new StatusStrip();
            this._tsslStatus = new ToolStripStatusLabel();
            this._tspbProgress = new ToolStripProgressBar();
            this.toolTip1 = new ToolTip(this.components);
            this.helpProvider1 = new HelpProvider();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();

            // Source: kind, file or analyzer, and what was connected
            this.groupBox1.Text = "Source";
            this.groupBox1.SetBounds(12, 8, 340, 80);
            this.radioSourceDB.Text = "Database file";
            this.radioSourceDB.SetBounds(10, 20, 105, 22);
            this.radioSourceIP.Text = "Analyzer IP";
            this.radioSourceIP.SetBounds(120, 20, 105, 22);
            this.radioSourceTxt.Text = "Text file";
            this.radioSourceTxt.SetBounds(230, 20, 100, 22);
            this.radioSourceMod.Text = "Modbus file";
            this.radioSourceMod.SetBounds(10, 48, 105, 22);
            this.radioSourceLang.Text = "Language file";
            this.radioSourceLang.SetBounds(120, 48, 105, 22);
            this.groupBox1.Controls.AddRange(new Control[] { this.radioSourceDB, this.radioSourceIP, this.radioSourceTxt, this.radioSourceMod, this.radioSourceLang });
            this.radioSourceDB.CheckedChanged += new System.EventHandler(this.radioSource_CheckedChanged);
            this.radioSourceIP.CheckedChanged += new System.EventHandler(this.radioSource_CheckedChanged);
            this.radioSourceTxt.CheckedChanged += new System.EventHandler(this.radioSource_CheckedChanged);
            this.radioSourceMod.CheckedChanged += new System.EventHandler(this.radioSource_CheckedChanged);
            this.radioSourceLang.CheckedChanged += new System.EventHandler(this.radioSource_CheckedChanged);

            this.label1.Text = "Source file:";
            this.label1.SetBounds(12, 96, 200, 18);
            this._txtSourceDBFile.SetBounds(12, 114, 300, 23);
            this._btnSourceDBFileBrowse.Text = "...";
            this._btnSourceDBFileBrowse.SetBounds(318, 113, 34, 25);
            this._btnSourceDBFileBrowse.Click += new System.EventHandler(this._btnSourceDBFileBrowse_Click);
            this.label11.Text = "Source IP address:";
            this.label11.SetBounds(12, 144, 200, 18);
            this._cboIPsource.SetBounds(12, 162, 200, 23);
            this._btnConnectSource.Text = "Connect";
            this._btnConnectSource.SetBounds(218, 161, 80, 25);
            this._btnConnectSource.Click += new System.EventHandler(this._btnConnectSource_Click);
            this.label3.Text = "Version:";
            this.label3.SetBounds(12, 194, 60, 18);
            this._lblSourceDBVersion.SetBounds(74, 194, 80, 18);
            this.label5.Text = "Port:";
            this.label5.SetBounds(180, 194, 40, 18);
            this._lblSourceDBPort.SetBounds(222, 194, 80, 18);
            this._lblSourceName.SetBounds(12, 216, 340, 18);

            // Target: kind, file or analyzer, and what was connected
            this.groupBox2.Text = "Target";
            this.groupBox2.SetBounds(368, 8, 340, 80);
            this.radioTargetDB.Text = "Database file";
            this.radioTargetDB.SetBounds(10, 20, 105, 22);
            this.radioTargetIP.Text = "Analyzer IP";
            this.radioTargetIP.SetBounds(120, 20, 105, 22);
            this.radioTargetTxt.Text = "Text file";
            this.radioTargetTxt.SetBounds(230, 20, 100, 22);
            this.radioTargetMod.Text = "Modbus file";
            this.radioTargetMod.SetBounds(10, 48, 105, 22);
            this.radioCompare.Text = "Compare only";
            this.radioCompare.SetBounds(120, 48, 110, 22);
            this.groupBox2.Controls.AddRange(new Control[] { this.radioTargetDB, this.radioTargetIP, this.radioTargetTxt, this.radioTargetMod, this.radioCompare });
            this.radioTargetDB.CheckedChanged += new System.EventHandler(this.radioTarget_CheckedChanged);
            this.radioTargetIP.CheckedChanged += new System.EventHandler(this.radioTarget_CheckedChanged);
            this.radioTargetTxt.CheckedChanged += new System.EventHandler(this.radioTarget_CheckedChanged);
            this.radioTargetMod.CheckedChanged += new System.EventHandler(this.radioTarget_CheckedChanged);
            this.radioCompare.CheckedChanged += new System.EventHandler(this.radioTarget_CheckedChanged);

            this.label2.Text = "Target file:";
            this.label2.SetBounds(368, 96, 200, 18);
            this._txtTargetDBFile.SetBounds(368, 114, 300, 23);
            this._btnTargetDBFileBrowse.Text = "...";
            this._btnTargetDBFileBrowse.SetBounds(674, 113, 34, 25);
            this._btnTargetDBFileBrowse.Click += new System.EventHandler(this._btnTargetDBFileBrowse_Click);
            this.label4.Text = "Target IP address:";
            this.label4.SetBounds(368, 144, 200, 18);
            this._cboIPtarget.SetBounds(368, 162, 200, 23);
            this._btnConnectTarget.Text = "Connect";
            this._btnConnectTarget.SetBounds(574, 161, 80, 25);
            this._btnConnectTarget.Click += new System.EventHandler(this._btnConnectTarget_Click);
            this.label7.Text = "Version:";
            this.label7.SetBounds(368, 194, 60, 18);
            this._lblTargetDBVersion.SetBounds(430, 194, 60, 18);
            this.label6.Text = "Port:";
            this.label6.SetBounds(494, 194, 40, 18);
            this._lblTargetDBPort.SetBounds(536, 194, 60, 18);
            this._cboTargetDBVersion.DropDownStyle = ComboBoxStyle.DropDownList;
            this._cboTargetDBVersion.SetBounds(620, 190, 88, 23);
            this._cboTargetDBVersion.SelectedIndexChanged += new System.EventHandler(this._cboTargetDBVersion_SelectedIndexChanged);
            this.toolTip1.SetToolTip(this._cboTargetDBVersion, "Version of a new target database file");
            this._lblTargetName.SetBounds(368, 216, 340, 18);

            // Options
            this.cbxDeleteApps.Text = "Delete applications";
            this.cbxDeleteApps.SetBounds(12, 240, 160, 22);
            this.cbxSysIONoLoad.Text = "Do not load system I/O";
            this.cbxSysIONoLoad.SetBounds(176, 240, 176, 22);
            this._cbxemSNE.Text = "To emSNE";
            this._cbxemSNE.SetBounds(12, 264, 110, 22);
            this._cbxemSNE.CheckedChanged += new System.EventHandler(this._cbxemSNE_CheckedChanged);
            this._cbxNoemSNE.Text = "From emSNE";
            this._cbxNoemSNE.SetBounds(126, 264, 110, 22);
            this._cbxNoemSNE.CheckedChanged += new System.EventHandler(this._cbxemSNE_CheckedChanged);
            this._cbxViewCompare.Text = "View compare";
            this._cbxViewCompare.SetBounds(368, 240, 130, 22);
            this.toolTip1.SetToolTip(this._cbxViewCompare, "Log each difference between source and target");

            // Commands
            this._btnSelectTables.Text = "Select Tables...";
            this._btnSelectTables.SetBounds(12, 292, 120, 27);
            this._btnSelectTables.Click += new System.EventHandler(this._btnSelectTables_Click);
            this.label9.SetBounds(140, 298, 200, 18);
            this._btnStart.Text = "Start";
            this._btnStart.SetBounds(522, 292, 90, 27);
            this._btnStart.Click += new System.EventHandler(this._btnStart_Click);
            this._btnExit.Text = "Exit";
            this._btnExit.SetBounds(618, 292, 90, 27);
            this._btnExit.Click += new System.EventHandler(this._btnExit_Click);

            // Log, with the table selection shown over it
            this._txtLog.Multiline = true;
            this._txtLog.ReadOnly = true;
            this._txtLog.ScrollBars = ScrollBars.Both;
            this._txtLog.WordWrap = false;
            this._txtLog.Font = new Font(FontFamily.GenericMonospace, 8.25F);
            this._txtLog.SetBounds(12, 328, 696, 300);
            this._txtLog.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.SetBounds(12, 328, 696, 300);
            this.panel1.Visible = false;
            this._lblapplications.Text = "Application:";
            this._lblapplications.SetBounds(8, 8, 300, 18);
            this._lbxapplications.SetBounds(8, 28, 300, 224);
            this._lbltables.Text = "Table groups:";
            this._lbltables.SetBounds(330, 8, 356, 18);
            this._lvTables.View = View.List;
            this._lvTables.CheckBoxes = true;
            this._lvTables.SetBounds(330, 28, 356, 224);
            this._btnUnSel.Text = "Unselect All";
            this._btnUnSel.SetBounds(8, 262, 100, 27);
            this._btnUnSel.Click += new System.EventHandler(this._btnUnSel_Click);
            this._btnDone.Text = "Done";
            this._btnDone.SetBounds(500, 262, 90, 27);
            this._btnDone.Click += new System.EventHandler(this._btnDone_Click);
            this._btnCancel.Text = "Cancel";
            this._btnCancel.SetBounds(596, 262, 90, 27);
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            this.panel1.Controls.AddRange(new Control[] { this._lblapplications, this._lbxapplications, this._lbltables, this._lvTables, this._btnUnSel, this._btnDone, this._btnCancel });

            this._tsslStatus.Spring = true;
            this._tsslStatus.TextAlign = ContentAlignment.MiddleLeft;
            this._tspbProgress.Visible = false;
            this.statusStrip1.Items.AddRange(new ToolStripItem[] { this._tsslStatus, this._tspbProgress });

            this.ClientSize = new Size(720, 660);
            this.Controls.AddRange(new Control[] {
                this.groupBox1, this.label1, this._txtSourceDBFile, this._btnSourceDBFileBrowse, this.label11, this._cboIPsource,
                this._btnConnectSource, this.label3, this._lblSourceDBVersion, this.label5, this._lblSourceDBPort, this._lblSourceName,
                this.groupBox2, this.label2, this._txtTargetDBFile, this._btnTargetDBFileBrowse, this.label4, this._cboIPtarget,
                this._btnConnectTarget, this.label7, this._lblTargetDBVersion, this.label6, this._lblTargetDBPort,
                this._cboTargetDBVersion, this._lblTargetName, this.cbxDeleteApps, this.cbxSysIONoLoad, this._cbxemSNE,
                this._cbxNoemSNE, this._cbxViewCompare, this._btnSelectTables, this.label9, this._btnStart, this._btnExit,
                this.panel1, this._txtLog, this.statusStrip1 });
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.MinimumSize = new Size(736, 600);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Database Converter";
            this.FormClosed += new FormClosedEventHandler(this.DBConverterForm_FormClosed);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
