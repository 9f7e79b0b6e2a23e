/*
 * Runs a conversion chosen on the form and writes a log beside the result. Convert settles the
 * target path, then branches on the checked source option: a database or device source gets the
 * table-by-table conversion, and a text, language or Modbus file is loaded into the target. Each
 * branch saves the target before the log is written. The table conversion runs AutomaticConvert,
 * which calls PreAutomaticConvert, three passes of the list overload and PostAutomaticConvert, and
 * then CustomConvert, which routes table names to dedicated converters. All of these share the
 * source and target connections, the status label, the progress bar (one step per table processed)
 * and _conversionErrorCount.
 */
#region

using System; 
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Brimetia.PolyProvider;
using Siemens.Analyzer.GC.DBUtil;
using Siemens.MelveTra.GC.DbAccess;

#endregion

namespace Siemens.Analyzer.GC.DBConverter
{
	public partial class DBConverterForm : Form
	{
		/// <summary>
		/// Convert a source database file to a target database file.
		/// </summary>
		/// <param name="saveTargetDBFilePath">the path of the target database file. Use default path if empty or path not given.</param>
		/// <param name="autoTargetFilePath">Whether the default target path is used without asking the user.</param>
		/// <returns>Success or Failure</returns>
		private bool Convert(string saveTargetDBFilePath, bool autoTargetFilePath)
		{
			// Only the table conversion branch sets this to true, and only after the config file
			// reads; the text, language and Modbus loads return false even after they run.
			bool retVal = false;

			// A default path is built only when no path was passed and a file target is selected.
			// Example: source C:\data\app.amd with target DbVersion 5.100 gives
			// C:\data\app_5.100.amd, and the dialog then suggests app_5.100_new.amd.
			if (saveTargetDBFilePath == string.Empty && radioTargetDB.Checked)
			{
				string directory = Path.GetDirectoryName(_txtSourceDBFile.Text);

				string defaultTargetFileName = Path.GetFileNameWithoutExtension(_txtSourceDBFile.Text) + "_" + _targetdbConnection.DbVersion;

				string defaultTargetFilePath = Path.Combine(directory, defaultTargetFileName + Path.GetExtension(_txtSourceDBFile.Text));
                
				// Set automatic or user-select target file path
				if (autoTargetFilePath)
				{
					// Set automatic target file path
					saveTargetDBFilePath = defaultTargetFilePath;
				}
				else
				{
					// Display SaveFileDialog for user to select target file
					SaveFileDialog saveFileDialog = new SaveFileDialog();

					saveFileDialog.Title = "Save Target Database File";
					saveFileDialog.FileName = Path.GetFileNameWithoutExtension(defaultTargetFilePath) + "_new.amd";
					saveFileDialog.DefaultExt = "amd";
					saveFileDialog.Filter = "Database files (*.amd;*.dat)|*.amd;*.dat" + "|All files (*.*)|*.*";
					saveFileDialog.OverwritePrompt = true;

					// If the dialog is cancelled the path stays empty. The block below is then
					// skipped unless the target is a device, but the log step at the end still
					// runs.
					if (saveFileDialog.ShowDialog() == DialogResult.OK)
					{
						saveTargetDBFilePath = saveFileDialog.FileName;
					}
				}
			}

			// A device target goes ahead with an empty path; a file target needs a path from the
			// caller, the default or the dialog.
			if (saveTargetDBFilePath != string.Empty || radioTargetIP.Checked)
			{
				// Stores the chosen path in a field so other members of the form can read it.
				_saveTargetFilePath = saveTargetDBFilePath;

				_txtLog.Text = string.Empty;
				//  DB -> DB conversion
				if (radioSourceDB.Checked || radioSourceIP.Checked)
				{
					Cursor.Current = Cursors.WaitCursor;
					// The header shows _sourceDBFilePath and _targetDBFilePath, not the path just
					// chosen for saving.
					AppendLogText("Maxum Database Conversion (" + label9.Text + ")" + "\r\n" + DateTime.Now + "\r\n\r\nSource database file:\r\n    " +
						_sourceDBFilePath + "\r\n\r\nTarget database file: \r\n    " + _targetDBFilePath);

					Cursor.Current = Cursors.WaitCursor;
					AppendLogText("Reading conversion config file: ConfigTables.cfg ...");

					if (ReadConversionConfig())
					{
						_tspbProgress.Minimum = 0;
						_tspbProgress.Value = 0;
						_tspbProgress.Visible = true;
						// Reserves one step for each pre-automatic, post-automatic and custom
						// table, plus one. AutomaticConvert later raises the maximum for its three
						// automatic passes, which keeps Value++ in every stage within range.
						_tspbProgress.Maximum = 1 + _preAutomaticTables.Count + _postAutomaticTables.Count + _customTables.Count;

						_tsslStatus.Text = "Conversion in progress...";
						AppendLogText("---------- Start automatic conversion ----------");
						Cursor.Current = Cursors.WaitCursor;

						// Automatic conversion runs before custom conversion, so the custom
						// converters work on rows that already exist in the target. The target is
						// saved only after both stages, and the comparison runs on the saved
						// result.
						AutomaticConvert();

						AppendLogText("---------- Start custom conversion ----------");
						Cursor.Current = Cursors.WaitCursor;
						CustomConvert();
						SaveTargetDBFile(saveTargetDBFilePath);

						// Do the comparison
						CompareSourceTargetContents();

						_tspbProgress.Visible = false;
						_tsslStatus.Text = "Conversion completed with " + _conversionWarningCount + " warning(s) and " + _conversionErrorCount + " error(s)";
						AppendLogText(_tsslStatus.Text);
						retVal = true;
					}
					else
					{
						AppendLogText("Fail to read conversion table config file. Conversion aborted.");
					}

					// Restores the form's own cursor after any of the wait cursors set above.
					Cursor.Current = this.Cursor;
				}

				//  Text -> DB conversion
				else if (radioSourceTxt.Checked)
				{
					// When the target is a device, a text load is refused while any application
					// row is active. Because && binds tighter than ||, a row blocks the load when
					// mode is non-null and not 0, or when sne_mode is non-null and neither 0 nor
					// 5. Example: mode 0 with sne_mode 5 passes, and mode 2 blocks. The early
					// return skips saving the log and shows the start button again.
					if (radioTargetIP.Checked)
					{
						DataTable AppListTarget = _targetdbConnection.CreateStaticTable("select mode,sne_mode from application");
						if (AppListTarget.Rows.Count > 0)
						{
							foreach (DataRow row in AppListTarget.Rows)
							{
								if (!row.IsNull("mode") && int.Parse(row["mode"].ToString()) != 0x0 || !row.IsNull("sne_mode") && int.Parse(row["sne_mode"].ToString()) != 0x0 && int.Parse(row["sne_mode"].ToString()) != 0x5)
								{
									MessageBox.Show("Please place applications in hold and wait for cycle to stop");
									_btnStart.Visible = true;
									return false;
								}
							}
						}
					}

					AppendLogText("Maxum Database Text file load (DBConverter " + label9.Text + ")" + "\r\n" + DateTime.Now + "\r\n\r\nSource file:\r\n    " + _sourceDBFilePath +
						"\r\n\r\nTarget database file: \r\n    " + _targetDBFilePath);
					Cursor.Current = Cursors.WaitCursor;
					_tsslStatus.Text = "Database Text load in progress...";

					// Load text file to target db
					LoadDBText(_sourceDBFilePath);

					// Save target db file
					SaveTargetDBFile(saveTargetDBFilePath);
					// Without a save path, the log is named after the text source file and placed
					// beside it.
					if (saveTargetDBFilePath == string.Empty)
					{
						saveTargetDBFilePath = _sourceDBFilePath;
					}
				}
				//  Language Text-> Save Language file conversion
				else if (radioSourceLang.Checked)
				{
					AppendLogText("Maxum Language file load (DBConverter " + label9.Text + ")\r\n" + DateTime.Now + "\r\n\r\nSource file:\r\n    " + _sourceDBFilePath +
						  "\r\n\r\nTarget database file: \r\n    " + _targetDBFilePath);
					Cursor.Current = Cursors.WaitCursor;
					_tsslStatus.Text = "Language Text load in progress...";

					// Load text file to target db
					LoadLanguage(_sourceDBFilePath);

					// Save target db file
					SaveTargetDBFile(saveTargetDBFilePath);
					// The log path becomes a LanguageLoad entry in the chosen directory. Example:
					// C:\x\a.amd gives C:\x\LanguageLoad, so the log is saved as
					// C:\x\LanguageLoad_log.txt.
					if (saveTargetDBFilePath == string.Empty)
					{
						saveTargetDBFilePath = Path.GetDirectoryName(_sourceDBFilePath) + "\\LanguageLoad";
					}
					else
					{
						saveTargetDBFilePath = Path.GetDirectoryName(saveTargetDBFilePath) + "\\LanguageLoad";
					}
				}
				else if (radioSourceMod.Checked)
				{
					AppendLogText("Maxum Modbus file load (DBConverter " + label9.Text + ")\r\n" + DateTime.Now + "\r\n\r\nSource file:\r\n    " + _sourceDBFilePath +
						  "\r\n\r\nTarget database file: \r\n    " + _targetDBFilePath);
					Cursor.Current = Cursors.WaitCursor;
					_tsslStatus.Text = "Modbus Text load in progress...";

					// Load text file to target db
					LoadModbus(_sourceDBFilePath);

					// Save target db file
					SaveTargetDBFile(saveTargetDBFilePath);
					// As with the text load, an empty save path puts the log beside the Modbus
					// source file.
					if (saveTargetDBFilePath == string.Empty)
					{
						saveTargetDBFilePath = _sourceDBFilePath;
					}

				}

			}
			//  Save log regardless if conversion succeeded or failed. Warnings are logged too.
			try
			{
				// The log name comes from the target path. Example: C:\data\app_5.100.amd gives
				// C:\data\app_5.100_log.txt. Any exception while building this path or saving is
				// logged as an invalid file and does not propagate.
				string dir = Path.GetDirectoryName(saveTargetDBFilePath);
				string name = Path.GetFileNameWithoutExtension(saveTargetDBFilePath) + "_log.txt";
				logFilePath = Path.Combine(dir, name);
				SaveLog(logFilePath);
			}
			catch
			{
				AppendLogText("Invalid File selected");
			}
			return retVal;
		}

		/// <summary>
		/// Disables the connect, browse and source or target option controls and hides the option
		/// checkboxes, so the selection cannot be changed through them.
		/// </summary>
		private void DisableAll()
		{
			_btnConnectSource.Enabled = false;
			_btnConnectTarget.Enabled = false;
			_cboIPsource.Enabled = false;
			_cboIPtarget.Enabled = false;
			_btnSourceDBFileBrowse.Enabled = false;
			_btnTargetDBFileBrowse.Enabled = false;
			radioCompare.Enabled = false;
			radioSourceDB.Enabled = false;
			radioSourceIP.Enabled = false;
			radioSourceMod.Enabled = false;
			radioSourceTxt.Enabled = false;
			radioSourceLang.Enabled = false;
			radioTargetDB.Enabled = false;
			radioTargetIP.Enabled = false;
			radioTargetTxt.Enabled = false;
			radioTargetMod.Enabled = false;
			radioCompare.Enabled = false;
			cbxDeleteApps.Visible = false;
			cbxSysIONoLoad.Visible = false;
			_cbxemSNE.Visible = false;
			_cbxNoemSNE.Visible = false;
		}

		#region Conversion functions

		/// <summary>
		/// Automatically copy primary attributes from the source store to the target store for those tables
		/// that do not have attachment conversion tasks. Non-primary attributes in these table would be converted
		/// with <c>PostAutomaticConvert()</c>.
		/// </summary>
		private void PreAutomaticConvert()
		{
			// Creates only the primary-key rows of each pre-automatic table in the target;
			// PostAutomaticConvert later fills their other attributes.
			string stage = "Converting primary attributes";

			// Copy all attributes of all automatic tables
			for (int i = 0; i < _preAutomaticTables.Count; i++)
			{
				string table = _preAutomaticTables[i].TableName;
				_tsslStatus.Text = String.Format("{0} in pre-automatic table {1} ...", stage, table);
				_tspbProgress.Value++;
				AppendLogText(_tsslStatus.Text);

				// Query the source table
				List<string> primaryAttributes = _sourcedbConnection.GetPrimaryKeys(table);
				// Both the source and the target query select only the key columns.
				string query = GetSelectStatement(table, primaryAttributes);
				DataTable sourceTable = _sourcedbConnection.CreateStaticTable(query);
				AppendLogText("    Total number of records: " + sourceTable.Rows.Count);

				// Replicate primary attribute records on target table
				if (sourceTable.Rows.Count >= 0x01)
				{
					// Log
					string log = "    Primary Keys:" + Environment.NewLine + "    " + primaryAttributes[0];
					for (int j = 1; j < primaryAttributes.Count; j++)
					{
						log += ", " + primaryAttributes[j];
					}
					AppendLogText(log);

					// Rows.Contains looks up rows through the DataTable's primary key, so
					// primaryKey is filled in the same order as primaryAttributes.
					DataTable targetTable = _targetdbConnection.CreateStaticTable(query);

					// This key buffer and the parameter list are created once per table and reused
					// for every row.
					object[] primaryKey = new object[primaryAttributes.Count];
					List<PolyParameter> parameters = new List<PolyParameter>();
					// Stays empty, so no non-key attributes are passed to GetInsertStatement.
					List<string> foreignAttributes = new List<string>();
					string insert = string.Empty;

					for (int j = 0; j < sourceTable.Rows.Count; j++)
					{
						for (int k = 0; k < primaryAttributes.Count; k++)
						{
							// hrdwr_id is passed through ConvertHardwareID before the lookup, so
							// the existence test uses the converted form of the id.
							if (primaryAttributes[k] == "hrdwr_id")
							{
								primaryKey[k] = ConvertHardwareID(sourceTable.Rows[j][primaryAttributes[k]].ToString());
							}
							else
							{
								primaryKey[k] = sourceTable.Rows[j][primaryAttributes[k]];
							}
						}

						try
						{
							insert = GetInsertStatement(sourceTable.Rows[j], primaryAttributes, foreignAttributes, parameters);

							// Rows whose key already exists in the target are not inserted again,
							// and an empty statement is not executed.
							if (insert != string.Empty && !targetTable.Rows.Contains(primaryKey))
							{
								_targetdbConnection.ExecuteNonQuery(insert, parameters);
							}
						}
						catch (Exception e)
						{
							// Record numbers in the log start at 1; a failed row is counted as an
							// error and the loop moves on to the next row.
							log = "    Error in converting record " + (j + 1) + ": " + Environment.NewLine + "    " + e.Message + Environment.NewLine + "    " + insert;
							AppendLogText(log);

							log = "    Converting primary attributes for this record is aborted.";
							AppendLogText(log);

							_conversionErrorCount++;
						}
					}
				}
			}
		}


		/// <summary>
		/// Update non-primary attributes in post-automatic tables
		/// </summary>
		private void PostAutomaticConvert()
		{
			// For rows already created by the earlier stages, updates only the attributes
			// configured for each post-automatic table; missing rows are inserted.
			string stage = "Converting attributes";

			for (int i = 0; i < _postAutomaticTables.Count; i++)
			{
				string table = _postAutomaticTables[i].TableName;
				// The progress step is taken before the skip check, so skipped tables still use
				// their reserved step.
				_tspbProgress.Value++;

				if(_postAutomaticTables[i].Attributes.Count > 0)
				{
					_tsslStatus.Text = String.Format("{0} in post-automatic table {1} ...", stage, table);
					AppendLogText(_tsslStatus.Text);
				}
				else
				{
					AppendLogText(String.Format("No attributes are specified. Skip post-automatic table {0} ...", table));
					continue;
				}

				List<string> primaryAttributes = _sourcedbConnection.GetPrimaryKeys(table);
				List<string> attributes = new List<string>();
				attributes.AddRange (primaryAttributes);
				// The source select lists the key columns first and then the configured
				// attributes.
				attributes.AddRange(_postAutomaticTables[i].Attributes);

				//  Query the source table
				string query = GetSelectStatement(table, attributes);
				DataTable sourceTable = _sourcedbConnection.CreateStaticTable(query);

				// A null result stops this table only; the loop continues with the next table.
				if (sourceTable == null)
				{
					string log = String.Format("    Error in querying for the {0} table", table);
					AppendLogText(log);
					log = "    " + stage + " for this table is aborted.";
					AppendLogText(log);
					_conversionErrorCount++;
				}

				else
				{
					AppendLogText("    Total number of records: " + sourceTable.Rows.Count);

					if (sourceTable.Rows.Count >= 0x01)
					{
						//	Log primary keys
						string log = "    Primary Keys:" + Environment.NewLine + "    " + primaryAttributes[0];
						for (int n = 1; n < primaryAttributes.Count; n++)
						{
							log += ", " + primaryAttributes[n];
						}
						AppendLogText(log);

						//	Log attributes
						log = "    " + stage + " ..." + Environment.NewLine;
						if (_postAutomaticTables[i].Attributes.Count > 0)
						{
							log = log + "    " + _postAutomaticTables[i].Attributes[0];
						}
						for (int n = 1; n < _postAutomaticTables[i].Attributes.Count; n++)
						{
							log += ", " + _postAutomaticTables[i].Attributes[n];
						}
						AppendLogText(log);

						// The target is queried for key columns only, because it is used just to
						// decide between update and insert.
						query = GetSelectStatement(table, primaryAttributes);
						DataTable targetTable = _targetdbConnection.CreateStaticTable(query);

						object[] primaryKey = new object[primaryAttributes.Count];

						for (int j = 0; j < sourceTable.Rows.Count; j++)
						{
							try
							{
								for (int k = 0; k < primaryAttributes.Count; k++)
								{
									if (primaryAttributes[k] == "hrdwr_id")
									{
										primaryKey[k] = ConvertHardwareID(sourceTable.Rows[j][primaryAttributes[k]].ToString());
									}
									else
									{
										primaryKey[k] = sourceTable.Rows[j][primaryAttributes[k]];
									}
								}
								List<PolyParameter> parameters = new List<PolyParameter>();
								// An existing key gets an update of the configured attributes, and
								// a missing key gets an insert.
								if (targetTable.Rows.Contains(primaryKey))
								{
									query = GetUpdateStatement(sourceTable.Rows[j], primaryAttributes, _postAutomaticTables[i].Attributes, parameters);
								}
								else
								{
									query = GetInsertStatement(sourceTable.Rows[j], primaryAttributes, _postAutomaticTables[i].Attributes, parameters);
								}
								if (query != string.Empty)
								{
									_targetdbConnection.ExecuteNonQuery(query, parameters);
								}
							}
							catch (Exception e)
							{
								log = "    Error in converting record " + (j + 1) + ": " + Environment.NewLine + "    " + e.Message + Environment.NewLine + "    " + query;
								AppendLogText(log);

								log = "    " + stage + " for this record is aborted.";
								AppendLogText(log);

								_conversionErrorCount++;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Copy attributes between the source and target store tables.
		/// </summary>
		/// <param name="tables">Tables to be converted</param>
		/// <param name="foreignAttribute">Whether the conversion is on foreign attributes</param>
		private void AutomaticConvert(List<string> tables, bool foreignAttribute)
		{
			// The flag only changes the stage text and what the schema helper is asked for; the
			// per-row logic is the same for both settings.
			string stage = foreignAttribute ? "Copying foreign attributes" : "Converting non-foreign attributes";

			// Copy all attributes of all automatic tables
			for (int i = 0; i < tables.Count; i++)
			{
				string table = tables[i];
				_tsslStatus.Text = String.Format("{0} in automatic table {1} ...", stage, table);
				_tspbProgress.Value++;
				AppendLogText(_tsslStatus.Text);

				// Query the source table
				List<string> primaryAttributes = _sourcedbConnection.GetPrimaryKeys(table);
				List<string> attributes = new List<string>();				
				// attributes starts empty and is passed with the flag to
				// GetConvertibleAttributesFromSchema; whatever it holds afterwards is filtered
				// below.
				GetConvertibleAttributesFromSchema (table, attributes, foreignAttribute);

				//  Remove attributes that are to be converted elsewhere
				int index = _automaticTables.FindIndex(delegate(TableAttributes ct) { return ct.TableName == table; });
				if (index >= 0)
				{
					TableAttributes conversionTable = _automaticTables[index];

					attributes = attributes.FindAll(delegate(string attr) { return !conversionTable.Attributes.Contains(attr); });
				}

				// Key columns come first in the select list, followed by the remaining attributes.
				List<string> attrOrder = new List<string>();
				attrOrder.AddRange (primaryAttributes);
				attrOrder.AddRange(attributes);

				string query = GetSelectStatement(table, attrOrder);
				DataTable sourceTable = null;
				sourceTable = _sourcedbConnection.CreateStaticTable(query);	

				if (sourceTable == null)
				{
					string log = String.Format("    Error in querying for the {0} table", table);
					AppendLogText(log);
					log = "    " + stage + " for this table is aborted.";
					AppendLogText(log);

					_conversionErrorCount++;
				}

				else
				{
					AppendLogText("    Total number of records: " + sourceTable.Rows.Count);

					// Replicate attribute records on target table
					if (sourceTable.Rows.Count >= 0x01)
					{
						// Log primary keys
						string log = "    Primary Keys:" + Environment.NewLine + "    " + primaryAttributes[0];

						for (int j = 1; j < primaryAttributes.Count; j++)
						{
							log += ", " + primaryAttributes[j];
						}
						AppendLogText(log);

						// Log attributes
						log = "    " + stage + " ..." + Environment.NewLine;
						if (attributes.Count > 0)
						{
							log = log + "    " + attributes[0];
							for (int j = 1; j < attributes.Count; j++)
							{
								log += ", " + attributes[j];
							}
						}
						AppendLogText(log);

						// The target query reads key columns only, for the Contains test.
						query = GetSelectStatement(table, primaryAttributes);
						DataTable targetTable = _targetdbConnection.CreateStaticTable(query);
						object[] primaryKey = new object[primaryAttributes.Count];

						for (int j = 0; j < sourceTable.Rows.Count; j++)
						{
							for (int k = 0; k < primaryAttributes.Count; k++)
							{
								if (primaryAttributes[k] == "hrdwr_id")
								{
									primaryKey[k] = ConvertHardwareID(sourceTable.Rows[j][primaryAttributes[k]].ToString());
								}
								else
								{
									primaryKey[k] = sourceTable.Rows[j][primaryAttributes[k]];
								}
							}
							List<PolyParameter> parameters = new List<PolyParameter>();

							DataRow sourceRow = sourceTable.Rows[j];
							try
							{
								// An existing key is updated with the filtered attributes;
								// otherwise a row is inserted with them.
								if (targetTable.Rows.Contains(primaryKey))
								{
									query = GetUpdateStatement(sourceTable.Rows[j], primaryAttributes, attributes, parameters);
								}
								else
								{
									query = GetInsertStatement(sourceTable.Rows[j], primaryAttributes, attributes, parameters);
								}

								if (query != string.Empty)
								{
									_targetdbConnection.ExecuteNonQuery(query, parameters);
								}
							}
							catch (Exception e)
							{
								// The failing statement is logged together with the error, and the
								// row counts toward _conversionErrorCount.
								log = "    Error in converting record " + (j + 1) + ": " + Environment.NewLine + "    " + e.Message + Environment.NewLine + "    " + query;
								AppendLogText(log);

								log = "    " + stage + " for this record is aborted.";
								AppendLogText(log);

								_conversionErrorCount++;
							}
						}
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Automatically convert tables - pre-automatic, automatic, and post-automatic tables.
		/// </summary>
		private void AutomaticConvert()
		{
			// Splits _automaticTables into tables returned by the shared primary and foreign key
			// helper and all remaining tables, keeping config order in both lists.
			List<string> foreignTables = GetForeignTablesOfSharedPrimaryForeignKeys(_automaticTables);
			List<string> nonForeignTables = new List<string>();

			foreach (TableAttributes conversionTable in _automaticTables)
			{
				if (!foreignTables.Contains(conversionTable.TableName))
				{
					nonForeignTables.Add(conversionTable.TableName);
				}
			}

			List<string> _independentTables = GetTablesOfIndependentForeignKeys(_automaticTables);

			// Do not sort table, use the config file order
			_tspbProgress.Maximum += foreignTables.Count + nonForeignTables.Count + _independentTables.Count;

			//  Automatically convert primary attributes of pre-automatic tables
			PreAutomaticConvert();

			//  Convert non-primary attributes of all automatic tables
			AutomaticConvert(foreignTables, false);
			AutomaticConvert(nonForeignTables, false);
			AutomaticConvert(_independentTables,true);

			//  Convert non-primary attributes of post-automatic tables
			PostAutomaticConvert();
		}

		#region Custom Conversion

		/// <summary>
		/// Convert the source database file to the target database file for each table that requires custom conversion.
		/// </summary>
		private void CustomConvert()
		{
			// Each custom table takes one progress step, including names that have no converter.
			string stage = "Converting custom table: ";

			foreach (TableAttributes table in _customTables)
			{
				_tsslStatus.Text =String.Format("{0}{1} ...", stage, table.TableName);
				_tspbProgress.Value++;
				AppendLogText(_tsslStatus.Text);
				// Lets the form repaint the status text and progress bar between tables.
				Application.DoEvents();

				switch (table.TableName)
				{
					case "serial_settings":
						ConvertSerialSettings(table);
                        break;
					case "extresult":
						ConvertExtresult(table);
						break;
					case "sys_hardware":
						ConvertSysHardware(table);
						break; 
					case "sys_ai":
						ConvertSysAI(table);
						break;
					case "sys_ao":
						ConvertSysAO(table);
						break;
					case "sys_di":
						ConvertSysDI(table);
						break;
					case "sys_do":
						ConvertSysDO(table);
						break;
					case "io_backup":
						ConvertIOBackup(table);
						break;
					case "can_module":
						ConvertCanModule(table);
						break;
					case "modbus_addmap":
						// The version string is parsed with the invariant culture so that "5.100"
						// reads with a dot. Versions above 4.99 use ConvertModbus, and all others
						// use ConvertModbusold.
						if(float.Parse(_targetdbConnection.DbVersion,System.Globalization.NumberFormatInfo.InvariantInfo) > 4.99)
						{
							ConvertModbus(table);
						}
						else
						{
							ConvertModbusold(table);
						}
						break; 
					case "method":
						ConvertMethod(table);
						break;
					case "system_control":
						ConvertSysCtl(table);
						break;
					// Table names not listed here are logged and counted but not converted.
					default:
						break;
				}
			}
		}

		private void ConvertSerialSettings(TableAttributes table)
		{
			string selectAllStatement = @"select * from serial_settings";

			// Nothing is converted unless serial_settings exists in both databases.
			if (_sourcedbConnection.TableExist("serial_settings") && _targetdbConnection.TableExist("serial_settings"))
			{
				DataTable sourceTable = _sourcedbConnection.CreateStaticTable(selectAllStatement);
				AppendLogText("    Total number records: " + sourceTable.Rows.Count);

				string update = string.Empty;

				foreach (DataRow sourceRow in sourceTable.Rows)
				{
					try
					{
                        // we don't want to lose any Modline configuration made in the target
                        // so only load the up to 4 comports used in Maxum 4.85
                        // comports 5 - 8 are Advantys Modules 1-4
                        if (int.Parse(sourceRow["portnum"].ToString()) <= 4)
                        {
						    // Single quotes in the configuration are doubled so the value fits
						    // inside the SQL string literal.
						    update = "update serial_settings set configuration = '"
							    + sourceRow["configuration"].ToString().Replace("'", "''") + "' where portnum = " +
							    sourceRow["portnum"];

						    if (update != string.Empty)
						    {
							    _targetdbConnection.ExecuteNonQuery(update);
                            }
                        }
                    }
					catch (Exception)
					{
						AppendLogText("    skipping serial_settings update: ");
					}
				}
			}
		}

		/// <summary>
		/// Moves the Modbus serial setting between system_control.modbus_setting and
		/// serial_settings, depending on which side of the version thresholds the two databases
		/// fall. The statement left in update at the end is executed against the target.
		/// </summary>
		private void ConvertSysCtl(TableAttributes table)
		{
			string update = string.Empty;

			string configure = string.Empty;

			List<PolyParameter> parameters = new List<PolyParameter>();

            // device_type 96 = Maxum II Lite that is connected but has not contacted the PC yet.
            // typically this would be the case on new monlines Lite
            bool liteNotContacted = _sourcedbConnection.system_control.Rows[0]["device_type"].ToString() == "96";

            if (!liteNotContacted)
            {
                // Source below 4.99 and target above 4.99: the setting is split on commas and
                // written to the serial_settings row whose port number is its first character.
                if (float.Parse(_sourcedbConnection.DbVersion, System.Globalization.NumberFormatInfo.InvariantInfo) < 4.99
                    && float.Parse(_targetdbConnection.DbVersion, System.Globalization.NumberFormatInfo.InvariantInfo) > 4.99)
                {
                    string modbust5st = _sourcedbConnection.system_control.Rows[0]["modbus_setting"].ToString();

                    string[] modParts = modbust5st.Split(',');

                    // A leading part that starts with "C" loses its first three characters before
                    // the setting is rebuilt.
                    if (modParts[0].StartsWith("C"))
                    {
                        modParts[0] = modParts[0].Substring(3);
                    }
                    try
                    {
                        // Example: "1:9600,8,n,1" has four parts and starts with "1", so ",n,232"
                        // is appended. The port is 1 and the stored configuration is
                        // "9600,8,n,1,n,232". A setting starting "2:" gets ",n,485", and its first
                        // character is replaced with "1".
                        configure = modParts[0] + "," + modParts[1] + "," + modParts[2] + "," + modParts[3];
                        if (modParts.Length < 5 || modParts[4] == "485" || modParts[4] == "232")
                        {
                            if (configure.StartsWith("1"))
                            {
                                if (modParts.Length == 5 && modParts[4] == "485")
                                {
                                    configure = configure + "," + "n" + "," + "485";
                                }
                                else
                                {
                                    configure = configure + "," + "n" + "," + "232";
                                }

                            }
                            else
                            {
                                configure = configure + "," + "n" + "," + "485";
                                configure = "1" + configure.Substring(1, configure.Length - 1);
                            }
                        }
                        else
                        {
                            // If a fifth part exists without a sixth, the exception leaves
                            // configure holding the four-part value. If there are fewer than four
                            // parts, configure stays empty and nothing is written.
                            configure = configure + "," + modParts[4] + "," + modParts[5];
                        }
                    }
                    catch
                    {}

                    if (configure != string.Empty)
                    {
                        // The first character is the port number; the next two characters (digit
                        // and separator) are dropped to leave the configuration text.
                        int pt = int.Parse(configure.Substring(0,1));
                        configure = configure.Substring(2);

                        update = @"update serial_settings set configuration ='" + configure.Replace("'", "''") + @"' where portnum=" + pt + "";
                    }

                    if (update != string.Empty)
                    {
                        _targetdbConnection.ExecuteNonQuery(update, parameters);
                    }
                }
                else if (float.Parse(_sourcedbConnection.DbVersion, System.Globalization.NumberFormatInfo.InvariantInfo) > 4.85 
                    && float.Parse(_targetdbConnection.DbVersion, System.Globalization.NumberFormatInfo.InvariantInfo) < 4.85)
                {
                    // Source above 4.85 and target below 4.85: serial_settings is folded back into
                    // system_control.modbus_setting.
                    string selectAllStatement = _sourcedbConnection.GetSelectAllSqlStatement("serial_settings");

                    DataTable sourceTable = _sourcedbConnection.CreateStaticTable(selectAllStatement);
                    string modbust5st = "";

                    // Row 0's configuration gets prefix "1:". If it is empty, row 3's
                    // configuration gets prefix "2:". If both are empty, an empty setting is
                    // written.
                    if (sourceTable.Rows[0]["configuration"].ToString() != string.Empty)
                    {
                        modbust5st = "1:" + sourceTable.Rows[0]["configuration"].ToString();
                    }
                    else if (sourceTable.Rows[3]["configuration"].ToString() != string.Empty)
                    {
                        modbust5st = "2:" + sourceTable.Rows[3]["configuration"].ToString();
                    }
                    _targetdbConnection.ExecuteNonQuery(@"update system_control set modbus_setting ='" + modbust5st.Replace("'", "''") + "'");

                    string[] soParts = modbust5st.Split(',');
                    string sp = string.Empty;

                    // Prefix "1:" is kept only when the setting has exactly five parts and the
                    // fifth is "232"; anything else gets "2:". Example: "1:9600,8,n,1,232" keeps
                    // "1:" and is rewritten as "1:9600,8,n,1".
                    if (soParts.Length != 5 || soParts[4] != "232")
                    {
                        sp = "2:";
                    }
                    else
                    {
                        sp = "1:";
                    }

                    // modbus 2 always starts port 3
                    modbust5st = modbust5st.Length > 2 ? modbust5st.Substring(2) : string.Empty;
                    soParts =  modbust5st.Split(',');

                    try
                    {
                        configure = sp + soParts[0] + "," + soParts[1] + "," + soParts[2] + "," + soParts[3];
                    }
                    catch
                    {
                    }

                    if (configure != string.Empty)
                    {
                        update = @"update system_control set modbus_setting ='" + configure.Replace("'", "''") + @"'";
                    }
                }
            }
            else
            {
                // in this case we are loading the target db from file to force a COM port on the Maxum II
                string modbust5st = _sourcedbConnection.system_control.Rows[0]["modbus_setting"].ToString();
                // The source modbus_setting is copied to the target unchanged.
                update = @"update system_control set modbus_setting ='" + modbust5st.Replace("'", "''") + @"'";
            }

            if (update != string.Empty)
            {
                _targetdbConnection.ExecuteNonQuery(update, parameters);
            }
		}

		private void ConvertMethod(TableAttributes table)
		{
			string selectAllStatement = @"select * from method";

			DataTable sourceTable = _sourcedbConnection.CreateStaticTable(selectAllStatement);
			// The target table holds only the three columns copied below.
			DataTable targetTable = _targetdbConnection.CreateActiveTable("select application_id, method_id, bin_cyc from method");
			
			int numCol = 3;

			// BeginLoadData suspends notifications, index maintenance and constraints until
			// EndLoadData.
			targetTable.BeginLoadData();
			// This value array is reused for every row, in the column order of the target query.
			object[] System = new object[numCol];
					
			foreach (DataRow sourceRow in sourceTable.Rows)
			{
				System[0] = sourceRow["application_id"];
				System[1] = sourceRow["method_id"];
				System[2] = sourceRow["bin_cyc"];
				// With acceptChanges true, LoadDataRow updates the row with a matching primary
				// key, or adds a new row, and then accepts the change.
				targetTable.LoadDataRow(System, true);
			}
			targetTable.EndLoadData();
			targetTable.Dispose();
		}

		private void ConvertCanModule(TableAttributes table)
		{
			// Only the listed target versions get the CAN module to I/O backup conversion; any
			// other version leaves the table untouched.
			switch (_targetdbConnection.DbVersion)
			{
				case "3.110":
				case "3.200":
				case "4.000":
                case "4.100":
                case "4.200":
                case "4.300":
                case "4.310":
					ConvertCanmoduletoIOBackup(table);
					break;
                default:
					break;
			}
		}

		private void ConvertIOBackup(TableAttributes table)
		{
			// Only targets 5.000 and 5.100 get the I/O backup to CAN module conversion.
			switch (_targetdbConnection.DbVersion)
			{
                case "5.000":
                case "5.100":
					ConvertIOBackuptoCanmodule(table);
					break;
				default:
					break;
			}
		}

		#region ConvertSysHardware

		private void ConvertSysHardware(TableAttributes table)
		{
			string selectAllStatement = @"select hrdwr_id, type from sys_hardware";

			DataTable sourceTable = _sourcedbConnection.CreateStaticTable(selectAllStatement);
			AppendLogText("    Total number records: " + sourceTable.Rows.Count);

			string update = string.Empty;

			// update the hrdwr_id to be different for emSNE devices
			foreach (DataRow sourceRow in sourceTable.Rows)
			{
				// Copies each source type onto the target row whose hrdwr_id matches. Only the id
				// in the where clause is rewritten, according to the emSNE options.
				update = "update sys_hardware set type = " + sourceRow["type"]
						+ " where hrdwr_id ='";

				if (_cbxemSNE.Checked)
				{
					// With emSNE checked, ids starting "11:" or "10:" are looked up as "0:" plus
					// the rest. Example: "11:3" becomes "0:3".
					if (sourceRow["hrdwr_id"].ToString().Substring(0, 3) == "11:" ||
						sourceRow["hrdwr_id"].ToString().Substring(0, 3) == "10:")
					{
						update += "0:" + sourceRow["hrdwr_id"].ToString().Substring(3).Replace("'", "''") + "'";
					}
					else
					{
						update += sourceRow["hrdwr_id"].ToString().Replace("'", "''") + "'";
					}
				}
				else if (_cbxNoemSNE.Checked)
				{
					// With the other option checked, ids starting "0:" (but not "0:0") are looked
					// up as "11:" plus the rest. Example: "0:3" becomes "11:3".
					if (sourceRow["hrdwr_id"].ToString().Substring(0, 2) == "0:" && sourceRow["hrdwr_id"].ToString().Substring(0, 3) != "0:0")
					{
						update += "11:" + sourceRow["hrdwr_id"].ToString().Substring(2).Replace("'", "''") + "'";
					}
					else
					{
						update += sourceRow["hrdwr_id"].ToString().Replace("'", "''") + "'";
					}
				}
				else
				{
					update += sourceRow["hrdwr_id"].ToString().Replace("'", "''") + "'";
				}

				// A failed update logs the source id, and the loop continues with the next row.
				try
				{
					if (update != string.Empty)
					{
						_targetdbConnection.ExecuteNonQuery(update);
					}
				}
				catch (Exception)
				{
					AppendLogText("    skipping sys_hardware update: " + sourceRow["hrdwr_id"].ToString());
				}
			}
		}

		#endregion

		#endregion
    }
}
