/*
 * Turns presses on an on-screen keypad into two-character hex key codes and writes them as a
 * binary literal into row 0 of the mmi_panel table, marked with type 4. Replies come back through
 * an active table read from mmi_panel: when a row of type 1 gets a new msg, the bytes are decoded
 * as UTF-8, split on ESC and shown as two lines in a text box. The constructor empties mmi_panel,
 * inserts row 0 for the current screen context, sends the analyzer-select sequence, then opens the
 * active table and hooks its change event. A one-second timer sets type 3 on every mmi_panel row,
 * and Release unhooks the handlers, removes the keypad and deletes the rows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Siemens.Analyzer.GC.HMI;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Analyzer.GC.HMI
{
    /// <summary>
    /// Optichrom panel Screen page
    /// </summary>
    internal class OptichromPanelScreen : ScreenBase
    {
        #region Annotation Key constants
        /// <summary>
        /// Each key constant is one byte written as two hex digits, so any concatenation of them
        /// stays a valid even-length hex string for the X'...' literal built in sendPankey.
        /// </summary>
        private const string CHROMBAR = "0a";
        private const string OPERATE = "1b";
        private const string CLEARENTRY = "20";
        // key code for alarm key
        private const string ALARMKEY = "2c";
        //key code for anlz key
        private const string ANLZ = "2d";
        private const string TIMEDATE = "2e";
        private const string DOWNARROW = "2f";
        private const string DOO = "30";
        private const string DI = "31";
        private const string AO = "32";
        private const string AI = "33";
        private const string UNIT = "34";
        private const string DETR = "38";
        private const string CONTROL = "39";
        private const string CHROMRECORDS = "3a";
        private const string BUFFER = "3b";
        private const string STARTUP = "40";
        private const string NUM1 = "5b";		
        private const string ALARMACK = "5e";
        private const string LOADPROGRAM = "5f";
	    //key code for result key
        private const string RESULT = "61";
        private const string PEAK = "62";
        private const string FACTOR = "63";
        private const string DOUBLEPRECN = "64";
        //key code for stream key
        private const string STREAM = "65"; 
        private const string PANELTEST = "66";
        private const string ZERORANGE = "67";
        private const string RELAYOFF = "68";
        private const string RELAYON = "69";
        private const string GATEOFF = "6a";
        private const string GATEON = "6b";
        private const string EVENT = "6c";
        private const string PANELMODE = "6e";
        private const string UPARROW = "6f";
        private const string DISABLE = "76";
        private const string ENTER = "77";        
        private const string PERIOD = "78";
        private const string NUM7 = "79";
        private const string NUM4 = "7a";
		private const string ENABLE = "7f";
        private const string NUM0 = "80";
        private const string NUM8 = "81";
        private const string NUM5 = "82";
        private const string NUM2 = "83";
        private const string AUTOMAN = "86";
        private const string LOG = "87";
        private const string MINUS = "88";
        private const string NUM9 = "89";
        private const string NUM6 = "8a";
        private const string NUM3 = "8b";        
        // key code for clr key
        private const string ALARMCLEAR = "8e";
        private const string VERIFYPROGRAM = "8f";
 	    private const string CAL = "9b";
        //key code for hold key 
        private const string HOLD = "9c";
        private const string RUN = "9d";
        //key code for disp key
        private const string DISPLAY = "9e";
        private const string PRINT = "9f";

        #endregion

        #region Private class members

        /// <summary>
        /// One column, msg, filled with two placeholder rows in the constructor.
        /// </summary>
        private System.Data.DataTable displaytable;
        /// <summary>
        /// Digit buttons; the index equals the digit on the label, and btn_clk relies on that label
        /// text to pick the key code.
        /// </summary>
        private Button[] b = new Button[10];
        private Button _btnAnlz = new Button();
        private Button _btnStrm = new Button();
        private Button _btnDisp = new Button();
        private Button _btnRes = new Button();
        private Button _btnAlm = new Button();
        private Button _btnEnter = new Button();
        private Button _btnClear = new Button();
        private Button _btnRun = new Button();
        private Button _btnHold = new Button();
        private Button _btnCal = new Button();
        private TextBox _panel = new System.Windows.Forms.TextBox();
        private Panel _pnlkeypad = new Panel();
        
        private System.Windows.Forms.Timer _repeatTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Pending key sequence. Digit, Strm, Res and Alm presses only set or extend it; Enter and
        /// Disp append their own code, send it and reset it to empty.
        /// </summary>
        private string keystr = "";
        private System.Data.DataTable _mmi_panel;
        /// <summary>
        /// Unit number from system_control, left-padded to at least three digits.
        /// </summary>
        private string anlz = "";
        #endregion
        
        
        #region Public and internal methods

        public OptichromPanelScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
			_screenID = ScreenID.OptichromPanelScreen;
            
            // Clears mmiref on every adhbasicconnection row and empties mmi_panel, so that row id
            // 0 inserted next is the only row sendPankey targets. ScreenContext is concatenated
            // straight into the insert.
            string sql = "update adhbasicconnection set mmiref = null";
            HMIForm.ExecuteSQL(sql);
            sql = "delete from mmi_panel";
            HMIForm.ExecuteSQL(sql);
            sql = "insert into mmi_panel(id,anlz_id) values(" + 0 + "," + HMIForm.ScreenContext + ")";
            
            HMIForm.ExecuteSQL(sql);
            
            // Example: unit "7" pads to "007", chartokey gives "80"+"80"+"79", so keystr is
            // "2d"+"808079"+"9e" = "2d8080799e".
            anlz = HMIForm.HMITables.system_control.Rows[0]["unit"].ToString();
            anlz = anlz.PadLeft(3, '0');
            keystr = ANLZ + chartokey(anlz) + DISPLAY;
            // This first sequence is sent before the active table exists and before
            // OnPanelColumnChanged is attached.
            sendPankey(keystr);
            sql = "select id, msg, type, repeatable from mmi_panel";
            _mmi_panel = LocalHMIForm._dbConnection.CreateActiveTable(sql);
            // The timer is enabled before its Tick handler is added; ticks fire every 1000 ms once
            // the message loop runs.
            _repeatTimer.Enabled = true;
            _repeatTimer.Interval = 1000;
            _repeatTimer.Tick += new EventHandler(_repeatTimer_Tick);
            
            displaytable = new DataTable("Optichrom");
            DataColumn dc = new DataColumn("msg", System.Type.GetType("System.String"));
            displaytable.Columns.Add(dc);
            DataRow dr;
            dr = displaytable.NewRow();
            dr["msg"] = "Connecting.....";
            displaytable.Rows.Add(dr);
            dr = displaytable.NewRow();
            dr["msg"] = ".... ";
            displaytable.Rows.Add(dr);

            // The keypad panel is 480 by 300 at (200, 200) inside the form's content area and
            // holds every control this screen creates.
            HMIForm._pnlContent.Controls.Add(_pnlkeypad);
            _pnlkeypad.Width = 480;
            _pnlkeypad.Height = 300;
            _pnlkeypad.Left = 200;
            _pnlkeypad.Top = 200;
            _pnlkeypad.BackColor = Color.SteelBlue;
            _pnlkeypad.Visible = true;

            InitKeypad();

            // Attached last, after the text box that the handler writes to has been placed on the
            // keypad.
            _mmi_panel.ColumnChanged += new DataColumnChangeEventHandler(OnPanelColumnChanged);

            Update();
        }

        /// <summary>
        /// Update displayed informations
        /// </summary>
        public override void Update()
        {
            // Hides the standard texts and all eight function keys, leaving only top text 1, so
            // the keypad panel is the screen's working area.
            ShowAllTexts(false);
            SetTopText1(1);
            ShowTopText1(true);

            ShowFunctionKeys(false, false, false, false, false, false, false, false);
           
        }

        /// <summary>
        /// Reacts only to changes of msg on rows whose type parses as 1; int.Parse runs outside the
        /// try, so a non-numeric type throws from here. Example: msg bytes decoding to
        /// "xLINE1\x1bLINE2" lose the first character and split into "LINE1" and "LINE2", shown on
        /// two lines. A null msg, an empty string or a reply with no ESC (only one part, so
        /// lines[1] fails) all land in the catch, which calls ProcessKey, and that only returns
        /// false in this class.
        /// </summary>
        public void OnPanelColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Column.ColumnName.Equals("msg") && int.Parse(e.Row["type"].ToString()) == 1)
            {
                try
                {
                    string[] lines;

                    byte[] panmsg =  e.Row["msg"] as byte[];
                    string p = UTF8Encoding.UTF8.GetString(panmsg,0,panmsg.Length);

                    lines = GetLines(p);
                    if (lines.Length > 0)
                    {
                        _panel.Text = lines[0] + System.Environment.NewLine + lines[1];
                    }
                }
                catch
                {
                    this.ProcessKey(Keys.Back);
                }
            }
        }

        /// <summary>
        /// Runs every second and sets type 3 on all mmi_panel rows, since the update has no where
        /// clause.
        /// </summary>
        private void _repeatTimer_Tick(object sender, EventArgs e)
        {
            string sql = "update mmi_panel set type =" + 3;
            this.HMIForm.ExecuteSQL(sql);
        }
        #endregion

        /// <summary>
        /// Returns false for every key, so no hardware key is consumed by this screen.
        /// </summary>
        public override bool ProcessKey(Keys key)
        {
            bool handled = false;
            
            return handled;
        }

        #region Private Methods
        
        //private, internal methods

        /// <summary>
        /// release resources
        /// </summary>
        protected override void Release()
        {
            // The change handler is detached and the active table disposed before the keypad is
            // removed and the rows are deleted; a failing delete is ignored so base.Release still
            // runs.
            if (_mmi_panel != null)
            {
                _mmi_panel.ColumnChanged -= new DataColumnChangeEventHandler(OnPanelColumnChanged);
                _mmi_panel.Dispose();
                _mmi_panel = null;
            }
            
            // Only the Tick handler is removed; the timer itself stays enabled.
            _repeatTimer.Tick -= new EventHandler(_repeatTimer_Tick);

            if (_pnlkeypad != null)
            {
                HMIForm._pnlContent.Controls.Remove(_pnlkeypad);
                _pnlkeypad = null;
            }
            string sql = "delete from mmi_panel";
            try
            {
                HMIForm.ExecuteSQL(sql);
            }
            catch
            {
            }
            base.Release();
        }
        
        /// <summary>
        /// Drops the first character, then splits on ESC. An empty input makes Substring throw,
        /// which the caller catches.
        /// </summary>
        private string[] GetLines(string bytestr)
        {
            string[] vals;
            
            vals = bytestr.Substring(1).Split('\x1b');
            return vals;

            
        }
        

        /// <summary>
        /// Maps each decimal digit to its keypad code and skips any other character; e.g. "1a2"
        /// gives "5b"+"83" = "5b83".
        /// </summary>
        private string chartokey(string instr)
        {
            string outstr = "";
            for(int i=0;i < instr.Length; i++)
            {
                if(instr.Substring(i,1) == "0")
                    outstr += NUM0;
                else if(instr.Substring(i,1) == "1")
                    outstr += NUM1;
                else if(instr.Substring(i,1) == "2")
                    outstr += NUM2;
                else if(instr.Substring(i,1) == "3")
                    outstr += NUM3;
                else if(instr.Substring(i,1) == "4")
                    outstr += NUM4;
                else if(instr.Substring(i,1) == "5")
                    outstr += NUM5;
                else if(instr.Substring(i,1) == "6")
                    outstr += NUM6;
                else if(instr.Substring(i,1) == "7")
                    outstr += NUM7;
                else if(instr.Substring(i,1) == "8")
                    outstr += NUM8;
                else if(instr.Substring(i,1) == "9")
                    outstr += NUM9;
                     
            }

            return outstr;
        }

        private void sendPankey(string keystr)
        {
            // Always updates row id 0, sets type 4 and embeds keystr as a hex blob literal. An
            // empty keystr writes X''.
            string sql = "update mmi_panel set msg = X'" + keystr  + "',type= " + 4 + " where id = " + 0;
            HMIForm.ExecuteSQL(sql);
        }

        /// <summary>
        /// Builds the keypad: digits 1-3, 4-6 and 7-9 in rows at tops 50, 110 and 170, columns at
        /// 105, 165 and 225, with 0 under 2 at 230. The 50-pixel text box is docked at the top,
        /// above the first row.
        /// </summary>
        private void InitKeypad()
        {
            for (int i = 0; i <= 9; i++)
            {
                this.b[i] = new Button();
                this.b[i].Text = Convert.ToString(i);
                this.b[i].Size = new Size(60, 60);
                this.b[i].BackColor = HMIForm.Colordkgray;
                this.b[i].ForeColor = HMIForm.Colorltblue;
                this.b[i].TabStop = false;

                this.b[i].Click += new EventHandler(btn_clk);
                this._pnlkeypad.Controls.Add(b[i]);
            }
                // Columns must be set in this order because the middle and right columns read the
                // Right edge of the column before them (105+60=165, 165+60=225).
                this.b[7].Left = this.b[4].Left = this.b[1].Left = 105;
                this.b[8].Left = this.b[5].Left = this.b[2].Left = this.b[0].Left = this.b[1].Right;
                this.b[9].Left = this.b[6].Left = this.b[3].Left = this.b[2].Right;
                this.b[7].Top = this.b[8].Top = this.b[9].Top = 170;
                this.b[4].Top = this.b[5].Top = this.b[6].Top = 110;
                this.b[1].Top = this.b[2].Top = this.b[3].Top = 50;
                this.b[0].Top = 230;
            
            // Button captions come from the screen text table by index; Enter uses the common text
            // set.
            _btnAnlz.Text = HMIForm.HMIText.GetScreenText(_screenID, 6);
            _btnStrm.Text = HMIForm.HMIText.GetScreenText(_screenID, 3);
            _btnRes.Text = HMIForm.HMIText.GetScreenText(_screenID, 5);
            _btnAlm.Text= HMIForm.HMIText.GetScreenText(_screenID, 4);
            _btnClear.Text = HMIForm.HMIText.GetScreenText(_screenID, 12);
            _btnEnter.Text = HMIForm.HMIText.GetScreenText(ScreenID.Common, 20);
            _btnRun.Text = HMIForm.HMIText.GetScreenText(_screenID, 8);
            _btnHold.Text = HMIForm.HMIText.GetScreenText(_screenID, 9);
            _btnCal.Text = HMIForm.HMIText.GetScreenText(_screenID, 10);
            _btnDisp.Text = HMIForm.HMIText.GetScreenText(_screenID, 7);
             
            // Action columns: left column at x=5, then Run/Disp at b[9].Right+10=295, Hold/Enter
            // at 355 and Cal/Clear at 415, so the last 60-wide column ends at 475 inside the
            // 480-wide panel.
            _btnAnlz.Left = _btnStrm.Left = _btnRes.Left = _btnAlm.Left = 5;
           
            this._btnRun.Left = this._btnDisp.Left = b[9].Right + 10;
            this._btnHold.Left = this._btnEnter.Left = this._btnRun.Left + 60;
           
            this._btnCal.Left = this._btnClear.Left = this._btnHold.Left + 60;

            this._btnAnlz.Top = b[1].Top;
            // Run, Hold and Cal sit at y=110 and Disp, Enter and Clear 80 below at 190; the left
            // column stacks Anlz, Strm, Res and Alm every 60 from y=50.
            this._btnRun.Top = this._btnHold.Top = this._btnCal.Top = b[4].Top;
            this._btnDisp.Top = this._btnEnter.Top = this._btnClear.Top = this._btnRun.Top + 80;
            this._btnStrm.Top = this._btnAnlz.Top + 60;
            this._btnRes.Top = this._btnAnlz.Top + 120;
            this._btnAlm.Top = this._btnAnlz.Top + 180;

            this._btnAnlz.Size = this._btnStrm.Size = this._btnRes.Size = this._btnAlm.Size = new Size(80, 60);
            this._btnClear.Size = this._btnEnter.Size = this._btnRun.Size = this._btnHold.Size = this._btnCal.Size = this._btnDisp.Size = new Size(60, 60);

                this._btnAnlz.BackColor = this._btnStrm.BackColor = this._btnRes.BackColor = this._btnAlm.BackColor = this._btnClear.BackColor = this._btnEnter.BackColor = this._btnRun.BackColor = this._btnHold.BackColor = this._btnCal.BackColor = this._btnDisp.BackColor = HMIForm.Colordkgray;

                this._btnAnlz.ForeColor = this._btnStrm.ForeColor = this._btnRes.ForeColor = this._btnAlm.ForeColor = this._btnClear.ForeColor = this._btnEnter.ForeColor = this._btnRun.ForeColor = this._btnHold.ForeColor = this._btnCal.ForeColor = this._btnDisp.ForeColor = HMIForm.Colorltblue;
                this._pnlkeypad.Controls.Add(this._btnAnlz);
                this._pnlkeypad.Controls.Add(this._btnStrm);
                this._pnlkeypad.Controls.Add(this._btnRes);
                this._pnlkeypad.Controls.Add(this._btnAlm);
                this._pnlkeypad.Controls.Add(this._btnClear);
                this._pnlkeypad.Controls.Add(this._btnEnter);
                this._pnlkeypad.Controls.Add(this._btnDisp);
                this._pnlkeypad.Controls.Add(this._btnRun);
                this._pnlkeypad.Controls.Add(this._btnHold);
                this._pnlkeypad.Controls.Add(this._btnCal);

                _btnAnlz.Click += new EventHandler(_btnAnlz_Click);
                _btnAlm.Click += new EventHandler(_btnAlm_Click);
                _btnCal.Click += new EventHandler(_btnCal_Click);
                _btnClear.Click += new EventHandler(_btnClear_Click);
                _btnDisp.Click += new EventHandler(_btnDisp_Click);
                _btnEnter.Click += new EventHandler(_btnEnter_Click);
                _btnHold.Click += new EventHandler(_btnHold_Click);
                _btnRes.Click += new EventHandler(_btnRes_Click);
                _btnRun.Click += new EventHandler(_btnRun_Click);
                _btnStrm.Click += new EventHandler(_btnStrm_Click);

              // Read-only use only in code: the two-line reply display, black with centered text,
              // docked across the top of the keypad.
              _panel.Text = "";
              _panel.Left = 0;
              _panel.Top = 0;
              _panel.Dock = DockStyle.Top;
              _panel.BorderStyle=BorderStyle.None;
              _panel.Height = 50;
              _panel.Font = new System.Drawing.Font("Siemens Sans", 15F, FontStyle.Regular);
              _panel.BackColor = System.Drawing.Color.Black;
              _panel.ForeColor = HMIForm.Colorltgray;
              _panel.Multiline = true;
              _panel.TextAlign = HorizontalAlignment.Center;

              _pnlkeypad.Controls.Add(_panel);

        }

        /// <summary>
        /// Replaces any pending sequence with STREAM without sending. Example: Strm, 2, Enter sends
        /// "65"+"83"+"77" = "658377".
        /// </summary>
        private void _btnStrm_Click(object sender, EventArgs e)
        {
            keystr = STREAM;
        }

        /// <summary>
        /// Run, Hold, Clear and Cal discard any pending sequence, send their single code at once
        /// and clear keystr.
        /// </summary>
        private void _btnRun_Click(object sender, EventArgs e)
        {
            keystr = RUN;
            sendPankey(keystr);
            keystr = "";

        }

        /// <summary>
        /// Like Strm and Alm, only starts a new pending sequence; digits and Enter or Disp complete
        /// it.
        /// </summary>
        private void _btnRes_Click(object sender, EventArgs e)
        {
            keystr = RESULT;
        }

        private void _btnHold_Click(object sender, EventArgs e)
        {
            keystr = HOLD ;
            sendPankey(keystr);
            keystr="";
        }

        /// <summary>
        /// Appends ENTER to whatever is pending, even an empty sequence, sends it and clears
        /// keystr.
        /// </summary>
        private void _btnEnter_Click(object sender, EventArgs e)
        {
            keystr = keystr + ENTER ;
            sendPankey(keystr);
            keystr = "";
        }

        /// <summary>
        /// Same as Enter but terminates the pending sequence with DISPLAY.
        /// </summary>
        private void _btnDisp_Click(object sender, EventArgs e)
        {
            keystr = keystr + DISPLAY;
            sendPankey(keystr);
            keystr = "";
        }

        private void _btnClear_Click(object sender, EventArgs e)
        {
            keystr = ALARMCLEAR;
            sendPankey(keystr);
            keystr = "";
        }

        private void _btnCal_Click(object sender, EventArgs e)
        {
            keystr = CAL;
            sendPankey(keystr);
            keystr = "";
        }

        private void _btnAlm_Click(object sender, EventArgs e)
        {
            keystr = ALARMKEY;
        }

        /// <summary>
        /// Resends the analyzer-select sequence from the constructor. Unlike the other sending
        /// handlers, keystr keeps the sent sequence, so later digits are appended to it.
        /// </summary>
        private void _btnAnlz_Click(object sender, EventArgs e)
        {
            keystr = ANLZ + chartokey(anlz) + DISPLAY;
            sendPankey(keystr);
        }
        #endregion

        /// <summary>
        /// Picks the case from the clicked button's label and appends that digit's key code, e.g.
        /// "5" appends "82". A label outside 0-9 leaves keystr unchanged.
        /// </summary>
        private void btn_clk(object sender, EventArgs e)
        {
            Button bbtn = (Button)sender;

            switch (bbtn.Text)
            {
                case "0":

                    keystr = keystr + chartokey("0");
                    break;

                case "1":
                    keystr = keystr + chartokey("1");
                    break;

                case "2":
                    keystr = keystr + chartokey("2");
                    break;
                case "3":
                    keystr = keystr + chartokey("3");
                    break;

                case "4":
                    keystr = keystr + chartokey("4");
                    break;


                case "5":
                    keystr = keystr + chartokey("5");
                    break;

                case "6":
                    keystr = keystr + chartokey("6");
                    break;

                case "7":
                    keystr = keystr + chartokey("7");
                    break;

                case "8":
                    keystr = keystr + chartokey("8");
                    break;

                case "9":
                    keystr = keystr + chartokey("9");
                    break;


            }
        }
    }
}
