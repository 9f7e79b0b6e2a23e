/*
 * Displays a stored chromatogram for the current application and stream on the form's chart.
 * SetQuery loads the chromatogram row for every channel and the application's detector names, then
 * picks which row to show. It reuses the keys that Update last saved in the form's _lastchromkeys,
 * so the same channel comes back after a reload. Update turns the selected row's binary trace into
 * a time and amount series, F3 steps through the channels, and Release disposes both tables.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;

namespace Siemens.Analyzer.GC.HMI
{
    public class LastChromScreen : ChromScreenBase
    {
        private DataTable _chromatogram;
        private DataTable _app_detector;
        private int _chromIndex;

        public LastChromScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            _screenID = ScreenID.ChromatogramScreen;
            SetQuery();
        }

        public override void CurrentApplicationChanged(object sender, EventArgs e)
        {
            SetQuery();
            UpdateStreamInfo();
            Update();
        }

        public override void CurrentStreamChanged(object sender, EventArgs e)
        {
            SetQuery();
            UpdateStreamInfo();
            Update();
        }

        public override void Update()
        {
            HMIForm.Chart.Hide();
            // The chart stays hidden unless the table is loaded and the index points at an
            // existing row, so an empty result leaves it hidden.
            if (_chromatogram != null && _chromIndex >= 0 && _chromatogram.Rows.Count > _chromIndex)
            {
                HMIForm.Chart.Show();
                DataRow r = _chromatogram.Rows[_chromIndex];
                int chan = Int32.Parse(r["channel"].ToString());
                // Saving the application, stream and channel here lets SetQuery find this same row
                // again when the query is rerun.
                HMIForm._lastchromkeys[0] = _applicationID;
                HMIForm._lastchromkeys[1] = _streamID;
                HMIForm._lastchromkeys[2] = chan;

                // Rows.Find looks the detector up by application id and detector id and needs the
                // table to have a matching primary key. With no match, the title shows only the
                // stream name.
                DataRow detrow = _app_detector.Rows.Find(new object[] { _applicationID, chan });
                string name = _streamName;
                if (detrow != null)
                {
                    name = name + " : " + detrow["name"].ToString();
                }

                CDetTraceInfo di = new CDetTraceInfo(r["bin_trc"] as byte[]);
                HMIForm.Chart.Title = name + " : " + HMIForm.ToLocalDateTimeString((DateTime)r["cycle_runtime"]);
                HMIForm.Chart.XLabel = "Cycle Time (sec)";
                HMIForm.Chart.YLabel = di.TraceInfo.YTitle;
                int nPoints = (int)di.ChromStgChan.PointCount;
                float CurrentDelayTime = di.ChromStgChan.Delay;
                float sampleperiod = di.TraceInfo.SamplePeriod;
                float ymult = di.TraceInfo.YMult;
                List<float> Times = new List<float>(nPoints);
                List<float> Amounts = new List<float>(nPoints);
                // Each point's time is the delay plus its index times the sample period; for
                // example, delay 2.0, period 0.05 and index 100 give 7.0 s. Each amount is the raw
                // trace value scaled by YMult.
                for (int ix = 0; ix < nPoints; ix++)
                {
                    Times.Add(CurrentDelayTime + ((float)ix) * sampleperiod);
                    Amounts.Add(ymult * di.ChromStgChan.TraceData[ix]);
                }
                this._ds = HMIForm.Chart.CreateDataSeries();
                this._ds.LineStyle.Color = GetColor(chan);
                this._ds.LineStyle.Thickness = 2.0F;
                this._ds.SymbolStyle.Visible = false;
                this._ds.XData = Times;
                this._ds.YData = Amounts;
            }
            base.Update();
        }

        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();
            // F3 is offered only when there are at least two chromatograms to step between.
            if (_chromatogram != null && _chromatogram.Rows.Count > 1)
            {
                ShowFunctionKey3(true);
            }
            else
            {
                ShowFunctionKey3(false);
            }
        }

        protected override void Release()
        {
            if (_chromatogram != null)
            {
                _chromatogram.Dispose();
                _chromatogram = null;
            }
            if (_app_detector != null)
            {
                _app_detector.Dispose();
                _app_detector = null;
            }
            base.Release();
        }

        public override bool ProcessKey(Keys key)
        {
            bool ret = false;

            switch (key)
            {
                case Keys.F3:
                    // The index wraps, so with three rows it goes 0, 1, 2 and back to 0. The
                    // chart's series are cleared first so only the newly selected trace is drawn.
                    _chromIndex = (_chromIndex < _chromatogram.Rows.Count - 1) ? _chromIndex + 1 : 0;
                    ret = true;
                    HMIForm.Chart.DataCollection.Clear();
                    this.Update();
                    break;
            }

            if (!ret)
            {
                ret = base.ProcessKey(key);
            }
            return ret;
        }



        private void SetQuery()
        {
            _applicationID = HMIForm.CurrentApplicationID;
            _streamID = HMIForm.CurrentStreamID;

            if (_chromatogram != null)
                _chromatogram.Dispose();
            string sql = "select application_id, stream_id, channel, cycle_runtime, bin_trc from chromatogram where application_id = " + _applicationID.ToString() + " and stream_id = " + _streamID.ToString() + " order by channel";
            _chromatogram = LocalHMIForm._dbConnection.CreateActiveTable(sql);

            if (_app_detector != null)
                _app_detector.Dispose();
            sql = "select application_id, id, name from app_detector where application_id = " + _applicationID.ToString() + " order by id";
            _app_detector = LocalHMIForm._dbConnection.CreateActiveTable(sql);

            _chromIndex = 0;
            // With no stored application id above 0, the first row is used. Otherwise the saved
            // keys are looked up, which needs a primary key matching their three values. A row
            // that is not found gives a negative index, which is reset to 0 below.
            if (((int)HMIForm._lastchromkeys[0]) > 0)
            {
                _chromIndex = _chromatogram.Rows.IndexOf(_chromatogram.Rows.Find(HMIForm._lastchromkeys));
            }
            if (_chromIndex < 0)
            {
                _chromIndex = 0;
            }
            HMIForm.Chart.DataCollection.Clear();
            Update();
        }


    }
}
