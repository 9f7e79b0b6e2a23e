/*
 * Wraps one archive database file. It opens a data context on the file, creating and preparing the
 * database if it is missing, and uses it to insert log entities and read the version history. It
 * also tests for, and can add or remove, a set of indexes, cascade-delete foreign keys and a
 * summary table, and from those tests it rates the file as 5.1 or 5.2. Table, index and constraint
 * lists are read from INFORMATION_SCHEMA once and cached. Each setter that changes the schema
 * clears the matching cache, so the next check queries the database again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Network.DataLogger
{
	public class Archive
	{
		/// <summary>
		/// Row shape for INFORMATION_SCHEMA.TABLES; ExecuteQuery fills only the TABLE_NAME column
		/// into it.
		/// </summary>
		class TableData
		{
			public string TABLE_NAME {get; set;}
		}
		List<TableData> tables;
		/// <summary>
		/// Lazily loaded list of table names. Opening the context to read it creates the database
		/// if the file does not exist yet. Assigning null forces a reload on the next read.
		/// </summary>
		List<TableData> Tables
		{
			get
			{
				if (tables == null)
				{
					using (var db = this.LogDbContext())
					{
						tables = db.ExecuteQuery<TableData>("SELECT * FROM INFORMATION_SCHEMA.TABLES").ToList();
					}
				}
				return tables;
			}
			set { tables = value; }
		}

		class IndexData
		{
			public string TABLE_NAME { get; set; }
			public string INDEX_NAME { get; set; }
			public string COLUMN_NAME { get; set; }
		}
		List<IndexData> indexTable;
		/// <summary>
		/// Lazily loaded index rows. The list is cached until a setter that adds or drops indexes
		/// assigns null.
		/// </summary>
		List<IndexData> IndexTable
		{
			get
			{
				if (indexTable == null)
				{
					using (var db = this.LogDbContext())
					{
						indexTable = db.ExecuteQuery<IndexData>("SELECT * FROM INFORMATION_SCHEMA.Indexes").ToList();
					}
				}
				return indexTable;
			}
			set { indexTable = value; }
		}

		class ConstraintData
		{
			public string CONSTRAINT_NAME { get; set; }
			public string Delete_Rule { get; set; }
			public string CONSTRAINT_TABLE_NAME { get; set; }
		}
		List<ConstraintData> constaintTable;
		/// <summary>
		/// Lazily loaded foreign-key rules, used to tell cascade from non-cascade delete. It is
		/// reset to null after the constraints are rebuilt.
		/// </summary>
		List<ConstraintData> ConstaintTable
		{
			get
			{
				if (constaintTable == null)
				{
					using (var db = this.LogDbContext())
					{
						constaintTable = db.ExecuteQuery<ConstraintData>("SELECT * FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS").ToList();
					}
				}
				return constaintTable;
			}
			set { constaintTable = value; }
		}

		public double DLVersion { get; set; }
		/// <summary>
		/// Sets DLVersion to 5.2 only when all five schema checks pass, otherwise to 5.1. The
		/// &amp;&amp; stops at the first false check, so later checks (and their queries) may not
		/// run. If any check throws, the error is logged and DLVersion keeps its previous value.
		/// </summary>
		public void CheckDLVersion()
		{
			try
			{
				DLVersion = HasAnalyzerStreamInfoTable && HasFKIndexes && HasCycleIndex && HasResultIndex && HasCascadeDeleteRules ? 5.2 : 5.1;
			}
			catch (Exception x)
			{
				OBJECT.CS3Trace(this).Error(Msg => x.Message);
			}
		}

		public bool HasIndex(string tableName, string indexName)
		{
			// Name comparison is ordinal and case-sensitive, so "cycle" would not match an index
			// on "Cycle". Each index may appear once per column; Any covers that.
			return IndexTable.Any(t => t.TABLE_NAME == tableName && t.INDEX_NAME == indexName);
		}

		public void DropIndex(System.Data.Linq.DataContext db, string tableName, string indexName)
		{
			// Checking first keeps a missing index from causing a failing DROP. The cached index
			// list is not refreshed here; callers reset IndexTable afterwards.
			if(HasIndex(tableName, indexName))
				db.ExecuteQuery<string>(String.Format("Drop INDEX {0}.{1}", tableName, indexName));
		}

		public void AddIndex(System.Data.Linq.DataContext db, string tableName, string indexName, params string[] colNames)
		{
			// Columns are joined in the given order, e.g. ("SerialNumber","CycleRuntime") gives
			// "SerialNumber,CycleRuntime". Column order matters for index use.
			var colNames_ = String.Join(",", colNames);
			if (!HasIndex(tableName, indexName))
				db.ExecuteQuery<string>(String.Format("CREATE NONCLUSTERED INDEX {0} ON {1} ({2})", indexName, tableName, colNames_));
		}

		/// <summary>
		/// True only when all four foreign-key indexes exist. Setting true adds any that are
		/// missing; setting false drops the ones present.
		/// </summary>
		public bool HasFKIndexes
		{
			get
			{
				var inCycle = HasIndex("Cycle", "FK_Method_Id_Index");
				var inChrom = HasIndex("Chromatograms", "FK_Cycle_Id_Index");
				var inRslts = HasIndex("Results", "FK_Cycle_Id_Index");
				var inAlarms = HasIndex("Alarms", "FK_Cycle_Id_Index");
				return inCycle && inChrom && inRslts && inAlarms;
			}
			set
			{
				using (var db = this.LogDbContext())
				{
					if (value)
					{
						AddIndex(db, "Cycle", "FK_Method_Id_Index", "FK_Method_Id");
						AddIndex(db, "Chromatograms", "FK_Cycle_Id_Index", "FK_Cycle_Id");
						AddIndex(db, "Results", "FK_Cycle_Id_Index", "FK_Cycle_Id");
						AddIndex(db, "Alarms", "FK_Cycle_Id_Index", "FK_Cycle_Id");
					}
					else
					{
						DropIndex(db, "Cycle", "FK_Method_Id_Index");
						DropIndex(db, "Chromatograms", "FK_Cycle_Id_Index");
						DropIndex(db, "Results", "FK_Cycle_Id_Index");
						DropIndex(db, "Alarms", "FK_Cycle_Id_Index");
					}
					// Clears the cache so the getter sees the indexes just added or dropped.
					IndexTable = null;
				}
			}
		}

		/// <summary>
		/// Composite index over SerialNumber then CycleRuntime on Cycle. The setter adds or drops
		/// it, then resets the index cache.
		/// </summary>
		public bool HasCycleIndex
		{
			get
			{
				return HasIndex("Cycle", "SNO_CycleRuntime_Index");
			}
			set
			{
				using (var db = this.LogDbContext())
				{
					if (value)
					{
						AddIndex(db, "Cycle", "SNO_CycleRuntime_Index", "SerialNumber", "CycleRuntime");
					}
					else
					{
						DropIndex(db, "Cycle", "SNO_CycleRuntime_Index");
					}
					IndexTable = null;
				}
			}
		}

		/// <summary>
		/// Four-column index on Results. The setter adds or drops it, then resets the index cache.
		/// </summary>
		public bool HasResultIndex
		{
			get
			{
				return HasIndex("Results", "SNO_App_Stream_Result_Index");
			}
			set
			{
				using (var db = this.LogDbContext())
				{
					if (value)
					{
						AddIndex(db, "Results", "SNO_App_Stream_Result_Index", "SerialNumber", "ApplicationId", "StreamId", "ResultIndex");
					}
					else
					{
						DropIndex(db, "Results", "SNO_App_Stream_Result_Index");
					}
					IndexTable = null;
				}
			}
		}

		/// <summary>
		/// True only when all three child tables reference Cycle with a CASCADE delete rule.
		/// </summary>
		public bool HasCascadeDeleteRules
		{
			get
			{
				var inCyclResult = ConstaintTable.Exists(ct => ct.CONSTRAINT_TABLE_NAME == "Results" && ct.CONSTRAINT_NAME == "Cycle_Result" && ct.Delete_Rule == "CASCADE");
				var inCyclChrom = ConstaintTable.Exists(ct => ct.CONSTRAINT_TABLE_NAME == "Chromatograms" && ct.CONSTRAINT_NAME == "Cycle_Chromatogram" && ct.Delete_Rule == "CASCADE");
				var inCyclAlarm = ConstaintTable.Exists(ct => ct.CONSTRAINT_TABLE_NAME == "Alarms" && ct.CONSTRAINT_NAME == "Cycle_Alarm" && ct.Delete_Rule == "CASCADE");
				return inCyclResult && inCyclChrom && inCyclAlarm;
			}
			set
			{
				using (var db = this.LogDbContext())
				{
					// Both branches drop and then re-add the same three keys, differing only in
					// the ON DELETE rule. Each drop must come before its add because the
					// constraint name is reused. A constraint that does not exist makes the drop
					// throw.
					if (value)
					{
						db.ExecuteQuery<string>("ALTER TABLE [Results] Drop CONSTRAINT [Cycle_Result]");
						db.ExecuteQuery<string>("ALTER TABLE [Chromatograms] Drop CONSTRAINT [Cycle_Chromatogram]");
						db.ExecuteQuery<string>("ALTER TABLE [Alarms] Drop CONSTRAINT [Cycle_Alarm]");
						db.ExecuteQuery<string>("ALTER TABLE [Results] Add CONSTRAINT [Cycle_Result] FOREIGN KEY ([FK_Cycle_Id]) REFERENCES [Cycle]([Id]) ON DELETE CASCADE ON UPDATE NO ACTION");
						db.ExecuteQuery<string>("ALTER TABLE [Chromatograms] ADD CONSTRAINT [Cycle_Chromatogram] FOREIGN KEY ([FK_Cycle_Id]) REFERENCES [Cycle]([Id]) ON DELETE CASCADE ON UPDATE NO ACTION");
						db.ExecuteQuery<string>("ALTER TABLE [Alarms] ADD CONSTRAINT [Cycle_Alarm] FOREIGN KEY ([FK_Cycle_Id]) REFERENCES [Cycle]([Id]) ON DELETE CASCADE ON UPDATE NO ACTION");
					}
					else
					{
						db.ExecuteQuery<string>("ALTER TABLE [Results] Drop CONSTRAINT [Cycle_Result]");
						db.ExecuteQuery<string>("ALTER TABLE [Chromatograms] Drop CONSTRAINT [Cycle_Chromatogram]");
						db.ExecuteQuery<string>("ALTER TABLE [Alarms] Drop CONSTRAINT [Cycle_Alarm]");
						db.ExecuteQuery<string>("ALTER TABLE [Results] Add CONSTRAINT [Cycle_Result] FOREIGN KEY ([FK_Cycle_Id]) REFERENCES [Cycle]([Id]) ON DELETE  NO ACTION ON UPDATE NO ACTION");
						db.ExecuteQuery<string>("ALTER TABLE [Chromatograms] ADD CONSTRAINT [Cycle_Chromatogram] FOREIGN KEY ([FK_Cycle_Id]) REFERENCES [Cycle]([Id]) ON DELETE  NO ACTION ON UPDATE NO ACTION");
						db.ExecuteQuery<string>("ALTER TABLE [Alarms] ADD CONSTRAINT [Cycle_Alarm] FOREIGN KEY ([FK_Cycle_Id]) REFERENCES [Cycle]([Id]) ON DELETE  NO ACTION ON UPDATE NO ACTION");
					}
					// Rule changes invalidate the cached constraint list.
					ConstaintTable = null;
				}
			}
		}

		public bool HasAnalyzerStreamInfoTable
		{
			// The setter creates the table and fills it only if it is absent, or drops it only if
			// present, then clears the table cache.
			get { return Tables.Exists(m => m.TABLE_NAME == "AnalyzerStreamInfo"); }
			set 
			{ 
				if (value)
				{
					if (!HasAnalyzerStreamInfoTable)
					{
						using (var db = this.LogDbContext())
						{
							var q1 = @"
								CREATE TABLE [AnalyzerStreamInfo] (
									[Id] int NOT NULL  IDENTITY (1,1)
									, [SerialNumber] nvarchar(32) NULL
									, [Name] nvarchar(32) NULL
									, [ApplicationId] int NULL
									, [ApplicationName] nvarchar(80) NULL
									, [StreamId] int NULL
									, [StreamName] nvarchar(80) NULL
									, [FirstCycleRuntime] datetime NULL
									, [LastCycleRuntime] datetime NULL
									, [CycleCount] int NOT NULL
									)";
							var q2 = "ALTER TABLE [AnalyzerStreamInfo] ADD CONSTRAINT [PK_Analyzers] PRIMARY KEY ([Id])";
							// The table must exist before the primary key can be added, so q1 runs
							// before q2.
							db.ExecuteCommand(q1);
							db.ExecuteCommand(q2);
						}
						// Fills the new table from existing cycles so the summary is complete at
						// creation.
						FillTable_AnalyzerStreamInfo();
					}
				}
				else
				{
					if (HasAnalyzerStreamInfoTable)
					{
						using (var db = this.LogDbContext())
						{
							db.ExecuteCommand("DROP TABLE AnalyzerStreamInfo");
						}
					}
				}
				// Writes the backing field directly, so the next read of Tables queries the
				// database again.
				tables = null;
			}
		}
		/// <summary>
		/// Groups cycles by serial number, application and stream, and inserts one row per group
		/// with first and last runtime and count. For example, three cycles of one stream at 10:00,
		/// 10:05 and 10:10 give one row: First 10:00, Last 10:10, Count 3. Name is always left
		/// empty.
		/// </summary>
		public void FillTable_AnalyzerStreamInfo()
		{
			using (var db = this.LogDbContext())
			{
				var q = from c in db.Cycles
						group c by new { c.SerialNumber, c.ApplicationId, c.ApplicationName, c.StreamId, c.StreamName } into g
						select new
						{
							SerialNumber = g.Key.SerialNumber,
							Name = String.Empty,
							ApplicationId = g.Key.ApplicationId,
							ApplicationName = g.Key.ApplicationName,
							StreamId = g.Key.StreamId,
							StreamName = g.Key.StreamName,
							FirstCycleRuntime = g.Min(x => x.CycleRuntime),
							LastCycleRuntime = g.Max(x => x.CycleRuntime),
							CycleCount = g.Count()
						};

				// ToList runs the grouping in the database; the results are then copied into
				// entity objects that can be queued for insert.
				var q2 = from x in q.ToList()
						 select new AnalyzerStreamInfo
						 {
							 SerialNumber = x.SerialNumber,
							 Name = x.Name,
							 ApplicationId = x.ApplicationId,
							 ApplicationName = x.ApplicationName,
							 StreamId = x.StreamId,
							 StreamName = x.StreamName,
							 FirstCycleRuntime = x.FirstCycleRuntime,
							 LastCycleRuntime = x.LastCycleRuntime,
							 CycleCount = x.CycleCount
						 };
				db.AnalyzerStreamInfos.InsertAllOnSubmit(q2);
				db.SubmitChanges();
			}
		}

		/// <summary>
		/// The start time is parsed from the file name. If parsing fails, FileName stays null and
		/// IsValid is false. EndTime starts at DateTime.MaxValue.
		/// </summary>
		public Archive(string filename)
		{
			var start = ArchiveNames.Name2DateTime(filename);
			if (start == null) return;
			FileName = filename;
			StartTime = (DateTime)start;
			EndTime = DateTime.MaxValue;
		}

		public string Name { get { return Path.GetFileName(FileName); } }
		public string FileName { get; set; }
		public bool IsValid { get { return FileName != null; } }
		public long FileSize { get { return new FileInfo(FileName).Length; } }
		public bool Exists { get { return new FileInfo(FileName).Exists; } }
		public DateTime StartTime { get; set; }
		public DateTime EndTime { get; set; }

		public string DBVersionString { get { return DBVersion().Number; } }

		/// <summary>
		/// Returns the version row with the latest LogTime. First throws if the Versions table is
		/// empty.
		/// </summary>
		public Version DBVersion()
		{
			using (var db = this.LogDbContext())
				return db.Versions.OrderByDescending(vers => vers.LogTime).First();
		}

		/// <summary>
		/// The caller owns the returned context and must dispose it. On a new file this also
		/// creates the schema, adds all six indexes and the cascade keys, and stores the full
		/// version history, so a fresh archive passes the index and cascade checks.
		/// </summary>
		public LogDbContext LogDbContext()
		{
			var trace = OBJECT.CS3Trace(this);
			var db = new LogDbContext(String.Format("Data Source = '{0}'; max database size = 4091; autoshrink threshold = 100; default lock timeout = 20000;", FileName));
			if (!db.DatabaseExists())
			{
				db.CreateDatabase();
				AddIndexConstraints(db);
				AddDeleteConstraints(db);
				// Version.History is inserted in full, and the last entry is logged as the created
				// version.
				db.Versions.InsertAllOnSubmit(Version.History);
				db.SubmitChanges();

				trace.InfoHigh(
					Database_Created => FileName,
					VersionId => Version.History.Last().Id
				);
			}

			return db;
		}

		/// <summary>
		/// Creates all six indexes with no existence check, so it is meant for a freshly created
		/// database.
		/// </summary>
		public void AddIndexConstraints(LogDbContext db)
		{
			OBJECT.CS3Trace(this).Info(Msg => "adding query optimisation index constraints");

			db.ExecuteQuery<string>("CREATE NONCLUSTERED INDEX FK_Cycle_Id_Index ON Results (FK_Cycle_Id)");
			db.ExecuteQuery<string>("CREATE NONCLUSTERED INDEX FK_Cycle_Id_Index ON Chromatograms (FK_Cycle_Id)");
			db.ExecuteQuery<string>("CREATE NONCLUSTERED INDEX FK_Cycle_Id_Index ON Alarms (FK_Cycle_Id)");
			db.ExecuteQuery<string>("CREATE NONCLUSTERED INDEX FK_Method_Id_Index ON Cycle (FK_Method_Id)");
			db.ExecuteQuery<string>("CREATE NONCLUSTERED INDEX SNO_CycleRuntime_Index ON Cycle (SerialNumber, CycleRuntime)");
			db.ExecuteQuery<string>("CREATE NONCLUSTERED INDEX SNO_App_Stream_Result_Index ON Results (SerialNumber, ApplicationId, StreamId, ResultIndex)");
		}

		public void AddDeleteConstraints(LogDbContext db)
		{
			OBJECT.CS3Trace(this).Info(Msg => "adding cascade delete constraints (cycle->results/chromatograms/alarms)");

			// Recreates each Cycle foreign key with ON DELETE CASCADE. Deleting a Cycle then
			// removes its results, chromatograms and alarms.
			db.ExecuteQuery<string>("ALTER TABLE [Results] Drop CONSTRAINT [Cycle_Result]");
			db.ExecuteQuery<string>("ALTER TABLE [Chromatograms] Drop CONSTRAINT [Cycle_Chromatogram]");
			db.ExecuteQuery<string>("ALTER TABLE [Alarms] Drop CONSTRAINT [Cycle_Alarm]");
			db.ExecuteQuery<string>("ALTER TABLE [Results] Add CONSTRAINT [Cycle_Result] FOREIGN KEY ([FK_Cycle_Id]) REFERENCES [Cycle]([Id]) ON DELETE CASCADE ON UPDATE NO ACTION");
			db.ExecuteQuery<string>("ALTER TABLE [Chromatograms] ADD CONSTRAINT [Cycle_Chromatogram] FOREIGN KEY ([FK_Cycle_Id]) REFERENCES [Cycle]([Id]) ON DELETE CASCADE ON UPDATE NO ACTION");
			db.ExecuteQuery<string>("ALTER TABLE [Alarms] ADD CONSTRAINT [Cycle_Alarm] FOREIGN KEY ([FK_Cycle_Id]) REFERENCES [Cycle]([Id]) ON DELETE CASCADE ON UPDATE NO ACTION");
		}
		
		/// <summary>
		/// Each entity goes into the table for its runtime type, and all are written in one
		/// SubmitChanges. The debug log then lists counts per serial number, e.g. two entities from
		/// A and one from B give "A--2 | B--1".
		/// </summary>
		public void Insert(List<ILogEntity> entities)
		{
			var trace = OBJECT.CS3Trace(this);
			using (var ctx = this.LogDbContext())
			{
				entities.ForEach(e => ctx.GetTable(e.GetType()).InsertOnSubmit(e));
				ctx.SubmitChanges();
			}

			var msgs = entities.GroupBy(x => x.SerialNumber).Select(g => String.Format("{1}--{0}", g.Count(), g.Key));
			trace.Log(TraceLevels.Debug, SavedAlarms => String.Join(" | ", msgs));
		}

		public override string ToString()
		{
			// Shows the size with digit grouping, e.g. 1234567 prints as "1,234,567B", and -1 when
			// the file is missing.
			return String.Format("{0} [{1:##,#}B]", FileName, Exists ? this.FileSize : -1);
		}

		public override bool Equals(object obj)
		{
			var other = obj as Archive;
			// Identity is the file name only. Two invalid archives (both null) compare equal,
			// which matches the hash of 0 below.
			return other != null && other.FileName == FileName;
		}

		public override int GetHashCode()
		{
			return FileName == null ? 0 : FileName.GetHashCode();
		}

	}
}
