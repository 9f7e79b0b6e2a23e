/*
 * Loads primary-key rows from .gdb text load files into the target database, reads the
 * ConversionTables.cfg plan that sorts tables into pre-automatic, automatic, post-automatic and
 * custom lists, and builds the SQL text used to copy rows between the source and target
 * connections. LoadDBTextPK walks the text file one table record at a time, using
 * GetSelectStatement and ToSqlLiteral to find and insert missing keys. GetInsertStatement and
 * GetUpdateStatement turn a DataRow into SQL text, pass hardware-id columns through
 * ConvertHardwareID, and collect binary values as PolyParameters in a list the caller supplies.
 * All of these methods share the form's _sourcedbConnection and _targetdbConnection and read
 * option checkboxes, so both connections and their TableInfos must be set up first.
 */
using System;
using System.Globalization;
using System.Text;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;

using Siemens.MelveTra.GC.DbAccess;
using Brimetia.PolyProvider;
using Brimetia.Polyhedra;

using Siemens.Analyzer.GC.DBUtil;
using Siemens.MelveTra.GC.DbFileLoader;

namespace Siemens.Analyzer.GC.DBConverter
{
	public partial class DBConverterForm : System.Windows.Forms.Form
	{
		#region New PK load for .gdb text load files
		/// <summary>
		/// Returns the number of errors met while loading, or -1 when the file header names no
		/// known file kind. A missing file returns 0 after logging the completion line. Each record
		/// is a table-name line, a parenthesised column-name line, a values line and one trailing
		/// line. Only the primary-key columns of each record are inserted, and only when that key
		/// is not yet in the target table.
		/// </summary>
		private int LoadDBTextPK(string Filename)
		{
            // These three flags are set from the first non-comment line of the file and decide
            // whether the file is accepted and how system_control, system_info and program records
            // are read.
            bool deleteAppsGenerated = false;
            bool deleteAppsUnloaded = false;
            bool deleteAppsDBConverter = false;

			// Errors is the return value; tableA counts the records that got through the insert
			// step without an exception, whether or not a row was actually inserted.
			int Errors = 0;
            int tableA = 0;

			string selStmt = String.Empty;
			string line = String.Empty;

			if (File.Exists(Filename) == true)
			{
                // The delete runs before the file is opened, so applications are removed even when
                // the header later turns out to be invalid and -1 is returned.
                if (cbxDeleteApps.Checked)
                {
                    selStmt = "delete from application";
                    try
                    {
                        _targetdbConnection.ExecuteNonQuery(selStmt);
                        string ss = "  Deleting applications..";
                        AppendLogText(ss);
                    }
                    catch 
                    {
                        string ss = "  Error Deleting applications..";
                        AppendLogText(ss);
                        Errors++;
                    }
                }

                using (FileStream fs = File.OpenRead(Filename))
                using (StreamReader sr = new StreamReader(fs, Encoding.UTF8))
                {
                    // Peek is greater than zero only when there is a character to read, so an
                    // empty file skips the header check and the record loop.
                    if (sr.Peek() > 0)
                    {
                        //Check record of the header of this file
                        //skip the comments

                        string nextRecord = sr.ReadLine().Trim();
                        
                        // Leading blank lines and lines starting with "--" or "//" are skipped
                        // until the header line is reached.
                        while (nextRecord.Length == 0 || nextRecord.StartsWith("--") || nextRecord.StartsWith("//"))
                            nextRecord = sr.ReadLine().Trim();

                        // The header is matched case-insensitively by substring. For example,
                        // "4.600 unloaded" sets only deleteAppsUnloaded, while a header containing
                        // none of the three words is rejected.
                        deleteAppsGenerated = nextRecord.ToLower().Contains("generated");
                        deleteAppsUnloaded = nextRecord.ToLower().Contains("unload");
                        deleteAppsDBConverter = nextRecord.ToLower().Contains("dbconverter");
                        if (!(deleteAppsGenerated || deleteAppsUnloaded || deleteAppsDBConverter))
                        {
                            MessageBox.Show("Invalid File Type; Reselect source file");

                            // -1 is kept apart from an error count so the caller can tell a
                            // rejected file from a load that had zero errors.
                            return -1;
                        }

                        // The header's first five characters must parse as an invariant-culture
                        // number, otherwise an exception leaves this method.
                        Single currVersion = Single.Parse(nextRecord.Substring(0, 5), NumberFormatInfo.InvariantInfo);
                    }

                    // Each pass reads one table record. Fresh attribute and value lists are made
                    // on every pass so values never carry over from one table to the next.
                    while (sr.Peek() >= 0)
                    {
						List<string> attributeArray = new List<string>();
						List<string> valueArray = new List<string>();

						// The table name is lower-cased so it matches the lower-case names tested
						// below and the keys of TableInfos.
						line = sr.ReadLine().Trim().ToLower();
						// Empty lines and "***" lines between records are skipped without reading
						// any further lines.
						if (line != String.Empty && line != "***")
						{
							// read blank and/or comment lines
							while (line.StartsWith("--") || line.StartsWith("//")
								||	line == String.Empty)
								line = sr.ReadLine().Trim().ToLower();
						
							// The column-name line is read without lower-casing here; it is
							// lower-cased after the parentheses are trimmed.
							string header = sr.ReadLine().Trim();
                            // In generated and unloaded files the system_control and system_info
                            // records carry no id column, so "id" is added here and the value 1 is
                            // added to the values line below. This keeps both lists aligned.
                            if (line == "system_control" || line == "system_info")
                            {
                                if ((deleteAppsUnloaded) || (deleteAppsGenerated))
                                {
                                    header = "id," + header;
                                }
                            }

                            // Column names may be separated by spaces, tabs or commas, and empty
                            // pieces are dropped. For example, "(hrdwr_id, name)" gives hrdwr_id
                            // and name.
                            string[] headerList = header.Trim(new char[] { '(', ')' }).ToLower().Split(new char[] { ' ', '\t', ',' });
							foreach (string attribute in headerList)
							{
								string attr = attribute.Trim();
								if (attr.Length > 0)
									attributeArray.Add(attr);
							}

							string values = sr.ReadLine().Trim();
                            if (line == "system_control" || line == "system_info")
                            {
                                if ((deleteAppsUnloaded) || (deleteAppsGenerated))
                                {
                                    values = "1," + values;
                                }
                            }

                            // Only outer parentheses are removed, so parentheses inside a value
                            // survive.
                            values = values.Trim(new char[] { '(', ')' });

							// Values are split on tabs and commas only, so a value containing
							// spaces stays whole.
							string[] valuesList = values.Split(new char[] { '\t', ',' });
							// serial_settings values are brace-delimited and may contain commas,
							// so they are split on tabs and closing braces instead. At least three
							// pieces are needed for the indexes used here, and empty pieces are
							// kept.
							if (line == "serial_settings")
							{
								string[] sVals = values.Trim(new char[] { '(', ')', '{' }).Split(new char[] { '\t', '}' });
								sVals[1] = sVals[1].TrimStart(new char[] { ',' });
								sVals[1] = sVals[1].TrimEnd(new char[] { '}' });
								sVals[2] = sVals[2].TrimStart(new char[] { ',' });
								foreach (string val in sVals)
									valueArray.Add(val);
							}
							else
							{
								foreach (string value in valuesList)
								{
									string val = value.Trim();
									if (val.Length > 0)
									{
										// Every opening brace is removed wherever it occurs, and
										// closing braces are trimmed from the end. For example,
										// "{abc}" becomes "abc".
										while (val.Contains("{"))
											val = val.Substring(0,val.IndexOf("{")) + val.Substring(val.IndexOf("{")+1);
										while (val.Contains("}"))
											val = val.TrimEnd(new char[] { '}' });
										valueArray.Add(val);
									}
								}
							}

							// The line after the values is always consumed. For program records it
							// holds the blob length that is parsed further down.
							if (sr.Peek() > 0)
								header = sr.ReadLine().Trim();

							// make sure the table exist only the first time
							if (_targetdbConnection.TableInfos.ContainsKey(line) == false)
							{
								// A table that the target database does not know is logged and
								// counted as an error. Its lines are already consumed, so the loop
								// resumes at the next table name.
								string s = "    Error in converting table : " + line;
								AppendLogText(s);
								Errors++;
								continue;
							}

							// The key column names taken from the target drive the existence check
							// and the insert, so a key column missing from the file's column list
							// makes IndexOf return -1 and the lookup throw.
							List<string> primaryKeyList = _targetdbConnection.GetPrimaryKeys(line);

							// The select reads only the key columns. For table sys_io with key
							// hrdwr_id it gives "select hrdwr_id from sys_io".
							selStmt = this.GetSelectStatement(line, primaryKeyList);

							object[] primaryKeyValues = new object[primaryKeyList.Count];
							List<PolyParameter> parameterList = new List<PolyParameter>();

							// The key snapshot is read again for every record, so a key inserted
							// by an earlier record of the same table is seen and not inserted
							// twice.
							DataTable targetDataTable = _targetdbConnection.CreateStaticTable(selStmt);

                            // With the option checked, hardware and I/O tables are not loaded at
                            // all. Application rows that point at hardware are then kept only when
                            // a matching row already exists in the target.
                            if (cbxSysIONoLoad.Checked)
                            {
                                if (line == "sys_hardware" ||
                                    line == "sys_io" ||
                                    line == "sys_ai" || line == "sys_adh_ai" || line == "sys_dvi_ai" || line == "sys_sne_ai" || line == "sys_rem_ai" ||
                                    line == "sys_di" || line == "sys_adh_di" || line == "sys_dvi_di" || line == "sys_sne_di" || line == "sys_rem_di" ||
                                    line == "sys_ao" || line == "sys_adh_ao" || line == "sys_dvi_ao" || line == "sys_sne_ao" || line == "sys_rem_ao" ||
                                    line == "sys_do" || line == "sys_adh_do" || line == "sys_dvi_do" || line == "sys_sne_do" || line == "sys_rem_do")
                                {
                                    AppendLogText("...Sys_IO Skipping " + line + " " + valuesList[0]);
                                    continue;
                                }

                                // skip for app_detector, app_pressctl, app_tempctl that does not have corresponding sys_hardware
                                if (line == "app_detector" || line == "app_pressctl" || line == "app_tempctl")
                                {
                                    // The record must include an hrdwr_id column. Quotes are
                                    // stripped before the value is put into the lookup query.
                                    string hrdwr_id = valueArray[attributeArray.IndexOf("hrdwr_id")];
                                    string Sel = "select hrdwr_id from sys_hardware where hrdwr_id = '" + hrdwr_id.Replace("'", "") + "'";
                                    DataTable dtHdw = _targetdbConnection.CreateStaticTable(Sel);
                                    if (dtHdw.Rows.Count == 0)
                                    {
                                        AppendLogText("...Skipping " + line + " " + hrdwr_id + " Missing sys_hardware");
                                        Errors++;
                                        continue;
                                    }
                                }
                                // skip for AppAI, AppAO, AppDI and AppDO that does not have corresponding sys_io
                                if (line == "appai" || line == "appao" || line == "appdi" || line == "appdo")
                                {
                                    // Same check as above, but against sys_io for the application
                                    // analog and digital I/O tables.
                                    string hrdwr_id = valueArray[attributeArray.IndexOf("hrdwr_id")];
                                    string Sel = "select hrdwr_id from sys_io where hrdwr_id = '" + hrdwr_id.Replace("'", "") + "'";
                                    DataTable dtHdw = _targetdbConnection.CreateStaticTable(Sel);
                                    if (dtHdw.Rows.Count == 0)
                                    {
                                        AppendLogText("...Skipping " + line + " " + hrdwr_id + " Missing sys_io");
                                        Errors++;
                                        continue;
                                    }
                                }
                            }

							// Exceptions inside this block are logged with the statement being
							// built and counted, and the loop goes on with the next record.
							try
							{
								// if table name equals 'program' then skkip the blob record
								if (line == "program")
								{
									// The blob text spans several lines. Each line's length plus
									// one for its line break is subtracted until the declared
									// length is used up. For example, with length 100 and lines of
									// 60 and 39 characters: 100-61=39, then 39-40=-1, so the loop
									// stops. The line after that is parsed as a number.
									if ((deleteAppsUnloaded) || (deleteAppsGenerated))
									{
										int blobLength = int.Parse(header);
										StringBuilder sbBlob = new StringBuilder(blobLength);
										int lineLength = blobLength;
										while (lineLength > 0)
										{
											header = sr.ReadLine();
											lineLength -= header.Length + 1;
										}
										header = sr.ReadLine();
										blobLength = int.Parse(header);
									}
								}

								// pk collects the key column names and attr the matching SQL
								// literals, in the same order, so the insert's columns and values
								// line up.
								string pk = String.Empty;
								string attr = String.Empty;
								for (int i = 0; i < primaryKeyList.Count; i++)
								{
									string token = primaryKeyList[i].ToString();
									pk = pk + primaryKeyList[i].ToString() + ",";
									// Quote-stripped raw values go into primaryKeyValues for the
									// Rows.Contains lookup, while ToSqlLiteral gives the quoted or
									// numeric form for the SQL text.
									primaryKeyValues[i] = valueArray[attributeArray.IndexOf(token)].Replace("'", "");
									attr = attr + ToSqlLiteral(targetDataTable.Columns[token], valueArray[attributeArray.IndexOf(token)]) + ",";
								}
								attr = attr.TrimEnd(new char[] { ',' });
								pk = pk.TrimEnd(new char[] { ',' });

								if (!(targetDataTable.Rows.Contains(primaryKeyValues)))
								{
                                    // For a target below version 5.0, a sys_ai, sys_ao, sys_di or
                                    // sys_do key such as "0:3-1" is inserted as "11:3-1" with only
                                    // hrdwr_id set. Any other key columns are left out of that
                                    // insert.
                                    if ((line == "sys_ai" || line == "sys_ao" || line == "sys_di" || line == "sys_do") && (primaryKeyValues[0].ToString().Substring(0, 2) == "0:" && primaryKeyValues[0].ToString().Contains("-") && float.Parse(_targetdbConnection.DbVersion, NumberFormatInfo.InvariantInfo) < 5.0))
                                        selStmt = "insert into " + line + " (hrdwr_id) values('11:" + primaryKeyValues[0].ToString().Substring(2) + "')";
                                    else
                                        selStmt = "insert into " + line + "(" + pk + ") values(" + attr + ")";
                                }

								// When the key already exists, selStmt still holds the select from
								// above, so the repeated Contains test is what keeps that text
								// from being executed.
								if (selStmt != String.Empty)
                                    if (!(targetDataTable.Rows.Contains(primaryKeyValues)))
					 					_targetdbConnection.ExecuteNonQuery(selStmt, parameterList);
								tableA++;
							}
							catch (Exception e)
							{
								// The message includes the statement text being built, which is
								// the select statement when the failure happened before an insert
								// was composed.
								string s = "    Error in converting record : " + Environment.NewLine +
								"    " + e.Message + Environment.NewLine +
								"    " + selStmt;
								AppendLogText(s);
								Errors++;
								AppendLogText("    Converting primary attributes for this record is aborted.");
							}

						} // end of this record, read next line for next table
					} // end of this file
                }
            }

            // The count reported here is tableA, the records that reached the end of the insert
            // step, not the rows actually inserted.
            AppendLogText(" DB text load completed inserting " + tableA + " table primary keys");

			return Errors;
		}
		#endregion

		#region Automatic Conversion
		/// <summary>
		/// Rebuilds the four table lists from ConversionTables.cfg in the application's startup
		/// folder and returns true when the file exists. When it does not, the lists keep their old
		/// contents and false is returned.
		/// </summary>
		bool ReadConversionConfig()
		{
			bool rtn = false;
			string filename = System.Windows.Forms.Application.StartupPath + "\\ConversionTables.cfg";

			if (File.Exists(filename) == true)
			{
				using (FileStream fs = File.OpenRead(filename))
				using (StreamReader sr = new StreamReader(fs, Encoding.UTF8))
				{
					// The table name sets of both databases decide which configured tables are
					// kept. Names are used exactly as written in the file.
					Dictionary<string, TableInfo> sourceTableInfos = _sourcedbConnection.TableInfos;
					Dictionary<string, TableInfo> targetTableInfos = _targetdbConnection.TableInfos;
					this._preAutomaticTables.Clear();
					this._automaticTables.Clear();
					this._postAutomaticTables.Clear();
					this._customTables.Clear();

					while (sr.Peek() >= 0)
					{
						// Lines starting with "/" are comments. Lines starting with "(" are
						// attribute lists that AddTableAttributes did not consume, such as those
						// after a skipped or repeated table name, so they are skipped.
						string record = sr.ReadLine().Trim();
						// skip comment and attribute records and empty records
						if (record.Length == 0 || record.StartsWith("/") || record.StartsWith("("))
							continue;

						// ***<table_name> - identify post automatic conversion tables
						string table = record;
						// The prefixes must be tested from longest to shortest, because "***name"
						// also starts with "**" and "*" and would otherwise land in the wrong
						// list.
						if (table.StartsWith("***"))
						{
							table = table.Substring(3);
							// skip if the table does not exist in the source database
							if (!sourceTableInfos.ContainsKey(table))
								continue;
							// skip if the table does not exist in the target database
							if (!targetTableInfos.ContainsKey(table))
								continue;
							// skip if the table is not persistence
							if (targetTableInfos[table].Persistence == false)
								continue;

							// Keys match only when the counts are equal and every source key name
							// is in the target list. For example, (a, b) against (b, a) matches,
							// and (a, b) against (a, c) is skipped.
							List<string> sourcePK = _sourcedbConnection.GetPrimaryKeys(table);
							List<string> targetPK = _targetdbConnection.GetPrimaryKeys(table);

							// skip if the source and target primary keys do not match
							if (sourcePK.Count != targetPK.Count ||
								sourcePK.TrueForAll(pk => targetPK.Contains(pk)) == false)
								continue;

							// Only the first entry for a table is kept. A repeated name's
							// attribute line is then skipped as an orphan by the "(" rule.
							if (this._postAutomaticTables.Exists(ct => ct.TableName == table) == false)
								this.AddTableAttributes(this._postAutomaticTables, table, sr);
						}

						// **<table_name> - identify pre automatic conversion tables
						else if (table.StartsWith("**"))
						{
							table = table.Substring(2);
							// skip if the table does not exist in the source database
							if (!sourceTableInfos.ContainsKey(table))
								continue;
							// skip if the table does not exist in the target database
							if (!targetTableInfos.ContainsKey(table))
								continue;
							// skip if the table is not persistence
							if (targetTableInfos[table].Persistence == false)
								continue;

							List<string> sourcePK = _sourcedbConnection.GetPrimaryKeys(table);
							List<string> targetPK = _targetdbConnection.GetPrimaryKeys(table);

							// skip if the source and target primary keys do not match
							if (sourcePK.Count != targetPK.Count ||
								sourcePK.TrueForAll(pk => targetPK.Contains(pk)) == false)
								continue;

							if (this._preAutomaticTables.Exists(ct => ct.TableName == table) == false)
								this.AddTableAttributes(this._preAutomaticTables, table, sr);
						}


						// *<table_name> - custom tables
						else if (table.StartsWith("*"))
						{
							table = table.Substring(1);
							// Custom tables only need to exist in one of the two databases, and
							// their keys and persistence are not checked.
							if (!sourceTableInfos.ContainsKey(table) && !targetTableInfos.ContainsKey(table))
								continue;

							if (this._customTables.Exists(ct => ct.TableName == table) == false)
								this.AddTableAttributes(this._customTables, table, sr);
						}

						// <table_name> 
						else
						{
							// skip if the table does not exist in the source database
							if (!sourceTableInfos.ContainsKey(table))
								continue;
							// skip if the table does not exist in the target database
							if (!targetTableInfos.ContainsKey(table))
								continue;
							// skip if the table is not persistence
							if (targetTableInfos[table].Persistence == false)
								continue;

							List<string> sourcePK = _sourcedbConnection.GetPrimaryKeys(table);
							List<string> targetPK = _targetdbConnection.GetPrimaryKeys(table);

							// skip if the source and target primary keys do not match
							if (sourcePK.Count != targetPK.Count ||
								sourcePK.TrueForAll(pk => targetPK.Contains(pk)) == false)
								continue;

							if (this._automaticTables.Exists(ct => ct.TableName == table) == false)
								this.AddTableAttributes(this._automaticTables, table, sr);
						}
					}
				}

				// true only means the file was read; it says nothing about whether any table was
				// accepted.
				rtn = true;
			}

			return rtn;
		}

		private void AddTableAttributes(List<TableAttributes> tableAttributes, string table, StreamReader sr)
		{
			// The entry is added before its attribute line is read, so a table with no following
			// "(...)" line gets an empty attribute list.
			TableAttributes ctItem = new TableAttributes(table);
			tableAttributes.Add(ctItem);
			// read next record for attributes
			while (sr.Peek() == ' ' || sr.Peek() == '\t')
				sr.Read();
			// Leading spaces and tabs are consumed first. The next line is taken as attributes
			// only when it begins with "(", otherwise it is left for the caller's loop.
			if (sr.Peek() == '(')
			{
				string record = sr.ReadLine().Trim();
				if (record.StartsWith("("))
				{
					string[] attributes = record.Trim(new char[] { '(', ')' }).Split(new char[] { ' ', '\t', ',' });
					foreach (string attribute in attributes)
					{
						string attr = attribute.Trim();
						if (attr.Length > 0)
							ctItem.Attributes.Add(attr);
					}
				}
			}
		}

		/// <summary>
		/// Adds the group both to the given list and to the _lvTables list view.
		/// </summary>
		private void AddGroupTables(List<GroupTables> groupTables, string group, StreamReader sr)
		{
			GroupTables gtItem = new GroupTables(group);
			groupTables.Add(gtItem);
			this._lvTables.Items.Add(group);

			// read next record for tables
			if (sr.Peek() >= 0)
			{
				// Unlike AddTableAttributes, the next line is always consumed as the table list,
				// with no check for a leading parenthesis.
				string record = sr.ReadLine().Trim();
				string[] tables = record.Trim(new char[] { '(', ')' }).Split(new char[] { ' ', '\t', ',' });
				foreach (string table in tables)
				{
					string tbl = table.Trim();
					if (tbl.Length > 0)
						gtItem.Tables.Add(tbl);
				}
			}
		}

		List<string> GetForeignTablesOfSharedPrimaryForeignKeys(List<TableAttributes> tables)
		{
			List<string> foreignTables = new List<string>();

			foreach (TableAttributes tableAttributes in tables)
			{
				// For each table, the key columns that are also foreign keys in the source
				// database lead to their referenced table. Each such table name is added once.
				List<string> primaryKeys = _sourcedbConnection.GetPrimaryKeys(tableAttributes.TableName);
				List<string> foreignKeys = _sourcedbConnection.GetForeignKeys(tableAttributes.TableName);
				// if we find a key used as both primary and foreign key
				List<string> sharedKeys = foreignKeys.FindAll(fk => primaryKeys.Contains(fk));
				foreach (string sharedKey in sharedKeys)
				{
					// The same referenced table reached from several tables or keys is added once,
					// so the result has no duplicates.
					string pftableName = _sourcedbConnection.GetForeignTableName(tableAttributes.TableName, sharedKey);
					if (foreignTables.Contains(pftableName) == false)
						foreignTables.Add(pftableName);
				}
			}

			return foreignTables;
		}

		List<string> GetTablesOfIndependentForeignKeys(List<TableAttributes> tables)
		{
			List<string> UserArea_Tables = new List<string>();

			foreach (TableAttributes tableAttributes in tables)
			{
				// A table is collected when at least one of its foreign keys is not part of its
				// primary key, judged on the source database.
				List<string> primaryKeys = _sourcedbConnection.GetPrimaryKeys(tableAttributes.TableName);
				List<string> foreignKeys = _sourcedbConnection.GetForeignKeys(tableAttributes.TableName);
				// if we find a foreign key used as independent key
				if (foreignKeys.Exists(fk => !primaryKeys.Contains(fk)) == true)
					UserArea_Tables.Add(tableAttributes.TableName);
			}
			return UserArea_Tables;
		}

		/// <summary>
		/// Builds the SQL form of a value read from a text load file. Single quotes are always
		/// stripped.
		/// </summary>
		private static string ToSqlLiteral(DataColumn column, string value)
		{
			string text = value.Replace("'", "");
			// A null column, which can happen when the column name is unknown, is treated like
			// text and quoted.
			if (column == null || column.DataType == typeof(string) || column.DataType == typeof(DateTime))
				return "'" + text + "'";
			double number;
			// Any other type must parse as an invariant-culture number. For example, "12.5" is
			// returned unquoted, while "abc" throws a FormatException that LoadDBTextPK catches
			// and counts as a record error.
			if (!double.TryParse(text, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out number))
				throw new FormatException("Invalid numeric value: " + value);
			return text;
		}

		/// <summary>
		/// Builds a select over the given columns. The list must hold at least one name, since
		/// attributes[0] is read without a check.
		/// </summary>
		private string GetSelectStatement(string table, List<string> attributes)
		{
			int iStatementLength = 4096;
			StringBuilder sbStatement = new StringBuilder(iStatementLength);
			sbStatement.Append("select " + attributes[0]);
			for (int i = 1; i < attributes.Count; i++)
				sbStatement.Append(", " + attributes[i]);
			sbStatement.Append(" from " + table);
			return sbStatement.ToString();
		}

		/// <summary>
		/// Rewrites a hardware id prefix according to the two SNE checkboxes and the database
		/// versions. Null ids and ids shorter than three characters are returned unchanged.
		/// </summary>
		private string ConvertHardwareID(string oldid)
		{
			string newid = oldid;

            if (oldid == null || oldid.Length < 3) return oldid;
            else
            {
                // With neither box checked, an id such as "0:3-1" becomes "11:3-1" only when the
                // target version is below 5.0 and the source version is above 4.9.
                if (_cbxemSNE.Checked == false && _cbxNoemSNE.Checked == false)
                {
                    if (oldid.Substring(0, 2) == "0:" && oldid.Contains("-") && 
                        float.Parse(_targetdbConnection.DbVersion, NumberFormatInfo.InvariantInfo) < 5.0 && 
                        float.Parse(_sourcedbConnection.DbVersion, NumberFormatInfo.InvariantInfo) > 4.9)           // converting to 4.6 needs to know the version of source database of 4.5 or 4.6
                        newid = "11:" + oldid.ToString().Substring(2);
                }
                else if (_cbxemSNE.Checked == true)
                {
                    // With _cbxemSNE checked, the "11:" and "10:" prefixes become "0:". For
                    // example, "11:3-1" becomes "0:3-1".
                    if (oldid.ToString().Substring(0, 3) == "11:" || oldid.ToString().Substring(0,3) == "10:")
                        newid = "0:" + oldid.ToString().Substring(3);
                }
                else if (_cbxNoemSNE.Checked == true)
                {
                    // With _cbxNoemSNE checked, "0:3-1" becomes "11:3-1". Ids starting "0:0" or
                    // containing ":5-7" are left as they are.
                    if (oldid.ToString().Substring(0, 2) == "0:" && oldid.ToString().Substring(0, 3) != "0:0" && !oldid.ToString().Contains(":5-7"))
                        newid = "11:" + oldid.ToString().Substring(2);
                }
            }
			return newid;
		}

		/// <summary>
		/// Column order is the key columns first, then the non-key attributes in list order, and
		/// the values follow the same order. For example, keys [hrdwr_id] and attributes [hrdwr_id,
		/// name] give "insert into t (hrdwr_id, name) values ('…', '…')". Binary values are added
		/// to parameters, so the caller must execute the text with that list.
		/// </summary>
		private string GetInsertStatement(DataRow dataRow, List<string> primaryKeys, List<string> attributes, List<PolyParameter> parameters)
		{
			int iStatementLength = 65535;
			StringBuilder sbStatement = new StringBuilder(iStatementLength);
			sbStatement.Append("insert into " + dataRow.Table.TableName + " (");
			for (int i=0;i<primaryKeys.Count;i++)
			{
				if (i > 0)
					sbStatement.Append(", ");
				sbStatement.Append(primaryKeys[i]);
			}
			for (int i=0;i<attributes.Count;i++)
			{
				// Attributes that are also key columns are skipped so no column is listed twice.
				if (!primaryKeys.Contains(attributes[i]))
				{
					sbStatement.Append(", ");
					sbStatement.Append(attributes[i]);
				}
			}
			sbStatement.Append(") values (");
			string value = String.Empty;

			DateTimeFormatInfo dtInfo = DateTimeFormatInfo.InvariantInfo;

			for (int i=0;i<primaryKeys.Count;i++)
			{
				if (i > 0)
					sbStatement.Append(", ");
				DataColumn dcPrimary = dataRow.Table.Columns[primaryKeys[i]];
				// String and DateTime keys are quoted. Other key types are written bare.
				if (dcPrimary.DataType == Type.GetType("System.String")
					|| dcPrimary.DataType == Type.GetType("System.DateTime"))
					sbStatement.Append("'");
				if (dcPrimary.DataType == Type.GetType("System.DateTime"))
				{
					DateTime dt = (DateTime) dataRow[primaryKeys[i]];
					// Dates are written in the invariant "dd-MMM-yyyy HH:mm:ss.fff" form, so the
					// month is an English abbreviation on every machine.
					value = dt.ToString("dd-MMM-yyyy HH:mm:ss.fff", dtInfo);
				}
				else
				{
					value = dataRow[primaryKeys[i]].ToString().Replace("'", "");
					// For hrdwr_id, warning_do and fault_do keys, the converted id replaces the
					// quote-stripped value.
					if (dcPrimary.ColumnName == "hrdwr_id" || dcPrimary.ColumnName == "warning_do" || dcPrimary.ColumnName == "fault_do") 
						value = ConvertHardwareID(dataRow[primaryKeys[i]].ToString());
					
				}
				sbStatement.Append(value);
				if (dcPrimary.DataType == Type.GetType("System.String")
					|| dcPrimary.DataType == Type.GetType("System.DateTime"))
					sbStatement.Append("'");
			}
			for (int i=0;i<attributes.Count;i++)
			{
				if (!primaryKeys.Contains(attributes[i]))
				{
					sbStatement.Append(", ");
					DataColumn dc = dataRow.Table.Columns[attributes[i]];
					switch (dc.DataType.ToString())
					{
						case "System.String":
						case "System.DateTime":
							// A null text or date value is written as the unquoted word null.
							// Dates are reformatted, and hardware-id columns are passed through
							// ConvertHardwareID.
							if (dataRow.IsNull(attributes[i]) == true)
								value = null;
							else
								value = dataRow[attributes[i]].ToString().Replace("'", "");
							if (value != null && value != String.Empty
								&& dc.DataType == Type.GetType("System.DateTime"))
							{
								DateTime dt = (DateTime) dataRow[attributes[i]];
								value = dt.ToString("dd-MMM-yyyy HH:mm:ss.fff", dtInfo);
							}
							else if (dc.ColumnName == "hrdwr_id" || dc.ColumnName == "warning_do" || dc.ColumnName == "fault_do")
								value = ConvertHardwareID(value);
							
							if (value == null)
								sbStatement.Append("null");
							else
								sbStatement.Append("'" + value + "'");
							break;
						case "System.Byte[]":
							byte[] buf = dataRow[attributes[i]] as byte[];
							if (buf == null)
							{
								sbStatement.Append("null");
								break;
							}
							// The bytes are not written into the SQL text. A placeholder naming
							// the column is written, and a Binary parameter with the same name
							// carries the value.
							sbStatement.Append(":<binary>" + attributes[i]);
							PolyParameter blobPara = new PolyParameter(attributes[i], PolyDbType.Binary);
							blobPara.Value = buf;
							parameters.Add (blobPara);
							break;
						case "System.Double":
							if (dataRow.IsNull(attributes[i]))
							{
								sbStatement.Append("null");
								break;
							}
							// An empty result from ToInvariantFloatString is written as null
							// rather than as an empty value.
							value = ToInvariantFloatString( dataRow[attributes[i]].ToString() );
							if (value == String.Empty)
								sbStatement.Append("null");
							else
								sbStatement.Append(value);
							break;
						// Other types are written with ToString and no quotes, so they must
						// already be valid SQL literals. An empty string becomes null.
						default:
							if (dataRow.IsNull(attributes[i]))
							{
								sbStatement.Append("null");
								break;
							}
							value = dataRow[attributes[i]].ToString();
							if (value == String.Empty)
								sbStatement.Append("null");
							else
								sbStatement.Append(value);
							break;
					}
				}
			}
			sbStatement.Append(")");
			return sbStatement.ToString();
		}


		/// <summary>
		/// Returns an empty string when there are no attributes, so the caller can tell that there
		/// is nothing to update. The attributes are expected to be non-key columns, such as those
		/// from GetNonPrimaryAttributes, because every listed column is set.
		/// </summary>
		private string GetUpdateStatement(DataRow dataRow, List<string> primaryKeys, List<string> attributes, List<PolyParameter> parameters)
		{
			if (attributes.Count < 1)
				return String.Empty;

			int iStatementLength = 65535;
			StringBuilder sbStatement = new StringBuilder(iStatementLength);
			sbStatement.Append("update " + dataRow.Table.TableName + " set ");
			string value = String.Empty;

			DateTimeFormatInfo dtInfo = DateTimeFormatInfo.InvariantInfo;

			// Values are written with the same type rules as in GetInsertStatement, including the
			// binary parameters added to the caller's list.
			for (int i=0;i<attributes.Count;i++)
			{
				if (i > 0)
					sbStatement.Append(", ");
				sbStatement.Append(attributes[i] + " = ");
				DataColumn dc = dataRow.Table.Columns[attributes[i]];
				switch (dc.DataType.ToString())
				{
					case "System.String":
					case "System.DateTime":
						if (dataRow.IsNull(attributes[i]) == true)
							value = null;
						else
							value = dataRow[attributes[i]].ToString().Replace("'", "");
						if (value != null && value != String.Empty 
							&& dc.DataType == Type.GetType("System.DateTime"))
						{
							DateTime dt = (DateTime) dataRow[attributes[i]];
							value = dt.ToString("dd-MMM-yyyy HH:mm:ss.fff", dtInfo);
						}
						else if (dc.ColumnName == "hrdwr_id" || dc.ColumnName == "warning_do" || dc.ColumnName == "fault_do")
							value = ConvertHardwareID(value);
		
						if (value == null)
							sbStatement.Append("null");
						else
							sbStatement.Append("'" + value + "'");
						break;
					case "System.Byte[]":
						byte[] buf = dataRow[attributes[i]] as byte[];
						if (buf == null)
						{
							sbStatement.Append("null");
							break;
						}
						sbStatement.Append(":<binary>" + attributes[i]);
						PolyParameter blobPara = new PolyParameter(attributes[i], PolyDbType.Binary);
						blobPara.Value = buf;
						parameters.Add (blobPara);
						break;
					case "System.Double":
						if (dataRow.IsNull(attributes[i]))
						{
							sbStatement.Append("null");
							break;
						}
						value = ToInvariantFloatString( dataRow[attributes[i]] );
						if (value == String.Empty)
							sbStatement.Append("null");
						else
							sbStatement.Append(value);
						break;
					default:
						if (dataRow.IsNull(attributes[i]))
						{
							sbStatement.Append("null");
							break;
						}
						value = dataRow[attributes[i]].ToString();
						if (value == String.Empty)
							sbStatement.Append("null");
						else
							sbStatement.Append(value);
						break;
				}
			}
			sbStatement.Append(" where ");
			// The where clause matches on every key column. Among the keys, only hrdwr_id is
			// passed through ConvertHardwareID, so the target row is found under its converted id.
			for (int i=0;i<primaryKeys.Count;i++)
			{
				if (i > 0)
					sbStatement.Append(" and ");
				sbStatement.Append(primaryKeys[i] + " = ");
				DataColumn dcPrimary = dataRow.Table.Columns[primaryKeys[i]];
				if (dcPrimary.DataType == Type.GetType("System.String")
					|| dcPrimary.DataType == Type.GetType("System.DateTime"))
					sbStatement.Append("'");
				if (dcPrimary.DataType == Type.GetType("System.DateTime"))
				{
					DateTime dt = (DateTime) dataRow[primaryKeys[i]];
					value = dt.ToString("dd-MMM-yyyy HH:mm:ss.fff", dtInfo);
				}
                else if (dcPrimary.ColumnName == "hrdwr_id")
                {
					value = ConvertHardwareID(dataRow[primaryKeys[i]].ToString());
                }
				else
					value = dataRow[primaryKeys[i]].ToString().Replace("'", "");
				sbStatement.Append(value);
				if (dcPrimary.DataType == Type.GetType("System.String")
					|| dcPrimary.DataType == Type.GetType("System.DateTime"))
					sbStatement.Append("'");
			}
			return sbStatement.ToString();
		}

		/// <summary>
		/// Returns the table's columns that are not in its PrimaryKey array. A table with no
		/// primary key set returns all of its columns.
		/// </summary>
		private List<string> GetNonPrimaryAttributes(DataTable dtSource)
		{
			List<string> attributes = new List<string>();
			foreach (DataColumn dcSource in dtSource.Columns)
			{
				if (Array.Exists(dtSource.PrimaryKey, dcPrimary => dcSource == dcPrimary) == false)
					attributes.Add(dcSource.ColumnName);
			}
			return attributes;
		}
		#endregion

		/// <summary>
		/// Builds a script file name from a version number. For example, file "db", ext "sql" and
		/// 4.6 give major 4 and minor 600, so the name is "db04600.sql".
		/// </summary>
		private string GetDatabaseScriptFileName(string file, string ext, double databaseVersion)
		{
			// Rounding to two decimals first, and rounding the minor part rather than truncating,
			// turns a value such as 4.5999999 into minor 600 instead of 599.
			databaseVersion = Math.Round(databaseVersion * 100.0) / 100.0;
			int majorVersion = (int)Math.Floor(databaseVersion);
			int minorVersion = (int)Math.Round((databaseVersion - majorVersion) * 1000.0);
			return String.Format("{0}0{1:0}{2:000}.{3}", file, majorVersion, minorVersion, ext);
		}
	}
}
