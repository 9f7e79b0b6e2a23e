/*
 * Lists the statmon_rule rows of one statmon entry, ordered by rule number, and renders each rule
 * as a single line of text. The entry id comes from HMIForm.ScreenContextId, and
 * HMIForm.ScreenContext supplies the name shown in the header; StatmonTableScreen sets both before
 * switching to this screen. The grid has a rule number column and a rule column whose text GetRule
 * builds. F1 is hidden on each refresh, and key handling is inherited from the base class.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using Siemens.MelveTra.GC.DbAccess;
using System.Globalization; 

namespace Siemens.Analyzer.GC.HMI
{
    /// <summary>
    /// TableScreen to show the entries in statmon_rule for HMIForm.ScreenContextId
    /// </summary>
    class StatmonRuleTableScreen : TableScreenBase
    {
        #region Local Attributes
        /// <summary>
        /// Active table of the rules for the context id; GetRule reads it through its DefaultView.
        /// </summary>
        private DataTable _statmon_rule;
        #endregion
        #region Public Interface
        public StatmonRuleTableScreen(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            _screenID = ScreenID.StatmonTableScreen;

            // Only rows whose id equals HMIForm.ScreenContextId are loaded, and ordering by
            // rulenum gives the grid its row order.
            string sqlStatement = "select id, rulenum, ruletype, factor1, almapp, almref from statmon_rule where id = " + HMIForm.ScreenContextId + " order by rulenum ";
            _statmon_rule = LocalHMIForm._dbConnection.CreateActiveTable(sqlStatement);
            _statmon_rule.DefaultView.ListChanged += new ListChangedEventHandler(this.DataView_ListChanged);
            SetupTableDataGrid();
            Update();
        }

        public override void Update()
        {
            ShowAllTexts(false);
            // With ScreenContext "Stat1", the header is screen text 60 followed by " : Stat1".
            SetTopText1Combined(60, " : " + HMIForm.ScreenContext);
            ShowTopText1(true);
            // F1 is hidden here and again in UpdateFunctionKeys after base.UpdateFunctionKeys, so
            // it stays hidden whichever refresh path runs.
            ShowFunctionKey1(false);
            base.Update();
        }

        protected override void UpdateFunctionKeys()
        {
            base.UpdateFunctionKeys();
            ShowFunctionKey1(false);
        }
        #endregion

        #region Local Methods
        private void SetupTableDataGrid()
        {
            List<ColumnStyle> columnList = new List<ColumnStyle>();
            int scaleFactor = HMIForm._lcdScalingFactor;

            // The rule number column has a one-blank header and shows rulenum as stored.
            columnList.Add(new ColumnStyle(" ", "", "rulenum", 30 * scaleFactor, HMIEditType.NotEditable, true));
            // The wide rule column binds ruletype but shows the text GetRule builds.
            columnList.Add(new ColumnStyle(HMIForm.HMIText.GetScreenText(_screenID, 61), "", "ruletype", 230 * scaleFactor, HMIEditType.NotEditable, true, new ColumnStyle.CellTextDelegate(GetRule)));
            HMIForm.TableDataGrid.ColumnStyles = columnList;
            HMIForm.TableDataGrid.DataTable = _statmon_rule;
            ShowTable(true);
        }

        protected override void Release()
        {
            // Removing with a new delegate instance works because delegates match by target and
            // method.
            _statmon_rule.DefaultView.ListChanged -= new ListChangedEventHandler(this.DataView_ListChanged);
            if (_statmon_rule != null)
            {
                _statmon_rule.Dispose();
                _statmon_rule = null;
            }
            base.Release();
        }
        #region TableViewer Functions
        /// <summary>
        /// A blank is shown when ruletype or factor1 is null. Limit shows factor1 with no decimals,
        /// so 2.6 becomes "3". MeanHI, MeanLO and StDev show three decimals plus almref, so 1.5
        /// becomes "1.500". A null almref, or any other rule type, falls back to the common text
        /// 73.
        /// </summary>
        private string GetRule(int rowIndex, int colIndex)
        {
            // rowIndex is a position in the default view, which follows the query's rulenum order.
            DataRow dataRow = _statmon_rule.DefaultView[rowIndex].Row;

            string statmonText = " ";
            if(!dataRow.IsNull("ruletype") && !dataRow.IsNull("factor1"))
            {
                // The cast unboxes the column value straight to StatmonRule, so the column must
                // hold the enum's underlying integer type.
                if((StatmonRule)dataRow["ruletype"] == StatmonRule.Limit)
                {
                    // InvariantInfo keeps '.' as the decimal separator whatever the UI culture;
                    // the value passes through MathEx.RoundToFloat before formatting.
                    statmonText = HMIForm.HMIText.GetScreenText(_screenID, 65) + " " + MathEx.RoundToFloat(dataRow["factor1"]).ToString("F0", System.Globalization.NumberFormatInfo.InvariantInfo);
                }
                else if((StatmonRule)dataRow["ruletype"] == StatmonRule.MeanHI && !dataRow.IsNull("almref"))
                {
                    // The text is screen text 63, the factor, screen text 66 and almref, separated
                    // by blanks. For example, factor 2 and almref 7 give "text63 2.000 text66 7".
                    statmonText = HMIForm.HMIText.GetScreenText(_screenID, 63) + " " + MathEx.RoundToFloat(dataRow["factor1"]).ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + HMIForm.HMIText.GetScreenText(_screenID, 66) + " " + dataRow["almref"].ToString();

                }
                else if((StatmonRule)dataRow["ruletype"] == StatmonRule.MeanLO && !dataRow.IsNull("almref"))
                {
                    statmonText = HMIForm.HMIText.GetScreenText(_screenID, 64) + " " + MathEx.RoundToFloat(dataRow["factor1"]).ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + HMIForm.HMIText.GetScreenText(_screenID, 66) + " " + dataRow["almref"].ToString();                    
                }
                else if((StatmonRule)dataRow["ruletype"] == StatmonRule.StDev && !dataRow.IsNull("almref"))
                {
                    statmonText = HMIForm.HMIText.GetScreenText(_screenID, 62) + " " + MathEx.RoundToFloat(dataRow["factor1"]).ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + HMIForm.HMIText.GetScreenText(_screenID, 66) + " " + dataRow["almref"].ToString();                    
                }
                else
                {
                    statmonText = HMIForm.HMIText.GetScreenText(ScreenID.Common, 73);
                }
            }

            return statmonText;
        }
        #endregion
        #endregion
    }
}
