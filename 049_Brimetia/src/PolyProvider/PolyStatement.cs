/*
 * Wraps a native PolyStmt and turns its asynchronous callbacks into blocking calls. Prepare,
 * Execute and Dispose start work and then wait on one auto-reset event, which OnReply, OnError,
 * OnAbort or OnFree sets after recording a result code. For adapter-driven queries, Execute maps
 * the server columns onto DataTable columns and loads the rows. Active queries also keep a map
 * from server row id to DataRow. Server deltas are queued under a lock by OnBeginDelta and
 * replayed onto the table by ApplyDeltas. For updateable queries, table edit events record pending
 * local rows; CommitUpdates sends them as bulk operations and UpdatesSuccess settles local state
 * afterwards.
 */
namespace Brimetia.PolyProvider {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Common;
	using System.Threading;
	using System.Diagnostics;
	using Brimetia.PolyAPI;
	using Brimetia.Polyhedra;

	internal class PolyStatement : IPolyStatement, IPolySession, IDisposable {
		private PolyCommand m_command;
		private PolyConnection m_connection;
		private PolyDataAdapter m_adapter;
		/// <summary>
		/// Rows loaded into the table, kept current as delta inserts and deletes arrive; for
		/// command statements it is taken from the reply data instead.
		/// </summary>
		private int m_rowCount;
		private uint m_pollPeriod;
		private PolyStmt m_statement;
		private PolyQueryType m_queryType;
		private string m_sql;
		private PolyParameterCollection m_params;
		private PolyDataColumn[] m_columns;
		/// <summary>
		/// Indexed by server column position; a null entry marks a server column that has no table
		/// column and is skipped on load, delta and commit.
		/// </summary>
		private DataColumn[] m_colMap;
		/// <summary>
		/// Zero means success; callbacks set it before signalling m_sync, and the waiting caller
		/// throws on any other value.
		/// </summary>
		private uint m_result;
		private string m_error;
		private IPolyData m_data;

		private PolyQueryMode m_mode;
		private DataTable m_table;
		private DataColumnMappingCollection m_columnMapping;
		/// <summary>
		/// Auto-reset, so each Set releases exactly one WaitOne in Prepare, Execute or Dispose.
		/// </summary>
		private AutoResetEvent m_sync = new AutoResetEvent(false);
		/// <summary>
		/// Server row id to table row; created only for active queries and used to locate delta
		/// targets and ordered insert positions.
		/// </summary>
		private Dictionary<uint, DataRow> m_idMap;
		/// <summary>
		/// Reverse of m_idMap, created only when the query is both active and updateable; it
		/// supplies the id sent to the server for local changes and deletes.
		/// </summary>
		private Dictionary<DataRow, uint> m_rowMap;
		/// <summary>
		/// Local edits waiting for CommitUpdates; the value is a fresh client id for added rows, or
		/// the server id for changed and deleted rows.
		/// </summary>
		private Dictionary<DataRow, uint> m_changedRows;
		/// <summary>
		/// Locally added rows whose insert was committed but whose server id is not yet known,
		/// keyed by client id until an Updated delta pairs them.
		/// </summary>
		private Dictionary<uint, DataRow> m_addedRows;
		/// <summary>
		/// Rows with uncommitted local edits; server updates for them are buffered here per server
		/// column so they do not overwrite the user's values.
		/// </summary>
		private Dictionary<DataRow, object[]> m_frozenRows;
		private DataRowChangeEventHandler m_rowChangedEvent;
		private DataRowChangeEventHandler m_rowDeletedEvent;
		private List<DeltaRowSet> m_deltas;
		/// <summary>
		/// True while this class edits the table itself, so RowChanging and RowDeleting ignore the
		/// events it causes.
		/// </summary>
		private bool m_updating;
		/// <summary>
		/// Next client id for a locally added row; it starts just past the loaded row count.
		/// </summary>
		private uint m_clientRowId;

		/// <summary>
		/// One queued server change; a null entry in Fields means that column is unchanged, and
		/// PriorId places the row after another when Ordered is set.
		/// </summary>
		private class DeltaRow {
			public uint ClientId;
			public uint ServerId;
			public uint PriorId;
			public bool Ordered;
			public PolyRowStatus Status;
			public object[] Fields;
			public DeltaRow(
				uint clientId,
				uint serverId,
				uint priorId,
				bool ordered,
				PolyRowStatus status,
				object[] fields
			) {
				ClientId = clientId;
				ServerId = serverId;
				PriorId = priorId;
				Ordered = ordered;
				Status = status;
				Fields = fields;
			}
		}

		/// <summary>
		/// Keyed by server row id so later deltas for the same row fold into one entry.
		/// </summary>
		private class DeltaRowSet {
			public Dictionary<uint, DeltaRow> Rows = new Dictionary<uint, DeltaRow>();
		}

		internal bool IsUpdateable {
			get { return (m_mode & PolyQueryMode.Updateable) != 0; }
		}

		internal bool IsActive {
			get { return (m_mode & PolyQueryMode.Active) != 0; }
		}

		/// <summary>
		/// When set, new deltas merge into the first queued set rather than starting another.
		/// </summary>
		internal bool DeltaMerging {
			get { return (m_mode & PolyQueryMode.DeltaMerge) != 0; }
		}

		private PolyStatement(
			PolyQueryType queryType,
			string sql,
			PolyQueryMode mode
		) {
			m_sql = sql;
			m_queryType = queryType;
			m_mode = mode;
		}

		/// <summary>
		/// Command statements have no mode, so no row maps are built and Execute only reports the
		/// reply's row count.
		/// </summary>
		public PolyStatement(
			PolyCommand command,
			PolyQueryType queryType,
			string sql,
			PolyParameterCollection paramSet
		)
		: this(queryType, sql, PolyQueryMode.None) {
			m_command = command;
			m_connection = command.Connection;
			m_params = paramSet;
			m_statement = new PolyStmt(this);
		}

		public PolyStatement(
			PolyDataAdapter adapter,
			DataTable table,
			string sql,
			PolyQueryType queryType,
			PolyQueryMode mode,
			DataColumnMappingCollection columnMapping
		)
		: this(queryType, sql, mode) {
			m_adapter = adapter;
			m_table = table;
			m_connection = adapter.Connection;
			m_columnMapping = columnMapping;
			m_statement = new PolyStmt(this);
			// Updateable maps are built only inside the active branch, so an updateable mode
			// without Active gets neither set.
			if (IsActive) {
				m_idMap = new Dictionary<uint, DataRow>();
				m_deltas = new List<DeltaRowSet>();
				if (IsUpdateable) {
					m_rowMap = new Dictionary<DataRow, uint>();
					m_changedRows = new Dictionary<DataRow, uint>();
					m_addedRows = new Dictionary<uint, DataRow>();
				}
			}
		}

		public int RowCount {
			get { return m_rowCount; }
		}

		public uint PollPeriod {
			get { return m_pollPeriod; }
			set { m_pollPeriod = value; }
		}

		public DataTable Table {
			get { return m_table; }
		}

		public PolyParameterCollection GetPreparedParameters() {
			return m_params;
		}

		public IPolyData Data {
			get { return m_data; }
		}

		public PolyDataColumn[] GetColumns() {
			return m_columns;
		}

		/// <summary>
		/// Blocks until a callback signals, then turns a recorded nonzero code into a PolyError.
		/// </summary>
		public void Prepare() {
			m_statement.Prepare();
			m_sync.WaitOne();
			if (m_result != 0) {
				throw new PolyError(m_error, m_result);
			}
		}

		public void Execute() {
			m_statement.Execute(m_params == null ? null : m_params.ToArray());
			m_sync.WaitOne();
			if (m_result != 0) {
				throw new PolyError(m_error, m_result);
			}
			// Only adapter statements have a table; command statements take the row count from the
			// reply data.
			if (m_table != null) {
				SetSchema();
				LoadDataToTable();
				// Handlers are attached after loading, so the load itself is not recorded as local
				// edits; they are kept in fields so Dispose can detach them.
				if (IsUpdateable) {
					m_table.RowChanging += m_rowChangedEvent =
						new DataRowChangeEventHandler(RowChanging);
					m_table.RowDeleting += m_rowDeletedEvent =
						new DataRowChangeEventHandler(RowDeleting);
				}
			}
			else {
				m_rowCount = m_data.Rows;
			}
		}

		// Compare the columns in the table and polyhedra to get the mapping

		private void SetSchema() {
			// Name resolution uses MissingMappingAction.Ignore, so an unmapped server column keeps
			// its own name. A missing table column then throws under Error, leaves a null slot
			// under Ignore, and is created otherwise. Server primary-key columns are gathered only
			// under AddWithKey.
			m_colMap = new DataColumn[m_columns.Length];
			List<DataColumn> primary = null;
			if (m_adapter.MissingSchemaAction == MissingSchemaAction.AddWithKey) {
				primary = new List<DataColumn>();
			}
			int n = 0;
			foreach (PolyDataColumn p in m_columns) {
				string colName = p.ColumnName;
				DataColumnMapping colMap =
					DataColumnMappingCollection.GetColumnMappingBySchemaAction(
						m_columnMapping,
						p.ColumnName,
						MissingMappingAction.Ignore
					);
				if (colMap != null) {
					colName = colMap.DataSetColumn;
				}
				DataColumn c = m_table.Columns[colName];
				if (c == null) {
					if (m_adapter.MissingSchemaAction == MissingSchemaAction.Error) {
						throw new PolyProviderException("Column '" + colName + "' missing in table '" + m_table.TableName + "'");
					}
					if (m_adapter.MissingSchemaAction == MissingSchemaAction.Ignore) {
						if (Switches.Data.TraceInfo) {
							Trace.WriteLine("Column (" + n + ") '" + colName + "' ignored");
						}
						m_colMap[n++] = null;
						continue;
					}
					// Create the column
					c = m_table.Columns.Add(colName, p.DataType);
					c.AllowDBNull = p.AllowDBNull;
					c.ReadOnly = p.ReadOnly;
					if (p.IsPrimary && primary != null) {
						if (m_table.PrimaryKey.Length > 0) {
							throw new PolyProviderException("Primary key is already defined for the table and column '" + colName + "' is a new column");
						}
						primary.Add(c);
					}
					if (Switches.Data.TraceInfo) {
						Trace.Write("Column (" + n + ") '" + colName + "', type " + p.PolyType + "(" + p.DataType + ") created ");
						Trace.WriteIf(!p.AllowDBNull, "not-null ");
						Trace.WriteIf(p.ReadOnly, "read-only ");
						Trace.WriteIf(p.IsPrimary, "primary-key");
						Trace.WriteLine("");
					}
				}
				else {
					if (Switches.Data.TraceInfo) {
						Trace.WriteLine("Column (" + n + ") '" + p.ColumnName + "' found");
					}
					// Check the existing column matches
					if (c.DataType != p.DataType) {
						throw new PolyProviderException("Column '" + colName + "' has mismatched types");
					}
					if (p.IsPrimary && primary != null) {
						// An existing key must match the server's key columns in order: for a
						// table key (A, B), the first server key column must be A and the second
						// B, each checked against PrimaryKey at the current count.
						if (m_table.PrimaryKey.Length > 0 &&
							(primary.Count >= m_table.PrimaryKey.Length ||
							m_table.PrimaryKey[primary.Count] != c)) {
							throw new PolyProviderException("Primary key order mismatch");
						}
						primary.Add(c);
					}
				}
				m_colMap[n++] = c;
			}
			if (m_adapter.MissingSchemaAction == MissingSchemaAction.AddWithKey) {
				// Apply the primary key
				if (m_table.PrimaryKey.Length == 0) {
					m_table.PrimaryKey = primary.ToArray();
					if (m_table.PrimaryKey.Length == 1) {
						m_table.PrimaryKey[0].Unique = true;
					}
				}
				// This check runs only under AddWithKey, so an updateable query loaded with
				// another schema action is not checked for a key.
				if (IsUpdateable && primary.Count == 0) {
					throw new PolyProviderException("No primary key retrieved for updateable active query");
				}
			}
		}

		/// <summary>
		/// Constraints are suspended between BeginLoadData and EndLoadData. LoadDataRow with
		/// OverwriteChanges replaces a row whose primary key matches and adds one otherwise.
		/// ServerRowId is read after NextRow, so it belongs to the row just read.
		/// </summary>
		private void LoadDataToTable() {
			m_table.BeginLoadData();
			m_rowCount = 0;
			for (object[] row; m_data.NextRow(m_columns.Length, out row); ) {
				// Sized to the table, not the server, so table-only columns and ignored server
				// columns stay null.
				object[] data = new object[m_table.Columns.Count];
				// Fill the row with data
				for (int n = 0; n < row.Length; n++) {
					if (m_colMap[n] != null) {
						DataColumn c = m_colMap[n];
						if (Switches.Data.TraceVerbose) {
							Trace.Indent();
							Trace.WriteLine("Column '" + c.ColumnName + "' = " + row[n]);
							Trace.Unindent();
						}
						data[c.Ordinal] = row[n];
					}
				}
				DataRow dr = m_table.LoadDataRow(data, LoadOption.OverwriteChanges);
				m_rowCount++;
				if (m_idMap != null) {
					m_idMap[m_data.ServerRowId] = dr;
				}
				if (m_rowMap != null) {
					m_rowMap[dr] = m_data.ServerRowId;
				}
			}
			m_table.EndLoadData();
			if (Switches.Data.TraceInfo) {
				Trace.WriteLine("Filled " + m_rowCount + " rows");
			}
			// Client ids continue past the loaded rows: with 5 rows loaded, the first local add
			// gets id 6.
			m_clientRowId = (uint)(m_rowCount + 1);
		}

		// Client updatable active queries

		private void RowChanging(object sender, DataRowChangeEventArgs args) {
			lock (this) {
				if (m_updating) { // Ignore update events when we change the state of the table
					return;
				}

				if (Switches.Data.TraceVerbose) {
					Trace.WriteLine(String.Format("{0} row changed, {1}, {2}", m_table.TableName, args.Action, args.Row.RowState));
				}
				switch (args.Action) {
				case DataRowAction.Add:
					if (Switches.Data.TraceVerbose) {
						Trace.WriteLine("New row added, id = " + m_clientRowId);
					}
					// Dictionary.Add throws if the same row is reported as added twice.
					m_changedRows.Add(args.Row, m_clientRowId++);
					break;
				case DataRowAction.Change:
					uint clientId;
					// Only the first change of a row is recorded and frozen; later edits to it are
					// already pending. The m_rowMap lookup throws if the row has no known server
					// id.
					if (!m_changedRows.TryGetValue(args.Row, out clientId)) {
						clientId = m_rowMap[args.Row];
						if (Switches.Data.TraceVerbose) {
							Trace.WriteLine("Row modified, id = " + clientId);
						}
						m_changedRows.Add(args.Row, clientId);
						FreezeRow(args.Row);
					}
					break;
				case DataRowAction.Rollback:
					uint rowId;
					// UnfreezeRow with force false applies buffered server values only if the row
					// is already Unchanged.
					if (m_changedRows.TryGetValue(args.Row, out rowId)) {
						if (Switches.Data.TraceVerbose) {
							Trace.WriteLine("Rollback row, id = " + rowId);
						}
						m_changedRows.Remove(args.Row);
						UnfreezeRow(args.Row, false);
					}
					break;
				}
			}
		}

		private void RowDeleting(object sender, DataRowChangeEventArgs args) {
			lock (this) {
				if (m_updating) { // Ignore update events when we change the state of the table
					return;
				}

				if (Switches.Data.TraceVerbose) {
					Trace.WriteLine(String.Format("{0} row deleted, {1}, {2}", m_table.TableName, args.Action, args.Row.RowState));
				}
				if (args.Action == DataRowAction.Delete) {
					uint clientId;
					// A row added locally and not yet committed was never sent, so deleting it
					// only drops it from the pending set.
					if (args.Row.RowState == DataRowState.Added) {
						clientId = m_changedRows[args.Row];
						if (Switches.Data.TraceVerbose) {
							Trace.WriteLine("Removing previously added row, id = " + clientId);
						}
						m_changedRows.Remove(args.Row);
					}
					else {
						clientId = m_rowMap[args.Row];
						if (Switches.Data.TraceVerbose) {
							Trace.WriteLine("Delete row, id = " + clientId);
						}
						// The indexer replaces any earlier Change entry for the row, so the commit
						// sends a delete rather than an update.
						m_changedRows[args.Row] = clientId;
						FreezeRow(args.Row);
					}
				}
			}
		}

		internal PolyAPI.PolyStmt Stmt {
			get { return m_statement; }
		}

		/// <summary>
		/// Returns the number of queued delta rows processed, or 0 when there is nothing to apply
		/// or the statement has been freed. Runs with m_updating set so its own table edits are not
		/// taken as user changes.
		/// </summary>
		internal int ApplyDeltas() {
			const int NoId = 0;
			lock (this) {
				// A statement freed meanwhile (a refill disposes it) drops the deltas that were
				// still on their way to it: its table is now kept by the new statement.
				if (m_deltas.Count == 0 || m_statement == null) {
					return 0;
				}
				int changeCount = 0;
				m_table.BeginLoadData();
				m_updating = true;
				foreach (DeltaRowSet set in m_deltas) {
					changeCount += set.Rows.Count;
					foreach (DeltaRow row in set.Rows.Values) {
						switch (row.Status) {
						case PolyRowStatus.Inserted:
							object[] data = new object[m_table.Columns.Count];
							for (int n = 0; n < row.Fields.Length; n++) {
								if (row.Fields[n] != null) {
									DataColumn c = m_colMap[n];
									if (c != null) {
										if (Switches.Data.TraceVerbose) {
											Trace.Indent();
											Trace.WriteLine("Column '" + c.ColumnName + "' = " + row.Fields[n]);
											Trace.Unindent();
										}
										data[c.Ordinal] = row.Fields[n];
									}
								}
							}
							DataRow r = m_table.NewRow();
							r.ItemArray = data;
							// PriorId 0 puts the row first; otherwise it goes right after the
							// prior row's current index.
							if (row.Ordered) {
								int pos = 0;
								if (row.PriorId != NoId) {
									DataRow prior = m_idMap[row.PriorId];
									pos = m_table.Rows.IndexOf(prior) + 1;
								}
								m_table.Rows.InsertAt(r, pos);
							}
							else {
								m_table.Rows.Add(r);
							}
							// Accepted so the row is Unchanged and the handlers and CommitUpdates
							// do not treat it as a local add.
							r.AcceptChanges();
							m_idMap[row.ServerId] = r;
							if (m_rowMap != null) {
								m_rowMap[r] = row.ServerId;
							}
							m_rowCount++;
							break;
						case PolyRowStatus.Updated:
							if (!m_idMap.TryGetValue(row.ServerId, out r)) {
								// A row not known by server id may be a committed local insert;
								// the server's first update for it is matched by client id, and
								// the row moves into the server-id maps.
								if (!m_addedRows.TryGetValue(row.ClientId, out r)) {
									throw new PolyProviderException("No row found for ServerId " + row.ServerId + " to update");
								}
								m_addedRows.Remove(row.ClientId);
								m_idMap.Add(row.ServerId, r);
								m_rowMap.Add(r, row.ServerId);
							}
							if (r.RowState == DataRowState.Unchanged) {
								UnfreezeRow(r, false);
							}
							object[] oldData;
							// A frozen row keeps the user's edits; the update's non-null fields go
							// into its buffer and are applied when the row unfreezes.
							if (m_frozenRows != null && row.Fields != null && m_frozenRows.TryGetValue(r, out oldData)) {
								for (int n = 0; n < oldData.Length; n++) {
									if (row.Fields[n] != null) {
										oldData[n] = row.Fields[n];
									}
								}
							}
							else {
								if (row.Fields != null) {
									ApplyChanges(row.Fields, r);
								}
								if (row.Ordered) {
									int pos = 0;
									int cur = m_table.Rows.IndexOf(r);
									if (row.PriorId != NoId) {
										DataRow prior = m_idMap[row.PriorId];
										pos = m_table.Rows.IndexOf(prior) + 1;
									}
									if (cur != pos) {
										// Save the data
										object[] saved = r.ItemArray;
										// Move the row
										m_table.Rows.Remove(r);
										// Removing the row first shifts later rows down by one:
										// with cur 2 and the prior row at 4, pos is 5, which
										// becomes 4 after the removal.
										if (cur < pos) {
											pos--;
										}
										m_table.Rows.InsertAt(r, pos);
										// Restore the data
										r.ItemArray = saved;
										r.AcceptChanges();
									}
								}
							}
							break;
						case PolyRowStatus.Deleted:
							// ServerId 0 marks a delete of a local insert the server has not yet
							// paired, so the row is found by client id instead.
							if (row.ServerId != NoId) {
								if (!m_idMap.TryGetValue(row.ServerId, out r)) {
									throw new PolyProviderException("No row found for ServerId " + row.ServerId + " to delete");
								}
								r.Delete();
								r.AcceptChanges();
								m_idMap.Remove(row.ServerId);
								if (m_rowMap != null) {
									m_rowMap.Remove(r);
								}
							}
							else {
								if (!m_addedRows.TryGetValue(row.ClientId, out r)) {
									throw new PolyProviderException("No row found for ClientId " + row.ClientId + " to delete");
								}
								r.Delete();
								r.AcceptChanges();
								m_addedRows.Remove(row.ClientId);
							}
							m_rowCount--;
							break;
						}
					}
				}
				m_deltas.Clear();
				m_table.EndLoadData();
				m_updating = false;
				return changeCount;
			}
		}

		/// <summary>
		/// Writes the non-null entries into their mapped columns, then accepts, so the new values
		/// become the original version and the row is not seen as locally modified.
		/// </summary>
		private void ApplyChanges(object[] fields, DataRow row) {
			for (int n = 0; n < fields.Length; n++) {
				if (fields[n] != null) {
					DataColumn c = m_colMap[n];
					if (c != null) {
						if (Switches.Data.TraceVerbose) {
							Trace.Indent();
							Trace.WriteLine("Column '" + c.ColumnName + "' = " + fields[n]);
							Trace.Unindent();
						}
						row[c.Ordinal] = fields[n];
					}
				}
			}
			row.AcceptChanges();
		}

		/// <summary>
		/// Nothing is sent when no rows are pending. Added rows send every mapped value in server
		/// column order, deleted rows send only their id, and modified rows send just the columns
		/// whose current value differs from the original, or nothing if none differs. All
		/// operations go out together through CommitBulkOps under the given transaction.
		/// </summary>
		internal void CommitUpdates(PolyTran tran) {
			lock (this) {
				if (m_changedRows.Count > 0) {
					foreach (KeyValuePair<DataRow, uint> kvp in m_changedRows) {
						DataRow r = kvp.Key;
						uint id = kvp.Value;
						switch (r.RowState) {
						case DataRowState.Added:
							object[] data = new object[m_colMap.Length];
							for (int n = 0; n < m_colMap.Length; n++) {
								if (m_colMap[n] != null) {
									data[n] = r[m_colMap[n]];
								}
							}
							m_statement.NewRow(data, id, m_columns);
							break;
						case DataRowState.Deleted:
							m_statement.DeleteRow(id);
							break;
						case DataRowState.Modified:
							object[] changes = null;
							for (int n = 0; n < m_colMap.Length; n++) {
								if (m_colMap[n] != null) {
									object curVal = r[m_colMap[n], DataRowVersion.Current];
									object orgVal = r[m_colMap[n], DataRowVersion.Original];
									if (!curVal.Equals(orgVal)) {
										if (changes == null) {
											changes = new object[m_colMap.Length];
										}
										changes[n] = curVal;
									}
								}
							}
							if (changes != null) {
								m_statement.UpdateRow(changes, id, m_columns);
							}
							break;
						}
					}
					m_statement.CommitBulkOps(tran);
				}
			}
		}

		/// <summary>
		/// Added rows wait in m_addedRows for their server id. Deleted rows leave both maps. Every
		/// pending row is force-unfrozen so server values buffered during the edit are applied, and
		/// then the frozen set is dropped.
		/// </summary>
		internal void UpdatesSuccess() {
			lock (this) {
				m_updating = true;
				foreach (KeyValuePair<DataRow, uint> kvp in m_changedRows) {
					DataRow r = kvp.Key;
					uint id = kvp.Value;
					switch (r.RowState) {
					case DataRowState.Added:
						m_addedRows.Add(id, r);
						break;
					case DataRowState.Deleted:
						m_rowMap.Remove(r);
						m_idMap.Remove(id);
						break;
					case DataRowState.Modified:
						break;
					}
					UnfreezeRow(r, true);
				}
				m_changedRows.Clear();
				if (m_frozenRows != null) {
					m_frozenRows.Clear();
					m_frozenRows = null;
				}
				m_updating = false;
			}
		}

		internal void UpdatesError() {
		}

		/// <summary>
		/// An existing buffer is kept, so freezing a row again does not lose server values already
		/// buffered for it.
		/// </summary>
		public void FreezeRow(DataRow row) {
			lock (this) {
				if (m_frozenRows == null) {
					m_frozenRows = new Dictionary<DataRow, object[]>();
				}
				if (!m_frozenRows.ContainsKey(row)) {
					m_frozenRows.Add(row, new object[m_columns.Length]);
				}
			}
		}

		/// <summary>
		/// Without force, a row that still has local changes stays frozen. The set is released when
		/// it empties, so a null m_frozenRows means no row is frozen.
		/// </summary>
		public void UnfreezeRow(DataRow row, bool force) {
			lock (this) {
				if (m_frozenRows == null) {
					return;
				}
				if (row.RowState != DataRowState.Unchanged && !force) {
					return;
				}
				object[] fields;
				if (m_frozenRows.TryGetValue(row, out fields)) {
					ApplyChanges(fields, row);
					m_frozenRows.Remove(row);
				}
				if (m_frozenRows.Count == 0) {
					m_frozenRows = null;
				}
			}
		}

		// IPolyStatement implementation

		PolyQueryType IPolyStatement.QueryType {
			get { return m_queryType; }
		}

		/// <summary>
		/// True for any mode other than None, so an adapter statement without the Active flag still
		/// reports itself as active here.
		/// </summary>
		bool IPolyStatement.Active {
			get { return m_mode != PolyQueryMode.None; }
		}

		uint IPolyStatement.MaxProcessing {
			get { return m_command == null ? 0 : (uint)m_command.MaxProcessing; }
		}

		uint IPolyStatement.MaxRows {
			// Adapter statements have no command, so they are unlimited in rows and report 0 for
			// MaxProcessing.
			get { return m_command == null ? uint.MaxValue : (uint)m_command.MaxRows; }
		}

		uint IPolyStatement.PollPeriod {
			get { return m_pollPeriod; }
		}

		string IPolyStatement.Sql {
			get { return m_sql; }
		}

		PolyAPI.PolyTran IPolyStatement.Transaction {
			get {
				if (m_command != null && m_command.Transaction != null) {
					return m_command.Transaction.Tran;
				}
				return null;
			}
		}

		/// <summary>
		/// Parameters and columns are taken only from the first reply that supplies them; each
		/// reply resets the result to success before waking the caller.
		/// </summary>
		void IPolyStatement.OnReply(
			object[] parameters,
			object[] columns,
			IPolyData data
		) {
			if (m_params == null && parameters != null) {
				m_params = new PolyParameterCollection(parameters);
			}
			if (m_columns == null && columns != null) {
				m_columns = new PolyDataColumn[columns.Length];
				columns.CopyTo(m_columns, 0);
			}
			m_result = 0;
			m_data = data;
			m_sync.Set();
		}

		/// <summary>
		/// Incoming rows are folded into a set by server id. A second insert for an id throws. A
		/// delete cancels a pending insert outright, or otherwise turns the entry into a field-less
		/// delete. An update overwrites only its non-null fields and takes the new position when
		/// ordered.
		/// </summary>
		void IPolyStatement.OnBeginDelta(
			IPolyData data
		) {
			lock (this) {
				DeltaRowSet set;
				if (DeltaMerging && m_deltas.Count > 0) {
					set = m_deltas[0];
				}
				else {
					set = new DeltaRowSet();
					m_deltas.Add(set);
				}
				for (object[] row; data.NextRow(m_columns.Length, out row); ) {
					DeltaRow delta;
					if (set.Rows.TryGetValue(data.ServerRowId, out delta)) {
						switch (data.Status) {
						case PolyRowStatus.Inserted:
							throw new PolyProviderException("Received insert for duplicate ID");
						case PolyRowStatus.Deleted:
							if (delta.Status == PolyRowStatus.Inserted) {
								set.Rows.Remove(data.ServerRowId);
							}
							else {
								delta.Fields = null;
								delta.Status = PolyRowStatus.Deleted;
							}
							break;
						case PolyRowStatus.Updated:
							if (row != null) {
								for (int n = 0; n < row.Length; n++) {
									if (row[n] != null) {
										delta.Fields[n] = row[n];
									}
								}
							}
							if (data.Ordered) {
								delta.Ordered = true;
								delta.PriorId = data.PriorRowId;
							}
							break;
						}
					}
					else {
						delta = new DeltaRow(
							data.ClientRowId,
							data.ServerRowId,
							data.PriorRowId,
							data.Ordered,
							data.Status,
							row
						);
						set.Rows.Add(data.ServerRowId, delta);
					}
				}
			}
			// The adapter is notified after the lock is released.
			m_adapter.BeginDelta();
		}

		void IPolyStatement.OnEndDelta() {
			m_adapter.EndDelta(this);
		}

		/// <summary>
		/// Releases Dispose, which waits after calling Free.
		/// </summary>
		void IPolyStatement.OnFree() {
			m_sync.Set();
		}

		IPolyParam IPolyStatement.NewParam() {
			return new PolyParameter();
		}

		IPolyColumn IPolyStatement.NewColumn() {
			return new PolyDataColumn();
		}

		/// <summary>
		/// Code 0 means the server closed the connection; it is replaced with a
		/// ConnectionTerminated code so the waiting caller still throws. Clearing m_statement makes
		/// ApplyDeltas and Dispose treat the statement as already freed.
		/// </summary>
		void IPolyStatement.OnAbort(uint code, string msg) {
			if (code != 0) {
				m_error = msg;
			}
			else {
				m_error = "Connection closed by server";
			}
			m_result = code == 0 ? PolyError.ErrorCode(ErrorSeverity.Error, ErrorSubsystem.ADO, ErrorCode.ConnectionTerminated) : code;
			m_sync.Set();
			m_statement = null;
		}

		// IPolySession implementation

		PolyClient IPolySession.Client {
			get { return m_connection.Client; }
		}

		int IPolySession.CommandTimeout {
			// Without a command, the timeout is 30.
			get { return m_command == null ? 30 : m_command.CommandTimeout; }
		}

		/// <summary>
		/// Records the failure and wakes the waiting caller, which then throws it.
		/// </summary>
		void IPolySession.OnError(uint code, string error) {
			m_result = code;
			m_error = error;
			m_sync.Set();
		}

		// IDisposable implementation

		public void Dispose() {
			if (m_statement != null) {
				Dispose(true);
			}
		}

		/// <summary>
		/// Free completes asynchronously, so Dispose waits for OnFree or OnAbort; m_statement is
		/// checked again because OnAbort clears it.
		/// </summary>
		public virtual void Dispose(bool disposing) {
			if (disposing) {
				if (IsUpdateable && m_table != null) {
					m_table.RowChanging -= m_rowChangedEvent;
					m_table.RowDeleting -= m_rowDeletedEvent;
				}
				if (m_statement != null) {
					m_statement.Free();
					m_sync.WaitOne();
					if (m_statement != null) {
						m_statement.Dispose();
					}
					m_statement = null;
				}
			}
		}

		/// <summary>
		/// Passes false, so the finalizer releases nothing.
		/// </summary>
		~PolyStatement() {
			Dispose(false);
		}
	}
}
