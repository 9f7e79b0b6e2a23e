using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Siemens.MelveTra.GC.Network.DataLogger
{
	/// <summary>
	/// One archive file. The connection string names the file (Data Source = '…sdf'); the mapping
	/// comes from the attributes of the entity classes and is built once for all contexts.
	/// </summary>
	public class LogDbContext : DataContext
	{
		private static MappingSource mappingSource = new AttributeMappingSource();

		public LogDbContext(string connection) : base(connection, mappingSource)
		{
		}

		public Table<Cycle> Cycles { get { return GetTable<Cycle>(); } }

		public Table<Alarm> Alarms { get { return GetTable<Alarm>(); } }

		public Table<Result> Results { get { return GetTable<Result>(); } }

		public Table<Method> Methods { get { return GetTable<Method>(); } }

		/// <summary>
		/// Chromatograms and Channels are reached through their cycle and method; the tables are
		/// named here so that CreateDatabase creates them.
		/// </summary>
		public Table<Chromatogram> Chromatograms { get { return GetTable<Chromatogram>(); } }

		public Table<Channel> Channels { get { return GetTable<Channel>(); } }

		public Table<AnalyzerStreamInfo> AnalyzerStreamInfos { get { return GetTable<AnalyzerStreamInfo>(); } }

		public Table<Version> Versions { get { return GetTable<Version>(); } }
	}
}
