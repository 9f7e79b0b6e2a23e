/*
 * Draws one stored chromatogram channel of an archived cycle. The constructor takes the cycle time
 * and application id from the form's screen context. It loads every stored channel recorded within
 * one second either side of that time, plus the application's detector list, and then draws the
 * first channel. Update decodes the current row's binary trace into a chart series. F3 moves the
 * index to the next channel, clears the chart and calls Update again. Release drops both tables
 * before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.Analyzer.GC.HMI
{
    public class ArchiveChromScreen : ChromScreenBase
    {
        #region _data fields
        /// <summary>
        /// Stored channel rows ordered by channel. _chromIndex picks the one currently drawn.
        /// </summary>
        private DataTable _chromatogram_storage;
        private DataTable _app_detector;
        private int _chromIndex;
        #endregion
        public ArchiveChromScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            _screenID = ScreenID.ChromatogramScreen;
            #region Create Data
            // ArchiveTableScreen writes this string in "dd-MMM-yyyy HH:mm:ss" form before
            // switching state, and DateTime.Parse reads it back here.
            _cycleRunTime = DateTime.Parse(HMIForm.ScreenContext);
            // The bounds are strict and one second wide. A cycle time of 12:00:00 selects rows
            // with times strictly between 11:59:59 and 12:00:01.
            DateTime start = _cycleRunTime.AddSeconds(-1);
            DateTime stop = _cycleRunTime.AddSeconds(1);

            // The window ends are formatted with the invariant month abbreviations, so the query
            // text does not depend on the current culture.
            string strsql = "select application_id, cycle_runtime, channel, stream_id, bin_trc from chromatogram_storage where application_id = "
            + HMIForm.ScreenContextId + " and cycle_runtime > '"
            + start.ToString("dd-MMM-yyyy HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo)
            + "' and cycle_runtime < '" + stop.ToString("dd-MMM-yyyy HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "' order by channel";
            _chromatogram_storage = LocalHMIForm._dbConnection.CreateActiveTable(strsql);

            strsql = "select application_id, id, name from app_detector where application_id = " + HMIForm.ScreenContextId + " order by id";
            _app_detector = LocalHMIForm._dbConnection.CreateActiveTable(strsql);            

            _chromIndex = 0;
            Update();
            #endregion
        }
        public override void Update()
        {
            // If the table is null or the index falls outside its rows, nothing is drawn and only
            // the base update runs.
            if ((_chromatogram_storage != null) && (_chromIndex >= 0) && (_chromatogram_storage.Rows.Count > _chromIndex))
            {
                DataRow row = _chromatogram_storage.Rows[_chromIndex];
                int detectorChannel = int.Parse(row["channel"].ToString());
                // Finds the detector by application id and detector id, using the row's channel
                // number as the detector id.
                DataRow detectorRow = _app_detector.Rows.Find(new object[] { HMIForm.ScreenContextId, detectorChannel });
                string app_CDet_Name = _streamName + " : " + detectorRow["name"].ToString();
                // The chart title reads "stream : detector name : local cycle time".
                HMIForm.Chart.Title = app_CDet_Name + " : " + HMIForm.ToLocalDateTimeString((DateTime)row["cycle_runtime"]);
                //draw chromatogram
                CDetTraceInfo cDetTraceInfo = new CDetTraceInfo(row["bin_trc"] as byte[]);
                // Each trace point i maps to x = delay + samplePeriod·i and y = unitMult·raw. For
                // example, delay 0.5, period 0.1 and i = 3 give x = 0.8, and unitMult 2 with a raw
                // value of 10 gives y = 20.
                int traceData_Length = (int)cDetTraceInfo.ChromStgChan.PointCount;
                float delay = cDetTraceInfo.ChromStgChan.Delay;
                float samplePeriod = cDetTraceInfo.ChromStgChan.SamplePeriod;
                float unitMult = cDetTraceInfo.ChromStgChan.UnitMult;
                List<float> x = new List<float>(traceData_Length);
                List<float> y = new List<float>(traceData_Length);
                for (int i = 0; i < traceData_Length; i++)
                {
                    x.Add(delay + samplePeriod * i);
                    y.Add(unitMult * cDetTraceInfo.ChromStgChan.TraceData[i]);
                }
                // A new series is created on every call. F3 clears the chart's data collection
                // first, so that step comes before the redraw.
                _ds = HMIForm.Chart.CreateDataSeries();
                // The line colour comes from GetColor for the detector channel, and point symbols
                // are hidden.
                _ds.LineStyle.Color = GetColor(detectorChannel);
                _ds.SymbolStyle.Visible = false;
                _ds.XData = x;
                _ds.YData = y;
            }
            base.Update();
        }
        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();
            // switch chromatogram
            if ((_chromatogram_storage != null) && (_chromatogram_storage.Rows.Count > 1))
            {
                // Switching channels is offered only when more than one stored channel row was
                // found.
                ShowFunctionKey3(true);
            }
            else
            {
                ShowFunctionKey3(false);
            }
        }
        protected override void Release()
        {
            // Release only drops the table references before the base cleanup.
            if (_chromatogram_storage != null)
            {
                _chromatogram_storage = null;
            }
                       
            if (_app_detector != null)
            {
                _app_detector = null;
            }
            base.Release();
        }
        public override bool ProcessKey(System.Windows.Forms.Keys key)
        {
            bool folded = false;
            switch (key)
            {               
                case System.Windows.Forms.Keys.F3: // switch chromatogram
                    // The index advances while it is below the last detector row's index and then
                    // wraps to 0. With three detector rows the sequence is 0, 1, 2, 0.
                    _chromIndex = ((_chromIndex < (_app_detector.Rows.Count - 1))) ? ++_chromIndex : 0;
                    HMIForm.Chart.DataCollection.Clear();
                    folded = true;
                    Update();
                    break;
            }
            if (!folded)
            {
                folded = base.ProcessKey(key);
            }
            return folded;
        }
    }
}
