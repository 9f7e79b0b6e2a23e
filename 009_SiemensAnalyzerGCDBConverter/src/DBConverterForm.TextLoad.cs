/*
 * Moves Modbus address maps and table attributes between comma-separated text files and the
 * database connections. Modbus loading empties the target address-map tables, inserts one row per
 * data line into a table chosen from that line's value type, and holds back EUHI inserts and
 * euhi_address updates until the whole file is read. Unloading writes the source tables back out
 * in the same 14-column layout. Attribute loading reads table records from an export file, matches
 * them to existing target rows by primary key, updates the non-key columns, creates hardware rows
 * that hrdwr_id values point to, and rewrites program script and pcode blobs. Progress and error
 * counts go to the log through AppendLogText.
 */
#region using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Threading;

using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.DbFileLoader;

#endregion

namespace Siemens.Analyzer.GC.DBConverter
{
    public partial class DBConverterForm : Form
    {
        /// <summary>
        /// Replaces the Modbus address map in the target database with the rows of a
        /// comma-separated file. Existing map, device and most datum rows are deleted first. Each
        /// 14-column data row then becomes one insert, or two for old-version date/time rows, into
        /// the table its value type selects. EUHI inserts and euhi_address updates are stored in
        /// euhiadds and euhiupdates and run only after the whole file has been read. Per-row
        /// failures are logged and counted, and the totals are logged at the end.
        /// </summary>
        private void LoadModbus(string Filename)
        {
            int errorcount = 0;
            int loadcount = 0;

            if (File.Exists(Filename))
            {
                using (FileStream fs = File.OpenRead(Filename))
                using (StreamReader sr = new StreamReader(fs, Encoding.UTF8))
                {
                    // Both deferred lists are shared fields, so clearing them here keeps
                    // statements from an earlier load from running again after this file.
                    euhiadds.Clear();
                    euhiupdates.Clear();
                    string buf = null;
                    string line = string.Empty;
                    // sfactorvalue and bvvalue carry over from the most recent SF and BV rows to
                    // every later data row. SF and BV lines must therefore come before the rows
                    // they apply to, and rows read before any such line get 0.
                    float sfactorvalue = 0.0f;
                    int bvvalue = 0;

                    // These statements run before any line is read, so the target tables are
                    // emptied even when the file holds no valid rows. binref is nulled before the
                    // modbus_addmap rows are deleted.
                    buf = "update modbus_addmap set binref = null"; //remove the constrain
                    if (buf != string.Empty)
                    {
                        _targetdbConnection.ExecuteNonQuery(buf);
                    }
                    buf = "delete from dvi_datum where regionname not in('can','datum_creator')"; //remove unwanted data
                    if (buf != string.Empty)
                    {
                        _targetdbConnection.ExecuteNonQuery(buf);
                    }
                    buf = "delete from modbus_addmap"; //remove unwanted data
                    if (buf != string.Empty)
                    {
                        _targetdbConnection.ExecuteNonQuery(buf);
                    }
                    buf = "delete from dvi_modbus_device"; //remove unwanted data
                    if (buf != string.Empty)
                    {
                        _targetdbConnection.ExecuteNonQuery(buf);
                    }

                    // The first line is read and discarded whatever it holds, so a data row placed
                    // on the first line is never loaded.
                    if (sr.Peek() > 0)
                    {
                        buf = sr.ReadLine().Trim();
                        //skip the version number line.
                    }

                    while (sr.Peek() >= 0)
                    {
                        line = sr.ReadLine().Trim();
                        if (line.Length > 0)
                        {
                            string[] values = line.Split(',');
                            // values[0] is compared before it is uppercased, so only a lowercase
                            // ref header is skipped. The header written by UnLoadModbus has 14
                            // fields and is dropped silently here. Any line with a different field
                            // count, header or not, is logged as an error below.
                            if ((values[0] != "ref") && (values.Length == 14))
                            {
                                for (int i = 0; i < values.Length; i++)
                                {
                                    values[i] = values[i].Trim();
                                    values[i] = values[i].ToUpper();
                                }
                                // Example: columns 5 to 8 holding 1, 2, 3, 4 and column 9 holding
                                // RESULT1 give the description 'RESULT1 anlz/app/strm/res:
                                // 1/2/3/4'.
                                string description = values[9] + " anlz/app/strm/res: " + values[5] + "/" + values[6] + "/" + values[7] + "/" + values[8];
                                if (values[9] == "SF" || values[9] == "BV")
                                {
                                    if (values[9] == "SF")
                                    {
                                        // Column 10 is parsed with invariant formatting, so the
                                        // scale factor always uses a dot as the decimal separator.
                                        sfactorvalue = float.Parse(values[10], NumberFormatInfo.InvariantInfo);
                                    }
                                    if (values[9] == "BV")
                                    {
                                        bvvalue = Int32.Parse(values[10]);
                                    }
                                }
                                else
                                {
                                    // The integer columns below are optional. An empty field keeps
                                    // its default (0, or 1 for the slave address). A non-empty
                                    // field that is not an integer makes Int32.Parse throw, and
                                    // this parsing sits outside the per-row try.
                                    int indexvalue = 0; //default
                                    if (values[0] != string.Empty)
                                    {
                                        indexvalue = Int32.Parse(values[0]);
                                    }

                                    int euhiaddress = 0; //default
                                    if (values[13] != string.Empty)
                                    {
                                        euhiaddress = Int32.Parse(values[13]);
                                    }

                                    int anz_value = 0;
                                    if (values[5] != string.Empty)
                                    {
                                        anz_value = Int32.Parse(values[5]);
                                    }
                                    int app_value = 0;
                                    if (values[6] != string.Empty)
                                    {
                                        app_value = Int32.Parse(values[6]);
                                    }
                                    int stream_value = 0;
                                    if (values[7] != string.Empty)
                                    {
                                        stream_value = Int32.Parse(values[7]);
                                    }
                                    int result_value = 0;
                                    if (values[8] != string.Empty)
                                    {
                                        result_value = Int32.Parse(values[8]);
                                    }
                                    // Column 11 feeds slave_address; column 12 of the row is never
                                    // read by this loader.
                                    int slave2_value = 1;
                                    if (values[11] != string.Empty)
                                    {
                                        slave2_value = Int32.Parse(values[11]);
                                    }
                                    string dtype = values[3];
                                    // An address strictly between 20000 and 30000 forces data type
                                    // Q, and one strictly between 70000 and 80000 forces R. For
                                    // example, 20005 gives Q, while 30000 keeps the type from
                                    // column 3.
                                    if (values[4] != string.Empty && (Int32.Parse(values[4]) > 20000) && (Int32.Parse(values[4]) < 30000))
                                    {
                                        dtype = "Q";
                                    }
                                    else if (values[4] != string.Empty && (Int32.Parse(values[4]) > 70000) && (Int32.Parse(values[4]) < 80000))
                                    {
                                        dtype = "R";
                                    }

                                    // GetValueType needs column 9 to have at least two characters.
                                    // The type it returns selects the target table and the insert
                                    // form built below. An empty type leaves buf empty, so nothing
                                    // is written for the row.
                                    string valueType = GetValueType(values[9]);
                                    string tablename = GetModbusTableName(valueType);

                                    buf = string.Empty;
                                    // RESULT rows are inserted directly into modbus_addmap_result,
                                    // using the current scale factor and bad value.
                                    if (valueType == "RESULT")
                                    {
                                        buf = "insert into " + tablename + " (ref_index,host_tagname,description,data_type,modbus_address,anlz,application,stream, result,value_type,initvalue,slave_address,scale_factor,bad_value,configure) "
                                        + "values (" + indexvalue + ",'" + values[1] + "','" + description + "','" + dtype + "'," + values[4] + "," + anz_value.ToString() + "," + app_value.ToString() + "," + stream_value.ToString() + "," + result_value.ToString() + ",'" + valueType + "','" + values[10] + "'," + slave2_value.ToString() + "," + sfactorvalue.ToString(NumberFormatInfo.InvariantInfo) + "," + bvvalue.ToString() + ",true)";
                                    }

                                    // Any row with a positive value in column 13 gets a deferred
                                    // update on modbus_addmap_result, keyed by its address,
                                    // whatever its value type. The branches below chain from this
                                    // test, so they run only when column 13 holds no positive
                                    // value.
                                    if (euhiaddress > 0)
                                    {
                                        string euhiupdate = "update modbus_addmap_result set euhi_address = " + euhiaddress.ToString() + " where modbus_address = " + values[4];
                                        euhiupdates.Add(euhiupdate);
                                    }

                                    else if (valueType == "ANALYZERSTATUS")
                                    {
                                        // Analyzer-status rows also set time_left to 0, in
                                        // addition to the columns the other inserts write.
                                        buf = "insert into " + tablename + " (ref_index,host_tagname,description,data_type,modbus_address,anlz,application,stream, result,value_type,initvalue,slave_address,scale_factor,bad_value,time_left,configure) "
                                        + "values (" + indexvalue + ",'" + values[1] + "','" + description + "','" + dtype + "'," + values[4] + "," + anz_value.ToString() + "," + app_value.ToString() + "," + stream_value.ToString() + "," + result_value.ToString() + ",'" + valueType + "','" + values[10] + "'," + slave2_value.ToString() + "," + sfactorvalue.ToString(NumberFormatInfo.InvariantInfo) + "," + bvvalue.ToString() + ",0,true)";

                                    }

                                    else if (valueType == "EUHI")
                                    {
                                        buf = "insert into " + tablename + " (ref_index,host_tagname,description,data_type,modbus_address,anlz,application,stream, result,value_type,initvalue,slave_address,scale_factor,bad_value,configure) "
                                        + "values (" + indexvalue + ",'" + values[1] + "','" + description + "','" + dtype + "'," + values[4] + "," + anz_value.ToString() + "," + app_value.ToString() + "," + stream_value.ToString() + "," + result_value.ToString() + ",'" + valueType + "','" + values[10] + "'," + slave2_value.ToString() + "," + sfactorvalue.ToString(NumberFormatInfo.InvariantInfo) + "," + bvvalue.ToString() + ",true)";
                                        // EUHI inserts are stored rather than executed; the loop
                                        // after the file has been read runs them in file order.
                                        euhiadds.Add(buf);
                                        buf = ""; //dont do it until all modbus addresses are loaded
                                    }

                                    else if (valueType != string.Empty)
                                    {
                                        // For a target database below version 5.0, a row with data
                                        // type D is split in two. A TIME row at the given address
                                        // is executed here, and a DATE row two addresses higher is
                                        // run by the common execute below. Example: address 40100
                                        // gives TIME at 40100 and DATE at 40102, and both count as
                                        // loads.
                                        if (dtype == "D" && float.Parse(_lblTargetDBVersion.Text.Substring(0, 5), NumberFormatInfo.InvariantInfo) < 5.0)
                                        { //Time and Date occupy 2 slots so compute 2nd and 3rd for old versions
                                            buf = "insert into " + tablename + " (ref_index,host_tagname,description,data_type,modbus_address,anlz,application,stream, result,value_type,initvalue,slave_address,scale_factor,bad_value,configure) "
                                            + "values (" + indexvalue + ",'" + values[1] + "','" + description + "','" + dtype + "'," + values[4] + "," + anz_value.ToString() + "," + app_value.ToString() + "," + stream_value.ToString() + "," + result_value.ToString() + ",'TIME','" + values[10] + "'," + slave2_value.ToString() + "," + sfactorvalue.ToString(NumberFormatInfo.InvariantInfo) + "," + bvvalue.ToString() + ",true)";
                                            if (buf != string.Empty)
                                            {
                                                _targetdbConnection.ExecuteNonQuery(buf);
                                                loadcount++;
                                                AppendLogText("   loading : TIME @address " + values[4]);
                                            }
                                            valueType = "DATE";

                                            buf = "insert into " + tablename + " (ref_index,host_tagname,description,data_type,modbus_address,anlz,application,stream, result,value_type,initvalue,slave_address,scale_factor,bad_value,configure) "
                                            + "values (" + indexvalue + ",'" + values[1] + "','" + description + "','" + dtype + "'," + (Int32.Parse(values[4]) + 2).ToString() + "," + anz_value.ToString() + "," + app_value.ToString() + "," + stream_value.ToString() + "," + result_value.ToString() + ",'" + valueType + "','" + values[10] + "'," + slave2_value.ToString() + "," + sfactorvalue.ToString(NumberFormatInfo.InvariantInfo) + "," + bvvalue.ToString() + ",true)";

                                        }
                                        else if (dtype != string.Empty)
                                        {
                                            buf = "insert into " + tablename + " (ref_index,host_tagname,description,data_type,modbus_address,anlz,application,stream, result,value_type,initvalue,slave_address,scale_factor,bad_value,configure) "
                                            + "values (" + indexvalue + ",'" + values[1] + "','" + description + "','" + dtype + "'," + values[4] + "," + anz_value.ToString() + "," + app_value.ToString() + "," + stream_value.ToString() + "," + result_value.ToString() + ",'" + valueType + "','" + values[10] + "'," + slave2_value.ToString() + "," + sfactorvalue.ToString(NumberFormatInfo.InvariantInfo) + "," + bvvalue.ToString() + ",true)";
                                        }
                                    }//end else

                                    // A failing insert is logged with its type and address and
                                    // counted, and the loop moves on to the next line.
                                    try
                                    {
                                        if (buf != string.Empty)
                                        {
                                            _targetdbConnection.ExecuteNonQuery(buf);
                                            loadcount++;
                                            AppendLogText("   loading : " + valueType + " @address " + values[4]);
                                        }
                                    }
                                    catch (Exception exp)
                                    {

                                        AppendLogText("   Error loading : " + valueType + " @address " + values[4] + " " + exp.Message);
                                        errorcount++;
                                    }
                                }
                            }
                            else if (values.Length != 14)
                            {
                                // Lines with any field count other than 14 are reported with their
                                // raw text, including short header lines.
                                AppendLogText("   Error loading : " + line + " insufficient values");
                                errorcount++;
                            }

                        }//end if line not null
                    }//end while peek sr
                }//end using sr
            }//end read file

            Thread.Sleep(20);
            try
            { //do euhi inserts
                // Deferred work runs only after every direct insert has been executed. The EUHI
                // inserts go first, then the euhi_address updates, which need the result rows
                // inserted above. Each statement has its own try, so one failure does not stop the
                // rest.
                for (int i = 0; i < euhiadds.Count; i++)
                {
                    try
                    {
                        _targetdbConnection.ExecuteNonQuery(euhiadds[i]);
                        AppendLogText(euhiadds[i]);
                        loadcount++;
                    }
                    catch (Exception exp)
                    {
                        AppendLogText("   Error loading : " + euhiadds[i] + " " + exp.Message);
                        errorcount++;
                    }
                }
                // Successful updates are logged but not added to loadcount, so the final count
                // covers inserts only.
                for (int j = 0; j < euhiupdates.Count; j++)
                {
                    try
                    {
                        _targetdbConnection.ExecuteNonQuery(euhiupdates[j]);
                        AppendLogText(euhiupdates[j]);
                    }
                    catch (Exception exp)
                    {
                        AppendLogText("   Error loading : " + euhiupdates[j] + " " + exp.Message);
                        errorcount++;
                    }
                }
            }
            catch
            {
            }


            AppendLogText("   completed loading " + loadcount + " Modbus addresses");
            AppendLogText("             with " + errorcount + " errors");

        }//end load Modbus

        /// <summary>
        /// Writes the source database's Modbus map to _saveTargetFilePath in the 14-column layout
        /// that LoadModbus reads. The file gets a header, then SF and BV lines taken from the first
        /// non-result row, then one line per non-result row and one per result row. An existing
        /// read-only file stops the export with a message box; otherwise the file is created or
        /// truncated.
        /// </summary>
        void UnLoadModbus()
        {
            // Check the target file completeness.
            if (File.Exists(_saveTargetFilePath))
            {
                // The read-only flag is isolated with a bitwise AND, because the file may carry
                // other attributes as well.
                if ((File.GetAttributes(_saveTargetFilePath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    MessageBox.Show("Cannot write to a read only file");
                    return;
                }
            }

            using (FileStream fs = new FileStream(_saveTargetFilePath, FileMode.Create, FileAccess.Write))
            using (StreamWriter sw = new StreamWriter(fs))
            {
                AppendLogText("   Modbus Unload(DBConverter " + label9.Text + "):" + _saveTargetFilePath);

                // The header begins with lowercase ref and has 14 names, matching the line that
                // LoadModbus skips without logging.
                string line = "ref,host tag,desc,data_type,address,anlz,app,stream,res,value_type,init value,slave,slave2,euhiadd" + "\r\n";
                sw.Write(line);

                // The last two selected columns, bad_value and scale_factor, are kept out of the
                // per-row output by the Length - 2 bound below. They are written once, as the BV
                // and SF lines, instead.
                string qstr = "select ref_index, host_tagname, description, data_type, modbus_address, anlz, application, stream, result, value_type,initvalue, slave_address, slave_address2,bad_value,scale_factor from modbus_addmap where value_type <> 'RESULT'";
                DataTable dt = _sourcedbConnection.CreateStaticTable(qstr);
                AppendLogText("    Total number of non-result records: " + dt.Rows.Count);

                if (dt.Rows.Count > 0)
                {
                    // SF and BV come only from the first row, and they are written only when there
                    // is at least one non-result row. Each line has nine empty fields before the
                    // code and three after the value, which gives the 14 fields LoadModbus
                    // expects, with the code in column 9 and the value in column 10.
                    line = ",,,,,,,,,SF," + dt.Rows[0]["scale_factor"].ToString() + ",,,\r\n";
                    sw.Write(line);
                    line = ",,,,,,,,,BV," + dt.Rows[0]["bad_value"].ToString() + ",,,\r\n";
                    sw.Write(line);
                    foreach (DataRow dr in dt.Rows)
                    {
                        line = string.Empty;
                        // Columns 0 to 12 are written, each followed by a comma. The closing 0
                        // fills column 13 (euhiadd), so no non-result line queues a euhi update on
                        // reload.
                        for (int count = 0; count < (dr.ItemArray.Length - 2); count++)
                        {
                            int[] intarray = { 0, 5, 6, 7, 8, 10, 11 };
                            List<int> numlist = new List<int>(intarray);
                            // Null values in the index, anlz, application, stream, result,
                            // initvalue and slave_address columns are set to 0 in the in-memory
                            // row, so that LoadModbus can parse them. Other nulls are written as
                            // empty fields.
                            if (dr.IsNull(count) && numlist.Contains(count))
                            {
                                dr[count] = 0; //need to have valid nonnull numbers for indexes and some values
                            }
                            line = line + dr[count] + ",";
                        }
                        line = line + "0" + "\r\n";
                        sw.Write(line);
                    }
                }
                //now fetch results addresses
                qstr = "select ref_index, host_tagname, description, data_type, modbus_address, anlz, application, stream, result, value_type,initvalue, slave_address, slave_address2, euhi_address, scale_factor, bad_value from modbus_addmap_result";
                // Result rows select 16 columns. Dropping the last two (scale_factor and
                // bad_value) leaves 14, ending with euhi_address, so a result row with a positive
                // euhi address is queued for an update again on reload.
                dt = _sourcedbConnection.CreateStaticTable(qstr);
                AppendLogText("    Total number of result records: " + dt.Rows.Count);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        line = string.Empty;
                        for (int count = 0; count < (dr.ItemArray.Length - 2); count++)
                        {//no quotes AND no extra comma on end

                            line = line + dr[count] + ",";
                        }
                        // Cutting the final comma leaves exactly 14 fields on the line.
                        line = line.Substring(0, line.Length - 1) + "\r\n";
                        sw.Write(line);
                    }
                }

                AppendLogText("Modbus UnLoad Complete ");
            }

        }//end unload modbus

        /// <summary>
        /// Maps a value type from GetValueType to its address-map table by adding a suffix. RESULT
        /// becomes modbus_addmap_result and CALIBRATE becomes modbus_addmap_calibrate. Any type not
        /// listed, including the empty string, keeps the base modbus_addmap.
        /// </summary>
        private string GetModbusTableName(string valuetype)
        {
            string tablename = "modbus_addmap";

            if (valuetype == "RESULT")
            {
                tablename = tablename + "_result";
            }
            else if (valuetype == "CALIBRATE")
            {
                tablename = tablename + "_calibrate";
            }
            else if (valuetype == "ANALYZERSTATUS")
            {
                tablename = tablename + "_astat";
            }
            else if (valuetype == "EUHI")
            {
                tablename = tablename + "_euhi";
            }
            else if (valuetype == "ECHG")
            {
                tablename = tablename + "_echg";
            }
            else if (valuetype == "DCHG")
            {
                tablename = tablename + "_dchg";
            }
            return tablename;
        }

        /// <summary>
        /// Maps an uppercased type code from column 9 to a stored value type by its leading
        /// characters. The tests run in the order shown and the first match wins; for example,
        /// RESULT2 gives RESULT and DOSET gives DOSET. An unmatched code gives an empty string. The
        /// code must have at least two characters, since most tests take a two-character substring.
        /// The results for DATE and TIME codes depend on the target database version read from
        /// _lblTargetDBVersion.
        /// </summary>
        private string GetValueType(string vtype)
        {
            string valtype = string.Empty;
            if (vtype.Substring(0, 2) == "RE")
            {
                valtype = "RESULT";
            }
            else if (vtype.Substring(0, 2) == "EU")
            {
                valtype = "EUHI";
            }
            else if (vtype.Substring(0, 2) == "CL")
            {
                valtype = "CLEARALARM";
            }
            else if (vtype.Substring(0, 2) == "AL")
            {
                valtype = "ALARM";
            }
            else if ((vtype.Length > 2) && vtype.Substring(0, 3) == "DOS")
            {
                valtype = "DOSET";
            }
            else if ((vtype.Length > 2) && vtype.Substring(0, 3) == "DOR")
            {
                valtype = "DOREAD";
            }
            else if (vtype.Substring(0, 2) == "DI")
            {
                valtype = "DIREAD";
            }
            else if (vtype.Substring(0, 2) == "AI")
            {
                valtype = "AIREAD";
            }
            else if (vtype.Substring(0, 2) == "CY")
            {
                valtype = "CYCLELENGTH";
            }
            else if (vtype.Substring(0, 2) == "AN")
            {
                valtype = "ANALYZERSTATUS";
            }
            else if (vtype.Substring(0, 2) == "HO")
            {
                valtype = "HOSTALIVE";
            }
            else if (vtype.Substring(0, 2) == "DC")
            {
                valtype = "DCHG";
            }
            else if (vtype.Substring(0, 2) == "SK")
            {
                valtype = "SKIPSTREAM";
            }
            else if (vtype.Substring(0, 2) == "DE")
            {
                valtype = "DEDICATEDSTREAM";
            }
            else if (vtype.Substring(0, 2) == "CU")
            {
                valtype = "CURRENTSTREAM";
            }
            else if (vtype.Substring(0, 2) == "CA")
            {
                valtype = "CALIBRATE";
            }
            else if (vtype.Substring(0, 2) == "EC")
            {
                valtype = "ECHG";
            }
            else if (vtype.Substring(0, 2) == "ST")
            {
                valtype = "STANDBY";
            }
            else if (vtype.Substring(0, 2) == "RS")
            {
                valtype = "RSTART";
            }
            else if (vtype.Substring(0, 2) == "RD")
            {
                valtype = "RDME";
            }
            else if (vtype.Substring(0, 2) == "SE")
            {
                valtype = "SELECTSTREAM";
            }
            else if (vtype.Substring(0, 2) == "SC")
            {
                // SC codes are returned unchanged, so the stored value type is the uppercased code
                // itself.
                valtype = vtype;
            }
            else if (vtype.Substring(0, 2) == "PR")
            {
                valtype = "PROGRAMRUN";
            }
            else if ((vtype.Length > 4) && vtype.Substring(0, 5) == "DATET")
            {
                valtype = "DATETIME";
            }
            else if (vtype == "DATE")
            {
                // The first five characters of the target version text are parsed as an invariant
                // number. Above 4.9, a DATE code yields no type, so LoadModbus writes no row for
                // it; at 4.9 or below it stays DATE.
                if (float.Parse(_lblTargetDBVersion.Text.Substring(0, 5), NumberFormatInfo.InvariantInfo) > 4.9)
                {
                    valtype = string.Empty;
                }
                else
                {
                    valtype = "DATE";
                }
            }
            else if (vtype.Substring(0, 2) == "TI")
            {
                // A code starting with TI becomes DATETIME above version 4.9 and TIME otherwise.
                // LoadModbus separately splits old-version D rows into TIME and DATE entries.
                if (float.Parse(_lblTargetDBVersion.Text.Substring(0, 5), NumberFormatInfo.InvariantInfo) > 4.9)
                {
                    valtype = "DATETIME";
                }
                else
                {
                    valtype = "TIME";
                }
            }

            return valtype;

        }//end get value type

        /// <summary>
        /// Runs the primary-key pass LoadDBTextPK on the file. When that pass returns a
        /// non-negative error count, the attribute pass runs next and carries the count forward, so
        /// the final log reports both. A negative result selects radioSourceDB instead and no
        /// attributes are loaded. The method returns 0 in every case.
        /// </summary>
        private int LoadDBText(string Filename)
        {
            int errorcount = LoadDBTextPK(Filename);
            if (errorcount >= 0)
            {
                LoadDBTextAttributes(Filename, errorcount);
            }
            else
            {//this was an incorrectly designated export file.
                radioSourceDB.Checked = true;
            }
            return 0;
        }

        /// <summary>
        /// Updates the non-key columns of rows that already exist in the target database, using a
        /// text export. After a version line, the file is a series of records: a table-name line, a
        /// column-name line, a value line and one more line. In unload or generated files, program
        /// records are followed by script lines and a pcode length. Rows are matched by the
        /// target's primary keys, and rows that are not found are not inserted. Each record runs in
        /// its own try, so a failure is logged and counted and the next record is read.
        /// </summary>
        private void LoadDBTextAttributes(string Filename, int errorcount)
        {
            bool unload = false;
            bool generated = false;
            string line = string.Empty;

            Encoding utf8 = Encoding.UTF8;
            int loadcount = 0;

            if (File.Exists(Filename))
                using (FileStream fs = File.OpenRead(Filename))
                using (StreamReader sr = new StreamReader(fs, Encoding.UTF8))//forced new encoding 

                {
                    // Blank lines and lines starting with -- or // before the version line are
                    // skipped. The first five characters must parse as an invariant number, or the
                    // method throws. The words generated and unload in that line turn on the id
                    // handling for system tables and the script format for program records.
                    if (sr.Peek() > 0)//skip the version line
                    {
                        line = sr.ReadLine().Trim();
                        while (line.Length == 0 || line.StartsWith("--") || line.StartsWith("//"))
                            line = sr.ReadLine().Trim();
                        float unloadversion = float.Parse(line.Substring(0, 5), NumberFormatInfo.InvariantInfo);
                        generated = line.Contains("generated");
                        unload = line.Contains("unload");
                        bool dbconv = line.Contains("dbconverter");
                    }//line is empty

                    while (sr.Peek() >= 0)
                    {

                        List<string> colnameList = new List<string>();
                        List<string> valueList = new List<string>();
                        // An empty line or a *** line between records is skipped. Comment lines
                        // before a table name are also skipped, and the name is lowercased to
                        // match the target's table keys.
                        string table = sr.ReadLine().Trim().ToLower();
                        if ((table != string.Empty) && (table != "***"))
                        {//line not empty

                            while (table.Substring(0, 2) == "--" || table.Substring(0, 2) == "//")
                                table = sr.ReadLine().Trim().ToLower();
                            line = sr.ReadLine().Trim();
                            // For system_control and system_info in unload or generated files, an
                            // id column is added in front of the column names and the value 1 in
                            // front of the values, so the row is addressed as id 1.
                            if (table == "system_control" || table == "system_info")
                            {//need to check for name of primary key and use it if different
                                if (unload || generated)
                                {//last unload version has Id  as first record in empty DB
                                    line = "id," + line;
                                }
                            }

                            // Parentheses are removed only at the two ends of the column line.
                            // Names are lowercased and trimmed, and empty names are dropped.
                            string buf = line.Trim(new char[] { '(', ')' }).ToLower();
                            string[] colnames = buf.Split(',');
                            foreach (string colname in colnames)
                            {
                                string trimmedColname = colname.Trim();
                                if (trimmedColname.Length > 0)
                                {
                                    colnameList.Add(trimmedColname);
                                }
                            }

                            line = sr.ReadLine().Trim();
                            if (table == "system_control" || table == "system_info")
                            {
                                if (unload || generated)
                                {//last unload version has Id  as first record in empty DB
                                    line = "1," + line;
                                }
                            }
                            // colnames.Length, which counts any empty names, sets the size of the
                            // value array. A value line with more top-level fields than that makes
                            // GetValueArray throw.
                            string[] values = GetValueArray(line, colnames.Length);

                            // This reads the fourth line of each record. For program records it
                            // holds the script length parsed below; for other tables it is read
                            // and not used.
                            if (sr.Peek() > 0)//need to get next line which is length of bin and script
                            {
                                line = sr.ReadLine().Trim();
                            }

                            foreach (string value in values)
                            {
                                // Null slots (fields the line did not reach) and empty values are
                                // left out of valueList.
                                if (value != null)
                                {
                                    string trimmedValue = value.Trim();
                                    if (trimmedValue.Length > 0)
                                    {
                                        valueList.Add(trimmedValue);
                                    }
                                }
                            }

                            if (!_targetdbConnection.TableInfos.ContainsKey(table))
                            {
                                AppendLogText("skipping " + table + " ; not in target database");
                                continue;
                            }
                            // The primary keys come from the target, not the file, so every key
                            // column must also appear in the file's column line.
                            List<string> priKey = _targetdbConnection.GetPrimaryKeys(table);


                            buf = " select * from " + table;
                            DataTable dt = _targetdbConnection.CreateStaticTable(buf);
                            List<string> ColList = new List<string>();
                            // ColList limits the update to the columns GetNonPrimaryAttributes
                            // returns for the target table; other columns in the file are ignored.
                            ColList = GetNonPrimaryAttributes(dt);

                            //data values of primary keys
                            object[] pKeyvalues = new object[priKey.Count];

                            try
                            {
                                string pKeyPart = string.Empty;
                                string setPart = string.Empty;
                                // Each key value is found by its column's position in colnameList.
                                // The copy used for DataRowCollection.Contains has single quotes
                                // removed, while pKeyPart keeps the file text for SQL. For
                                // example, keys id and name with values 3 and 'abc' give id=3 and
                                // name='abc'. A key column missing from the file makes IndexOf
                                // return -1 and the indexing throw, which the catch below logs.
                                for (int loop1 = 0; loop1 < priKey.Count; loop1++)
                                {
                                    string keyColName = priKey[loop1].ToString();

                                    pKeyvalues[loop1] = valueList[colnameList.IndexOf(keyColName)].Replace("'", "");
                                    pKeyPart = pKeyPart + keyColName + "=" + valueList[colnameList.IndexOf(keyColName)];
                                    if (loop1 < (priKey.Count - 1))
                                    {
                                        pKeyPart = pKeyPart + " and ";
                                    }
                                }
                                // Builds col=value pairs from the file text as written, joined by
                                // commas; the trailing comma is trimmed after the loop.
                                for (int loop1 = 0; loop1 < colnameList.Count; loop1++)
                                {

                                    if (ColList.Contains(colnameList[loop1]))
                                    {
                                        string tempcol = colnameList[loop1].ToString();
                                        // A non-empty hrdwr_id other than the text null first
                                        // makes sure a matching hardware row exists. The appai,
                                        // appao, appdi and appdo tables use the matching sys
                                        // table, and app_detector, app_tempctl and app_pressctl
                                        // use sys_hardware. Checking cbxSysIONoLoad turns this
                                        // off. Errors from those inserts are added to errorcount.
                                        if (tempcol == "hrdwr_id" && !string.IsNullOrEmpty(valueList[loop1]) && valueList[loop1] != "null")
                                        {
                                            if ((table == "appai") || (table == "appao") || (table == "appdi") || (table == "appdo"))
                                            {
                                                if (!cbxSysIONoLoad.Checked)
                                                {
                                                    errorcount += CreateSysIO(table, valueList[loop1]);
                                                }
                                            }
                                            else if ((table == "app_detector") || (table == "app_tempctl")
                                                    || (table == "app_pressctl"))
                                            {
                                                if (!cbxSysIONoLoad.Checked)
                                                {
                                                    errorcount += CreateSysHrdwr(valueList[loop1]);
                                                }
                                            }
                                        }
                                        setPart = setPart + tempcol + "=" + valueList[loop1] + ",";
                                    }

                                }
                                setPart = setPart.TrimEnd(new char[] { ',' });

                                // The update runs only when the key already exists in the target
                                // table and there is at least one column to set; a key that is not
                                // found writes nothing for this record.
                                if (dt.Rows.Contains(pKeyvalues) && (setPart != string.Empty))
                                {
                                    buf = "update " + table + " set " + setPart + " where " + pKeyPart;
                                    string outline = buf;
                                    AppendLogText(outline);
                                }
                                else
                                {
                                    buf = string.Empty;
                                }

                                if (buf != string.Empty)
                                {
                                    _targetdbConnection.ExecuteNonQuery(buf);
                                }
                                // loadcount counts every record that reaches this point, whether
                                // or not an update ran.
                                loadcount++;
                                //update program's scode, pcode seperately
                                buf = string.Empty;

                                string scriptLine = string.Empty;
                                // Program scripts are restored only from unload or generated
                                // files; other program records get no scode or pcode update.
                                if (table == "program")
                                {
                                    if (unload || generated)
                                    {//need new format
                                        int slength = int.Parse(line);
                                        // line still holds the fourth record line, read as the
                                        // script length in characters. The buffer has 1000 chars
                                        // beyond slength because each line is counted as its
                                        // length plus one but written with two line-end chars.
                                        // Unused slots stay as zero chars and are encoded along
                                        // with the script.
                                        char[] scode = new char[slength + 1000];
                                        Byte[] bufscode = utf8.GetBytes(scode);
                                        long binIndex = slength;
                                        int index1 = 0;
                                        // Script lines are read until the counted length runs out.
                                        // Example: slength 10 with lines abc and defghi counts 4
                                        // and then 7, so reading stops after the second line,
                                        // leaving abc CRLF defghi CRLF in the buffer.
                                        while (binIndex > 0)
                                        {
                                            scriptLine = sr.ReadLine();
                                            line = scriptLine;
                                            if (scriptLine.IndexOf('\r') < 0)
                                            {
                                                scriptLine = scriptLine + (char)13; //restore CRLF
                                            }
                                            if (scriptLine.IndexOf('\n') < 0)
                                            {
                                                scriptLine = scriptLine + (char)10;
                                            }
                                            scriptLine.ToCharArray().CopyTo(scode, index1);
                                            index1 = index1 + scriptLine.Length;
                                            // The count uses the line as read, before the CR and
                                            // LF were added.
                                            binIndex = binIndex - (line.Length + 1);
                                        }
                                        bufscode = utf8.GetBytes(scode);

                                        scriptLine = sr.ReadLine();
                                        // The pcode length follows the script. The pcode itself is
                                        // read from a file with the same name and a .bin
                                        // extension. If that file is missing, pcode stays as
                                        // plength zero chars. Read may also return fewer chars
                                        // than requested, leaving the rest as zero.
                                        int plength = int.Parse(scriptLine);
                                        Byte[] bufpcode = new byte[plength];
                                        char[] pcode = new char[plength];
                                        if (plength > 0)
                                        {
                                            string filename = Path.ChangeExtension(Filename, ".bin");
                                            if (File.Exists(filename))
                                            {
                                                using (FileStream fsread = File.OpenRead(filename))
                                                using (StreamReader srread = new StreamReader(fsread))
                                                {
                                                    if (srread.Peek() > 0)
                                                    {
                                                        srread.Read(pcode, 0, plength);
                                                    }
                                                }//end read .bin
                                            }
                                            // bufpcode starts as plength zero bytes and is
                                            // replaced here by the UTF-8 encoding of the chars;
                                            // when plength is 0 it stays empty.
                                            bufpcode = utf8.GetBytes(pcode);
                                        }
                                        // Both codes are written as hex blob literals built by
                                        // ToHexString, using the same primary-key condition as the
                                        // attribute update. The statement runs only when either
                                        // length is above zero.
                                        buf = "update " + table + " set scode = x'" + ToHexString(bufscode) + "' ,pcode =x'" + ToHexString(bufpcode)
                                           + "' where " + pKeyPart;
                                        if (buf != string.Empty)
                                        { // there are scode lines
                                            if ((plength > 0) || (slength > 0))
                                            {
                                                _targetdbConnection.ExecuteNonQuery(buf);
                                            }
                                        }
                                    }
                                }
                                // Every io_backup record that gets this far without an error is
                                // marked configure = true, even when no attribute update ran.
                                if (table == "io_backup")
                                {
                                    buf = "update " + table + " set configure = true where " + pKeyPart;
                                    if (buf != string.Empty)
                                    {
                                        _targetdbConnection.ExecuteNonQuery(buf);
                                    }
                                }


                            }
                            catch (Exception exp)
                            {
                                // buf holds the last statement built before the failure, which may
                                // be empty or an earlier statement of this record. The rest of
                                // this record's work is dropped, and the loop continues with the
                                // next record.
                                string outputstr;

                                outputstr = "    Error in loading record : " + Environment.NewLine + "    " + exp.Message
                                        + Environment.NewLine + "    " + buf;

                                AppendLogText(outputstr);
                                errorcount++;
                                AppendLogText("    Converting attributes for this record is aborted.");

                            }
                        }//end if table empty

                    }//end while peek sr

                }//end using sr

            AppendLogText(" DB text load completed updating " + loadcount + " table records");
            AppendLogText("************with " + errorcount + " errors**********");

        }//end load db attribute text
        /// <summary>
        /// Makes sure sys_hardware has a row with this id, and returns 0 or 1 errors. ExecuteScalar
        /// tests whether the row is present. A PolyProviderException with the message No data
        /// return from query is taken to mean there is no row and triggers the insert. Other
        /// messages on that exception are ignored, and other exception types are not caught here.
        /// </summary>
        int CreateSysHrdwr(string hrdwrid)
        {

            int errorcount = 0;
            string strsql = " select hrdwr_id from sys_hardware where hrdwr_id = " + hrdwrid;

            try
            {
                _targetdbConnection.ExecuteScalar(strsql);
            }
            catch (Brimetia.PolyProvider.PolyProviderException exp)
            {
                if (exp.Message == "No data return from query")
                {
                    strsql = "insert into sys_hardware (hrdwr_id) values(" + hrdwrid + ")";
                    try
                    {
                        _targetdbConnection.ExecuteNonQuery(strsql);
                    }
                    catch
                    {
                        string outputstr;

                        // The log shows the lookup exception's message, not the insert's, followed
                        // by the insert that failed.
                        outputstr = "    Error in inserting record : " + Environment.NewLine + "    " + exp.Message
                                + Environment.NewLine + "    " + strsql;
                        AppendLogText(outputstr);
                        errorcount++;
                    }
                }
            }
            return errorcount;
        }

        /// <summary>
        /// Runs the same existence check and insert as CreateSysHrdwr, but on the sys table that
        /// matches an app IO table: appai to sys_ai, appao to sys_ao, appdi to sys_di and appdo to
        /// sys_do. Here any exception is caught, but only the No data return from query message
        /// leads to an insert. Returns 0, or 1 when the insert fails.
        /// </summary>
        int CreateSysIO(string table, string hrdwrid)
        {

            int errorcount = 0;
            string strsql = string.Empty;
            if (table == "appao")
            {
                table = "sys_ao";
            }
            else if (table == "appai")
            {
                table = "sys_ai";
            }
            else if (table == "appdi")
            {
                table = "sys_di";
            }
            else if (table == "appdo")
            {
                table = "sys_do";
            }

            strsql = "select hrdwr_id from " + table + " where hrdwr_id = " + hrdwrid;

            try
            {
                _targetdbConnection.ExecuteScalar(strsql);
            }
            catch (Exception exp)
            {
                if (exp.Message == "No data return from query")
                {
                    strsql = "insert into " + table + " (hrdwr_id) values(" + hrdwrid + ")";
                    try
                    {
                        _targetdbConnection.ExecuteNonQuery(strsql);
                    }
                    catch
                    {
                        string outputstr;

                        outputstr = "    Error in inserting record : " + Environment.NewLine + "    " + exp.Message
                                + Environment.NewLine + "    " + strsql;
                        AppendLogText(outputstr);
                        errorcount++;
                    }
                }
            }
            return errorcount;
        }

        /// <summary>
        /// Splits a value line on commas, except commas that fall between { and }, into an array of
        /// numvalues slots. The braces themselves are dropped; other characters, including quotes,
        /// are kept. Example: 1,{a,b},'c' with numvalues 3 gives 1, then a,b, then 'c'. Slots past
        /// the last field stay null, and an empty line leaves every slot null.
        /// </summary>
        private string[] GetValueArray(string line, int numvalues)
        {
            string[] valarray = new string[numvalues];

            StringBuilder buf = new StringBuilder(256);
            int i = 0;
            bool tokenflag = false;

            for (int k = 0; k < line.Length; k++)
            {
                string value = line.Substring(k, 1);

                if (value == "{")
                {
                    tokenflag = true;
                }

                else if (value == "}")
                {
                    tokenflag = false;
                }

                else if (value == ",")
                {
                    // A top-level comma stores the buffer in the current slot and empties it. The
                    // number of such commas must stay below numvalues, or the next write runs past
                    // the end of the array.
                    if (!tokenflag)
                    {
                        valarray[i] = buf.ToString();
                        buf = buf.Remove(0, valarray[i].Length);
                        i++;
                    }
                    else
                    {
                        buf.Append(value);
                    }
                }
                else
                {//not a }
                    buf.Append(value);
                }
                // Writing the partial buffer after every character is what stores the last field,
                // which has no comma after it.
                valarray[i] = buf.ToString();
            }
            return valarray;
        }

    }
}
