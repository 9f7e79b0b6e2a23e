/*
 * Copies the hardware channel tables sys_ai, sys_ao, sys_di and sys_do from the source database
 * into the target database, adjusting rows for the two databases' DbVersion strings. Each
 * conversion reads the whole source table into memory and opens a target table built from a fixed
 * column list. It then refills one reused value array for each source row and loads it with
 * LoadDataRow between BeginLoadData and EndLoadData. When the versions call for it, the conversion
 * also runs SQL updates on related target tables (appai, appao, appdi, appdo, system_control,
 * application), using rows read from the source. EscapeSql and SqlId format the values that are
 * spliced into that SQL text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.MelveTra.GC.DbAccess;
using System.Data;
using Siemens.Analyzer.GC.DBUtil;
using System.Data.SqlClient;
using System.Globalization;
using Brimetia.PolyProvider;

namespace Siemens.Analyzer.GC.DBConverter
{
    public partial class DBConverterForm : System.Windows.Forms.Form
    {
        #region Convert SYS_AI
        /// <summary>
        /// Convert SYS_AI Table 
        /// </summary>
        /// <param name="table"></param>
        private void ConvertSysAI(TableAttributes table)
        {
            // If either of these two checkboxes is ticked, the method returns before touching
            // either database, so the target sys_ai table gets no rows from this conversion.
            if (_cbxemSNE.Checked == true || _cbxNoemSNE.Checked == true)
                return;

            // Query source table            
            string query = "select * from sys_ai";
            // The whole source table is read into memory, and every later step works from this
            // copy.
            DataTable resulttbl = _sourcedbConnection.CreateStaticTable(query);
            AppendLogText("    Total number records: " + resulttbl.Rows.Count);

            // Query target table to create a new table            
            string newQuery = string.Empty;
            int ntblfld = 0;
            // The order of these six columns must match the order in which newobj[0..5] is filled
            // below; reordering one without the other would load values into the wrong columns.
            newQuery = "select hrdwr_id, chanformat, scanenable, scanrate, exclusive, datatype from sys_ai";
            ntblfld = 6;

            // The target table is built from the column list above, and each converted row is
            // loaded into it further down.
            DataTable newtable = _targetdbConnection.CreateActiveTable(newQuery);
            // BeginLoadData suspends notifications, index maintenance and constraint checks while
            // rows are loaded; EndLoadData at the end restores them.
            newtable.BeginLoadData();

            // One array is reused for every source row; each slot is overwritten on every pass
            // before it is loaded.
            object[] newobj = new object[ntblfld];

            // Create a placeholder for PolyParameter List 
            List<PolyParameter> polyparams = new List<PolyParameter>();
            // Take the record, convert it and copy to new target table
            foreach (DataRow row in resulttbl.Rows)
            {

                // if the hardware id is "0:n-m" (for NIM-B). It should be changed to "11:n-m"
                if (row["hrdwr_id"].ToString().Substring(0, 2) == "0:" && row["hrdwr_id"].ToString().Contains("-")
                   && (float.Parse(_targetdbConnection.DbVersion, NumberFormatInfo.InvariantInfo) < 5) && (float.Parse(_sourcedbConnection.DbVersion, NumberFormatInfo.InvariantInfo) > 4.9f))
                {
                    // This branch runs only when the id starts with "0:", contains a dash, the
                    // target version is below 5 and the source version is above 4.9, for example
                    // source "5.0" and target "4.8".
                    newQuery = "select * from appai where hrdwr_id = '" + EscapeSql(row["hrdwr_id"]) + "'";
                    // Substring(2) drops the leading "0:", so "0:3-2" becomes "11:3-2" in the
                    // target row.
                    newobj[0] = "11:" + row["hrdwr_id"].ToString().Substring(2);
                    // The appai rows are looked up in the source by the old id, and each one's id
                    // is used to rewrite the matching appai row in the target.
                    DataTable abc = _sourcedbConnection.CreateStaticTable(newQuery);

                    foreach (DataRow row1 in abc.Rows)
                    {
                        // SqlId turns the id into bare digits, so it is spliced unquoted, while
                        // the new hardware id is quote-escaped inside a string literal.
                        newQuery = "update appai set hrdwr_id = '" + EscapeSql(newobj[0]) + "' where id =" + SqlId(row1["id"]);
                        if (newQuery != string.Empty)
                        {
                            _targetdbConnection.ExecuteNonQuery(newQuery, polyparams);
                        }
                    }


                }
                else
                {
                    newobj[0] = row["hrdwr_id"];
                }

                newobj[1] = row["chanformat"];
                newobj[2] = row["scanenable"];
                newobj[3] = row["scanrate"];
                newobj[4] = row["exclusive"];
                newobj[5] = row["datatype"];

                try
                {
                    // With acceptChanges set to true, LoadDataRow updates the row whose primary
                    // key matches, if the table has one, or adds a new row, then marks it
                    // unchanged.
                    newtable.LoadDataRow(newobj, true);
                }
                catch (Exception ex)
                {
                    // A row that fails to load is not added. If its id starts with "0:5-7" it is
                    // only logged; any other failure shows a message box, and the loop then
                    // continues with the next row.
                    if (row["hrdwr_id"].ToString().Substring(0, 5) == "0:5-7")
                        AppendLogText("    skipping sys_ai: " + row["hrdwr_id"].ToString());
                    else
                        MessageBox.Show(ex.Message);
                }

            }
            // EndLoadData re-enables constraints and index maintenance that BeginLoadData
            // suspended, and can throw if the loaded rows break a constraint.
            newtable.EndLoadData();
            newtable.Dispose();
        }
        #endregion
        #region Convert SYS_AO
        /// <summary>
        /// Convert SYS_AO Table 
        /// </summary>
        /// <param name="table"></param>
        private void ConvertSysAO(TableAttributes table)
        {
            // Same early exit as the other conversions: either checkbox ticked means sys_ao is
            // left as is.
            if (_cbxemSNE.Checked == true || _cbxNoemSNE.Checked == true)
                return;

            // Query source table            
            string query = "select * from sys_ao";
            DataTable resulttbl = _sourcedbConnection.CreateStaticTable(query);
            AppendLogText("    Total number of records: " + resulttbl.Rows.Count);

            // Query target table to create a new table            
            int ntblfld = 0;
            string newQuery = string.Empty;
            // Five target columns; newobj[0..4] below follows this exact order, with the possibly
            // remapped datatype going into slot 3.
            newQuery = "select hrdwr_id,exclusive,chanformat, datatype,rampable  from sys_ao";
            ntblfld = 5;

            DataTable newtable = _targetdbConnection.CreateActiveTable(newQuery);
            newtable.BeginLoadData();

            // The array is reused across rows, and every slot is assigned on every pass before
            // loading.
            object[] newobj = new object[ntblfld];

            // Create a placeholder for PolyParameter List 
            List<PolyParameter> polyparams = new List<PolyParameter>();

            // Take the record, convert it and copy to new target table
            foreach (DataRow row in resulttbl.Rows)
            {

                // The datatype is parsed once per row, so a non-integer value throws here. It may
                // be changed from 10 to 1 below, and whatever this variable holds is what gets
                // written to slot 3.
                int datatype = int.Parse(row["datatype"].ToString());

                // if the hardware id is "0:n-m" (for NIM-B). It should be changed to "11:n-m"
                if (row["hrdwr_id"].ToString().Substring(0, 2) == "0:" && row["hrdwr_id"].ToString().Contains("-")
                         && (float.Parse(_targetdbConnection.DbVersion, NumberFormatInfo.InvariantInfo) < 5.0) && (float.Parse(_sourcedbConnection.DbVersion, NumberFormatInfo.InvariantInfo) > 4.9))
                {
                    // Hardware id rewrite: "0:n-m" becomes "11:n-m" in both sys_ao and the target
                    // appao rows, under the same version condition as sys_ai.
                    newQuery = "select * from appao where hrdwr_id = '" + EscapeSql(row["hrdwr_id"]) + "'";
                    newobj[0] = "11:" + row["hrdwr_id"].ToString().Substring(2);
                    DataTable xyz1 = _sourcedbConnection.CreateStaticTable(newQuery);

                    foreach (DataRow row1 in xyz1.Rows)
                    {
                        newQuery = "update appao set hrdwr_id = '" + EscapeSql(newobj[0]) + "' where id =" + SqlId(row1["id"]);
                        if (newQuery != string.Empty)
                        {
                            _targetdbConnection.ExecuteNonQuery(newQuery, polyparams);
                        }
                    }

                }
                else if (row["hrdwr_id"].ToString().Contains(":128-148"))
                {
                    // The ":128-148" test runs before the ":128-129" test, so an id containing
                    // both strings takes this branch only.
                    newobj[0] = row["hrdwr_id"];

                    // Moving from a source at or below 4.2 to a target at or above 4.3: each appao
                    // zero is moved to the midpoint between the old zero and fullscale.
                    if (float.Parse(_targetdbConnection.DbVersion, NumberFormatInfo.InvariantInfo) >= 4.3 &&
                       float.Parse(_sourcedbConnection.DbVersion, NumberFormatInfo.InvariantInfo) <= 4.2)
                    {
                        newQuery = "select * from appao where hrdwr_id = '" + EscapeSql(row["hrdwr_id"]) + "'";
                        DataTable abc = _sourcedbConnection.CreateStaticTable(newQuery);

                        foreach (DataRow row1 in abc.Rows)
                        {
                            double zero = double.Parse(row1["zero"].ToString());
                            // Example: zero 4 and fullscale 20 give 0.5 * (20 - 4) + 4 = 12. The
                            // result is formatted with the invariant culture so the decimal point
                            // stays valid in the SQL.
                            double newzero = 0.5 * (double.Parse(row1["fullscale"].ToString()) - zero) + zero;
                            newQuery = "update appao set zero = " + newzero.ToString(NumberFormatInfo.InvariantInfo) + " where id =" + SqlId(row1["id"]);
                            if (newQuery != string.Empty)
                            {
                                _targetdbConnection.ExecuteNonQuery(newQuery, polyparams);
                            }
                        }
                    }

                    // Moving from a source at or above 4.3 to a target at or below 4.2, the
                    // opposite direction to the block above.
                    if (float.Parse(_targetdbConnection.DbVersion, NumberFormatInfo.InvariantInfo) <= 4.2 &&
                       float.Parse(_sourcedbConnection.DbVersion, NumberFormatInfo.InvariantInfo) >= 4.3)
                    {
                        // Datatype 10 is mapped to 1 and its appao zero values are left unchanged;
                        // every other datatype has its zero recomputed instead.
                        if (datatype == 10)
                            datatype = 1;
                        else
                        {

                            newQuery = "select * from appao where hrdwr_id = '" + EscapeSql(row["hrdwr_id"]) + "'";
                            DataTable xyz = _sourcedbConnection.CreateStaticTable(newQuery);

                            foreach (DataRow row1 in xyz.Rows)
                            {
                                double zero1 = double.Parse(row1["zero"].ToString());
                                // This is the inverse of the midpoint step: a zero of 12 with
                                // fullscale 20 gives 2 * 12 - 20 = 4, back to the original value.
                                double newzero1 = 2.0 * zero1 - double.Parse(row1["fullscale"].ToString());
                                newQuery = "update appao set zero = " + newzero1.ToString(NumberFormatInfo.InvariantInfo) + " where id =" + SqlId(row1["id"]);
                                if (newQuery != string.Empty)
                                {
                                    _targetdbConnection.ExecuteNonQuery(newQuery, polyparams);
                                }
                            }
                        }

                    }

                }
                else if (row["hrdwr_id"].ToString().Contains(":128-129"))
                {
                    // Reached only for ids containing ":128-129" that did not match ":128-148".
                    // The scaling factor here also depends on the row's datatype.
                    newobj[0] = row["hrdwr_id"];

                    if (float.Parse(_targetdbConnection.DbVersion, NumberFormatInfo.InvariantInfo) >= 4.3 &&
                       float.Parse(_sourcedbConnection.DbVersion, NumberFormatInfo.InvariantInfo) <= 4.2)
                    {
                        newQuery = "select * from appao where hrdwr_id = '" + EscapeSql(row["hrdwr_id"]) + "'";
                        DataTable abc = _sourcedbConnection.CreateStaticTable(newQuery);

                        foreach (DataRow row1 in abc.Rows)
                        {
                            double zero = double.Parse(row1["zero"].ToString());
                            double newzero = 0;

                            // Datatypes 1 and 3 use the midpoint factor 0.5; all other datatypes
                            // use 0.6.
                            if (datatype == 1 || datatype == 3)
                            {
                                newzero = 0.5 * (double.Parse(row1["fullscale"].ToString()) - zero) + zero;
                            }
                            else
                            {
                                // Example: zero 4 and fullscale 20 give 0.6 * (20 - 4) + 4 = 13.6.
                                newzero = 0.6 * (double.Parse(row1["fullscale"].ToString()) - zero) + zero;
                            }
                            newQuery = "update appao set zero = " + newzero.ToString(NumberFormatInfo.InvariantInfo) + " where id =" + SqlId(row1["id"]);

                            if (newQuery != string.Empty)
                            {
                                _targetdbConnection.ExecuteNonQuery(newQuery, polyparams);
                            }
                        }

                    }
                    // The reverse conversion for ":128-129", from a source at or above 4.3 to a
                    // target at or below 4.2.
                    if (float.Parse(_targetdbConnection.DbVersion, NumberFormatInfo.InvariantInfo) <= 4.2 &&
                       float.Parse(_sourcedbConnection.DbVersion, NumberFormatInfo.InvariantInfo) >= 4.3)
                    {
                        // As in the ":128-148" branch, datatype 10 becomes 1 and its zero values
                        // are not touched. Because of this remap, the datatype test below never
                        // sees 10.
                        if (datatype == 10)
                            datatype = 1;
                        else
                        {
                            string newQuery1 = "select * from appao where hrdwr_id = '" + EscapeSql(row["hrdwr_id"]) + "'";
                            DataTable xyz = _sourcedbConnection.CreateStaticTable(newQuery1);

                            foreach (DataRow row1 in xyz.Rows)
                            {
                                double zero = double.Parse(row1["zero"].ToString());
                                double newzero = 0;

                                if (datatype == 1 || datatype == 3)
                                {
                                    // This undoes the 0.5 factor: 2 * 12 - 20 = 4.
                                    newzero = 2.0 * zero - double.Parse(row1["fullscale"].ToString());
                                }
                                else
                                {
                                    // This undoes the 0.6 factor: with zero 13.6 and fullscale 20,
                                    // 2.5 * (13.6 - 12) = 4.
                                    newzero = 2.5 * (zero - 0.6 * double.Parse(row1["fullscale"].ToString()));
                                }
                                newQuery1 = "update appao set zero = " + newzero.ToString(NumberFormatInfo.InvariantInfo) + " where id =" + SqlId(row1["id"]);

                                if (newQuery1 != string.Empty)
                                {
                                    _targetdbConnection.ExecuteNonQuery(newQuery1, polyparams);
                                }
                            }
                        }

                    }
                }
                else
                    newobj[0] = row["hrdwr_id"];

                // Slot 3 takes the local datatype rather than the source column, so the 10-to-1
                // remap above reaches the target row.
                newobj[1] = row["exclusive"];
                newobj[2] = row["chanformat"];
                newobj[3] = datatype;
                newobj[4] = row["rampable"];

                try
                {
                    // Loading follows the same rules as sys_ai: the row is updated by primary key
                    // or added, and accepted at once.
                    newtable.LoadDataRow(newobj, true);
                }
                catch (Exception ex)
                {
                    // As in the other conversions, a failed "0:5-7" row is logged and skipped, and
                    // any other failure is shown in a message box.
                    if (row["hrdwr_id"].ToString().Substring(0, 5) == "0:5-7")
                        AppendLogText("    skipping sys_ao: " + row["hrdwr_id"].ToString());
                    else
                        MessageBox.Show(ex.Message);
                }

            }
            // Constraint checks resume here for the whole batch of loaded rows.
            newtable.EndLoadData();
            newtable.Dispose();
        }
        #endregion

        #region Convert SYS_DI
        /// <summary>
        /// Convert SYS_DI Table 
        /// </summary>
        /// <param name="table"></param>
        private void ConvertSysDI(TableAttributes table)
        {
            // Either checkbox ticked skips sys_di entirely.
            if (_cbxemSNE.Checked == true || _cbxNoemSNE.Checked == true)
                return;

            // Query source table            
            string query = "select * from sys_di";
            DataTable resulttbl = _sourcedbConnection.CreateStaticTable(query);
            AppendLogText("    Total number of records: " + resulttbl.Rows.Count);

            // Query target table to create a new table            
            int ntblfld = 0;
            string newQuery = string.Empty;
            // Five target columns; newobj[0..4] is filled in this same order below.
            newQuery = "select hrdwr_id,scanenable, scanrate, exclusive, chanformat from sys_di";
            ntblfld = 5;

            DataTable newtable = _targetdbConnection.CreateActiveTable(newQuery);
            newtable.BeginLoadData();

            object[] newobj = new object[ntblfld];
            List<PolyParameter> polyparams = new List<PolyParameter>();

            // Take the record, convert it and copy to new target table
            foreach (DataRow row in resulttbl.Rows)
            {
                // if the hardware id is "0:n-m" (for NIM-B). It should be changed to "11:n-m"
                if (row["hrdwr_id"].ToString().Substring(0, 2) == "0:" && row["hrdwr_id"].ToString().Contains("-")
                         && (float.Parse(_targetdbConnection.DbVersion, NumberFormatInfo.InvariantInfo) < 5) && (float.Parse(_sourcedbConnection.DbVersion, NumberFormatInfo.InvariantInfo) > 4.9))
                {
                    // Same "0:" to "11:" rewrite as sys_ai and sys_ao, applied here to sys_di and
                    // appdi.
                    newQuery = "select * from appdi where hrdwr_id = '" + EscapeSql(row["hrdwr_id"]) + "'";
                    newobj[0] = "11:" + row["hrdwr_id"].ToString().Substring(2);
                    DataTable xyz2 = _sourcedbConnection.CreateStaticTable(newQuery);

                    foreach (DataRow row1 in xyz2.Rows)
                    {
                        // The appdi row id comes from the source query and is applied to the
                        // target table.
                        newQuery = "update appdi set hrdwr_id = '" + EscapeSql(newobj[0]) + "' where id =" + SqlId(row1["id"]);
                        if (newQuery != string.Empty)
                        {
                            _targetdbConnection.ExecuteNonQuery(newQuery, polyparams);
                        }
                    }

                }
                else
                {
                    newobj[0] = row["hrdwr_id"];
                }
                
                newobj[1] = row["scanenable"];
                newobj[2] = row["scanrate"];
                newobj[3] = row["exclusive"];
                newobj[4] = row["chanformat"];

                try
                {
                    // The row is updated by primary key or added, then accepted at once.
                    newtable.LoadDataRow(newobj, true);
                }
                catch (Exception ex)
                {
                    // Failed "0:5-7" rows are logged; any other failure is shown in a message box,
                    // and the loop goes on.
                    if (row["hrdwr_id"].ToString().Substring(0, 5) == "0:5-7")
                        AppendLogText("    skipping sys_di: " + row["hrdwr_id"].ToString());
                    else
                        MessageBox.Show(ex.Message);
                }

            }
            // Constraints suspended by BeginLoadData are checked again here.
            newtable.EndLoadData();
            newtable.Dispose();
        }
        #endregion
        #region Convert SYS_DO
        /// <summary>
        /// Convert SYS_DO Table 
        /// </summary>
        /// <param name="table"></param>
        private void ConvertSysDO(TableAttributes table)
        {
            // Either checkbox ticked skips sys_do entirely.
            if (_cbxemSNE.Checked == true || _cbxNoemSNE.Checked == true)
                return;

            // Query source table            
            string query = "select * from sys_do";
            DataTable resulttbl = _sourcedbConnection.CreateStaticTable(query);
            AppendLogText("    Total number of records: " + resulttbl.Rows.Count);

            // Query target table to create a new table            
            int ntblfld = 0;
            string newQuery = string.Empty;
            // Targets below 3.9 get only three columns. Otherwise six are used, and the
            // slot-filling code further down must not write past the array's length.
            if (float.Parse(_targetdbConnection.DbVersion, NumberFormatInfo.InvariantInfo) < 3.9)
            {
                newQuery = "select hrdwr_id,exclusive, chanformat  from sys_do";
                ntblfld = 3;
            }
            else
            {
                newQuery = "select hrdwr_id,exclusive, chanformat,scanrate,pulse_duration,pulse_polarity_neg from sys_do";
                ntblfld = 6;
            }
            
            DataTable newtable = _targetdbConnection.CreateActiveTable(newQuery);
            newtable.BeginLoadData();

            // The array length is the same 3 or 6 chosen above, for every row of this run.
            object[] newobj = new object[ntblfld];
            List<PolyParameter> polyparams = new List<PolyParameter>();

            // Take the record, convert it and copy to new target table
            foreach (DataRow row in resulttbl.Rows)
            {
                // if the hardware id is "0:n-m" (for NIM-B). It should be changed to "11:n-m"
                if (row["hrdwr_id"].ToString().Substring(0, 2) == "0:" && row["hrdwr_id"].ToString().Contains("-")
                         && (float.Parse(_targetdbConnection.DbVersion, NumberFormatInfo.InvariantInfo) < 5) && (float.Parse(_sourcedbConnection.DbVersion, NumberFormatInfo.InvariantInfo) > 4.9))
                {
                    // When this condition holds, the old id is replaced by its "11:" form in
                    // sys_do and in every place below that stores this hardware id.
                    newobj[0] = "11:" + row["hrdwr_id"].ToString().Substring(2);

                    // update pin of card "appdo"
                    newQuery = "select * from appdo where hrdwr_id = '" + EscapeSql(row["hrdwr_id"]) + "'";
                    newobj[0] = "11:" + row["hrdwr_id"].ToString().Substring(2);
                    DataTable xyz3 = _sourcedbConnection.CreateStaticTable(newQuery);

                    foreach (DataRow row1 in xyz3.Rows)
                    {
                        // For each appdo source row with the old id, the target row with the same
                        // id gets the new hardware id.
                        newQuery = "update appdo set hrdwr_id = '" + EscapeSql(newobj[0]) + "' where id =" + SqlId(row1["id"]);
                        if (newQuery != string.Empty)
                        {
                            _targetdbConnection.ExecuteNonQuery(newQuery, polyparams);
                        }

                        // This second update matches target appdo rows by the old hardware id
                        // instead of by row id, and it runs again for each source row found.
                        newQuery = "update appdo set hrdwr_id = '" + EscapeSql(newobj[0]) + "' where hrdwr_id ='" + EscapeSql(row["hrdwr_id"]) + "'";
                        if (newQuery != string.Empty)
                        {
                            _targetdbConnection.ExecuteNonQuery(newQuery, polyparams);
                        }
                    }

                    // update warning_do in table system_control
                    newQuery = "select * from system_control where warning_do = '" + EscapeSql(row["hrdwr_id"]) + "'";
                    DataTable xyz4 = _sourcedbConnection.CreateStaticTable(newQuery);

                    foreach (DataRow row1 in xyz4.Rows)
                    {
                        // The target system_control warning_do is set once for each source
                        // system_control row whose warning_do holds the old id.
                        newQuery = "update system_control set warning_do = '" + EscapeSql(newobj[0]) + "'";
                        if (newQuery != string.Empty)
                        {
                            _targetdbConnection.ExecuteNonQuery(newQuery, polyparams);
                        }
                    }


                    // update fault_do in table system_control
                    newQuery = "select * from system_control where fault_do = '" + EscapeSql(row["hrdwr_id"]) + "'";
                    DataTable xyz5 = _sourcedbConnection.CreateStaticTable(newQuery);

                    foreach (DataRow row1 in xyz5.Rows)
                    {
                        // The same step as for warning_do, applied to the fault_do column of
                        // system_control.
                        newQuery = "update system_control set fault_do = '" + EscapeSql(newobj[0]) + "'";
                        if (newQuery != string.Empty)
                        {
                            _targetdbConnection.ExecuteNonQuery(newQuery, polyparams);
                        }
                    }

                    // update fault_do in table application
                    newQuery = "select * from application where fault_do = '" + EscapeSql(row["hrdwr_id"]) + "'";
                    DataTable xyz6 = _sourcedbConnection.CreateStaticTable(newQuery);

                    foreach (DataRow row1 in xyz6.Rows)
                    {
                        // The target application rows are matched by the application_id read from
                        // the source, so only those whose fault_do held the old id are changed.
                        newQuery = "update application set fault_do = '" + EscapeSql(newobj[0]) + "' where application_id = " + SqlId(row1["application_id"]);
                        if (newQuery != string.Empty)
                        {
                            _targetdbConnection.ExecuteNonQuery(newQuery, polyparams);
                        }                    
                    }

                    // update warning_do in table application
                    newQuery = "select * from application where warning_do = '" + EscapeSql(row["hrdwr_id"]) + "'";
                    DataTable xyz7 = _sourcedbConnection.CreateStaticTable(newQuery);

                    foreach (DataRow row1 in xyz7.Rows)
                    {
                        // The same step for warning_do in the application table.
                        newQuery = "update application set warning_do = '" + EscapeSql(newobj[0]) + "' where application_id = " + SqlId(row1["application_id"]);
                        if (newQuery != string.Empty)
                        {
                            _targetdbConnection.ExecuteNonQuery(newQuery, polyparams);
                        }

                    }

                }
                else
                {
                    newobj[0] = row["hrdwr_id"];
                }

                newobj[1] = row["exclusive"];
                newobj[2] = row["chanformat"];
                // no SCANENABLE
                if (float.Parse(_targetdbConnection.DbVersion, NumberFormatInfo.InvariantInfo) > 4.29)
                {
                    // This branch needs a target above 4.29, which also means six columns were
                    // chosen. The three pulse fields are copied only when the source is above 3.3.
                    if (float.Parse(_sourcedbConnection.DbVersion, NumberFormatInfo.InvariantInfo) > 3.3)
                    {
                        newobj[3] = row["scanrate"];
                        newobj[4] = row["pulse_duration"];
                        newobj[5] = row["pulse_polarity_neg"];
                    }
                    else
                    {
                        // Sources at or below 3.3 get zero for scanrate, pulse_duration and
                        // pulse_polarity_neg.
                        newobj[3] = 0;
                        newobj[4] = 0;
                        newobj[5] = 0;
                    }
                    
                }
                else if (ntblfld > 3 && float.Parse(_targetdbConnection.DbVersion, NumberFormatInfo.InvariantInfo) > 3.3 && float.Parse(_sourcedbConnection.DbVersion, NumberFormatInfo.InvariantInfo) > 3.3)
                {
                    // For targets from 3.9 up to 4.29, the fields are copied only when the source
                    // is above 3.3. Otherwise slots 3 to 5 are never assigned; the versions do not
                    // change between rows, so they stay null for every row, for example with
                    // target 4.0 and source 3.2.
                    newobj[3] = row["scanrate"];
                    newobj[4] = row["pulse_duration"];
                    newobj[5] = row["pulse_polarity_neg"];
                }
                try
                {
                    // The filled array, three or six values long, is loaded by primary key and
                    // accepted at once.
                    newtable.LoadDataRow(newobj, true);
                }
                catch (Exception ex)
                {
                    // Failed "0:5-7" rows are logged; any other failure is shown in a message box.
                    if (row["hrdwr_id"].ToString().Substring(0, 5) == "0:5-7")
                        AppendLogText("    skipping sys_do: " + row["hrdwr_id"].ToString());
                    else
                        MessageBox.Show(ex.Message);
                }

            }
            // Constraint checks resume once all sys_do rows have been loaded.
            newtable.EndLoadData();
            newtable.Dispose();
        }

        #endregion

        /// <summary>
        /// Converts the value to text with the invariant culture and doubles each single quote, so
        /// O'Neil becomes O''Neil and can sit inside a quoted SQL literal; a null value gives an
        /// empty string.
        /// </summary>
        private static string EscapeSql(object value)
        {
            return System.Convert.ToString(value, CultureInfo.InvariantCulture).Replace("'", "''");
        }

        /// <summary>
        /// Converts the value to a 64-bit integer and writes it back as invariant digits, so it can
        /// be spliced unquoted; a numeric string such as "42" passes, non-numeric text throws, and
        /// a null gives 0.
        /// </summary>
        private static string SqlId(object value)
        {
            return System.Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }
    }
}
