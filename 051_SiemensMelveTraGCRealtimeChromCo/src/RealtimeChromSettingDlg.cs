/*
 * A modal dialog that edits a RealtimeChromSetting in place through two-way data bindings and,
 * when given a detector table, also lets the user tick detectors by id. OnLoad creates, binds and
 * lays out every control in code and sends each binding's BindingComplete to a validator for that
 * property. A validator that finds a problem colours its box orange and calls ShowError, which
 * shows the status bar, grows the window and disables OK. Values typed into the boxes reach the
 * setting object at once, so Cancel closes the dialog without restoring earlier values. OK, by
 * button or Enter, collects the ticked detector ids before closing.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Siemens.MelveTra.GC.RealtimeChromControl
{
   public class RealtimeChromSettingDlg : Form
   {
       #region Contructors
       /// <summary>
       /// A non-null table switches the dialog into detector-selection mode; each row must have an
       /// int "id" column and a "name" column, both read in OnLoad.
       /// </summary>
       public RealtimeChromSettingDlg(RealtimeChromSetting setting, DataTable app_detector)
       {
           InitializeComponent();
           _setting = setting;
           _app_detector = app_detector;
       }

       /// <summary>
       /// Without a table, _app_detector stays null, so no detector list is built, the button keeps
       /// the text "OK" and SelectedDetectorIdList stays null.
       /// </summary>
       public RealtimeChromSettingDlg(RealtimeChromSetting setting)
       {
           InitializeComponent();
           _setting = setting;
       }

       /// <summary>
       /// Controls are sized and placed here rather than in the constructor, so label widths are
       /// measured with the form's font as it is at load time.
       /// </summary>
       protected override void OnLoad(System.EventArgs e)
       {
           base.OnLoad(e);

           SuspendLayout();

           FormBorderStyle = FormBorderStyle.FixedSingle;
           MinimizeBox = false;
           MaximizeBox = false;
           KeyPreview = true;

           Text = "Realtime Chromatogram Setting";

           _lblMaxDisplayTime.Text = "Max Display Time (sec)";
           _lblAutoScaleYAxis.Text = "Auto Scale Y Axis";
           _lblYAxisMin.Text = "Y Axis Min (V)";
           _lblYAxisMax.Text = "Y Axis Max (V)";

           _btnOK.Text = "OK";
           _btnCancel.Text = "Cancel";

           // With formatting enabled and OnPropertyChanged, each edit is parsed and written into
           // _setting straight away; a parse failure arrives as ErrorText in
           // Binding_BindingComplete.
           Binding binding = new Binding("Text", _setting, "MaxDisplayTimeS", true, DataSourceUpdateMode.OnPropertyChanged);
           binding.BindingComplete += new BindingCompleteEventHandler(Binding_BindingComplete);
           _txtMaxDisplayTime.DataBindings.Add(binding);
           binding = new Binding("Checked", _setting, "AutoScaleYAxis", true, DataSourceUpdateMode.OnPropertyChanged);
           binding.BindingComplete += new BindingCompleteEventHandler(Binding_BindingComplete);
           _chkAutoScaleYAxis.DataBindings.Add(binding);
           binding = new Binding("Text", _setting, "YAxisMin", true, DataSourceUpdateMode.OnPropertyChanged);
           binding.BindingComplete += new BindingCompleteEventHandler(Binding_BindingComplete);
           _txtYAxisMin.DataBindings.Add(binding);
           binding = new Binding("Text", _setting, "YAxisMax", true, DataSourceUpdateMode.OnPropertyChanged);
           binding.BindingComplete += new BindingCompleteEventHandler(Binding_BindingComplete);
           _txtYAxisMax.DataBindings.Add(binding);

           _btnOK.Click += new EventHandler(_btnOK_Click);
           _btnCancel.Click += new EventHandler(_btnCancel_Click);
           // Lets Cancel be clicked while a text box still holds invalid text.
           _btnCancel.CausesValidation = false;

           _statusBar.SizingGrip = false;

           _pnl.BackColor = Color.White;
           _pnl.Dock = DockStyle.Bottom;
           // A one-pixel white line docked above the status bar; ShowError shows and hides it
           // together with the status bar.
           _pnl.Height = 1;

           Controls.Add(_lblMaxDisplayTime);
           Controls.Add(_lblAutoScaleYAxis);
           Controls.Add(_lblYAxisMin);
           Controls.Add(_lblYAxisMax);
           Controls.Add(_txtMaxDisplayTime);
           Controls.Add(_chkAutoScaleYAxis);
           Controls.Add(_txtYAxisMin);
           Controls.Add(_txtYAxisMax);
           Controls.Add(_btnOK);
           Controls.Add(_btnCancel);
           Controls.Add(_pnl);
           Controls.Add(_statusBar);

           // The label column is as wide as the widest of the four label texts.
           Size sz = GetTextSize(_lblMaxDisplayTime.Text).ToSize();
           int nMaxWidth = sz.Width;
           sz = GetTextSize(_lblAutoScaleYAxis.Text).ToSize();
           if (sz.Width > nMaxWidth)
               nMaxWidth = sz.Width;
           sz = GetTextSize(_lblYAxisMin.Text).ToSize();
           if (sz.Width > nMaxWidth)
               nMaxWidth = sz.Width;
           sz = GetTextSize(_lblYAxisMax.Text).ToSize();
           if (sz.Width > nMaxWidth)
               nMaxWidth = sz.Width;

           int offset = 5;
           int nLeft = offset * 2;
           int nTop = offset * 2;
           // Every row, and each button, uses the OK button's default height.
           int nHeight = _btnOK.Height;
           int nControlWidth = 80;

           Button btnToggle = null;
           if (_app_detector != null)
           {
               Label lblSelect = new Label();
               lblSelect.Text = "Select detectors";
               lblSelect.Top = nTop;
               lblSelect.Left = nLeft;
               lblSelect.Width = 190;
               lblSelect.Height = nHeight;

               _lvDetectorSelection = new ListView();
               _lvDetectorSelection.View = View.List;
               _lvDetectorSelection.CheckBoxes = true;
               // The list starts two-thirds of a row below its caption; nTop then moves to the
               // list's top, so the settings rows line up with it.
               _lvDetectorSelection.Top = nTop + nHeight * 2 / 3;
               _lvDetectorSelection.Left = nLeft;
               _lvDetectorSelection.Width = 190;
               nTop = _lvDetectorSelection.Top;
               Controls.Add(_lvDetectorSelection);
               Controls.Add(lblSelect);

               btnToggle = new Button();
               btnToggle.Text = "Toggle";
               btnToggle.Width = nControlWidth;
               btnToggle.Height = nHeight;
               btnToggle.Click += new EventHandler(ToggleButton_Click);
               Controls.Add(btnToggle);

               // The settings column moves right by the list width plus a gap, e.g. 10 + 5 + 190 =
               // 205.
               nLeft += offset + _lvDetectorSelection.Width;

               foreach (DataRow row in _app_detector.Rows)
               {
                   // The cast needs the "id" column to hold an int; "as" turns DBNull or any
                   // non-string name into null, which becomes "Unnamed". The text reads like
                   // "Name(3)", and the id goes in Tag for OK to read back.
                   int id = (int)row["id"];
                   string name = row["name"] as string;
                   if (string.IsNullOrEmpty(name))
                       name = "Unnamed";

                   ListViewItem lvItem = new ListViewItem(string.Format("{0}({1})", name, id));
                   lvItem.Tag = id;

                   _lvDetectorSelection.Items.Add(lvItem);
               }

               // In selection mode the confirm button is labelled Start.
               _btnOK.Text = "Start";
           }

           int nControlMargin = 2;

           // Editors start after the label column plus a 2-pixel margin; their width of 162 equals
           // two 80-pixel buttons plus the margin, so OK and Cancel fill exactly the width under
           // the editors.
           int nLeft2 = nLeft + nMaxWidth + nControlMargin;
           int nWidth = nControlWidth * 2 + nControlMargin;

           // Labels sit one pixel lower than the editor in the same row.
           int nLabelOffset = 1;

           _lblMaxDisplayTime.TextAlign = ContentAlignment.TopRight;
           _lblAutoScaleYAxis.TextAlign = ContentAlignment.TopRight;
           _lblYAxisMin.TextAlign = ContentAlignment.TopRight;
           _lblYAxisMax.TextAlign = ContentAlignment.TopRight;

           _lblMaxDisplayTime.Left = nLeft;
           _lblMaxDisplayTime.Top = nTop + nLabelOffset;
           _lblMaxDisplayTime.Width = nMaxWidth;
           _lblMaxDisplayTime.Height = nHeight;

           _txtMaxDisplayTime.Left = nLeft2;
           _txtMaxDisplayTime.Top = nTop;
           _txtMaxDisplayTime.Width = nWidth;
           _txtMaxDisplayTime.Height = nHeight;
           nTop += nHeight + offset;

           _lblAutoScaleYAxis.Left = nLeft;
           _lblAutoScaleYAxis.Top = nTop + nLabelOffset;
           _lblAutoScaleYAxis.Width = nMaxWidth;
           _lblAutoScaleYAxis.Height = nHeight;
           _chkAutoScaleYAxis.Left = nLeft2;
           _chkAutoScaleYAxis.Top = nTop;
           _chkAutoScaleYAxis.Width = nWidth;
           _chkAutoScaleYAxis.Height = nHeight;
           nTop += nHeight + offset;

           _lblYAxisMin.Left = nLeft;
           _lblYAxisMin.Top = nTop + nLabelOffset;
           _lblYAxisMin.Width = nMaxWidth;
           _lblYAxisMin.Height = nHeight;
           _txtYAxisMin.Left = nLeft2;
           _txtYAxisMin.Top = nTop;
           _txtYAxisMin.Width = nWidth;
           _txtYAxisMin.Height = nHeight;
           nTop += nHeight + offset;

           _lblYAxisMax.Left = nLeft;
           _lblYAxisMax.Top = nTop + nLabelOffset;
           _lblYAxisMax.Width = nMaxWidth;
           _lblYAxisMax.Height = nHeight;
           _txtYAxisMax.Left = nLeft2;
           _txtYAxisMax.Top = nTop;
           _txtYAxisMax.Width = nWidth;
           _txtYAxisMax.Height = nHeight;
           // The buttons get a double gap above them.
           nTop += nHeight + offset * 2;

           _btnOK.Left = nLeft2;
           _btnOK.Top = nTop;
           _btnOK.Width = nControlWidth;
           _btnOK.Height = nHeight;

           _btnCancel.Left = nLeft2 + nControlWidth + nControlMargin;
           _btnCancel.Top = nTop;
           _btnCancel.Width = nControlWidth;
           _btnCancel.Height = nHeight;

           // Four settings rows plus the button row: with nHeight 23, height = 20 + 5 × 28 = 160.
           // Both values are kept because ShowError resizes the window relative to them.
           _clientHeight = offset * 4 + (nHeight + offset) * 5;
           _clientWidth = offset * 4 + nMaxWidth + nControlMargin + nWidth;

           if (_app_detector != null)
           {
               // With nHeight 23: height 160 + 15 = 175, list height = 175 − 15 − 25 − 23 = 112,
               // so the list spans 25 to 137 and Toggle spans 142 to 165, leaving a 10-pixel
               // margin at the bottom.
               _clientHeight += nHeight * 2/3;
               _clientWidth += offset + _lvDetectorSelection.Width;
               _lvDetectorSelection.Height = _clientHeight - nHeight * 2 / 3 - offset * 5 - nHeight;

               btnToggle.Left = _lvDetectorSelection.Right - btnToggle.Width;
               btnToggle.Top = _lvDetectorSelection.Bottom + offset;
           }

           ClientSize = new Size( _clientWidth, _clientHeight );

           ResumeLayout();
       }

       /// <summary>
       /// KeyPreview makes the form see keys first. Enter only confirms while OK is enabled, so
       /// input with a validation error cannot be accepted by keyboard; Escape always cancels.
       /// </summary>
       protected override void OnKeyDown(KeyEventArgs e)
       {
           switch ( e.KeyCode )
           {
               case Keys.Enter:
                   e.Handled = true;
                   if ( _btnOK.Enabled )
                       OK();
                   break;

               case Keys.Escape:
                   e.Handled = true;
                   DialogResult = DialogResult.Cancel;
                   break;

               default:
                   base.OnKeyDown( e );
                   break;
           }
       }

       #endregion

       #region Properties

       public RealtimeChromSetting Setting
       {
           get
           {
               return _setting;
           }
           set
           {
               _setting = value;
           }
       }

       /// <summary>
       /// Null until OK is chosen in selection mode; rebuilt on each OK, and empty if nothing is
       /// ticked.
       /// </summary>
       public List<int> SelectedDetectorIdList
       {
           get;
           private set;
       }

       #endregion

       #region Private Methods

       /// <summary>
       /// Dispatches on the bound property name. ErrorText is non-empty when the typed text could
       /// not be parsed or written.
       /// </summary>
       private void Binding_BindingComplete(object sender, BindingCompleteEventArgs e)
       {
           switch ( e.Binding.BindingMemberInfo.BindingMember )
           {
               case "MaxDisplayTimeS":
                   ValidateMaxDisplayTime(e);
                   break;

               case "AutoScaleYAxis":
                   ValidateAutoScaleYAxis();
                   break;

               case "YAxisMin":
                   ValidateYAxisMinMax(e, _txtYAxisMin);
                   break;
               case "YAxisMax":
                   ValidateYAxisMinMax(e, _txtYAxisMax);
                   break;
           }
       }

       /// <summary>
       /// Inverts each item's tick on its own, so a mixed selection stays mixed, just reversed.
       /// </summary>
       private void ToggleButton_Click(object sender, EventArgs e)
       {
           foreach (ListViewItem item in _lvDetectorSelection.Items)
           {
               bool check = item.Checked;
               item.Checked = !check;
           }
       }

       private void _btnOK_Click( object sender, EventArgs e )
       {
           OK();
       }

       private void _btnCancel_Click( object sender, EventArgs e )
       {
           DialogResult = DialogResult.Cancel;
       }

       /// <summary>
       /// The ids are collected before DialogResult is set, because setting DialogResult closes a
       /// modal dialog.
       /// </summary>
       private void OK()
       {
           if (_app_detector != null)
           {
               SelectedDetectorIdList = new List<int>();
               foreach (ListViewItem item in _lvDetectorSelection.Items)
               {
                   if (item.Checked)
                       SelectedDetectorIdList.Add((int)item.Tag);
               }
           }

           DialogResult = DialogResult.OK;
       }

       /// <summary>
       /// Measures with a temporary Graphics that the using block disposes.
       /// </summary>
       private SizeF GetTextSize( string text )
       {
           using ( Graphics g = CreateGraphics() )
           {
               return g.MeasureString( text, this.Font );
           }
       }

       /// <summary>
       /// Fails on a parse error or on a value of zero or less. On success it clears the shared
       /// status bar only if the y-axis fields have no error, so one group's message is not hidden
       /// by the other.
       /// </summary>
       private void ValidateMaxDisplayTime( BindingCompleteEventArgs e )
       {
           if ( !string.IsNullOrEmpty( e.ErrorText ) )
           {
               _txtMaxDisplayTime.BackColor = Color.Orange;
               ShowError( e.ErrorText, true );
               return;
           }

           if ( _setting.MaxDisplayTimeS <= 0 )
           {
               _txtMaxDisplayTime.BackColor = Color.Orange;
               ShowError( "Max Display Time must be greater than zero.", true );
               return;
           }

           _txtMaxDisplayTime.BackColor = Color.White;
           if ( !_yAxisError )
               ShowError( "", false );
       }

       /// <summary>
       /// Disables both y-axis boxes while auto scale is on. The checkbox binding also completes
       /// when it first loads, which sets the boxes' starting state.
       /// </summary>
       private void ValidateAutoScaleYAxis()
       {
           if ( _setting.AutoScaleYAxis )
           {
               _txtYAxisMin.Enabled = false;
               _txtYAxisMax.Enabled = false;
           }
           else
           {
               _txtYAxisMin.Enabled = true;
               _txtYAxisMax.Enabled = true;
           }
       }

       /// <summary>
       /// _yAxisError is set first and cleared only on the success path, so every early return
       /// leaves it set. The range check compares both limits whichever box changed, e.g. min 5 and
       /// max 5 fail; only the box passed in is recoloured.
       /// </summary>
       private void ValidateYAxisMinMax( BindingCompleteEventArgs e, TextBox textBox )
       {
           _yAxisError = true;
           if ( !string.IsNullOrEmpty( e.ErrorText ) )
           {
               textBox.BackColor = Color.Orange;
               ShowError( e.ErrorText, true );
               return;
           }

           if ( _setting.YAxisMax <= _setting.YAxisMin )
           {
               textBox.BackColor = Color.Orange;
               ShowError( "Y axis max must be greater than y axis min.", true );
               return;
           }

           textBox.BackColor = Color.White;
           _yAxisError = false;
           // The max-time box's orange colour serves as that field's error flag.
           if ( _txtMaxDisplayTime.BackColor != Color.Orange )
               ShowError( "", false );
       }

       /// <summary>
       /// Showing adds the status bar's and line's heights to the stored client size so they don't
       /// cover the laid-out rows; hiding restores the stored size and re-enables OK.
       /// </summary>
       private void ShowError( string error, bool show )
       {
           if ( show )
           {
               _statusBar.Text = error;
               _statusBar.Visible = true;
               _pnl.Visible = true;
               _btnOK.Enabled = false;

               ClientSize = new Size( _clientWidth, _clientHeight + _statusBar.Height + _pnl.Height );

           }
           else
           {
               _statusBar.Visible = false;
               _pnl.Visible = false;

               ClientSize = new Size( _clientWidth, _clientHeight );

               _btnOK.Enabled = true;
           }
       }

       #endregion

       #region Member variables

       /// <summary>
       /// Created in InitializeComponent and disposed in Dispose.
       /// </summary>
       private IContainer components = null;

       private RealtimeChromSetting _setting;

       private Label _lblMaxDisplayTime = new Label();
       private Label _lblAutoScaleYAxis = new Label();
       private Label _lblYAxisMin = new Label();
       private Label _lblYAxisMax = new Label();

       private TextBox _txtMaxDisplayTime = new TextBox();
       private CheckBox _chkAutoScaleYAxis = new CheckBox();
       private TextBox _txtYAxisMin = new TextBox();
       private TextBox _txtYAxisMax = new TextBox();

       private Button _btnOK = new Button();
       private Button _btnCancel = new Button();

       private Panel _pnl = new Panel();
       private StatusBar _statusBar = new StatusBar();

       /// <summary>
       /// Created only in selection mode; null otherwise, so the code that uses it first checks
       /// _app_detector.
       /// </summary>
       private ListView _lvDetectorSelection;

       /// <summary>
       /// Client size without the error bar, set at the end of OnLoad.
       /// </summary>
       private int _clientWidth;
       private int _clientHeight;

       /// <summary>
       /// Shared error flag for the two y-axis boxes, also read by ValidateMaxDisplayTime before it
       /// clears the status bar.
       /// </summary>
       private bool _yAxisError;

       /// <summary>
       /// Detector table from the constructor; whether it is null decides the dialog's mode in
       /// OnLoad and OK.
       /// </summary>
       private DataTable _app_detector;

       #endregion

       #region Windows Form Designer generated code
       /// <summary>
       /// Clean up any resources being used.
       /// </summary>
       protected override void Dispose(bool disposing)
       {
           // Only the components container is disposed here; the controls added to Controls are
           // disposed by the base Form.
           if (disposing && (components != null))
           {
               components.Dispose();
           }
           base.Dispose(disposing);
       }

       /// <summary>
       /// Required method for Designer support - do not modify
       /// the contents of this method with the code editor.
       /// </summary>
       private void InitializeComponent()
       {
           this.components = new System.ComponentModel.Container();
           this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
           this.Text = "RealtimeChromSettingDlg";
           this.AutoScroll = true;
       }
       #endregion

   }
}
