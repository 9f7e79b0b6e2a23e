using System;
using System.ComponentModel;
using System.Windows.Forms;
using Common;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.SimDisModule
{
    /// <summary>
    /// A page of the SimDis view (Windows Forms, hosted in a tab): its controls bind to the page's
    /// properties and to the shared setup (SimDisView.SimDisSetup). When the setup changes, the
    /// page is told (OnSimDisChanged) and rebinds (UpdateData); unit changes, chromatogram loads,
    /// analyses and named peak list changes reach it through the On... methods.
    /// </summary>
    public class SimDisPageBase : UserControl, INotifyPropertyChanged, ISimDisEventTarget
    {
        private readonly SimDisEventRelay _events;

        /// <summary>Set while the page itself updates a grid, so the grid's change events are not taken as edits.</summary>
        protected bool _updatingDataGridView;

        public SimDisPageBase()
        {
            Dock = DockStyle.Fill;
            _events = new SimDisEventRelay(this);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Whether the page's current grid has a row to delete (its Delete button follows).</summary>
        public virtual bool AllowRemove
        {
            get { return false; }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>Binds the page's controls to the current setup.</summary>
        protected virtual void UpdateData()
        {
        }

        /// <summary>The shared setup was replaced; UpdateData follows.</summary>
        protected virtual void OnSimDisChanged()
        {
        }

        protected virtual void OnTemperatureUnitChanged(TemperatureUnits newTempUnit)
        {
        }

        protected virtual void OnTimeUnitChanged(TimeUnits newTimeUnit)
        {
        }

        protected virtual void OnPressureUnitChanged(PressureUnits newPressUnit)
        {
        }

        protected virtual void OnChromatogramLoaded()
        {
        }

        protected virtual void OnAnalysisCompleted()
        {
        }

        protected virtual void OnNamedPeakListChanged(object sender, ListChangedEventArgs e)
        {
        }

        /// <summary>
        /// Checked when every row of the grid is enabled, unchecked when none is (or the grid is
        /// empty), indeterminate otherwise.
        /// </summary>
        protected static CheckState GetAllEnabled(SimDisGridBase grid)
        {
            int enabled = 0;
            int count = 0;
            foreach (DataGridViewRow row in grid.Rows)
            {
                object item = row.DataBoundItem;
                PropertyDescriptor property = item == null ? null : TypeDescriptor.GetProperties(item)["Enabled"];
                if (property == null)
                    continue;
                count++;
                if ((bool)property.GetValue(item))
                    enabled++;
            }
            if (enabled == 0)
                return CheckState.Unchecked;
            return enabled == count ? CheckState.Checked : CheckState.Indeterminate;
        }

        /// <summary>Sets the Enabled flag of every row of the grid.</summary>
        protected static void SetAllEnabled(SimDisGridBase grid, bool enabled)
        {
            foreach (DataGridViewRow row in grid.Rows)
            {
                object item = row.DataBoundItem;
                PropertyDescriptor property = item == null ? null : TypeDescriptor.GetProperties(item)["Enabled"];
                if (property != null && (bool)property.GetValue(item) != enabled)
                    property.SetValue(item, enabled);
            }
            grid.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _events.Dispose();
            base.Dispose(disposing);
        }

        void ISimDisEventTarget.SetupChanged()
        {
            OnSimDisChanged();
            UpdateData();
        }

        void ISimDisEventTarget.TemperatureUnitChanged(TemperatureUnits newTempUnit)
        {
            OnTemperatureUnitChanged(newTempUnit);
        }

        void ISimDisEventTarget.TimeUnitChanged(TimeUnits newTimeUnit)
        {
            OnTimeUnitChanged(newTimeUnit);
        }

        void ISimDisEventTarget.PressureUnitChanged(PressureUnits newPressUnit)
        {
            OnPressureUnitChanged(newPressUnit);
        }

        void ISimDisEventTarget.ChromatogramLoaded()
        {
            OnChromatogramLoaded();
        }

        void ISimDisEventTarget.AnalysisCompleted()
        {
            OnAnalysisCompleted();
        }

        void ISimDisEventTarget.NamedPeakListChanged(object sender, ListChangedEventArgs e)
        {
            OnNamedPeakListChanged(sender, e);
        }
    }
}
