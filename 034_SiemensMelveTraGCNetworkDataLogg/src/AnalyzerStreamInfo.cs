/*
 * Maps one row of the AnalyzerStreamInfo table for LINQ to SQL. Each private field backs the
 * column its Column attribute names, and every setter goes through EntityBase.Set, which raises
 * PropertyChanging before the write, PropertyChanged after it, and nothing when the value is
 * unchanged. Unlike the logged rows, it has no LogTime and no link to another table.
 */
using System;
using System.Data.Linq.Mapping;

namespace Siemens.MelveTra.GC.Network.DataLogger
{
	/// <summary>
	/// Summary of one stream of one analyzer in an archive: its names, first and last cycle and the
	/// number of cycles. The columns are those of the CREATE TABLE in Archive.
	/// </summary>
	[Table(Name = "AnalyzerStreamInfo")]
	public class AnalyzerStreamInfo : EntityBase
	{
		/// <summary>
		/// The database generates this value. On a new object it stays 0 until the insert, after
		/// which AutoSync.OnInsert reads the assigned value back.
		/// </summary>
		private int _Id;
		private string _SerialNumber;
		private string _Name;
		/// <summary>
		/// Application, stream and first and last cycle times are nullable, so a row can be written
		/// with any of them unknown; only Id and CycleCount are NOT NULL.
		/// </summary>
		private int? _ApplicationId;
		private string _ApplicationName;
		private int? _StreamId;
		private string _StreamName;
		private DateTime? _FirstCycleRuntime;
		private DateTime? _LastCycleRuntime;
		private int _CycleCount;

		/// <summary>
		/// UpdateCheck.Never on every column leaves all of them out of the concurrency check, so
		/// updates and deletes match the row by Id alone.
		/// </summary>
		[Column(Storage = "_Id", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true, UpdateCheck = UpdateCheck.Never)]
		public int Id { get { return _Id; } set { Set(ref _Id, value, "Id"); } }

		[Column(Storage = "_SerialNumber", DbType = "NVARCHAR(32)", UpdateCheck = UpdateCheck.Never)]
		public string SerialNumber { get { return _SerialNumber; } set { Set(ref _SerialNumber, value, "SerialNumber"); } }

		[Column(Storage = "_Name", DbType = "NVARCHAR(32)", UpdateCheck = UpdateCheck.Never)]
		public string Name { get { return _Name; } set { Set(ref _Name, value, "Name"); } }

		[Column(Storage = "_ApplicationId", DbType = "Int", UpdateCheck = UpdateCheck.Never)]
		public int? ApplicationId { get { return _ApplicationId; } set { Set(ref _ApplicationId, value, "ApplicationId"); } }

		[Column(Storage = "_ApplicationName", DbType = "NVARCHAR(80)", UpdateCheck = UpdateCheck.Never)]
		public string ApplicationName { get { return _ApplicationName; } set { Set(ref _ApplicationName, value, "ApplicationName"); } }

		[Column(Storage = "_StreamId", DbType = "Int", UpdateCheck = UpdateCheck.Never)]
		public int? StreamId { get { return _StreamId; } set { Set(ref _StreamId, value, "StreamId"); } }

		[Column(Storage = "_StreamName", DbType = "NVARCHAR(80)", UpdateCheck = UpdateCheck.Never)]
		public string StreamName { get { return _StreamName; } set { Set(ref _StreamName, value, "StreamName"); } }

		[Column(Storage = "_FirstCycleRuntime", DbType = "datetime", UpdateCheck = UpdateCheck.Never)]
		public DateTime? FirstCycleRuntime { get { return _FirstCycleRuntime; } set { Set(ref _FirstCycleRuntime, value, "FirstCycleRuntime"); } }

		[Column(Storage = "_LastCycleRuntime", DbType = "datetime", UpdateCheck = UpdateCheck.Never)]
		public DateTime? LastCycleRuntime { get { return _LastCycleRuntime; } set { Set(ref _LastCycleRuntime, value, "LastCycleRuntime"); } }

		[Column(Storage = "_CycleCount", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
		public int CycleCount { get { return _CycleCount; } set { Set(ref _CycleCount, value, "CycleCount"); } }
	}
}
