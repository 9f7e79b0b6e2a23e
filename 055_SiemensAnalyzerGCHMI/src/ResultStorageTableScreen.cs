/*
 * Lists result_storage records for the application whose id is in HMIForm.ScreenContextId and
 * whose cycle_runtime falls within one second of the time parsed from HMIForm.ScreenContext.
 * Results are ordered by result_index. The constructor runs the query, binds the grid and then
 * calls Update to show the cycle time in the header. All key handling goes to the base, and
 * Release disposes the loaded table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;

namespace Siemens.Analyzer.GC.HMI
{
    internal class ResultStorageTableScreen : TableScreenBase
    {
        private DataTable _result_storage;

        public ResultStorageTableScreen(Siemens.Analyzer.GC.HMI.LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            _screenID = ScreenID.ResultsScreen;

            // DateTime.Parse throws if ScreenContext is not a date-time string. Both ends of the
            // window are inclusive: a context of 10:15:30 selects runtimes from 10:15:30 through
            // 10:15:31.
            DateTime t = DateTime.Parse(
                HMIForm.ScreenContext);
            DateTime t2 = t.AddSeconds(1);
            string cmd ="select application_id, cycle_runtime, result_index, " +
                "buffered_value, result_type," +
                "channel, method_id,result_name, " +
                "saved_value, stream_id, value_units " +
                "from result_storage " +
                "where application_id = " +
                HMIForm.ScreenContextId + " and " +
                "cycle_runtime >= " +
                 "'" + t.ToString(
                       "dd-MMM-yyyy HH:mm:ss",
                       DateTimeFormatInfo.InvariantInfo) + "' and " +
                "cycle_runtime <= " +
                 "'" + t2.ToString(
                       "dd-MMM-yyyy HH:mm:ss",
                       DateTimeFormatInfo.InvariantInfo) + "'" +
                " order by result_index";

            _result_storage = LocalHMIForm._dbConnection.CreateActiveTable(cmd);

            SetupTableDataGrid();
            Update();
        }

        public override void Update()
        {
            ShowAllTexts(false);
            // The header joins text number 2 with "cycle: " and the same context time converted by
            // ToLocalDateTimeString.
            SetTopText1Combined(2, "cycle: " +
                HMIForm.ToLocalDateTimeString(
                DateTime.Parse(HMIForm.ScreenContext)));
            ShowTopText1(true);
            base.Update();
        }
        /// <summary>
        /// F1 is hidden whenever the grid is not editing.
        /// </summary>
        protected override void UpdateFunctionKeys()
        {

            base.UpdateFunctionKeys();
            if (!HMIForm.TableDataGrid.Editing)
            {
                ShowFunctionKey1(false);
            }
        }
        /// <summary>
        /// This screen handles no keys itself, so every key goes to the base.
        /// </summary>
        public override bool ProcessKey(Keys key)
        {
            bool bHandled = false;
                         
 
            if (!bHandled)
                bHandled = base.ProcessKey(key);

            return bHandled;
        }

        private void SetupTableDataGrid()
        {
            
            // set up columns
            List<ColumnStyle> colStyle = new
                         List<ColumnStyle>();

            int nSF = HMIForm._lcdScalingFactor;

            colStyle.Add(new ColumnStyle("#",
                HMIForm.HMIText.GetScreenText(_screenID, 50), "result_index",
                30*nSF,
                HMIEditType.NotEditable, true));

            colStyle.Add(new ColumnStyle(
                HMIForm.HMIText.GetScreenText(_screenID, 11),
                HMIForm.HMIText.GetScreenText(_screenID, 11), "result_name",
                100*nSF, HMIEditType.NotEditable, true));

            colStyle.Add(new ColumnStyle("",
                HMIForm.HMIText.GetScreenText(_screenID, 39), "cycle_runtime",
                40*nSF, HMIEditType.NotEditable, true));

            colStyle.Add(new ColumnStyle(
                HMIForm.HMIText.GetScreenText(_screenID, 12),
                HMIForm.HMIText.GetScreenText(_screenID, 12),
                "buffered_value",
                60*nSF, HMIEditType.NotEditable, true));

            colStyle.Add(new ColumnStyle(
                 HMIForm.HMIText.GetScreenText(_screenID, 13),
                 HMIForm.HMIText.GetScreenText(_screenID, 13),
                 "saved_value",
                60 * nSF, HMIEditType.NotEditable, true));

            colStyle.Add(new ColumnStyle(
                 HMIForm.HMIText.GetScreenText(_screenID, 59),
                 HMIForm.HMIText.GetScreenText(_screenID, 59),
                 "result_type",
                60 * nSF, HMIEditType.NotEditable, true, GetResultType));
 
            HMIForm.TableDataGrid.ColumnStyles = colStyle;
            HMIForm.TableDataGrid.SetCurrentRowDetailColumns("Field", 
                100 * nSF, "Value", 120 * nSF);
            HMIForm.TableDataGrid.DataTable = _result_storage;
            ShowTable(true);

        }

        
        protected override void Release()
        {            
            if (_result_storage != null)
            {
                _result_storage.Dispose();
                _result_storage = null;
            }

            base.Release();
        }

        /// <summary>
        /// Splits common text 162 at its commas and uses result_type as the index when it is below
        /// the number of parts, otherwise index 0. For example, with three parts, type 2 picks the
        /// third part and type 5 picks the first.
        /// </summary>
        private string GetResultType(int rowIndex, int colIndex)
        {
            DataRow r = _result_storage.DefaultView[rowIndex].Row;
            string resultType = HMIForm.HMIText.GetScreenText(
                ScreenID.Common, 162);
            string[] resultTypeAra = resultType.Split(',');
            int resultIndex = 0;
            if (int.Parse(r["result_type"].ToString()) < resultTypeAra.Length)
            {
                resultIndex = int.Parse(r["result_type"].ToString());
            }
            
            resultType = resultTypeAra[resultIndex];
            return resultType;
        }

    }

}
