using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Brimetia.PolyProvider;
using Brimetia.Polyhedra;
using Siemens.Analyzer.GC.DBUtil;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.Analyzer.GC.DBConverter
{
    public partial class DBConverterForm : Form
    {
        private RtrdbConnection _sourcedbConnection;
        private RtrdbConnection _targetdbConnection;

        private List<TableAttributes> _preAutomaticTables = new List<TableAttributes>();
        private List<TableAttributes> _automaticTables = new List<TableAttributes>();
        private List<TableAttributes> _postAutomaticTables = new List<TableAttributes>();
        private List<TableAttributes> _customTables = new List<TableAttributes>();

        private string _sourceDBFilePath = string.Empty;
        private string _targetDBFilePath = string.Empty;
        private string _saveTargetFilePath = string.Empty;
        private string logFilePath = string.Empty;

        /// <summary>
        /// Modbus EUHI inserts and result updates, run after all other addresses are loaded.
        /// </summary>
        private List<string> euhiadds = new List<string>();
        private List<string> euhiupdates = new List<string>();

        private void AppendLogText(string text)
        {
            _txtLog.AppendText(text + "\r\n");
        }

        private void SaveLog(string path)
        {
            File.WriteAllText(path, _txtLog.Text, Encoding.UTF8);
        }

        /// <summary>
        /// Saves the converted database to the chosen file. Only a database file target is saved:
        /// it runs in a local database process (Windows only) that writes its database out on
        /// request. An analyzer keeps its own database.
        /// </summary>
        private void SaveTargetDBFile(string saveTargetDBFilePath)
        {
            if (!radioTargetDB.Checked || saveTargetDBFilePath == string.Empty)
                return;

            AppendLogText("Saving target database file: " + saveTargetDBFilePath);
            PolyParameter file = new PolyParameter("file", PolyDbType.Char);
            file.Value = saveTargetDBFilePath;
            _targetdbConnection.ExecuteNonQuery("save :file", new List<PolyParameter> { file });
        }

        /// <summary>
        /// A language file holds the text tables in the layout of a database text file: their
        /// texts replace those of the target's records.
        /// </summary>
        private void LoadLanguage(string Filename)
        {
            LoadDBTextAttributes(Filename, 0);
        }

        /// <summary>
        /// Fills attributes with those of the table that both databases hold and that are not
        /// primary keys: the foreign key attributes, or all the others.
        /// </summary>
        private void GetConvertibleAttributesFromSchema(string table, List<string> attributes, bool foreignAttribute)
        {
            List<string> targetAttributes = _targetdbConnection.GetPersistentAttributes(table);
            foreach (string attribute in _sourcedbConnection.GetPersistentAttributes(table))
            {
                if (targetAttributes.Contains(attribute) && !attributes.Contains(attribute)
                    && !_sourcedbConnection.IsPrimary(table, attribute)
                    && _sourcedbConnection.IsForeign(table, attribute) == foreignAttribute)
                {
                    attributes.Add(attribute);
                }
            }
        }

        /// <summary>
        /// Targets up to 4.99 keep every Modbus address in modbus_addmap: the rows of the source's
        /// modbus_addmap and of its result, EUHI and analyzer status tables all go there.
        /// </summary>
        private void ConvertModbusold(TableAttributes table)
        {
            List<PolyParameter> insertparams = new List<PolyParameter>();
            List<string> columnnames = new List<string>(new string[] { "ref_index", "host_tagname", "description", "data_type",
                "anlz", "application", "stream", "result", "value_type", "initvalue", "slave_address", "scale_factor", "bad_value" });
            List<string> primaryKeys = _targetdbConnection.GetPrimaryKeys("modbus_addmap");

            foreach (string name in new string[] { "modbus_addmap", "modbus_addmap_result", "modbus_addmap_euhi", "modbus_addmap_astat" })
            {
                if (!_sourcedbConnection.TableExist(name))
                    continue;

                DataTable sourcetable = _sourcedbConnection.CreateStaticTable(_sourcedbConnection.GetSelectAllSqlStatement(name));
                AppendLogText("    Total number of " + name + " records: " + sourcetable.Rows.Count);
                sourcetable.TableName = "modbus_addmap";
                foreach (DataRow row in sourcetable.Rows)
                {
                    _targetdbConnection.ExecuteNonQuery(GetInsertStatement(row, primaryKeys, columnnames, insertparams), insertparams);
                }
            }
        }

        /// <summary>
        /// Compares the tables the automatic conversion copies, record by record, on the
        /// attributes both databases hold (leaving out those the configuration lists). Each
        /// difference counts as a warning; with View compare checked, each is also logged.
        /// </summary>
        private void CompareSourceTargetContents()
        {
            _tspbProgress.Value++;
            _tsslStatus.Text = "Comparing source and target ...";
            AppendLogText("---------- Compare source and target ----------");

            foreach (TableAttributes conversionTable in _automaticTables)
            {
                string table = conversionTable.TableName;
                List<string> primaryKeys = _targetdbConnection.GetPrimaryKeys(table);
                List<string> attributes = new List<string>();
                GetConvertibleAttributesFromSchema(table, attributes, false);
                GetConvertibleAttributesFromSchema(table, attributes, true);
                attributes.RemoveAll(attr => conversionTable.Attributes.Contains(attr));

                List<string> selected = new List<string>(primaryKeys);
                selected.AddRange(attributes);
                string query = GetSelectStatement(table, selected);
                DataTable sourceTable = _sourcedbConnection.CreateStaticTable(query);
                DataTable targetTable = _targetdbConnection.CreateStaticTable(query);

                int differences = 0;
                foreach (DataRow sourceRow in sourceTable.Rows)
                {
                    object[] primaryKey = new object[primaryKeys.Count];
                    for (int k = 0; k < primaryKeys.Count; k++)
                    {
                        primaryKey[k] = primaryKeys[k] == "hrdwr_id" ? ConvertHardwareID(sourceRow[primaryKeys[k]].ToString()) : sourceRow[primaryKeys[k]];
                    }
                    string record = table + " (" + string.Join(", ", Array.ConvertAll(primaryKey, k => k.ToString())) + ")";

                    DataRow targetRow = targetTable.Rows.Find(primaryKey);
                    if (targetRow == null)
                    {
                        differences++;
                        if (_cbxViewCompare.Checked)
                            AppendLogText("    " + record + ": not in the target");
                        continue;
                    }

                    foreach (string attribute in attributes)
                    {
                        string sourceValue = ToCompareText(sourceRow[attribute]);
                        string targetValue = ToCompareText(targetRow[attribute]);
                        if (sourceValue != targetValue)
                        {
                            differences++;
                            if (_cbxViewCompare.Checked)
                                AppendLogText("    " + record + ": " + attribute + " is '" + targetValue + "', in the source '" + sourceValue + "'");
                        }
                    }
                }

                if (differences > 0)
                {
                    AppendLogText("    " + table + ": " + differences + " difference(s) between source and target");
                    _conversionWarningCount += differences;
                }
            }
        }

        private static string ToCompareText(object value)
        {
            byte[] bytes = value as byte[];
            return bytes != null ? ToHexString(bytes) : value.ToString();
        }

        /// <summary>
        /// Writes the source's tables (those of the selected table groups, or all its persistent
        /// ones) to the text file in the layout that the text load reads: per record the table,
        /// its attributes, its values and a separator. With an application selected, only that
        /// application's records of tables holding application_id are written.
        /// </summary>
        private void UnLoadDBText()
        {
            List<string> tables = new List<string>(_selectedTables);
            if (tables.Count == 0)
            {
                foreach (KeyValuePair<string, TableInfo> tableInfo in _sourcedbConnection.TableInfos)
                {
                    if (tableInfo.Value.Persistence)
                        tables.Add(tableInfo.Key);
                }
            }

            object application = null;
            if (_selectedapp >= 0)
                application = int.Parse(_lbxapplications.Items[_selectedapp].ToString().Split(':')[0], CultureInfo.InvariantCulture);

            using (StreamWriter sw = new StreamWriter(_saveTargetFilePath, false, new UTF8Encoding(false)))
            {
                AppendLogText("   Database text unload (DBConverter " + label9.Text + "): " + _saveTargetFilePath);
                sw.WriteLine(_sourcedbConnection.DbVersion + " dbconverter " + DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss", DateTimeFormatInfo.InvariantInfo));

                foreach (string table in tables)
                {
                    if (!_sourcedbConnection.TableExist(table))
                        continue;

                    List<string> attributes = _sourcedbConnection.GetPersistentAttributes(table);
                    DataTable dt = _sourcedbConnection.CreateStaticTable(GetSelectStatement(table, attributes));
                    int count = 0;
                    foreach (DataRow row in dt.Rows)
                    {
                        if (application != null && dt.Columns.Contains("application_id") && !application.Equals(row["application_id"]))
                            continue;

                        string[] values = new string[attributes.Count];
                        for (int i = 0; i < attributes.Count; i++)
                        {
                            values[i] = ToTextValue(row[attributes[i]]);
                            // The load splits a serial_settings record at each "}": every value is in braces.
                            if (table == "serial_settings" && !values[i].EndsWith("}"))
                                values[i] = "{" + values[i] + "}";
                        }

                        sw.WriteLine(table);
                        sw.WriteLine("(" + string.Join(",", attributes.ToArray()) + ")");
                        sw.WriteLine(string.Join(",", values));
                        sw.WriteLine("***");
                        count++;
                    }
                    AppendLogText("    " + table + ": " + count + " records");
                }
            }
            AppendLogText("Database text unload complete");
        }

        /// <summary>
        /// A value as the text load puts it into its SQL: null, a quoted string in braces (so that
        /// commas stay inside it), a date in the database's format, an invariant number or hex
        /// binary.
        /// </summary>
        private static string ToTextValue(object value)
        {
            if (value == null || value == DBNull.Value)
                return "null";
            if (value is string)
                return "{'" + ((string)value).Replace("'", "''") + "'}";
            if (value is bool)
                return (bool)value ? "true" : "false";
            if (value is DateTime)
                return "'" + ((DateTime)value).ToString("dd-MMM-yyyy HH:mm:ss.fff", DateTimeFormatInfo.InvariantInfo) + "'";
            if (value is double || value is float)
                return ToInvariantFloatString(value);
            if (value is byte[])
                return "x'" + ToHexString((byte[])value) + "'";
            return System.Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A number as SQL text in the invariant culture; a string is read as the current culture
        /// prints a number. An empty string when it is none.
        /// </summary>
        private static string ToInvariantFloatString(object value)
        {
            string text = value as string;
            double number;
            if (text != null)
                return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number) ? MathEx.RoundToInvariantFloatString(number) : string.Empty;
            return MathEx.RoundToInvariantFloatString(value);
        }

        private static string ToHexString(byte[] bytes)
        {
            return BitConverter.ToString(bytes).Replace("-", string.Empty);
        }
    }
}
