/*
 * Keeps a set of gas chromatograph analyzers under observation and writes their cycles and alarms
 * into archive databases. A single instance, built in the static constructor, holds analyzers
 * keyed by IP address, connects to each, and subscribes to its cycle events and alarm log. A
 * start-of-cycle event builds a Method and Cycle snapshot and parks it on the cycle object. The
 * matching end-of-cycle event completes it with results and, optionally, chromatograms, then
 * queues it. A recurring 2-second action drains that queue into LogDbContext inserts grouped by
 * archive, and a supervisor action reconnects or drops analyzers and logs memory and workload
 * figures.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Diagnostics;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess;
using Siemens.MelveTra.GC.Network.DataLogger.Contracts;

namespace Siemens.MelveTra.GC.Network.DataLogger
{
	public class DataLogger
	{
		public static DataLogger Instance { get; private set; }

		/// <summary>
		/// Unobserved task exceptions are logged and marked observed, so the runtime's escalation
		/// policy for them does not apply.
		/// </summary>
		static DataLogger()
		{
			var log = new CS3Trace();
			try
			{
				TaskScheduler.UnobservedTaskException += delegate(object sender, UnobservedTaskExceptionEventArgs excArgs)
				{
					var ex = excArgs.Exception.InnerException ?? excArgs.Exception;
					new CS3Trace().Error(UnobservedException => ex.Message, Stack => ex.StackTrace);
					excArgs.SetObserved();
				};
				DataLoggerConfiguration.DataLoggerConfig = DataLoggerConfiguration.DataLoggerConfig;
				Instance = new DataLogger();
			}
			catch(Exception ex)
			{
				log.Error(Exception => ex.Message);
				// Rethrowing here fails type initialization, so every later access to DataLogger
				// throws TypeInitializationException.
				throw;
			}
			log.InfoHigh(Status => "Running..");
		}

		/// <summary>
		/// The database version is the number of the last entry in Version.History.
		/// </summary>
		public string DBVersion { get { return Version.History.Last().Number; } }

		public ArchiveManager ArchiveManager { get; private set; }
		
		/// <summary>
		/// Observed analyzers keyed by IP address; concurrent because the supervisor timer and
		/// configuration calls touch it from different threads.
		/// </summary>
		private ConcurrentDictionary<string, ObservedAnalyzerInfo> OAIMap = new ConcurrentDictionary<string, ObservedAnalyzerInfo>();

		/// <summary>
		/// Entities waiting to be written, guarded by locking the list itself; filled from analyzer
		/// event threads and drained by SaveBufferedEntites.
		/// </summary>
		private List<ILogEntity> bufferedEntities = new List<ILogEntity>();

		/// <summary>
		/// Aggregated workload samples, locked on itself, collected by AddProcInfo and emptied each
		/// time CalcPerformanceHint reports them.
		/// </summary>
		private List<ProcInfo> ProcInfoMinutePoints = new List<ProcInfo>();

		/// <summary>
		/// Sliding window of the most recent flush samples; AddProcInfo trims it to 30, and the
		/// constructor argument is only the initial capacity.
		/// </summary>
		private Queue<ProcInfo> queue = new Queue<ProcInfo>(30);
		private long addProcInfoCnt = 1;

		private IDisposable recurringBufferSave;
		private IDisposable recurringSupervise;

		private TimeSpan AnalyzerTime_UpdateInSeconds;
		/// <summary>
		/// Working-set sizes in megabytes, at start-up and the highest value seen by DebugString.
		/// </summary>
		private double memoryInitial;
		private double memoryMax;

		/// <summary>
		/// Configures the archive manager from configuration and starts two recurring actions on
		/// the default scheduler: a buffer flush every 2 seconds and supervision at the configured
		/// minute interval; the stored handles are what would stop them.
		/// </summary>
		private DataLogger()
		{
			ArchiveManager = new ArchiveManager();
			ArchiveManager.ArchivePath = DataLoggerConfiguration.DataLoggerConfig.ArchivesDirectory;
			ArchiveManager.MaxArchiveSizeInMB = DataLoggerConfiguration.DataLoggerConfig.MaxArchiveSizeInMB;
			var superviseIntervalMinutes = DataLoggerConfiguration.DataLoggerConfig.SupervisorIntervalInMinutes;
			AnalyzerTime_UpdateInSeconds = TimeSpan.FromSeconds(DataLoggerConfiguration.DataLoggerConfig.AnalyzerTime_UpdateInSeconds);
			// Bytes to megabytes, e.g. 52,428,800 / 1024 / 1024 = 50.0.
			memoryInitial = Process.GetCurrentProcess().WorkingSet64 / 1024.0 / 1024.0;
			recurringBufferSave = Scheduler.Default.ScheduleRecurringAction(TimeSpan.FromSeconds(2), () => SaveBufferedEntites());
			recurringSupervise = Scheduler.Default.ScheduleRecurringAction(TimeSpan.FromMinutes(superviseIntervalMinutes), () => Supervise());
		}

		/// <summary>
		/// Re-applies the persisted analyzer configurations, which creates and connects an analyzer
		/// for each valid entry.
		/// </summary>
		public void StartObserving()
		{
			StartObservingDateTime = DateTime.Now;
			var anConfigs = DataLoggerConfiguration.ReadPersistedAnalyzerConfigurations();
			SetObserverConfiguration(anConfigs);
		}

		/// <summary>
		/// Disposes every analyzer and empties the map; persisted configurations stay, so
		/// StartObserving can restore them.
		/// </summary>
		public void StopObserving()
		{
			StartObservingDateTime = null;
			OAIMap.Values.ForEach((oai) => { oai.Analyzer.Dispose(); });
			OAIMap.Clear();
		}

		/// <summary>
		/// Connected analyzers get an alive trigger. A disconnected analyzer that IsDaemon reports
		/// on is dropped from the map and its persisted configuration deleted; any other one gets a
		/// new 1000 connect attempt that resubscribes on success. Exceptions are logged, not passed
		/// to the scheduler.
		/// </summary>
		public void Supervise()
		{
			var log = this.CS3Trace();
			try
			{
				log.InfoHigh(DataLogger => DebugString(true));
				// ConcurrentDictionary.Values returns a snapshot, so removing entries inside this
				// loop is allowed.
				foreach(var oai in OAIMap.Values)
				{
					if(oai.Analyzer.IsConnected) oai.TriggerAlive();
					else
					{
						if(oai.IsDaemon()) 
						{
							ObservedAnalyzerInfo _oai;
							OAIMap.TryRemove(oai.AnalyzerConfig.IpAddress, out _oai);
							log.Warn(AnalyzerIP => oai.AnalyzerConfig.IpAddress, Msg => "Logging Request Timeout: Analyzer not reachable/connectable");
							DataLoggerConfiguration.DeleteConfig(oai.AnalyzerConfig);
						}
						else
						{
							var oai_ = oai;
							// On a successful connect the callback marks the analyzer alive and
							// subscribes to its events again.
							oai.Analyzer.ConnectAsync(mxa => AnalyzerConnectedAction(oai_), 1000);
						}
					}
				}
			}
			catch(Exception ex) { log.Error(Error => ex.Message, X => ex); }
		}

		/// <summary>
		/// Before returning the configurations, copies each analyzer's error into ServiceError.
		/// When a connected analyzer reports a different serial number, the configuration is
		/// deleted while it still carries the old serial, then persisted with the new one.
		/// </summary>
		public List<AnalyzerConfig> GetObservedConfiguration()
		{
			foreach(var oai in OAIMap.Values)
			{
				oai.AnalyzerConfig.ServiceError = oai.Analyzer.Error;
				var sno = SNOSafe(oai.Analyzer);
				if(sno != null && oai.AnalyzerConfig.SerialNumber != sno) 
				{
					DataLoggerConfiguration.DeleteConfig(oai.AnalyzerConfig);
					oai.AnalyzerConfig.SerialNumber = sno;
					DataLoggerConfiguration.PersistConfig(oai.AnalyzerConfig);
				}
			}
			return OAIMap.Values.Select(oai => oai.AnalyzerConfig).ToList();
		}

		/// <summary>
		/// Returns null when the analyzer is disconnected or reading the serial throws; callers
		/// treat null as unknown and keep the stored serial.
		/// </summary>
		string SNOSafe(MxAnalyzer mxa)
		{
			try
			{
				if(mxa.IsConnected) return mxa.SerialNumber;
			}
			catch(Exception) {}
			return null;
		}

		/// <summary>
		/// Applies each configuration by IP address. A blank serial number only logs a warning. An
		/// all-off configuration deletes the persisted entry and disposes any observed analyzer.
		/// Otherwise the configuration is persisted: a new IP gets a fresh analyzer with an async
		/// connect, and a known IP only has its configuration replaced, keeping the existing
		/// connection.
		/// </summary>
		public void SetObserverConfiguration(List<AnalyzerConfig> newConfigs)
		{
			var log = this.CS3Trace();
			this.CS3Trace().InfoHigh2(ChangeRequestFor => newConfigs.join(", "));
			foreach(var ac in newConfigs)
			{
				if(string.IsNullOrWhiteSpace(ac.SerialNumber)) 
					log.Warn2(Msg => string.Format("{0} -->Invalid Serialnumber:{1}", ac.IpAddress, ac.SerialNumber));
				else if(ac.IsAllOff()) 
				{
					DataLoggerConfiguration.DeleteConfig(ac);
					ObservedAnalyzerInfo oai;
					if(OAIMap.TryRemove(ac.IpAddress, out oai))
					{
						oai.Analyzer.Dispose();
					}
				}
				else 
				{
					DataLoggerConfiguration.PersistConfig(ac);
					OAIMap.AddOrUpdate(ac.IpAddress,
						(ip) => 
						{
							var oai = new ObservedAnalyzerInfo { Analyzer = new MxAnalyzer(ac.IpAddress), AnalyzerConfig = ac };
							oai.Analyzer.ConnectAsync(mxa => AnalyzerConnectedAction(oai), 1000); //1sec
							return oai;
						},
						(ip, oai) => { oai.AnalyzerConfig = ac; return oai; });
				}
			}
		}

		private void AnalyzerConnectedAction(ObservedAnalyzerInfo oai)
		{
			oai.TriggerAlive();
			DetectCycleEvents(oai.Analyzer, oai.AnalyzerConfig);
		}

		/// <summary>
		/// Routes each cycle event to Analyzer_SOC or Analyzer_EOC and turns committed alarm-log
		/// rows into buffered Alarm entities. If subscribing fails, the analyzer is disposed and
		/// the message stored in its Error, which GetObservedConfiguration copies into
		/// ServiceError.
		/// </summary>
		public void DetectCycleEvents(MxAnalyzer mxa, AnalyzerConfig ac)
		{
			var tr = this.CS3Trace();
			try
			{
				mxa.SubscribeToCycleEvents((a, cyc, str) => { if(cyc.IsStartOfCycle) Analyzer_SOC(a, cyc, ac); else Analyzer_EOC(a, cyc, ac); });

				mxa.GetTable<MxAlarmhandler>();
				var alarmTable = mxa.GetTable<MxAlarmLog>();
				alarmTable.RowChanged += delegate(object s, DataRowChangeEventArgs e) {
					// Only rows that are attached and committed produce an alarm.
					if(e.Row == null || e.Row.RowState == DataRowState.Detached || e.Action != DataRowAction.Commit) return;
					var a = (e.Row as MXDataRow<MxAlarmLog>).Entity;
					try
					{
						// Strings are cut with TakeN to the Alarm column lengths, and times are
						// stored in UTC.
						var alarm = new Alarm 
						{
							LogTime = DateTime.UtcNow,
							SerialNumber = mxa.SerialNumber.TakeN(Alarm.SerialNumberLength),
							ApplicationId = a.ApplicationId,
							StreamId = a.StreamId,
							AlarmCode = a.AlarmCode,
							AlarmCount = a.Alarmcount,
							AlarmType = a.AlarmType.TakeN(Alarm.AlarmTypeLength),
							Status = a.Status,
							PostTime = a.LatestPostTime.UtcTime,
							CheckTime = a.CheckTime.UtcTimeOrNull(),
							CycleTime = a.CycleTime,
							Param3 = a.Param3.TakeN(Alarm.ParamLength),
							Param4 = a.Param4.TakeN(Alarm.ParamLength),
							Param5 = a.Param5.TakeN(Alarm.ParamLength),
							Param6 = a.Param6.TakeN(Alarm.ParamLength),
							Param7 = a.Param7.TakeN(Alarm.ParamLength),
							Param8 = a.Param8.TakeN(Alarm.ParamLength),
							Param9 = a.Param9.TakeN(Alarm.ParamLength),
							AlarmText = a.GetAlarmHandlerText().TakeN(Alarm.AlarmTextLength),
						};
						BufferedInsert(alarm);
					}
					catch(Exception ex)
					{
						tr.Error(Msg => ex.Message);
					}
				};
			}
			catch(Exception ex)
			{
				tr.Error(Msg => ex.Message);
				mxa.Dispose();
				mxa.Error = ex.Message;
			}
			tr.Info(Analyzer_IP => mxa.IpAddress);
		}

		/// <summary>
		/// Snapshots the running method as compressed binary blocks plus an MD5 signature, with one
		/// Channel per method channel. The result is stored as a Cycle in cyc.SOC_State, where
		/// Analyzer_EOC for the same cycle picks it up.
		/// </summary>
		private void Analyzer_SOC(MxAnalyzer mxa, MxAnalyzer.Cycle cyc, AnalyzerConfig ac)
		{
			var log = this.CS3Trace();
			var meth = new Method
					{
						SerialNumber = mxa.SerialNumber,
						MethodId  = cyc.Method.Id,
						MethodName  = cyc.Method.MethodName,
						BinCfg = cyc.Method.GetBinCfg().Compressed(),
						BinRun = cyc.Method.BinRun.Compressed(),
						BinCyc = cyc.Method.BinCyc.Compressed(),
						BinBlf = cyc.Method.BinBlf.Compressed(),
						BinBlh = cyc.Method.BinBlh.Compressed(),
						BinUnused = null,
						Signature = cyc.Method.CalcMd5()
					};
			 meth.Channels.AddRange(cyc.Method.Channels().Select(ch => new Channel
				 {
					 SerialNumber = mxa.SerialNumber,
					 ChannelId = ch.Channel,
					 BinInt = ch.BinInt.Compressed(),
					 BinMif = ch.BinMif.Compressed(),
					 BinNpk = ch.BinNpk.Compressed(),
					 BinGrp = ch.BinGrp.Compressed(),
					 BinPrf = ch.BinPrf.Compressed(),
					 BinMap = ch.BinMap.Compressed(),
					 BinSmo = ch.BinSmo.Compressed(),
					 BinSds = ch.BinSds.Compressed(),
					 BinBln = ch.BinBln.Compressed()
				 }));
			cyc.SOC_State = new Cycle {
					AnalyzerName = mxa.Name,
					SerialNumber = mxa.SerialNumber,
					ApplicationId = cyc.App.Id,
					ApplicationName = cyc.App.Name,
					MethodId = meth.MethodId,
					MethodName = meth.MethodName,
					StreamId = cyc.Stream.StreamId,
					StreamName = cyc.Stream.StreamName,
					CycleRuntime = cyc.CycleRuntime,
					CycleLength = cyc.App.TotalCycle.ToInt32(),
					Method = meth,
				};
			log.Log(1, Ident => cyc.Ident, MethodSignature => BitConverter.ToString(meth.Signature));
		}

		/// <summary>
		/// Completes the Cycle parked by Analyzer_SOC and buffers it; without that state the cycle
		/// is logged as missing SOC and dropped.
		/// </summary>
		private void Analyzer_EOC(MxAnalyzer mxa, MxAnalyzer.Cycle cyc, AnalyzerConfig ac)
		{
			var log = this.CS3Trace();
			try
			{
				var cycle = cyc.SOC_State as Cycle;
				if(cycle == null) 
				{
					log.Error(Ident => cyc.Ident, Msg => "Missing SOC");
					return;
				}
				cycle.LogTime = DateTime.UtcNow;
				// A null previous error or warning is stored as 0, which counts as none below.
				cycle.ErrorId = cyc.Stream.PrevError ?? 0;
				cycle.WarningId = cyc.Stream.PrevWarning ?? 0;
				// && binds tighter than ||. Chromatograms are kept when the basic level is on, or
				// when the on-alarm level is on and there is an error or warning. Example: basic
				// off, on-alarm on, ErrorId 0, WarningId 5 gives true.
				var hasChromatograms = ac.ObserverConfig.ChromatogramConfig.LevelBasicEnabled || ac.ObserverConfig
					.ChromatogramConfig
					.LevelOnAlarmEnabled && (cycle.ErrorId != 0 || cycle.WarningId != 0);
				if(hasChromatograms) 
				{
					cycle.BinHdr = cyc.Stream.BinHdr.Compressed();
				}
				// Method and channels get the cycle's timestamp, so the whole graph carries one
				// LogTime.
				cycle.Method.LogTime = cycle.LogTime;
				cycle.Method.Channels.ForEach(c => c.LogTime = cycle.LogTime);
				foreach(var r in cyc.Results)
				{
					var result = new Result {
						LogTime = cycle.LogTime,
						SerialNumber = cycle.SerialNumber.TakeN(32),
						ApplicationId = cycle.ApplicationId,
						MethodId = cycle.MethodId,
						StreamId = cycle.StreamId,
						CycleRuntime = cycle.CycleRuntime,
						ChannelId = r.Channel,
						ResultIndex = r.ResultIndex,
						ResultName = r.ResultName.TakeN(60),
						SavedValue = r.SavedValue,
						BufferedValue = r.BufferedValue,
						ValueUnits = r.ValueUnits.TakeN(10),
						CompareValue = r.CompareValue,
						CompareMargin = r.CompareMargin,
						CompareDevPercent = r.CompareDevPercent,
						CompareState = r.CompareState,
					};
					
					// The first peak on the same channel whose PeakIndex equals the ResultIndex
					// supplies the peak figures; with no match they stay at their defaults.
					var ezr = cyc.EzchromResultChrompeaks.FirstOrDefault(
						ez => ez.Channel == r.Channel && ez.PeakIndex == r.ResultIndex);
					if(ezr != null)
					{
						result.PeakHeight = ezr.PeakHeight;
						result.PeakArea = ezr.CorrectedArea;
						result.RetentionTime = ezr.RetentionTime;
						result.Resolution = ezr.Resolution;
					}
					cycle.Results.Add(result);
				}
				cycle.ResultCount = cycle.Results.Count();
				if(hasChromatograms) 
				{
					cycle.Chromatograms.AddRange(cyc.Chromatograms.Select(
						chrom => new Chromatogram
						{
							LogTime = cycle.LogTime,
							SerialNumber = cycle.SerialNumber.TakeN(32),
							ApplicationId = cycle.ApplicationId,
							MethodId = cycle.MethodId,
							StreamId = cycle.StreamId,
							CycleRuntime = cycle.CycleRuntime,
							Name = chrom.Name.TakeN(80),
							ChannelId = chrom.Channel,
							PointCount = chrom.PointCount,
							BinTrc = chrom.BinTrc.Compressed(),
							BinPkr = chrom.BinPkr.Compressed(),
							BinGrr = chrom.BinGrr.Compressed(),
							BinSdr = chrom.BinSdr.Compressed(),
							BinUsm = chrom.BinUsm.Compressed(),
						}
					)); 
				}
				// ChromCount is 0 when chromatograms were not collected.
				cycle.ChromCount = cycle.Chromatograms.Count();
				BufferedInsert(cycle);
				log.Log(2, Ident => cyc.Ident);
			}
			catch(Exception ex) { log.Error(Msg => ex.Message); }
		}

		/// <summary>
		/// Thread-safe append to the pending batch.
		/// </summary>
		public void BufferedInsert(ILogEntity entity)
		{
			lock(bufferedEntities) bufferedEntities.Add(entity);
		}

		/// <summary>
		/// The buffer is swapped out under the lock, so database work runs without blocking
		/// producers. An empty pass still records a zero sample, so the workload window keeps
		/// advancing. On an exception the batch is logged in full and not re-queued, and groups
		/// after the failing archive are not written.
		/// </summary>
		private void SaveBufferedEntites()
		{
			ILogEntity[] entities;
			lock(bufferedEntities)
			{
				entities = bufferedEntities.ToArray();
				bufferedEntities.Clear();
			}
			if(entities.Length == 0)
			{
				AddProcInfo(0, TimeSpan.FromSeconds(0));
				return;
			}
			var start = DateTime.Now;
			try
			{
				entities
					.GroupBy(e => ArchiveManager.GetArchive(e.LogTime))
					.ForEach(group => SaveEntitiesToArchive(group.Key, group));
			}
			catch(Exception ex) 
			{
				this.CS3Trace().Error(Msg => ex.Message, Entities => entities.Select(entity => entity.ToString2(true)).join("\n\n"));
			}
			var spend = DateTime.Now - start;
			AddProcInfo(entities.Length, spend);
		}

		/// <summary>
		/// One context and one SubmitChanges per archive. The dynamic cast chooses the SaveEntity
		/// overload by runtime type, Alarm or Cycle; any other type fails at runtime binding and
		/// reaches the caller's catch.
		/// </summary>
		private void SaveEntitiesToArchive(Archive ar, IEnumerable<ILogEntity> entities)
		{
			var log = this.CS3Trace();
			using (var ctx = ar.LogDbContext())
			{
				entities.ForEach(e=>SaveEntity(ctx, (dynamic)e));
				ctx.SubmitChanges();
			}
			log.Log(8, Entities => entities.GroupBy(e=>e.GetType().Name).Select(g=>string.Format("{0}=>{1}",g.Key, g.Count())).join(", "), Ar => ar.Name);
		}

		private void SaveEntity(LogDbContext ctx, Alarm entity)
		{
			ctx.Alarms.InsertOnSubmit(entity);
		}

		/// <summary>
		/// Skips cycles without a serial number. A stored method with the same serial and signature
		/// replaces the new one, so an identical method is not inserted again. The stream info for
		/// serial, application and stream is created with count 1 or updated with the latest names,
		/// last runtime and count plus one.
		/// </summary>
		private void SaveEntity(LogDbContext ctx, Cycle c)
		{
			try
			{
				if(string.IsNullOrWhiteSpace(c.SerialNumber))
				{
					this.CS3Trace().Error(Msg => string.Format("Unset SNO! AnalyzerName:{0}", c.AnalyzerName));
					return;
				}
				var method = ctx.Methods.FirstOrDefault(m => m.SerialNumber == c.SerialNumber && m.Signature == c.Method.Signature);
				if(method != null) c.Method = method;
				var analyzerStreamInfo = ctx.AnalyzerStreamInfos.FirstOrDefault(a => a.SerialNumber == c.SerialNumber && a.ApplicationId == c.ApplicationId && a.StreamId == c.StreamId);
				if(analyzerStreamInfo == null)
				{
					analyzerStreamInfo = new AnalyzerStreamInfo
					{
						SerialNumber = c.SerialNumber,
						Name = c.AnalyzerName.TakeN(32),
						ApplicationId = c.ApplicationId,
						ApplicationName = c.ApplicationName.TakeN(80),
						StreamId = c.StreamId,
						StreamName = c.StreamName.TakeN(80),
						FirstCycleRuntime = c.CycleRuntime,
						LastCycleRuntime = c.CycleRuntime,
						CycleCount = 1
					};
					ctx.AnalyzerStreamInfos.InsertOnSubmit(analyzerStreamInfo);
				}
				else
				{
					analyzerStreamInfo.Name = c.AnalyzerName.TakeN(32);
					analyzerStreamInfo.ApplicationName = c.ApplicationName.TakeN(80);
					analyzerStreamInfo.StreamName = c.StreamName.TakeN(80);
					analyzerStreamInfo.LastCycleRuntime = c.CycleRuntime;
					analyzerStreamInfo.CycleCount += 1;
				}
				ctx.Cycles.InsertOnSubmit(c);
			}
			catch(Exception ex) { this.CS3Trace().Error(Msg => ex.Message); }
		}

		public DateTime? StartObservingDateTime { get; set; }

		/// <summary>
		/// Lists analyzers without errors first, raises the memory peak, and drains the workload
		/// samples, so each sample is reported only once.
		/// </summary>
		public string DebugString(bool workload)
		{
			var analyzersInfos = OAIMap.Values.OrderBy(ao => ao.Analyzer.Error == null ? 0 : 1).join("\n");
			var memNow = Process.GetCurrentProcess().WorkingSet64 / 1024.0 / 1024.0;
			memoryMax = Math.Max(memoryMax, memNow);
			// Placeholders: {0} start time, {1}-{3} memory start, max and current, {4} analyzers,
			// {5} now, {6} current archive, {7} workload hint.
			return "\nDateTime: {5}\nStarted: {0}\nCurrentArchive: {6}\nMemory Start/Max/Curr:{1:0.0}/{2:0.0}/{3:0.0}\n{7}\n\n{4}"
				.format(StartObservingDateTime, memoryInitial, memoryMax, memNow, analyzersInfos, DateTime.Now, ArchiveManager.GetArchive(DateTime.UtcNow), CalcPerformanceHint());
		}

		/// <summary>
		/// Workload of a period: how many entities were written and how long writing took.
		/// </summary>
		private struct ProcInfo
		{
			public long Entities;
			public TimeSpan ProcTime;
			public override string ToString()
			{
				var secs = ProcTime.TotalSeconds;
				// Seconds read as per minute: ProcTime 3 s prints "3.0sec/min, 5.0%".
				return $"[Cnt:{Entities}, {secs:0.0}sec/min, {secs/60*100:0.0}%]";
			}
		}

		private string CalcPerformanceHint()
		{
			ProcInfo[] procInfoMinutePoints;
			lock (ProcInfoMinutePoints)
			{
				procInfoMinutePoints = ProcInfoMinutePoints.ToArray();
				ProcInfoMinutePoints.Clear();
			}
			var ss = procInfoMinutePoints.Select(pi => pi.ToString());
			return $"Workload of last minutes: {string.Join(",",ss)}";
		}

		/// <summary>
		/// The counter starts at 1 and aggregates when it reaches 30, then resets to 1, so a minute
		/// point is added every 29 calls. That is about one minute at 2-second flushes, each
		/// summing the current window of up to 30 samples.
		/// </summary>
		void AddProcInfo(long entities, TimeSpan procTime)
		{
			queue.Enqueue(new ProcInfo {Entities = entities, ProcTime = procTime});
			if(queue.Count > 30) queue.Dequeue();
			addProcInfoCnt++;
			if(addProcInfoCnt == 30)
			{
				addProcInfoCnt = 1;
				var sec = queue.Sum(x => x.ProcTime.TotalSeconds);
				var ent = queue.Sum(x => x.Entities);
				lock (ProcInfoMinutePoints) ProcInfoMinutePoints.Add(new ProcInfo{ Entities = ent, ProcTime = TimeSpan.FromSeconds(sec)});
			}
		}
	}
}
