/*
 * Editable grid of response correction peaks for the current SimDis view, one row per
 * ResponseCorrPeak wrapped in a ResponseCorrPeakVm and ordered by retention time. UpdateGrid
 * builds the column set, and UpdateData brings the peak array up to date with the named peaks and
 * recalculates it, then binds fresh view models after disposing the previous ones. Edits flow back
 * to the model: ticking the correction base runs UpdateCorrectionBase, ticking Alternate
 * recalculates that peak's RF, and an Enabled change recalculates all RT endpoints. Formatting and
 * painting turn the RT endpoint sentinel values into text and draw the correction base column as
 * radio buttons.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.GcModel.SimDisObjectBase;
using Siemens.MelveTra.GC.CommonUtilities;
using System.Linq;
using Common;

namespace Siemens.MelveTra.GC.SimDisModule
{
    public class ResponseCorrGrid : SimDisGridBase
    {
        /// <summary>
        /// Created by AddIdColumn inside UpdateGrid, so it is only set once the constructor has run
        /// UpdateGrid; ShowAllColumns depends on that.
        /// </summary>
        DataGridViewColumn _colPeakId;
        DataGridViewColumn _colIsCorrBase = new DataGridViewCheckBoxColumn();
        DataGridViewColumn _colResponseFactor = new DataGridViewTextBoxColumn();
        /// <summary>
        /// Kept as a field so formatting can find its index and its header can be retitled for the
        /// current time unit.
        /// </summary>
        DgvNumericTextBoxColumn _colRTEndpoint = new DgvNumericTextBoxColumn();

         public ResponseCorrGrid()
        {
            UpdateGrid();
        }

         /// <summary>
         /// Only the correction base, peak ID and response factor columns are toggled; all other
         /// columns keep their visibility.
         /// </summary>
         public void ShowAllColumns(bool show)
         {
             _colIsCorrBase.Visible = show;
             _colPeakId.Visible = show;
             _colResponseFactor.Visible = show;
         }

        /// <summary>
        /// Columns are rebuilt to refresh the RT Endpoint header unit; UpdateGrid clears
        /// DataSource, so UpdateData must follow to bind the rows again.
        /// </summary>
        protected override void OnTimeUnitChanged(Siemens.MelveTra.GC.CommonUtilities.TimeUnits newTimeUnit)
        {
            base.OnTimeUnitChanged(newTimeUnit);
            UpdateGrid();
            UpdateData();
        }

        public override void UpdateData()
        {
            base.UpdateData();
            // Old view models are disposed even when no method exists, leaving the grid empty in
            // that case.
            DisposeDataSource();
            if ((SimDisView.ResponseCorrMethod != null) && (SimDisView.ResponseCorrMethod.ResponseCorrPeakArray != null))
            {
                // The array is synchronized and recalculated first so the new view models wrap
                // current peak values.
                this.UpdateResponseCorrPeakArray();
                BindingList<ResponseCorrPeakVm> responseCorrPeaks = new BindingList<ResponseCorrPeakVm>();
                // Rows follow ascending retention time, not the array's own order, so a row index
                // does not match an array index.
                foreach (ResponseCorrPeak peak in SimDisView.ResponseCorrMethod.ResponseCorrPeakArray.OrderBy(p => p.RetentionTime))
                {
                    responseCorrPeaks.Add(new ResponseCorrPeakVm(peak));
                }

                _bindingSource.DataSource = responseCorrPeaks;
                this.DataSource = _bindingSource;
            }
        }

        protected override void DisposeDataSource()
        {
            base.DisposeDataSource();
            // The grid is detached before the view models are disposed, so no disposed row stays
            // bound to it.
            this.DataSource = null;
            BindingList<ResponseCorrPeakVm> responseCorrPeaks = _bindingSource.DataSource as BindingList<ResponseCorrPeakVm>;
            _bindingSource.DataSource = null;
            if (responseCorrPeaks != null)
            {
                foreach (ResponseCorrPeakVm peak in responseCorrPeaks)
                {
                    peak.Dispose();
                }
                responseCorrPeaks.Clear();
            }
        }

        protected override void OnBindingSourceListChanged(object sender, ListChangedEventArgs e)
        {
            base.OnBindingSourceListChanged(sender, e);
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                if (e.PropertyDescriptor != null)
                {
                    switch (e.PropertyDescriptor.Name)
                    {
                        // An Enabled change invalidates the RT endpoints: they are cleared and
                        // recalculated, then ResetBindings(false) re-reads every row without a
                        // schema change. The recalculation is skipped while the setup suppresses
                        // rule checking.
                        case "Enabled":
                            {
                                if ((SimDisView.ResponseCorrMethod != null) 
                                    && (SimDisView.ResponseCorrMethod.ResponseCorrPeakArray != null)
                                    && !SimDisView.SimDisSetup.SuppressRuleChecking)
                                {
                                    ResponseCorrPeakArray peakArray =  SimDisView.ResponseCorrMethod.ResponseCorrPeakArray;
                                    peakArray.ClearRTEndpoints();
                                    peakArray.CalcRTEndpoints();
                                    (sender as BindingSource).ResetBindings(false);
                                }
                            }
                            break;
                    }
                }
            }
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);

            // Header cells (index -1) are skipped.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            DataGridViewCell cell = this.Rows[e.RowIndex].Cells[e.ColumnIndex];
            // Only the RT endpoint column gets special text, and only outside edit mode: RT_MAX
            // shows "End of Cycle" and locks the cell, RT_NONE shows blank but stays editable, and
            // any other value keeps the normal formatting.
            if (e.ColumnIndex == _colRTEndpoint.Index && cell.IsInEditMode == false)
            {
                ResponseCorrPeakVm p = this.Rows[e.RowIndex].DataBoundItem as ResponseCorrPeakVm;
                if (p != null)
                {
                    if (MathEx.DoubleCompare(p.Model.RTEndpoint, GcModel.Constants.RT_MAX) == 0)
                    {
                        e.Value = "End of Cycle";
                        e.FormattingApplied = true;
                        cell.ReadOnly = true;
                        cell.Style.BackColor = SimDisView.ReadOnlyColor;
                    }
                    else if (MathEx.DoubleCompare(p.Model.RTEndpoint, GcModel.Constants.RT_NONE) == 0)
                    {
                        e.Value = string.Empty;
                        e.FormattingApplied = true;
                        cell.ReadOnly = false;
                        cell.Style.BackColor = SystemColors.Window;
                    }
                    else
                    {
                        // ReadOnly and the back color are stored on the cell and persist, so this
                        // branch and the RT_NONE branch must undo them once the endpoint moves off
                        // RT_MAX.
                        cell.ReadOnly = false;
                        cell.Style.BackColor = SystemColors.Window;
                    }
                }
            }
        }

        protected override void OnCellParsing(DataGridViewCellParsingEventArgs e)
        {
            base.OnCellParsing(e);
        }

        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            base.OnEditingControlShowing(e);
        }

 
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            if (e.RowIndex >= 0)
            {
                // The case labels are column indices that follow the order of the Columns.Add
                // calls in UpdateGrid; adding or moving a column there shifts which case applies.
                switch (e.ColumnIndex)
                {
                    case 1: //Fixed
                        // The background is painted, a 14x14 radio button is centered in the cell,
                        // then the focus rectangle is added; Handled stops the grid from drawing
                        // its own check box. For a 60 pixel wide cell the button starts at X + (60
                        // - 14) / 2 = X + 23.
                        e.PaintBackground(e.ClipBounds, true);
                        Rectangle r = new Rectangle();
                        r.Width = 14;
                        r.Height = 14;
                        r.X = e.CellBounds.X + (e.CellBounds.Width - r.Width)/2;
                        r.Y = e.CellBounds.Y + (e.CellBounds.Height - r.Height)/2;
                        // A null value is drawn like false, as an unchecked radio button.
                        if ((e.Value == null) || ((bool)e.Value == false))
                        {
                            ControlPaint.DrawRadioButton(e.Graphics, r, ButtonState.Normal);
                        }
                        else
                        {
                            ControlPaint.DrawRadioButton(e.Graphics, r, ButtonState.Checked);
                        }

                        e.Paint(e.ClipBounds, DataGridViewPaintParts.Focus);
                        e.Handled = true;
                        break;
                    case 2: //Name
                    case 7: //RF (corrected)
                        // For the correction base peak the name and relative RF are shown bold in
                        // CorrectionBaseColor; Handled stays false so the grid paints the cell
                        // with this changed style.
                        ResponseCorrPeakVm peak = Rows[e.RowIndex].DataBoundItem as ResponseCorrPeakVm;

                        if (peak != null)
                        {
                            if (peak.CorrectionBase)
                            {
                                Font font = new Font(e.CellStyle.Font, FontStyle.Bold);
                                e.CellStyle.Font = font;
                                e.CellStyle.ForeColor = SimDisView.CorrectionBaseColor;
                            }
                        }
                        break;
                }
            }
        }

        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                switch (e.ColumnIndex)
                {
                    case 1: //correction base
                        ResponseCorrPeakVm peak = Rows[e.RowIndex].DataBoundItem as ResponseCorrPeakVm;
                        if (peak != null)
                        {
                            // The correction base cannot be unticked directly, and a peak whose
                            // response factor is zero or negative cannot be made the base.
                            if (peak.CorrectionBase || MathEx.DoubleCompare(peak.ResponseFactor, 0.0) <= 0)
                            {
                                e.Cancel = true;
                            }
                        }
                        break;
                }
            }
            // Base runs after the decision so CellBeginEdit subscribers already see e.Cancel set.
            base.OnCellBeginEdit(e);
        }

        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            base.OnCellValueChanged(e);
            if ((SimDisView.ResponseCorrMethod != null) && (SimDisView.ResponseCorrMethod.ResponseCorrPeakArray != null))
            {
                if (e.RowIndex >= 0)
                {
                    switch (e.ColumnIndex)
                    {
                        case 1: // corrction base
                        case 8: // alternate correction
                            ResponseCorrPeakVm peak = Rows[e.RowIndex].DataBoundItem as ResponseCorrPeakVm;
                            if (peak != null)
                            {
                                if (e.ColumnIndex == 1)
                                {
                                    // Rule checking is suppressed only around
                                    // UpdateCorrectionBase; ResetBindings(false) then refreshes
                                    // every row, not just the edited one.
                                    this.SuspendLayout();
                                    SimDisView.ResponseCorrMethod.ResponseCorrPeakArray.SuppressRuleChecking(true);
                                    SimDisView.ResponseCorrMethod.ResponseCorrPeakArray.UpdateCorrectionBase(peak.Model);
                                    SimDisView.ResponseCorrMethod.ResponseCorrPeakArray.SuppressRuleChecking(false);
                                    this.ResumeLayout();
                                    _bindingSource.ResetBindings(false);

                                }
                                else if ((e.ColumnIndex == 8) && (peak.Alternate == true))
                                {
                                    // Only setting Alternate triggers CalcAlternateRF; unticking
                                    // it recalculates nothing.
                                    SimDisView.ResponseCorrMethod.ResponseCorrPeakArray.CalcAlternateRF(peak.Model);
                                }
                            }
                            break;
                    }
                }
            }
        }

        protected override void OnNumericTextBoxButtonClick(object sender, EventArgs e)
        {
            base.OnNumericTextBoxButtonClick(sender, e);
            ResponseCorrPeakVm peak = this.CurrentRow.DataBoundItem as ResponseCorrPeakVm;
            // The lookup button exists on the molecular weight and relative density columns; any
            // column whose property is not MolWeight is looked up as RelDensity.
            PropertyType propType = this.Columns[this.CurrentCell.ColumnIndex].DataPropertyName == "MolWeight" ? PropertyType.MolWeight : PropertyType.RelDensity;

            BoilingPointLookupDlg boilLookupDlg = new BoilingPointLookupDlg(propType, peak.Name);
            if (boilLookupDlg.ShowDialog() == DialogResult.OK)
            {
                NumericTextBox textBox = sender as NumericTextBox;
                // The value is written into the editing text box rather than the model, so it is
                // committed through the cell's usual parsing.
                textBox.Text = boilLookupDlg.PropertyValue.ToString();
            }
        }

        protected override void OnNamedPeakListChanged(object sender, ListChangedEventArgs e)
        {
            base.OnNamedPeakListChanged(sender, e);
            // Rows are rebuilt only when a named peak is added or deleted or its IsUsed flag
            // changes; other named peak edits are ignored here.
            if (e.ListChangedType == ListChangedType.ItemAdded
                || e.ListChangedType == ListChangedType.ItemDeleted
                || (e.ListChangedType == ListChangedType.ItemChanged
                && e.PropertyDescriptor != null
                && e.PropertyDescriptor.Name == "IsUsed"))
            {
                UpdateData();
                if(SimDisView.ResponseCorrMethod != null)
                {
                    // After the rebuild only the "SumTolerance" rule is rechecked.
                    SimDisView.ResponseCorrMethod.CheckRules("SumTolerance");
                }
            }
        }

        private void UpdateGrid()
        {
            // The grid is unbound while the column set is rebuilt; UpdateData binds it again
            // afterwards.
            this.DataSource = null;
            this.Columns.Clear();

            AddEnabledColumn();
            _colIsCorrBase.Name = "Corr.\nBase";
            _colIsCorrBase.DataPropertyName = "CorrectionBase";
            this.Columns.Add(_colIsCorrBase);
            DataGridViewTextBoxColumn colName = new DataGridViewTextBoxColumn();
            colName.Name = "Peak";
            colName.DataPropertyName = "Name";
            SetColumnBackColor(colName, SimDisView.ReadOnlyColor);
            this.Columns.Add(colName);

            DataGridViewColumn colNParaffin = new DataGridViewCheckBoxColumn();
            colNParaffin.Name = "Normal\nParaffin";
            colNParaffin.DataPropertyName = "NParaffin";
            this.Columns.Add(colNParaffin);

            _colPeakId = AddIdColumn();

            // No Name is set; the header text comes from UpdateRTEndpointColumnHeaderText at the
            // end of this method.
            _colRTEndpoint.DataPropertyName = "RTEndpoint";
            this.Columns.Add(_colRTEndpoint);

            _colResponseFactor.Name = "Response Factor\n(µV-sec/LV%)";
            _colResponseFactor.DataPropertyName = "ResponseFactor";
            SetColumnBackColor(_colResponseFactor, SimDisView.ReadOnlyColor);
            this.Columns.Add(_colResponseFactor);

            DgvNumericTextBoxColumn colRelRF = new DgvNumericTextBoxColumn();
            colRelRF.Name = "Relative RF";
            colRelRF.DataPropertyName = "CorrectionRF";
            this.Columns.Add(colRelRF);

            DataGridViewColumn colAltCorrection = new DataGridViewCheckBoxColumn();
            colAltCorrection.Name = "Alternate\nCorrection";
            colAltCorrection.DataPropertyName = "Alternate";
            this.Columns.Add(colAltCorrection);

            DataGridViewTextBoxColumn colMolPercent = new DataGridViewTextBoxColumn();
            colMolPercent.Name = "Mol%";
            colMolPercent.DataPropertyName = "MolPercent";
            SetColumnBackColor(colMolPercent, SimDisView.ReadOnlyColor);
            this.Columns.Add(colMolPercent);

            DgvNumericTextBoxColumn colMolWeight = new DgvNumericTextBoxColumn();
            // The button shown here leads to OnNumericTextBoxButtonClick, which picks the lookup
            // type from the "MolWeight" property name.
            colMolWeight.ButtonVisible = true;
            colMolWeight.Name = "Mol. Weight\n(g/mol)";
            colMolWeight.DataPropertyName = "MolWeight";
            this.Columns.Add(colMolWeight);

            DgvNumericTextBoxColumn colRelDensity = new DgvNumericTextBoxColumn();
            colRelDensity.ButtonVisible = true;
            colRelDensity.Name = "Relative\nDensity";
            colRelDensity.DataPropertyName = "RelDensity";
            this.Columns.Add(colRelDensity);

            UpdateRTEndpointColumnHeaderText();
            // Also brings the peak array up to date when the grid is first built, before any
            // UpdateData.
            UpdateResponseCorrPeakArray();
        }

        private void UpdateRTEndpointColumnHeaderText()
        {
            // Falls back to the enum's default value when no settings service is available.
            TimeUnits unit = default(TimeUnits);
            IBaseApplicationSettingsService settings = ServiceManager.GetApplicationSettingsService() as IBaseApplicationSettingsService;
            if (settings != null)
            {
                unit = settings.TimeUnit;
            }

            string header = string.Format("RT Endpoint\n({0})", DisplayValueConversion.TimeUnitToText(unit));
            _colRTEndpoint.HeaderText = header;
        }

        private EChange UpdateResponseCorrPeakArray()
        {
            EChange change = EChange.eChgNone;
            if ((SimDisView.ResponseCorrMethod != null) && (SimDisView.ResponseCorrMethod.ResponseCorrPeakArray != null))
            {
                // The dirty flag is read before synchronizing and recalculating, so values filled
                // in only by this refresh do not mark a clean array as modified; an array that was
                // already dirty stays dirty.
                bool isDirty = SimDisView.ResponseCorrMethod.ResponseCorrPeakArray.IsDirty;
                // Only the change flags from synchronizing are ORed into the result; AutoCalc's
                // outcome is not reported.
                change |= SimDisView.ResponseCorrMethod.ResponseCorrPeakArray.SynchronizeWithNamedPeakArray(true);
                SimDisView.ResponseCorrMethod.ResponseCorrPeakArray.AutoCalc(EChange.AllResponseCorrPeakProperties);

                if (isDirty == false)
                {
                    SimDisView.ResponseCorrMethod.ResponseCorrPeakArray.MarkAllClean();
                }
            }
            return change;
        }

    } //end class ResponseCorrGrid
}
