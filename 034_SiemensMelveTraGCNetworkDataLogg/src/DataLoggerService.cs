/*
 * Exposes the data logger over WCF: clients read and change its configuration, start and stop
 * observing, check status and disk space, and query logged cycles, results and alarms. Each call
 * gets a new service instance, and every operation hands off to the shared DataLogger.Instance and
 * its ArchiveManager, so the instance itself holds no data between calls. The query methods walk
 * several archive databases, open a LogDbContext for each one, and stop once the requested record
 * count is reached. The only state the class keeps itself is a static instance counter used for a
 * trace warning.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.IO;
using System.IO.Compression;
using System.ServiceModel;
using System.ServiceModel.Channels;

using Siemens.MelveTra.GC.Network.DataLogger.Contracts;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Network.DataLogger
{
    /// <summary>
    /// PerCall creates one instance for each operation, so the constructor and Dispose run around
    /// every call. IncludeExceptionDetailInFaults sends exception details to the client, and
    /// UseSynchronizationContext = false keeps calls off any synchronization context.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, IncludeExceptionDetailInFaults = true, AutomaticSessionShutdown = true, UseSynchronizationContext = false)]
    public class DataLoggerService : IDataLoggerConfigContract, IDataLoggerDataContract, IDisposable, IDataLoggerStatusContract
    {
        #region constructor/destructor ---------------------------------------------
        public DataLoggerService()
        {
            var Trace = OBJECT.CS3Trace(this);

            // The static counter tracks instances that have not been disposed yet; with PerCall
            // this is roughly the number of calls running at once, so a fifth overlapping call
            // logs the warning.
            ++ _counter;

            if(_counter > 4)
                Trace.Warn(Msg => "DataLoggerService constructed, unexpected high number of instances.", Cnt => _counter);
        }

        public void Dispose()
        {
            var Trace = OBJECT.CS3Trace(this);

            // Balances the increment in the constructor, since WCF disposes per-call instances
            // that implement IDisposable.
            -- _counter;
        }
        #endregion

        #region public operations for configuration --------------------------------

        /// <summary>
        /// Retrieves the collection of observed configs
        /// </summary>
        /// <returns></returns>
        public List<AnalyzerConfig> GetConfigurations()
        {
            return DataLogger.Instance.GetObservedConfiguration();
        }

        /// <summary>
        /// Set observed configuration
        /// </summary>
        /// <param name="configs"></param>
        public void SetConfigurations(List<AnalyzerConfig> configs)
        {
            DataLogger.Instance.SetObserverConfiguration(configs);
        }

        /// <summary>
        /// Get configured dataloggerconfiguration
        /// </summary>
        /// <returns></returns>
        public DataLoggerConfig GetDataLoggerConfiguration()
        {
            return DataLoggerConfiguration.DataLoggerConfig;
        }

        public void SetDataLoggerConfiguration(DataLoggerConfig config)
        {
            // The configuration is stored first, and then the archive directory and size limit are
            // copied into the live ArchiveManager so new values take effect without a restart.
            DataLoggerConfiguration.DataLoggerConfig = config;

            DataLogger.Instance.ArchiveManager.ArchivePath = config.ArchivesDirectory;
            // The archive size is capped at 3500 MB, so a request for 5000 becomes 3500 while 2000
            // stays 2000.
            DataLogger.Instance.ArchiveManager.MaxArchiveSizeInMB = Math.Min(3500, config.MaxArchiveSizeInMB);
        }

        public List<DataLoggingStatusInfo> GetConfiguredAnalyzer()
        {
            return null;
        }

        /// <summary>
        /// Returns the current "DataLoggerStatus"
        /// </summary>
        public DataLoggerStatus GetDataLoggerStatus()
        {
            DataLogger logger = DataLogger.Instance;

            // IsRunning is derived rather than stored: the logger counts as running exactly when
            // it has a start-observing timestamp.
            return new DataLoggerStatus()
            {
                Version         = logger.DBVersion,
                Timestamp       = logger.StartObservingDateTime, 
                IsRunning       = logger.StartObservingDateTime.HasValue, 
                AvailableFreeSpace = GetAvailableDiskSpace() 
            };
        }

        /// <summary>
        /// Returns free bytes on the drive that holds the archive directory, found from the path's
        /// root. Any failure, such as an invalid path, is traced and reported as 0, so 0 can mean
        /// either a full disk or an error.
        /// </summary>
        private long GetAvailableDiskSpace()
        {
            try
            {
                string pathRoot = Path.GetPathRoot(DataLogger.Instance.ArchiveManager.ArchivePath);
                return new DriveInfo(pathRoot).AvailableFreeSpace;
            }
            catch (Exception e)
            {
                OBJECT.CS3Trace(this).Error(Msg => e.Message);
                return 0;
            }
        }

        /// <summary>
        /// Returns a fraction rather than a percentage: 20 GB free out of 100 GB gives 0.2. On any
        /// exception it traces the message and returns 0.
        /// </summary>
        private double GetDiskFreePercentage()
        {
            try
            {
                string pathRoot = Path.GetPathRoot(DataLogger.Instance.ArchiveManager.ArchivePath);

                DriveInfo driveInfo = new DriveInfo(pathRoot);
                double free = Convert.ToDouble(driveInfo.AvailableFreeSpace);
                double total = Convert.ToDouble(driveInfo.TotalSize);
                double freePercent = free/total;

                return freePercent;
            }
            catch (Exception e)
            {
                OBJECT.CS3Trace(this).Error(Msg => e.Message);
                return 0;
            }
        }

        #endregion

        /// <summary>
        /// Loads method, results and chromatograms of the given cycle
        /// </summary>
        /// <param name="cyc"></param>
        /// <returns></returns>
        public CycleData GetMbd(CycleData cyc)
        {
            // The archive is chosen by the cycle's LogTime, because cycle ids are only unique
            // within a single archive database.
            Archive archive = DataLogger.Instance.ArchiveManager.GetArchive(cyc.LogTime);

            using (LogDbContext db = archive.LogDbContext())
            {
                var c = db.Cycles.FirstOrDefault(q => q.Id == cyc.Id);
                if (c == null)
                    throw new Exception(string.Format("Couldn't find cylce with id {0}", cyc.Id));

                // The method, results and chromatograms are converted while the context is still
                // open, which is why this stays inside the using block. The same CycleData the
                // caller passed in is filled and returned.
                cyc.Method = Conversions.ToMethodData(c.Method);
                cyc.Results = c.Results.Select(r => Conversions.ToResultData(r)).ToList<ResultData>();
                cyc.Chromatograms = c.Chromatograms.Select(ch => Conversions.ToChromData(ch)).ToList<ChromData>();

                return cyc;
            }
        }

        public List<CycleData> GetCyclesFollowing(string sno, int? appId, CycleData latest)
        {
            // With no previous cycle, this falls back to the single most recent cycle logged in
            // the last 24 hours.
            if (latest == null)
                return GetCycles(sno, appId, DateTime.UtcNow.AddHours(-24), DateTime.UtcNow, 1);

            List<CycleData> l = new List<CycleData>();

            // Logging may have rolled over to newer archives since the latest cycle; ids start anew
            // in each archive, so only in the one holding the latest cycle are older ids skipped.
            foreach (Archive archive in DataLogger.Instance.ArchiveManager.AllArchives(latest.LogTime, DateTime.MaxValue))
            {
                // For example, if the latest cycle is id 500 in archive A and logging has since
                // moved to archive B, A returns ids above 500 and B returns every id above 0.
                int latestId = archive.StartTime <= latest.LogTime ? latest.Id : 0;

                using (LogDbContext db = archive.LogDbContext())
                {
                    var q = from c in db.Cycles
                            where c.SerialNumber == sno 
                                && c.Id > latestId
                            select c;

                    if (appId != null)
                        q = q.Where(c => c.ApplicationId == appId.Value);

                    //actually it s not required to read cycles which have no alarms/results and chroms.
                    q = q.Where(c => c.AlarmCount > 0 || c.ChromCount > 0 || c.ResultCount > 0);

                    // Rows are converted and copied into the list before the context is disposed.
                    // Empty cycles were already filtered out above.
                    l.AddRange(q.Select(c => Conversions.ToCycleData(c)));
                }
            }
            // Reverses the whole combined list, so rows from the last archive visited come first.
            l.Reverse();

            return l;
        }

        public List<CycleData> GetCycles(string sno, int? appId, DateTime dtFrom, DateTime dtTo, int maxCnt = 100)
        {
            var Trace = OBJECT.CS3Trace(this);

            List<Archive> AllArchives = DataLogger.Instance.ArchiveManager.AllArchives(dtFrom, dtTo);
            // Archives are visited in the reverse of the order AllArchives returns them.
            AllArchives.Reverse();

            List<CycleData> getCycles = new List<CycleData>();
            List<string> debugInfo = new List<string>();
            int cnt = maxCnt;

            foreach (var archive in AllArchives)
            {
                using (LogDbContext db = archive.LogDbContext())
                {
                    var res = GetCycles(db, sno, appId, dtFrom, dtTo, cnt);

                    debugInfo.Add(String.Format("\n{0}=>{1}", archive.Name, res.Count()));
                    getCycles.AddRange(res);

                    // The quota passed to the next archive shrinks by what has been collected so
                    // far. With maxCnt 100, a first archive that yields 60 leaves 40 for the next
                    // one, and once the total reaches 100 the loop stops.
                    cnt = maxCnt - getCycles.Count();
                    if (cnt <= 0)
                        break;
                }
            }

            // Logs one line per archive visited with its cycle count, to show which archives
            // answered the query.
            Trace.Info(DATALOGGER_UsedArchives => EX.join(debugInfo));

            return getCycles;
        }

        private List<CycleData> GetCycles(LogDbContext ctx, string sno, int? appId, DateTime dtFrom, DateTime dtTo, int maxCnt)
        {
            var res = from c in ctx.Cycles
                      where c.SerialNumber == sno
                      select c;

            if (appId != null)
                res = res.Where(c => c.ApplicationId == appId.Value);

            // Both time bounds are inclusive.
            res = res.Where(c => c.LogTime >= dtFrom && c.LogTime <= dtTo);

            // The highest ids are taken first, then sorted ascending and reversed, so the result
            // is newest-first by id. With maxCnt 3 and ids 1 to 10, this takes 10, 9, 8, orders
            // them 8, 9, 10, then returns 10, 9, 8.
            var l = res.OrderByDescending(c => c.Id).Take(maxCnt).OrderBy(c => c.Id).Select(c => Conversions.ToCycleData(c)).ToList<CycleData>();
            l.Reverse();

            return l;
        }

        #region public operations for results and alarms ----------------------------

        public string GetClientAddress()
        {
            // Reads the caller's endpoint from the current operation context, so this only works
            // inside a running service call.
            RemoteEndpointMessageProperty clientEndpoint = OperationContext.Current.IncomingMessageProperties[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty;
            return string.Format("{0}:{1}", clientEndpoint.Address, clientEndpoint.Port);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public ResultDataCollection GetResultDataCollection(LoggerDataFilter filter)
        {
            var Trace = OBJECT.CS3Trace(this);

            Trace.Log(TraceLevels.Level1, Client => GetClientAddress(), Filter => filter);

            // A RecordCount of zero or below is replaced by 1000. This changes the caller's filter
            // object, and GetResults reads the new value.
            if (filter.RecordCount <= 0)
                filter.RecordCount = 1000;

            List<ResultData> dataList = GetResults(filter);

            var list = new ResultDataCollection();
            list.AddRange(dataList);

            Trace.Log(TraceLevels.Debug, Client => GetClientAddress(), NumOfRecs => dataList.Count());
            return list;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="f"></param>
        /// <returns></returns>
        private List<ResultData> GetResults(LoggerDataFilter f)
        {
            List<Archive> AllArchives = DataLogger.Instance.ArchiveManager.AllArchives(f.StartingTime, f.EndingTime);
            AllArchives.Reverse();

            List<ResultData> dataList = new List<ResultData>();
            int maxRecs = f.RecordCount;

            foreach (var archive in AllArchives)
            {
                using (LogDbContext db = archive.LogDbContext())
                {
                    dataList.AddRange(GetResults(db, f, maxRecs));

                    // Same quota pattern as GetCycles: each archive is asked only for the records
                    // still missing from f.RecordCount.
                    maxRecs = f.RecordCount - dataList.Count();
                    if (maxRecs <= 0)
                        break;
                }
            }

            return dataList;
        }

        private List<ResultData> GetResults(LogDbContext ctx, LoggerDataFilter f, int maxRecs)
        {
            var q = from r in ctx.Results
                    where r.SerialNumber == f.SerialNumber
                        && r.LogTime >= f.StartingTime && r.LogTime <= f.EndingTime
                    select r;

            // An id of zero or below means no filter on that field.
            if (f.ApplicationId > 0)
                q = q.Where(r => r.ApplicationId == f.ApplicationId);

            if (f.StreamId > 0)
                q = q.Where(r => r.StreamId == f.StreamId);

            if (f.MethodId > 0)
                q = q.Where(r => r.MethodId == f.MethodId);

            // A null ResultIds list means no filter, while an empty list matches no rows at all.
            if (f.ResultIds != null)
                q = q.Where(r => f.ResultIds.Contains(r.ResultIndex));

            // Caps this archive's contribution to the remaining quota before the rows are
            // converted.
            q = q.Take(maxRecs);

            return q.Select(r => Conversions.ToResultData(r)).ToList<ResultData>();
        }

        public List<ResultData> GetResults(string sno, int appId, int streamId, int resultIndex, DateTime utcFrom, DateTime utcTo, int maxCount = 1000)
        {
            // Searches every archive instead of only those in the time range, so the time filter
            // is applied per row. Here both CycleRuntime bounds are exclusive.
            List<Archive> AllArchives = DataLogger.Instance.ArchiveManager.AllArchives();
            AllArchives.Reverse();

            List<ResultData> list = new List<ResultData>();

            foreach (var archive in AllArchives)
            {
                using (LogDbContext db = archive.LogDbContext())
                {
                    var q = (from c in db.Results
                             where c.SerialNumber == sno &&
                                   c.ApplicationId == appId &&
                                   c.StreamId == streamId &&
                                   c.ResultIndex == resultIndex &&
                                   c.CycleRuntime > utcFrom && c.CycleRuntime < utcTo
                             select c).Take(maxCount - list.Count);

                    list.AddRange(q.Select(r => Conversions.ToResultData(r)));

                    if (list.Count >= maxCount)
                        break;
                }
            }

            return list;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        AlarmDataCollection IDataLoggerDataContract.GetAlarmDataCollection(LoggerDataFilter filter)
        {
            AlarmDataCollection list = new AlarmDataCollection();
            
            try
            {
                // Builds the projection as an expression tree and hands it with the filter to
                // ArchiveManager.Query. SerialNumber is copied from the filter rather than read
                // from the alarm row.
                Expression<Func<Alarm,AlarmData>> expression = x => new AlarmData()
                {
                    Id = x.Id
                    ,LogTime = x.LogTime
                    ,SerialNumber = filter.SerialNumber
                    ,ApplicationId = x.ApplicationId
                    ,StreamId = x.StreamId
                    ,AlarmCode = x.AlarmCode
                    ,PostTime = x.PostTime
                    ,AlarmType = x.AlarmType
                    ,AlarmText = x.AlarmText
                    ,AlarmCount = x.AlarmCount
                    ,Status = x.Status
                    ,CycleTime = x.CycleTime
                    ,CheckTime = x.CheckTime
                    ,Param3 = x.Param3
                    ,Param4 = x.Param4
                    ,Param5 = x.Param5
                    ,Param6 = x.Param6
                    ,Param7 = x.Param7
                    ,Param8 = x.Param8
                    ,Param9 = x.Param9
                };

                List<AlarmData> List = DataLogger.Instance.ArchiveManager.Query<Alarm, AlarmData>(filter, expression);

                list.AddRange(List);
            }
            catch (Exception e)
            {
                // Any failure is rethrown as DataloggerDataServiceException carrying only the
                // original message, without its stack trace or inner exception.
                throw new DataloggerDataServiceException(e.Message);
            }

            return list;
        }

        #endregion

        #region IDataLoggerStatusContract Members

        LoggerStatus IDataLoggerStatusContract.GetStatus()
        {
            DataLogger logger = DataLogger.Instance;

            // Same data as GetDataLoggerStatus, plus DiskFree, which is the free-space fraction of
            // the archive drive.
            return new LoggerStatus()
            {
                Version = logger.DBVersion,
                Timestamp = logger.StartObservingDateTime,
                IsRunning = logger.StartObservingDateTime.HasValue,
                AvailableFreeSpace = GetAvailableDiskSpace(),
                DiskFree = GetDiskFreePercentage(),
            };
        }

        void IDataLoggerStatusContract.Start()
        {
            // Starting sets StartObservingDateTime in the shared logger; the status calls read
            // that value to report IsRunning.
            DataLogger.Instance.StartObserving();
        }

        void IDataLoggerStatusContract.Stop()
        {
            DataLogger.Instance.StopObserving();
        }

        #endregion

        /// <summary>
        /// Static, so the count is shared by all instances and all concurrent calls.
        /// </summary>
        private static int _counter = 0;
    }
}
