using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Linq;

namespace Siemens.MelveTra.GC.Network.DataLogger
{
	/// <summary>
	/// A schema version of the archive. A new archive gets the whole history, each row logged one
	/// second after the one before, so the newest version has the latest LogTime.
	/// </summary>
	[Table(Name = "Versions")]
	public class Version
	{
		/// <summary>
		/// The archive schema versions in order: 5.1, and 5.2, which added the stream summary
		/// table, the indexes and the cascading deletes (see Archive.CheckDLVersion).
		/// </summary>
		private static readonly string[] numbers = { "5.1", "5.2" };

		[Column(DbType = "Int NOT NULL", IsPrimaryKey = true, UpdateCheck = UpdateCheck.Never)]
		public int Id { get; set; }

		[Column(DbType = "datetime", UpdateCheck = UpdateCheck.Never)]
		public DateTime LogTime { get; set; }

		[Column(DbType = "NVARCHAR(10)", CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
		public string Number { get; set; }

		/// <summary>
		/// New rows on every read, so each archive inserts rows of its own.
		/// </summary>
		public static List<Version> History
		{
			get
			{
				var now = DateTime.UtcNow;
				return numbers.Select((number, i) => new Version { Id = i + 1, Number = number, LogTime = now.AddSeconds(i + 1 - numbers.Length) }).ToList();
			}
		}
	}
}
