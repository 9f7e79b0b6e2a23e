/*
 * Manages a folder of archive database files named DataLoggerArchive_*.sdf and routes log entities
 * to the file whose time range covers them. AllArchives rebuilds the ordered list from disk on
 * every call, and each archive ends where the next one starts. GetArchive and SafeCreateArchive
 * start a new file once the newest one reaches the size cap, and CreateArchive then deletes the
 * oldest files beyond the configured count. Inserts collect in a shared buffer under a lock, which
 * SaveEntries snapshots and writes out. Queries read every archive that overlaps the requested
 * window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Linq.Expressions;
using System.IO;

using Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Network.DataLogger.Contracts;

namespace Siemens.MelveTra.GC.Network.DataLogger
{
    public class ArchiveManager
    {
        /// <summary>
        /// The setter caps the value at 4091, so assigning 5000 stores 4091.
        /// </summary>
        public long MaxArchiveSizeInMB
        {
            get { return maxArchiveSizeInMB; }
            set { maxArchiveSizeInMB = Math.Min(4091, value); }
        }

        private String archivePath;
        public String ArchivePath
        {
            get { return archivePath; }
            // Setting the path also checks the newest archive. If it is missing, has a DB version
            // other than the last entry of Version.History, or the check throws (which is traced),
            // a new archive stamped with the current UTC time is created.
            set
            {
                var trace = this.CS3Trace();

                archivePath = value;
                try
                {
                    var currentArchive = AllArchives().LastOrDefault();
                    if (currentArchive != null && currentArchive.DBVersion().Number == Version.History.Last().Number)
                        return;
                }
                catch (Exception e)
                {
                    trace.Error(Msg => e.Message);
                }

                CreateArchive(DateTime.UtcNow);
            }
        }

        /// <summary>
        /// The list is rebuilt from a directory scan on each call, so files added or deleted
        /// elsewhere show up at once. Files whose Archive is not IsValid are dropped.
        /// </summary>
        public List<Archive> AllArchives()
        {
            var candidates = Directory.GetFiles(ArchivePath, "DataLoggerArchive_*.sdf")
                             .Select(filename => new Archive(filename))
                             .Where(a => a.IsValid);
            var archives = candidates.OrderBy(a => a.StartTime).ToList();

            // Each archive's EndTime is set to the next archive's StartTime. The last archive's
            // EndTime is not set here.
            for (int i = 0; i < archives.Count() - 1; i++)
                archives[i].EndTime = archives[i + 1].StartTime;

            return archives;
        }

        public List<Archive> AllArchives(DateTime start, DateTime end)
        {
            var archives = AllArchives();

            // This selects archives that overlap the window. For archives [10:00,12:00),
            // [12:00,14:00) and [14:00,MaxValue) with a window of 11:00–13:00, the first matches
            // the first clause and the second matches the third clause. The third matches no
            // clause.
            var q =
                from a in archives
                where
                    (a.StartTime <= start && a.EndTime > start) ||
                    (a.StartTime >= start && a.EndTime <= end)  ||
                    (a.StartTime < end    && a.EndTime > end)
                select a;

            archives = q.OrderBy(a => a.StartTime).ToList();
            return archives;
        }

        public Archive GetArchive(DateTime dt)
        {
            // Ranges are half-open, so a time equal to one archive's end belongs to the next
            // archive.
            var archive = AllArchives().FirstOrDefault(a => a.StartTime <= dt && dt < a.EndTime);

            if (archive == null || !archive.Exists)
                return SafeCreateArchive();

            // A new file is started only when the matched archive is oversized and its EndTime is
            // DateTime.MaxValue. The found archive is still returned.
            if (TriggerNewArchive(archive) && archive.EndTime == DateTime.MaxValue)
                SafeCreateArchive();

            return archive;
        }

        /// <summary>
        /// Holds the lock on this instance so concurrent callers don't each create a file. The
        /// newest archive is re-read inside the lock.
        /// </summary>
        public Archive SafeCreateArchive()
        {
            Monitor.Enter(this);
            try
            {
                var archive = AllArchives().LastOrDefault();
                // A missing archive gets a name built from a time one minute before now. An
                // oversized newest archive gets a name built from one minute after now.
                if (archive == null || !archive.Exists)
                    archive = CreateArchive(DateTime.UtcNow.AddMinutes(-1));
                else
                    if (TriggerNewArchive(archive) && archive.EndTime == DateTime.MaxValue)
                        archive = CreateArchive(DateTime.UtcNow.AddMinutes(1));

                return archive;
            }
            finally { Monitor.Exit(this); }
        }

        public bool TriggerNewArchive(Archive archive)
        {
            // MaxArchiveSizeInMB is a long, so the multiplication does not overflow. At the
            // default 3500 the threshold is 3,670,016,000 bytes.
            return archive.FileSize >= MaxArchiveSizeInMB * 1024 * 1024;
        }

        public Archive CreateArchive(DateTime dt)
        {
            var trace = this.CS3Trace();
            // The file name comes from ArchiveNames.DateTime2Name(dt) under ArchivePath. DBVersion
            // is read right away and logged with the name.
            var archive = new Archive(ArchivePath + "\\" + ArchiveNames.DateTime2Name(dt));
            var ver = archive.DBVersion();
            trace.Info(ArchiveCreated => archive.FileName, Version => ver);
            AdjustMaxArchivesCount();
            return archive;
        }

        private void AdjustMaxArchivesCount()
        {
            int maxCount = (int)DataLoggerConfiguration.DataLoggerConfig.MaxArchivesCount;
            var archives = AllArchives();
            // A MaxArchivesCount of 0 disables pruning.
            if (maxCount == 0 || archives.Count() <= maxCount) return;

            var trace = this.CS3Trace();

            // The oldest files go first, because the list is ordered by StartTime. With 5 archives
            // and a maximum of 3, the first 2 are deleted.
            int count = archives.Count() - maxCount;
            var removedArchives = archives.GetRange(0, count);
            trace.Warn(
                max_count => maxCount,
                removing_archives => removedArchives.Select(a => a.ToString2(false)).join("\n")
                );
            try
            {
                // If one delete throws, the remaining files in the list are not deleted, and the
                // error is traced.
                removedArchives.ForEach(a => File.Delete(a.FileName));
            }
            catch (Exception e)
            {
                trace.Error(Msg => e.Message);
            }
        }

        public void xxxBufferedInsertFlush()
        {
            SaveEntries(null);
        }

        /// <summary>
        /// Once the buffer holds 200 or more entities, the calling thread writes them out.
        /// </summary>
        public void BufferedInsert(ILogEntity entity)
        {
            lock (entries)
                entries.Add(entity);
            if (entries.Count() >= 200)
                SaveEntries(null);
        }

        public void xxxInsertTransaction(IEnumerable<ILogEntity> entities)
        {
            lock (entries)
                entries.AddRange(entities);
            if (entries.Count() >= 200)
                SaveEntries(null);
        }

        long           maxArchiveSizeInMB = 3500;
        private List<ILogEntity> entries = new List<ILogEntity>();

        Timer timer;

        public ArchiveManager()
        {
        }

        private void SaveEntries(Object state)
        {
            var trace = this.CS3Trace();
            ILogEntity[] es;
            // The buffer is copied and cleared under the lock, so new inserts go into an empty
            // list while this batch is written.
            lock (entries)
            {
                es = entries.ToArray();
                entries.Clear();
            }
            if (es.Length == 0) return;

            try
            {
                var max = es.Max(e => e.LogTime);
                // The target archive is chosen from the newest LogTime in the batch. Entities
                // older than that archive's StartTime are split off.
                var archive = GetArchive(max);
                var currentEs = es.Where(e => e.LogTime >= archive.StartTime).ToList();
                var obsoleteEs = es.Where(e => e.LogTime < archive.StartTime).ToList();

                if (currentEs.Any())
                    archive.Insert(currentEs);

                if (obsoleteEs.Any())
                {
                    // All older entities go to the single archive that covers the earliest of
                    // them.
                    var min = obsoleteEs.Min(e => e.LogTime);
                    var obsoleteArchive = GetArchive(min);

                    if (obsoleteArchive == null)
                        return;

                    obsoleteArchive.Insert(obsoleteEs);
                }
            }
            catch (Exception e)
            {
                trace.Error(Msg => e.Message);
            }
        }

        public TResult GetEntityBy<TEntity, TResult>(DateTime logtime, int id, Expression<Func<TEntity, TResult>> selectExpr)
            where TEntity : class, ILogEntity
            where TResult : class
        {
            // GetArchive may create a new archive file when none covers logtime.
            var archive = GetArchive(logtime);
            if (archive == null)
                return null;

            using (var logDC = archive.LogDbContext())
                return logDC.GetTable<TEntity>().Where(e => e.Id == id).Select(selectExpr).FirstOrDefault();
        }

        public List<TEntity> Query<TEntity>(LoggerDataFilter filter) where TEntity : class, ILogEntity
        {
            // Builds the identity projection e => e, so the projecting overload can return whole
            // entities.
            var pe = Expression.Parameter(typeof(TEntity), "e");
            return Query(filter, Expression.Lambda<Func<TEntity, TEntity>>(pe, pe));
        }

        /// <summary>
        /// Each overlapping archive is queried through its own context, which is disposed
        /// afterwards. Results are concatenated in archive StartTime order.
        /// </summary>
        public List<TResult> Query<TEntity, TResult>(LoggerDataFilter filter, Expression<Func<TEntity, TResult>> selectExpr)
            where TEntity : class, ILogEntity
        {
            var results = new List<TResult>();
            var predicate = filter.GetPredicate<TEntity>();

            var archives = AllArchives(filter.StartingTime, filter.EndingTime);
            foreach (var archive in archives)
            {
                using (var logDC = archive.LogDbContext())
                {
                    var r = logDC.GetTable<TEntity>().Where(predicate).Select(selectExpr).ToList();
                    results.AddRange(r);
                }
            }

            return results;
        }
    }
}
