/*
 * Adapts D86 Exxon model objects to data-bound grids, and defines the grid that shows Exxon
 * correlation coefficients. Each view model holds one model item and subscribes to its
 * PropertyChanged, re-raising each event under the same name. It unsubscribes in Dispose, so
 * whoever creates view models must dispose them. Temperatures stay in Celsius in the model and are
 * converted to and from the display unit through SimDisView on every get and set. Result volumes
 * are looked up in the chromatogram of the setup's detector. ExxonCorrelationGrid has one row per
 * Exxon cut, with From and To columns plus one coefficient column per Exxon temperature point. It
 * fills in the coefficient values only while formatting cells.
 */
namespace Siemens.MelveTra.GC.SimDisModule
{
    #region Using directives

    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using Siemens.MelveTra.GC.GcModel;
    using Siemens.MelveTra.GC.CommonUtilities;
    using System.ComponentModel;

    #endregion

    /// <summary>
    /// Wraps one D86ExxonTemp as a row of ExxonTemperatureGrid. Errors reported to the grid come
    /// from the model.
    /// </summary>
    public class ExxonTemperatureVm : SimDisViewModelBase<D86ExxonTemp>, IDataErrorInfo
    {
        public ExxonTemperatureVm(D86ExxonTemp d86ExxonTemp)
            : base()
        {
            this.Model = d86ExxonTemp;
            this.Model.PropertyChanged += new PropertyChangedEventHandler(D86ExxonTemp_PropertyChanged);
        }

        public bool Enabled
        {
            get
            {
                return this.Model.Enabled;
            }
            set
            {
                // The model is written only on a real change, so committing an unchanged cell
                // causes no model write or any notification that write might trigger.
                if (this.Model.Enabled != value)
                {
                    this.Model.Enabled = value;
                }
            }
        }

        public int ID
        {
            get
            {
                return this.Model.ID;
            }
        }

        public double BoilingPoint
        {
            get
            {
                return SimDisView.CelsiusToSimDisDisplayTemperature(this.Model.BoilingPoint);
            }
            set
            {
                // The typed value is converted back to Celsius before the comparison, so equality
                // is judged in the model's unit.
                double val = SimDisView.SimDisDisplayTemperatureToCelsius(value);
                if (MathEx.DoubleCompare(this.Model.BoilingPoint, val) != 0)
                {
                    this.Model.BoilingPoint = val;
                }
            }
        }

        public string Volume
        {
            get
            {
                string strVolume = string.Empty;
                // Follows the chain setup, application, first chromatogram whose DetectorId
                // matches the setup's DetID, then the Exxon result with this point's ID. A missing
                // link at any step returns an empty string, so the cell stays blank until results
                // exist. A volume of 12.345678 is shown as "12.3457".
                SimDisSetup sds = SimDisView.GetParentSimDisSetup(this.Model);
                GcApplication gca = AnalyzerContext.GetParentApplication(sds);
                if (gca != null)
                {
                    Chromatogram chromatogram = gca.ChromatogramArray.ChromatogramList.FirstOrDefault(p => p.DetectorId == sds.SetupMethod.DetID);
                    if (chromatogram != null && chromatogram.SimDisResult != null && chromatogram.SimDisResult.MogasResult != null)
                    {
                        var exxonCutRes = chromatogram.SimDisResult.MogasResult.Exxon;
                        var vm = exxonCutRes.FirstOrDefault(p => p.ID == this.Model.ID);
                        if (vm != null)
                        {
                            strVolume = Math.Round(vm.Volume, 4).ToString();
                        }
                    }
                }

                return strVolume;
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // A new delegate with the same target and method compares equal, so this removes the
            // constructor's subscription. Without it, the model would keep this wrapper alive and
            // keep forwarding events to it.
            this.Model.PropertyChanged -= new PropertyChangedEventHandler(D86ExxonTemp_PropertyChanged);
        }

        void D86ExxonTemp_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The model's property name is forwarded unchanged. A grid column refreshes only when
            // that name matches a view model property such as BoilingPoint.
            this.OnPropertyChanged(e.PropertyName);
        }

        #region IDataErrorInfo Members

        string IDataErrorInfo.Error
        {
            get { return ((IDataErrorInfo)this.Model).Error; }
        }

        string IDataErrorInfo.this[string propertyName]
        {
            get
            {
                // Only ID and BoilingPoint forward the model's validation message. Every other
                // column gets null, meaning no error is shown.
                string result = null;
                if (propertyName == "ID"
                    || propertyName == "BoilingPoint")
                {
                    result = ((IDataErrorInfo)this.Model)[propertyName];
                }
                return result;
            }
        }

        #endregion
    }

    /// <summary>
    /// Wraps one D86ExxonCut. FromTemp can be edited, while ToTemp is derived and shown as text,
    /// and CutVolume comes from the chromatogram results.
    /// </summary>
    public class ExxonCutVm : SimDisViewModelBase<D86ExxonCut>, IDataErrorInfo
    {
        public ExxonCutVm(D86ExxonCut d86ExxonCut)
            : base()
        {
            this.Model = d86ExxonCut;
            this.Model.PropertyChanged += new PropertyChangedEventHandler(D86ExxonCut_PropertyChanged);
        }

        public bool Enabled
        {
            get
            {
                return this.Model.Enabled;
            }
            set
            {
                if (this.Model.Enabled != value)
                {
                    this.Model.Enabled = value;
                }
            }
        }

        public double FromTemp
        {
            get
            {
                return SimDisView.CelsiusToSimDisDisplayTemperature(this.Model.FromTemp);
            }
            set
            {
                double val = SimDisView.SimDisDisplayTemperatureToCelsius(value);
                if (MathEx.DoubleCompare(this.Model.FromTemp, val) != 0)
                {
                    this.Model.FromTemp = val;
                    // Adjacent cuts share a boundary: setting FromTemp of the cut at index 2 to
                    // 200 also sets ToTemp of the cut at index 1 to 200. The first cut has no
                    // predecessor, and a single-cut list is skipped.
                    D86ExxonCutArray parent = this.Model.GetAncestor(typeof(D86ExxonCutArray)) as D86ExxonCutArray;
                    if (parent != null && parent.Count > 1)
                    {
                        int index = parent.IndexOf(this.Model);
                        if (index > 0)
                        {
                            parent[index - 1].ToTemp = val;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// No setter is defined, because ToTemp is changed only by the next cut's FromTemp setter.
        /// </summary>
        public string ToTemp
        {
            get
            {
                string strTemp = string.Empty;
                // A ToTemp equal to Constants.RT_MAX is shown as the text End of Cycle instead of
                // a number.
                if (MathEx.DoubleCompare(this.Model.ToTemp, Constants.RT_MAX) == 0)
                {
                    strTemp = "End of Cycle";
                }
                else
                {
                    strTemp = SimDisView.CelsiusToSimDisDisplayTemperature(this.Model.ToTemp).ToString();
                }

                return strTemp;
            }
        }

        public string CutVolume
        {
            get
            {
                string strVolume = string.Empty;
                SimDisSetup sds = SimDisView.GetParentSimDisSetup(this.Model);
                GcApplication gca = AnalyzerContext.GetParentApplication(sds);
                if (gca != null)
                {
                    Chromatogram chromatogram = gca.ChromatogramArray.ChromatogramList.FirstOrDefault(p => p.DetectorId == sds.SetupMethod.DetID);
                    if (chromatogram != null && chromatogram.SimDisResult != null && chromatogram.SimDisResult.MogasResult != null)
                    {
                        // Same lookup chain as ExxonTemperatureVm.Volume, but it reads ExxonCutRes
                        // and matches by the cut's ID.
                        var exxonCutRes = chromatogram.SimDisResult.MogasResult.ExxonCutRes;
                        var vm = exxonCutRes.FirstOrDefault(p => p.ID == this.Model.ID);
                        if (vm != null)
                        {
                            // A volume equal to Constants.RT_NONE is shown as "0". Other values
                            // are rounded to 4 decimals.
                            if (MathEx.DoubleCompare(vm.Volume, Constants.RT_NONE) == 0)
                            {
                                strVolume = "0";
                            }
                            else
                            {
                                strVolume = Math.Round(vm.Volume, 4).ToString();
                            }
                        }
                    }
                }

                return strVolume;
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            this.Model.PropertyChanged -= new PropertyChangedEventHandler(D86ExxonCut_PropertyChanged);
        }

        void D86ExxonCut_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged(e.PropertyName);
        }

        #region IDataErrorInfo Members

        string IDataErrorInfo.Error
        {
            get { return ((IDataErrorInfo)this.Model).Error; }
        }

        string IDataErrorInfo.this[string propertyName]
        {
            get
            {
                string result = null;
                // FromTemp is the only column that reports model validation errors.
                if (propertyName == "FromTemp")
                {
                    result = ((IDataErrorInfo)this.Model)[propertyName];
                }
                return result;
            }
        }

        #endregion
    }

    /// <summary>
    /// Same FromTemp and ToTemp behavior as ExxonCutVm, but without Enabled or a volume. It backs
    /// the rows of ExxonCorrelationGrid.
    /// </summary>
    public class ExxonCorrelationVm : SimDisViewModelBase<D86ExxonCut>, IDataErrorInfo
    {
        public ExxonCorrelationVm(D86ExxonCut d86ExxonCut)
            : base()
        {
            this.Model = d86ExxonCut;
            this.Model.PropertyChanged += new PropertyChangedEventHandler(D86ExxonCut_PropertyChanged);
        }

        public double FromTemp
        {
            get
            {
                return SimDisView.CelsiusToSimDisDisplayTemperature(this.Model.FromTemp);
            }
            set
            {
                double val = SimDisView.SimDisDisplayTemperatureToCelsius(value);
                if (MathEx.DoubleCompare(this.Model.FromTemp, val) != 0)
                {
                    this.Model.FromTemp = val;
                    D86ExxonCutArray parent = this.Model.GetAncestor(typeof(D86ExxonCutArray)) as D86ExxonCutArray;
                    if (parent != null && parent.Count > 1)
                    {
                        int index = parent.IndexOf(this.Model);
                        if (index > 0)
                        {
                            parent[index - 1].ToTemp = val;
                        }
                    }
                }
            }
        }

        public string ToTemp
        {
            get
            {
                string strTemp = string.Empty;
                if (MathEx.DoubleCompare(this.Model.ToTemp, Constants.RT_MAX) == 0)
                {
                    strTemp = "End of Cycle";
                }
                else
                {
                    strTemp = SimDisView.CelsiusToSimDisDisplayTemperature(this.Model.ToTemp).ToString();
                }

                return strTemp;
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            this.Model.PropertyChanged -= new PropertyChangedEventHandler(D86ExxonCut_PropertyChanged);
        }

        void D86ExxonCut_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged(e.PropertyName);
        }

        #region IDataErrorInfo Members

        string IDataErrorInfo.Error
        {
            get { return ((IDataErrorInfo)this.Model).Error; }
        }

        string IDataErrorInfo.this[string propertyName]
        {
            get
            {
                string result = null;
                if (propertyName == "FromTemp")
                {
                    result = ((IDataErrorInfo)this.Model)[propertyName];
                }
                return result;
            }
        }

        #endregion
    }
    public class ExxonCorrelationGrid : SimDisGridBase
    {
        private DataGridViewColumn _dgvcFromColumn = new DgvNumericTextBoxColumn();
        private DataGridViewColumn _dgvcToColumn = new DataGridViewTextBoxColumn();

        /// <summary>
        /// Columns are built in order: From, To, then one coefficient column per temperature point.
        /// Coefficient columns have no DataPropertyName, so their text comes only from
        /// OnCellFormatting.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            _dgvcFromColumn.DataPropertyName = "FromTemp";
            Columns.Add(_dgvcFromColumn);

            _dgvcToColumn.DataPropertyName = "ToTemp";
            SetColumnBackColor(_dgvcToColumn, SimDisView.ReadOnlyColor);
            Columns.Add(_dgvcToColumn);

            if (SimDisView.D86Method != null && SimDisView.D86Method.D86ExxonTempArray != null)
            {
                foreach (D86ExxonTemp vm in SimDisView.D86Method.D86ExxonTempArray)
                {
                    DataGridViewColumn column = new DgvNumericTextBoxColumn();
                    Columns.Add(column);
                }
            }

            UpdateTempColumnHeaderText();
            // Rows mirror the cut array, so the grid may not add new ones.
            _bindingSource.AllowNew = false;
        }

        protected override void OnChromatogramLoaded()
        {
            base.OnChromatogramLoaded();
        }

        protected override void OnTemperatureUnitChanged(TemperatureUnits newTempUnit)
        {
            base.OnTemperatureUnitChanged(newTempUnit);

            UpdateTempColumnHeaderText();
            // Both the headers and the bound values depend on the display unit, so both are
            // refreshed.
            _bindingSource.ResetBindings(false);
        }

        public override void UpdateData()
        {
            base.UpdateData();

            this.DisposeDataSource();

            if (SimDisView.ResultSetupMethod != null)
            {
                // One wrapper is created per cut, in array order, so row index equals cut index.
                BindingList<ExxonCorrelationVm> temperatureDataVmList = new BindingList<ExxonCorrelationVm>();
                foreach (D86ExxonCut vm in SimDisView.D86Method.D86ExxonCutArray)
                {
                    temperatureDataVmList.Add(new ExxonCorrelationVm(vm));
                }
                _bindingSource.DataSource = temperatureDataVmList;
                this.DataSource = _bindingSource;
            }
        }

        protected override void DisposeDataSource()
        {
            base.DisposeDataSource();

            this.DataSource = null;
            // Reads the bound list before detaching it, so each wrapper can be disposed and
            // unhooked from its model.
            BindingList<ExxonCorrelationVm> temperatureDataVmList = _bindingSource.DataSource as BindingList<ExxonCorrelationVm>;
            _bindingSource.DataSource = null;
            if (temperatureDataVmList != null)
            {
                foreach (ExxonCorrelationVm vm in temperatureDataVmList)
                {
                    vm.Dispose();
                }
                temperatureDataVmList.Clear();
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

            // Column 0 is treated as the From column and columns past index 1 as coefficient
            // columns, matching the order added in OnHandleCreated.
            if (e.ColumnIndex == 0 && !cell.IsInEditMode)
            {
                ExxonCorrelationVm vm = this.Rows[e.RowIndex].DataBoundItem as ExxonCorrelationVm;
                if (vm != null)
                {
                    // A FromTemp equal to Constants.RT_NONE is shown as Begin of Cycle and locked.
                    // Otherwise the cell is unlocked and its default color restored, because cell
                    // style and ReadOnly persist between formatting calls.
                    if (MathEx.DoubleCompare(vm.Model.FromTemp, Constants.RT_NONE) == 0)
                    {
                        e.Value = "Begin of Cycle";
                        e.FormattingApplied = true;
                        cell.ReadOnly = true;
                        cell.Style.BackColor = SimDisView.ReadOnlyColor;
                    }
                    else
                    {
                        cell.ReadOnly = false;
                        cell.Style.BackColor = SystemColors.Window;
                    }
                }
            }
            else if (e.ColumnIndex > 1)
            {
                if (SimDisView.D86Method != null && SimDisView.D86Method.D86ExxonCorrArray != null)
                {
                    // The first coefficient column is column 2, so column 5 reads coefficient 3.
                    // The row index selects the entry in D86ExxonCorrArray, so that array is
                    // expected to line up with the cut rows.
                    int columnCorrIndex = e.ColumnIndex - 2;
                    e.Value = SimDisView.D86Method.D86ExxonCorrArray[e.RowIndex].D86ExxonCoeffArray[columnCorrIndex].Coeff.ToString();
                    e.FormattingApplied = true;
                }
            }
        }

        private void UpdateTempColumnHeaderText()
        {
            if (SimDisView.D86Method != null && SimDisView.D86Method.D86ExxonTempArray != null)
            {
                var tempUnitText = SimDisView.SimDisDisplayTemperatureUnitText;
                _dgvcFromColumn.HeaderText = string.Format("From Temp.\n({0})", tempUnitText);
                _dgvcToColumn.HeaderText = string.Format("To Temp.\n({0})", tempUnitText);
                // Column 2 takes its header from temperature point 0, column 3 from point 1, and
                // so on.
                for (int i = 2; i < Columns.Count; i++)
                {
                    // Header shows the point's BoilingPoint converted to the display unit,
                    // followed by the display unit's text.
                    Columns[i].HeaderText = string.Format("{0}{1}\nCoeff.", SimDisView.CelsiusToSimDisDisplayTemperature(SimDisView.D86Method.D86ExxonTempArray[i - 2].BoilingPoint), tempUnitText);
                }
            }
        }
    }
}
