/*
 * Base class for SimDis charts. The constructor creates a SimDisEventRelay that subscribes the
 * chart to the SimDis events. Of those events, only a setup change does anything: it calls the
 * virtual UpdateData, which a derived chart overrides to redraw.
 */
using System.ComponentModel;
using Siemens.MelveTra.GC.ChartControl;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.SimDisModule
{
    /// <summary>
    /// A chart of a SimDis page, drawn by UpdateData from the shared setup and drawn again when
    /// the setup changes.
    /// </summary>
    public class SimDisChartBase : Chart, ISimDisEventTarget
    {
        /// <summary>
        /// Holds the chart's subscriptions from construction until Dispose(true) releases them.
        /// </summary>
        private readonly SimDisEventRelay _events;

        public SimDisChartBase()
        {
            _events = new SimDisEventRelay(this);
        }

        public virtual void UpdateData()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _events.Dispose();
            base.Dispose(disposing);
        }

        void ISimDisEventTarget.SetupChanged()
        {
            UpdateData();
        }

        /// <summary>
        /// A chart accepts unit, chromatogram, analysis and named peak list notifications but
        /// ignores them.
        /// </summary>
        void ISimDisEventTarget.TemperatureUnitChanged(TemperatureUnits newTempUnit)
        {
        }

        void ISimDisEventTarget.TimeUnitChanged(TimeUnits newTimeUnit)
        {
        }

        void ISimDisEventTarget.PressureUnitChanged(PressureUnits newPressUnit)
        {
        }

        void ISimDisEventTarget.ChromatogramLoaded()
        {
        }

        void ISimDisEventTarget.AnalysisCompleted()
        {
        }

        void ISimDisEventTarget.NamedPeakListChanged(object sender, ListChangedEventArgs e)
        {
        }
    }
}
