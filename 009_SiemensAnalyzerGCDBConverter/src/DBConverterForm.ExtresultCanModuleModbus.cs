/*
 * Copies four kinds of configuration tables from the source database connection to the target:
 * extresult rows, node and serial data between io_backup and can_module, and the Modbus address
 * maps. Each converter reads the whole source table, logs how many records it holds and writes
 * rows to the target one at a time. Extresult and the special Modbus rows are written as SQL text,
 * with numbers formatted by ToSqlNumber and quotes in text values doubled. The io_backup and
 * can_module converters instead load rows into a target DataTable. The Modbus converter reuses one
 * column-name list across its four tables and changes it between them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;
using System.Data;
using System.Data.Common;
using Brimetia.PolyProvider;

using Siemens.MelveTra.GC.DbAccess;
using Siemens.Analyzer.GC.DBUtil;
using Siemens.MelveTra.GC.DbFileLoader;
namespace Siemens.Analyzer.GC.DBConverter
{
    public partial class  DBConverterForm : Form
	{
        #region ConvertExtresult
        /// <summary>
        /// Copies each extresult row with a hand-built insert. One of four statement shapes is
        /// chosen per row by whether the source and target tables have an application_id column.
        /// </summary>
        private void ConvertExtresult(TableAttributes table)
        {
            // Each source row is read and inserted separately, so each row gets its own
            // ExecuteNonQuery call.
            string sqlcmd = _sourcedbConnection.GetSelectAllSqlStatement("extresult");

            DataTable sourcetable = _sourcedbConnection.CreateStaticTable(sqlcmd);
            AppendLogText("    Total number of records: " + sourcetable.Rows.Count);

            sqlcmd = _targetdbConnection.GetSelectAllSqlStatement("extresult");
            DataTable targettable = _targetdbConnection.CreateActiveTable(sqlcmd);
            List<PolyParameter> insertparams = new List<PolyParameter>();
            List<string> columnnames = new List<string>();

            foreach (DataRow row in sourcetable.Rows)
            {
                // Both sides have application_id, so application_id, stream_id and result_index
                // are copied as they are, alongside the remote and result reference columns.
                if (sourcetable.Columns.Contains("application_id") && targettable.Columns.Contains("application_id"))
                {
                    // Numeric columns start as the SQL literal NULL and stay so when the source
                    // value is null. The name starts empty, so a null result_name is written as ''
                    // rather than NULL.
                    string strlimitapp = "NULL";
                    string strlimitref = "NULL";
                    string strresname = "";
                    string strrestype = "NULL";
                    string strscanrate = "NULL";
                    string strappid = "NULL";
                    string strstrmid = "NULL";
                    string strindex = "NULL";
                    string strremapp = "NULL";
                    string strremstr = "NULL";
                    string strresnum = "NULL";
                    string strresapp = "NULL";
                    string strresstrm = "NULL";
                    string strresref = "NULL";

                    if (!row.IsNull("resapp"))
                        strresapp = ToSqlNumber(row["resapp"]);
                    if (!row.IsNull("resstrm"))
                        strresstrm = ToSqlNumber(row["resstrm"]);
                    if (!row.IsNull("resref"))
                        strresref = ToSqlNumber(row["resref"]);
                    if (!row.IsNull("result_name"))
                        strresname=row["result_name"].ToString().Replace("'", "''");
                    if (!row.IsNull("limitapp"))
                        strlimitapp = ToSqlNumber(row["limitapp"]);
                    if (!row.IsNull("limitref"))
                        strlimitref = ToSqlNumber(row["limitref"]);
                    if (!row.IsNull("result_type"))
                        strrestype = ToSqlNumber(row["result_type"]);
                    if (!row.IsNull("scanrate"))
                        strscanrate = ToSqlNumber(row["scanrate"]);
                    if (!row.IsNull("application_id"))
                        strappid = ToSqlNumber(row["application_id"]);
                    if (!row.IsNull("stream_id"))
                        strstrmid = ToSqlNumber(row["stream_id"]);
                    if (!row.IsNull("result_index"))
                        strindex = ToSqlNumber(row["result_index"]);
                    if (!row.IsNull("remapp"))
                        strremapp = ToSqlNumber(row["remapp"]);
                    if (!row.IsNull("remstr"))
                        strremstr = ToSqlNumber(row["remstr"]);
                    if (!row.IsNull("resnum"))
                        strresnum = ToSqlNumber(row["resnum"]);

                    // anlz_id is not checked for null first; ToSqlNumber turns a DBNull into NULL.
                    sqlcmd = "insert into extresult (anlz_id,remapp, remstr,resnum,result_name,result_type, limitapp, limitref,scanrate,application_id, stream_id, result_index,resapp, resstrm, resref) values(" + ToSqlNumber(row["anlz_id"]) +
                        "," + strremapp + "," + strremstr + "," + strresnum + ",'" + strresname + "'," + strrestype + "," +
                        strlimitapp + "," + strlimitref + "," + strscanrate + "," + strappid + "," + strstrmid + "," + strindex + "," + strresapp + "," + strresstrm + "," + strresref + ")";

                }
                else if (sourcetable.Columns.Contains("application_id"))
                {
                    // Only the source has application_id, so application_id, stream_id and
                    // result_index are read from neither row nor statement and are left out of the
                    // target row.
                    string strlimitapp = "NULL";
                    string strlimitref = "NULL";
                    string strresname = "";
                    string strrestype = "NULL";
                    string strscanrate = "NULL";
                    string strremapp = "NULL";
                    string strremstr = "NULL";
                    string strresnum = "NULL";
                    string strresapp = "NULL";
                    string strresstrm = "NULL";
                    string strresref = "NULL";

                    if (!row.IsNull("resapp"))
                        strresapp = ToSqlNumber(row["resapp"]);
                    if (!row.IsNull("resstrm"))
                        strresstrm = ToSqlNumber(row["resstrm"]);
                    if (!row.IsNull("resref"))
                        strresref = ToSqlNumber(row["resref"]);
                    if (!row.IsNull("remapp"))
                        strremapp = ToSqlNumber(row["remapp"]);
                    if (!row.IsNull("remstr"))
                        strremstr = ToSqlNumber(row["remstr"]);
                    if (!row.IsNull("resnum"))
                        strresnum = ToSqlNumber(row["resnum"]);
                    if (!row.IsNull("result_name"))
                        strresname=row["result_name"].ToString().Replace("'", "''");
                    if (!row.IsNull("limitapp"))
                        strlimitapp = ToSqlNumber(row["limitapp"]);
                    if (!row.IsNull("limitref"))
                        strlimitref = ToSqlNumber(row["limitref"]);
                    if (!row.IsNull("result_type"))
                        strrestype = ToSqlNumber(row["result_type"]);
                    if (!row.IsNull("scanrate"))
                        strscanrate = ToSqlNumber(row["scanrate"]);

                    // This statement is the same one the last branch builds when neither table has
                    // application_id.
                    sqlcmd = "insert into extresult (anlz_id,remapp, remstr,resnum,result_name,result_type, limitapp, limitref,scanrate,resapp, resstrm, resref) values(" + ToSqlNumber(row["anlz_id"]) +
                      "," + strremapp + "," + strremstr + "," + strresnum + ",'" + strresname + "'," + strrestype + "," +
                       strlimitapp + "," + strlimitref + "," + strscanrate + "," + strresapp + "," + strresstrm + "," + strresref + ")";

                }
                else if (targettable.Columns.Contains("application_id"))
                {
                     // Only the target has application_id. The source values for the new columns
                     // come from the remote columns.
                     string strlimitapp = "NULL";
                    string strlimitref = "NULL";
                    string strresname = "";
                    string strrestype = "NULL";
                    string strscanrate = "NULL";
                    string strappid = "NULL";
                    string strstrmid = "NULL";
                    string strindex = "NULL";
                    string strremapp = "NULL";
                    string strremstr = "NULL";
                    string strresnum = "NULL";
                    string strresapp = "NULL";
                    string strresstrm = "NULL";
                    string strresref = "NULL";

                    if (!row.IsNull("resapp"))
                        strresapp = ToSqlNumber(row["resapp"]);
                    if (!row.IsNull("resstrm"))
                        strresstrm = ToSqlNumber(row["resstrm"]);
                    if (!row.IsNull("resref"))
                        strresref = ToSqlNumber(row["resref"]);
                    if (!row.IsNull("remapp"))
                        strremapp = ToSqlNumber(row["remapp"]);
                    if (!row.IsNull("remstr"))
                        strremstr = ToSqlNumber(row["remstr"]);
                    if (!row.IsNull("resnum"))
                        strresnum = ToSqlNumber(row["resnum"]);
                    if (!row.IsNull("result_name") && !(row["result_name"].GetType().ToString() == "System.DBNull"))
                        strresname=row["result_name"].ToString().Replace("'", "''");
                    if (!row.IsNull("limitapp"))
                        strlimitapp = ToSqlNumber(row["limitapp"]);
                    if (!row.IsNull("limitref"))
                        strlimitref = ToSqlNumber(row["limitref"]);
                    if (!row.IsNull("result_type"))
                        strrestype = ToSqlNumber(row["result_type"]);
                    if (!row.IsNull("scanrate"))
                        strscanrate = ToSqlNumber(row["scanrate"]);

                    // The values list repeats remapp, remstr and resnum. The first copy fills
                    // application_id, stream_id and result_index, and the second copy fills the
                    // remapp, remstr and resnum columns themselves. For remapp 2, remstr 5 and
                    // resnum 7, the values read 2,5,7,2,5,7 after anlz_id.
                    sqlcmd = "insert into extresult (anlz_id,application_id,stream_id,result_index,remapp, remstr,resnum,result_name,result_type, limitapp, limitref,scanrate,resapp, resstrm, resref) values(" + ToSqlNumber(row["anlz_id"]) +
                        "," + strremapp + "," + strremstr + "," + strresnum + "," + strremapp + "," + strremstr + "," + strresnum + ",'" + strresname + "'," + strrestype + "," +
                        strlimitapp + "," + strlimitref + "," + strscanrate + "," + strresapp + "," + strresstrm + "," + strresref + ")";
                }
                else
                {
 					 // Neither table has application_id, so only the columns common to both
 					 // layouts are inserted.
 					 string strlimitapp = "NULL";
                    string strlimitref = "NULL";
                    string strresname = "";
                    string strrestype = "NULL";
                    string strscanrate = "NULL";
                    string strremapp = "NULL";
                    string strremstr = "NULL";
                    string strresnum = "NULL";
                    string strresapp = "NULL";
                    string strresstrm = "NULL";
                    string strresref = "NULL";

                    if (!row.IsNull("resapp"))
                        strresapp = ToSqlNumber(row["resapp"]);
                    if (!row.IsNull("resstrm"))
                        strresstrm = ToSqlNumber(row["resstrm"]);
                    if (!row.IsNull("resref"))
                        strresref = ToSqlNumber(row["resref"]);
                    if (!row.IsNull("remapp"))
                        strremapp = ToSqlNumber(row["remapp"]);
                    if (!row.IsNull("remstr"))
                        strremstr = ToSqlNumber(row["remstr"]);
                    if (!row.IsNull("resnum"))
                        strresnum = ToSqlNumber(row["resnum"]);
                    if (!row.IsNull("result_name"))
                        strresname=row["result_name"].ToString().Replace("'", "''");
                    if (!row.IsNull("limitapp"))
                        strlimitapp = ToSqlNumber(row["limitapp"]);
                    if (!row.IsNull("limitref"))
                        strlimitref = ToSqlNumber(row["limitref"]);
                    if (!row.IsNull("result_type"))
                        strrestype = ToSqlNumber(row["result_type"]);
                    if (!row.IsNull("scanrate"))
                        strscanrate = ToSqlNumber(row["scanrate"]);

                    sqlcmd = "insert into extresult (anlz_id,remapp, remstr,resnum,result_name,result_type, limitapp, limitref,scanrate,resapp, resstrm, resref) values(" + ToSqlNumber(row["anlz_id"]) +
                      "," + strremapp + "," + strremstr + "," + strresnum + ",'" + strresname + "'," + strrestype + "," +
                      strlimitapp + "," + strlimitref + "," + strscanrate + "," + strresapp + "," + strresstrm + "," + strresref + ")";
                }

                // Whichever branch ran, sqlcmd now holds that row's insert. It is executed at
                // once, so a failing row stops the loop with earlier rows already inserted.
                _targetdbConnection.ExecuteNonQuery(sqlcmd);
            }
        }
        #endregion
        #region ConvertIOBackuptoCanmodule
        //convert table io_backup to can_module
        private void ConvertIOBackuptoCanmodule(TableAttributes table)
        {
            // Builds can_module rows of node and serial_number from the io_backup rows that have a
            // positive node number.
            string sqlcmd = "select * from io_backup";

            DataTable sourcetable = _sourcedbConnection.CreateStaticTable(sqlcmd);
            AppendLogText("    Total number of records: " + sourcetable.Rows.Count);

            sqlcmd = "select node, serial_number from can_module";

            DataTable targettable = _targetdbConnection.CreateActiveTable(sqlcmd);
            // BeginLoadData turns off notifications, index upkeep and constraints during the load.
            // EndLoadData turns them back on and can throw if the loaded rows break a constraint.
            targettable.BeginLoadData();
            // One two-slot buffer is refilled for each row: node first, then the shortened device
            // address, matching the order of the select list.
            object[] vals = new object[2];
            foreach (DataRow row in sourcetable.Rows)
            {
                // The cast assumes nodenumber holds an int. Rows whose node is zero or negative
                // are skipped.
                if (((int)row["nodenumber"]) > 0)
                {
                    vals[0] = row["nodenumber"];
                    string deviceaddress = row["deviceaddress"].ToString();
                    // Addresses shorter than 14 characters, or null, are skipped. Longer ones keep
                    // only their first 14 characters, so a 20-character address loses its last 6.
                    if (!row.IsNull("deviceaddress") && row["deviceaddress"].ToString().Length >= 14)
                    {
                        deviceaddress = deviceaddress.Substring(0, 14);
                        vals[1] = deviceaddress;
                        try
                        {
                            // With true, LoadDataRow updates the row whose primary key matches or
                            // adds a new one, and marks it unchanged. A failure is shown in a
                            // message box and the loop moves on to the next record.
                            targettable.LoadDataRow(vals, true);
                            AppendLogText("    Convert io_backup->Can_module: " + row["nodenumber"] + "-" + deviceaddress);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                    }
                }
            }
            targettable.EndLoadData();
            targettable.Dispose();
      }
        #endregion
        #region ConvertCanmoduletoIOBackup
        //convert table Can_module to io_backup
        private void ConvertCanmoduletoIOBackup(TableAttributes table)
        {
            // Builds io_backup rows from every can_module row that has a serial number. Each new
            // row gets a generated device name, a fixed network name and the configure flag set.
            string sqlcmd = "select * from can_module";

            DataTable sourcetable = _sourcedbConnection.CreateStaticTable(sqlcmd);
            AppendLogText("    Total number of records: " + sourcetable.Rows.Count);
            sqlcmd = "select devicename,networkname,nodenumber,deviceaddress, configure from io_backup";

            DataTable targettable = _targetdbConnection.CreateActiveTable(sqlcmd);
            targettable.BeginLoadData();
            // The five slots follow the select list order: devicename, networkname, nodenumber,
            // deviceaddress, configure.
            object[] vals = new object[5];
            foreach (DataRow row in sourcetable.Rows)
            {
                    if (!row.IsNull("serial_number"))
                    {
                        // Node 3 gives device name device3 and, with serial number S, device
                        // address S-3.
                        vals[0] = "device" + row["node"].ToString();
                        vals[1] = "network1";
                        vals[2] = row["node"];
                        vals[3] = row["serial_number"] + "-" + row["node"].ToString();
                        vals[4] = true;
                        try
                        {
                            // As in the reverse converter, a matching primary key updates the
                            // existing row and errors only produce a message box.
                            targettable.LoadDataRow(vals, true);
                            AppendLogText("    Convert CanModule->io_backup: " + row["serial_number"] + "-" + row["node"].ToString());
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                    }
            }
            targettable.EndLoadData();
            targettable.Dispose();
        }
        #endregion

        /// <summary>
        /// Turns a value into a SQL numeric literal. Null or DBNull gives NULL. Anything else goes
        /// through decimal with the invariant culture, so 3.5 is always written as 3.5 and never
        /// with a comma; a value that cannot become a decimal throws.
        /// </summary>
        private static string ToSqlNumber(object value)
        {
            if (value == null || value == DBNull.Value)
                return "NULL";
            return System.Convert.ToDecimal(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        #region ConvertModbus
        //convert Modbus
        private void ConvertModbus(TableAttributes table)
        {
            // Copies the Modbus maps in a fixed order: the euhi, result and astat tables first,
            // then modbus_addmap. Nothing is copied when modbus_addmap has no rows.
            string sqlcmd = _sourcedbConnection.GetSelectAllSqlStatement("modbus_addmap"); 

            DataTable sourcetable = _sourcedbConnection.CreateStaticTable(sqlcmd);
            List<PolyParameter> insertparams = new List<PolyParameter>();
            List<string> columnnames = new List<string>();
           
            if (sourcetable.Rows.Count > 0)
            {
                string strsql=string.Empty;
                // This list is passed to GetInsertStatement for all four tables. It is changed
                // only to add euhi_address around the result table.
                columnnames.Add("ref_index"); 
                columnnames.Add("host_tagname"); 
                columnnames.Add("description"); 
                columnnames.Add("data_type"); 
                columnnames.Add("anlz"); 
                columnnames.Add("application"); 
                columnnames.Add("stream"); 
                columnnames.Add("result"); 
                columnnames.Add("value_type"); 
                columnnames.Add("initvalue");
                columnnames.Add("slave_address");
                columnnames.Add("scale_factor");
                columnnames.Add("bad_value");
                columnnames.Add("write_offset");
                //EUHI
                sqlcmd = _sourcedbConnection.GetSelectAllSqlStatement("modbus_addmap_euhi"); 

                sourcetable = _sourcedbConnection.CreateStaticTable(sqlcmd);
                AppendLogText("    Total number of modbus_addmap_euhi records: " + sourcetable.Rows.Count);

                foreach (DataRow row in sourcetable.Rows)
                {
                    // The target's primary keys are fetched again for each row and handed to
                    // GetInsertStatement together with the column list.
                    strsql=GetInsertStatement(row, _targetdbConnection.GetPrimaryKeys("modbus_addmap_euhi"), columnnames, insertparams);
                    _targetdbConnection.ExecuteNonQuery( strsql);
                }
                


                //RESULT
                sqlcmd = _sourcedbConnection.GetSelectAllSqlStatement("modbus_addmap_result"); 

                sourcetable = _sourcedbConnection.CreateStaticTable(sqlcmd);
                AppendLogText("    Total number of modbus_addmap_result records: " + sourcetable.Rows.Count);
               // euhi_address is added just for modbus_addmap_result and removed right after that
               // loop. The astat and main map inserts therefore get the shorter list.
               columnnames.Add("euhi_address");

                foreach (DataRow row in sourcetable.Rows)
                {
                    strsql = GetInsertStatement(row, _targetdbConnection.GetPrimaryKeys("modbus_addmap_result"), columnnames, insertparams);
                    _targetdbConnection.ExecuteNonQuery(strsql);
                }
               columnnames.Remove("euhi_address");
               //ALARMN
                sqlcmd = _sourcedbConnection.GetSelectAllSqlStatement("modbus_addmap_astat"); 

                sourcetable = _sourcedbConnection.CreateStaticTable(sqlcmd);
                AppendLogText("    Total number of modbus_addmap_astat records: " + sourcetable.Rows.Count);
                foreach (DataRow row in sourcetable.Rows)
                {
                    strsql = GetInsertStatement(row, _targetdbConnection.GetPrimaryKeys("modbus_addmap_astat"), columnnames, insertparams);
                    _targetdbConnection.ExecuteNonQuery(strsql);
                }
                sqlcmd = _sourcedbConnection.GetSelectAllSqlStatement("modbus_addmap"); 

                sourcetable = _sourcedbConnection.CreateStaticTable(sqlcmd);
                AppendLogText("    Total number of modbus_addmap records: " + sourcetable.Rows.Count);
                foreach (DataRow row in sourcetable.Rows)
                {
                    // Rows with any other value type, including a null value type, since DBNull
                    // gives an empty string, go through the generic insert. The six listed types
                    // are copied only by the version-conversion branches below.
                    if (row["value_type"].ToString() != "RESULT" && row["value_type"].ToString() != "ANALYZERSTATUS" && row["value_type"].ToString() != "EUHI"
                        && row["value_type"].ToString() != "DATE" && row["value_type"].ToString() != "TIME" && row["value_type"].ToString() != "DATETIME")
                    {
                        strsql = GetInsertStatement(row, _targetdbConnection.GetPrimaryKeys("modbus_addmap"), columnnames, insertparams);
                        _targetdbConnection.ExecuteNonQuery(strsql);
                    }
                    else
                    {
                        // Both DbVersion strings must parse as invariant-culture numbers, or
                        // float.Parse throws. When going from a source below 4.85 to a target
                        // above it, TIME rows become DATETIME rows with data type D. Other
                        // reserved types are not copied in this case.
                        if (float.Parse(_sourcedbConnection.DbVersion, NumberFormatInfo.InvariantInfo) < 4.85 && float.Parse(_targetdbConnection.DbVersion, NumberFormatInfo.InvariantInfo) > 4.85)
                        {
                            if (row["value_type"].ToString() == "TIME")
                            {
                                // The columns are limited to these ten, so any other modbus_addmap
                                // columns in the target take their defaults.
                                strsql = "insert into modbus_addmap (modbus_address,ref_index,host_tagname,description, data_type, anlz, application, stream, result,value_type)" +
                                    "values(" + ToSqlNumber(row["modbus_address"]) + "," + ToSqlNumber(row["ref_index"]) + ",'" + row["host_tagname"].ToString().Replace("'", "''") + "','" + row["description"].ToString().Replace("'", "''") + "','D'," + ToSqlNumber(row["anlz"]) + "," + ToSqlNumber(row["application"]) + "," + ToSqlNumber(row["stream"]) + "," + ToSqlNumber(row["result"]) + ",'DATETIME')";
                                _targetdbConnection.ExecuteNonQuery(strsql);
                            }
                        }
                        else if (float.Parse(_sourcedbConnection.DbVersion, NumberFormatInfo.InvariantInfo) > 4.85 && float.Parse(_targetdbConnection.DbVersion, NumberFormatInfo.InvariantInfo) < 4.85)
                        {
                            // When going from a source above 4.85 to a target below it, DATETIME
                            // rows are written back as DATE with data type R. The other five
                            // reserved types are not copied, and when the versions do not cross
                            // 4.85 none of the six are.
                            if (row["value_type"].ToString() == "DATETIME")
                            {
                                strsql = "insert into modbus_addmap (modbus_address,ref_index,host_tagname,description, data_type, anlz, application, stream, result,value_type)" +
                                   "values(" + ToSqlNumber(row["modbus_address"]) + "," + ToSqlNumber(row["ref_index"]) + ",'" + row["host_tagname"].ToString().Replace("'", "''") + "','" + row["description"].ToString().Replace("'", "''") + "','R'," + ToSqlNumber(row["anlz"]) + "," + ToSqlNumber(row["application"]) + "," + ToSqlNumber(row["stream"]) + "," + ToSqlNumber(row["result"]) + ",'DATE')";

                                _targetdbConnection.ExecuteNonQuery(strsql);
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
