/*
 * Lays out the response-correction page in a horizontal split: the top half holds a check-box row,
 * a sum-tolerance input and the correction grid, and the bottom half holds a relative molar
 * response chart. The two page check boxes bind to page properties, while the chart box binds to
 * application settings, which are saved when the page handle is destroyed. UpdateData rebinds the
 * tolerance box to the current correction method through a reused BindingSource and ErrorProvider.
 * The chart is built lazily the first time its panel is shown.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.SimDisModule
{
    public class ResponseCorrectionPage : SimDisPageBase
    {
        SplitContainer _split = new SplitContainer();
        ResponseCorrGrid _dgvResponseCorr;

        CheckBox _chkShowRelMolRespCurve = new CheckBox();
        RelativeMolarResponseChart _relMolRespChart;

        NumericTextBox _txtSumTolerance = new NumericTextBox();

        BindingSource _bsResponseCorrMethod;
        ErrorProvider _epResponseCorrMethod;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            _split.Orientation = Orientation.Horizontal;
            _split.Dock = DockStyle.Fill;
            this.Controls.Add(_split);

            #region Sum tolerance
            FlowLayoutPanel pnlSummaryInput = new FlowLayoutPanel();
            pnlSummaryInput.FlowDirection = FlowDirection.LeftToRight;
            pnlSummaryInput.WrapContents = false;
            pnlSummaryInput.AutoSize = true;
            pnlSummaryInput.Dock = DockStyle.Top;
            _split.Panel1.Controls.Add(pnlSummaryInput);

            Label lbl = new Label();
            lbl.Text = "Sum of known LV% from peak table must add up to 100% ±";
            lbl.AutoSize = true;
            lbl.Margin = new Padding(2, 0, 0, 0);
            lbl.TextAlign = ContentAlignment.BottomLeft;
            pnlSummaryInput.Controls.Add(lbl);

            _txtSumTolerance.Width = 50;
            _txtSumTolerance.Margin = new Padding(0, 2, 0, 0);
            pnlSummaryInput.Controls.Add(_txtSumTolerance);

            lbl = new Label();
            lbl.Text = "%";
            lbl.AutoSize = true;
            lbl.Margin = new Padding(2, 0, 0, 0);
            lbl.TextAlign = ContentAlignment.BottomLeft;
            pnlSummaryInput.Controls.Add(lbl);
            #endregion

            #region Check Boxes
            FlowLayoutPanel pnlChks = new FlowLayoutPanel();

            pnlChks.FlowDirection = FlowDirection.LeftToRight;
            pnlChks.WrapContents = false;
            pnlChks.AutoSize = true;
            pnlChks.Dock = DockStyle.Top;
            _split.Panel1.Controls.Add(pnlChks);
            // Index 0 is the front of the z-order and WinForms docks from the back, so the
            // tolerance row takes the top edge, the check-box row sits under it, and the Fill grid
            // moved to index 0 later takes what is left.
            _split.Panel1.Controls.SetChildIndex(pnlChks, 0);
            
            CheckBox chk = new CheckBox();
            chk.Text = "Enable all";
            chk.AutoSize = true;
            chk.DataBindings.Add(new Binding("CheckState", this, "EnableAllResponseFactorCorrection", false, DataSourceUpdateMode.OnPropertyChanged));
            pnlChks.Controls.Add(chk);

            chk = new CheckBox();
            chk.Text = "Show all columns";
            chk.AutoSize = true;
            // OnPropertyChanged writes the page property as soon as the box toggles, which
            // immediately shows or hides grid columns.
            chk.DataBindings.Add(new Binding("Checked", this, "ShowAllResponseCorrectionColumns", false, DataSourceUpdateMode.OnPropertyChanged));
            pnlChks.Controls.Add(chk);

            _chkShowRelMolRespCurve.Text = "Show &relative molar response curve";
            _chkShowRelMolRespCurve.AutoSize = true;
            // Bound to application settings rather than the page, so the choice persists once
            // OnHandleDestroyed saves them.
            _chkShowRelMolRespCurve.DataBindings.Add(new Binding("Checked", Siemens.MelveTra.GC.SimDisModule.Properties.Settings.Default, "ShowRelativeMolarResponseCurve", false, DataSourceUpdateMode.OnPropertyChanged));
            // Each toggle re-evaluates the split, collapsing the chart pane or building the chart
            // on first show.
            _chkShowRelMolRespCurve.CheckedChanged += (s1, e1) => { UpdateChartVisibility(); };
            pnlChks.Controls.Add(_chkShowRelMolRespCurve);

            #endregion Check Boxes

            // Reading the property creates the grid on first use; moving it to the front makes it
            // dock last, filling the space below both top rows.
            _split.Panel1.Controls.SetChildIndex(this.ResponseCorrGrid, 0);

            //Set up chart
            UpdateChartVisibility();
        }

        protected override void UpdateData()
        {
            base.UpdateData();
 
            // With no correction method, nothing is bound and any earlier binding stays in place.
            if (SimDisView.ResponseCorrMethod != null)
            {
                // Rules are re-checked before binding so the ErrorProvider shows errors for the
                // current values straight away.
                SimDisView.ResponseCorrMethod.CheckRules();

                if (_bsResponseCorrMethod == null)
                {
                    _bsResponseCorrMethod = new BindingSource();
                }
                if (_epResponseCorrMethod == null)
                {
                    _epResponseCorrMethod = new ErrorProvider(this);
                }

                _bsResponseCorrMethod.DataSource = SimDisView.ResponseCorrMethod;
                _epResponseCorrMethod.DataSource = _bsResponseCorrMethod;

                // Negative padding of the icon width plus 3 pixels draws the error icon inside the
                // text box's right edge instead of beside it.
                _epResponseCorrMethod.SetIconPadding(_txtSumTolerance, -_epResponseCorrMethod.Icon.Width - 3);
                // Old bindings are cleared because adding a second binding for Text on the same
                // control throws.
                _txtSumTolerance.DataBindings.Clear();
                _txtSumTolerance.DataBindings.Add("Text", _bsResponseCorrMethod, "SumTolerance", false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Persists the check-box settings bound to Settings.Default before the page goes away.
            Siemens.MelveTra.GC.SimDisModule.Properties.Settings.Default.Save();
            base.OnHandleDestroyed(e);
        }

        public bool ShowAllResponseCorrectionColumns
        {
            get { return Siemens.MelveTra.GC.SimDisModule.Properties.Settings.Default.ShowAllResponseCorrectionColumns; }
            set
            {
                if (Siemens.MelveTra.GC.SimDisModule.Properties.Settings.Default.ShowAllResponseCorrectionColumns != value)
                {
                    Siemens.MelveTra.GC.SimDisModule.Properties.Settings.Default.ShowAllResponseCorrectionColumns = value;
                    ResponseCorrGrid.ShowAllColumns(value);
                    OnPropertyChanged("ShowAllResponseCorrectionColumns");
                }
            }
        }

        private ResponseCorrGrid ResponseCorrGrid
        {
            get
            {
                // The grid is created, docked and given the saved column setting on first access
                // only; later reads return the same instance.
                if (_dgvResponseCorr == null)
                {
                    _dgvResponseCorr = new ResponseCorrGrid();
                    _dgvResponseCorr.Dock = System.Windows.Forms.DockStyle.Fill;
                    _split.Panel1.Controls.Add(_dgvResponseCorr);
                    _split.Panel1.Controls.SetChildIndex(_dgvResponseCorr, 0);
                    _dgvResponseCorr.ShowAllColumns(this.ShowAllResponseCorrectionColumns);
                }
                return _dgvResponseCorr;
            }
        }

        private void UpdateChartVisibility()
        {
            _split.Panel2Collapsed = !_chkShowRelMolRespCurve.Checked;

            // The chart is built once, and only when its pane is visible and a correction method
            // exists; if the method is null at first show, building waits for a later toggle, and
            // hiding only collapses the pane.
            if (!_split.Panel2Collapsed && SimDisView.ResponseCorrMethod != null && _relMolRespChart == null)
            {
                //Build chart
                _relMolRespChart = new RelativeMolarResponseChart();
                _relMolRespChart.Dock = DockStyle.Fill;
                _relMolRespChart.BackColor = System.Drawing.Color.White;
                Panel pnlChart = new Panel();
                pnlChart.BorderStyle = BorderStyle.Fixed3D;
                pnlChart.Dock = DockStyle.Fill;
                pnlChart.Controls.Add(_relMolRespChart);
                _split.Panel2.Controls.Add(pnlChart);
            }
        }    
    }
}
