/*
 * Connects to one analyzer's database service, loads its tables on demand, reports start and end
 * of measuring cycles, and writes changed tables back in a fixed parent-child order. ConnectAsync
 * and Connect start a task that probes the service ports, opens a PolyConnection and then runs a
 * WPF dispatcher loop on that task's thread. Table loading and Dispose are routed through that
 * dispatcher, so GetTable only works after a connect has set Disp. InitCycleObserver watches
 * stream rows and raises CycleEvent with the same Cycle object, first as a start and later as an
 * end. Dispose exits the dispatcher loop, which ends the connect task.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using System.Data.Common;
using Siemens.MelveTra.GC.CommonUtilities;
using System.Reflection;
using Brimetia.PolyProvider;
using System.Collections.Concurrent;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess {
  public class MxAnalyzer:INPC, IDisposable {
    /// <summary>
    /// Holds the open cycle for each application, keyed by application Id; null means the cycle
    /// observer has not been set up yet.
    /// </summary>
    ConcurrentDictionary<int, Cycle> cycleMap;
    /// <summary>
    /// Set when a connect attempt ends, whether or not it succeeded; Connect clears it after its
    /// wait.
    /// </summary>
    ManualResetEvent mre;
    /// <summary>
    /// Subscription that re-reads the analyzer time whenever the application table shows no events
    /// for 60 s; Dispose ends it.
    /// </summary>
    IDisposable timeoutDetection;

    public event Action<MxAnalyzer, Cycle, string> CycleEvent;

    /// <summary>
    /// The first call also sends "SOC Init" for each running cycle to this handler alone. Removing
    /// the handler before adding it means a handler passed twice is registered once.
    /// </summary>
    public void SubscribeToCycleEvents(Action<MxAnalyzer, Cycle, string> eventHandler) {
      InitCycleObserver(eventHandler);
      try {
        this.CycleEvent -= eventHandler;
      } catch (Exception ex) {
        Console.WriteLine(ex.Message);
      }

      this.CycleEvent += eventHandler;
    }

    /// <summary>
    /// Does its work only while cycleMap is null, so later calls (and their handlers) get no
    /// initial "SOC Init" notifications.
    /// </summary>
    public void InitCycleObserver(Action<MxAnalyzer, Cycle, string> eventHandler) {
      // The missing running application is only logged; setup continues and simply finds no
      // cycles.
      var hasRunningApp = this.All<MxApplication>().Any(app => app.SneMode == 1);
      if (!hasRunningApp) {
        Console.WriteLine("NoAppRunning");
      }

      if (cycleMap != null) {
        return;
      }

      // Calling All for these types loads and caches their tables before any cycle is built or any
      // result is collected.
      this.All<MxResult>();
      this.All<MxEzchromResultChrompeak>();
      this.All<MxChromatogram>();
      this.All<MxMethod>();
      this.All<MxChannel>();

      // One start cycle per application with SneMode 1, timed by its running stream's current
      // cycle time.
      var cycles = this.All<MxApplication>().Where(ma => ma.SneMode == 1)
                   .Select(app => new Cycle() {
                     EventType = CycleEventType.StartOfCycle,
                     CycleRuntime = app.RunningStream().CurrentCyctime.UtcTime,
                     Analyzer = this,
                     App = app,
                     Stream = app.RunningStream(),
                     Method = app.RunningMethod()
                   });
      cycles = cycles.Where(c => c.Method != null);
      cycleMap = new ConcurrentDictionary<int, Cycle>();
      // TryAdd keeps the first cycle if two share an application Id.
      cycles.ForEach(cyc => cycleMap.TryAdd(cyc.App.Id, cyc));
      // These notifications call the handler directly and synchronously, not through CycleEvent.
      cycleMap.Values.ForEach(cyc => { eventHandler(this, cyc, "SOC Init"); });
          

      // Runs on every column change of any stream row; only the two column names below are acted
      // on.
      this.GetTable<MxStream>().ColumnChanged += (s, e) => {
        try {
          var stream = (e.Row as MXDataRow<MxStream>).Entity;
          var app = stream.Parent();

          // A new cycle time means a new cycle; a cycle still open for the application never saw a
          // matching complete_time, so it is ended first, with a warning.
          if (e.Column.ColumnName == "current_cyctime") {
            Cycle cycle;

            if (cycleMap.TryRemove(app.Id, out cycle)) {
              this.CS3Trace().Warn(Msg => $"missing stream.complete_time for: {Name}/{app.Name}/{stream.StreamName}");
              EOCDetected(cycle, "stream.current_cyctime");
            }

            cycle = new Cycle() {
              EventType = CycleEventType.StartOfCycle,
              CycleRuntime = stream.CurrentCyctime.UtcTime,
              Analyzer = this,
              App = app,
              Stream = stream,
              Method = app.RunningMethod()
            };
            // As in the initial cycles, an application whose running method can't be resolved gets
            // no cycle.
            if (cycle.Method == null)
              return;
            // Replaces any entry for the application, so the map holds at most one open cycle per
            // application.
            cycleMap[app.Id] = cycle;
            SOCDetected(cycle, "stream.current_cyctime");
          }

          // Ends the open cycle only when complete_time equals its start time: a cycle started at
          // 10:00:00 ends when complete_time becomes 10:00:00, while any other value leaves it
          // open until the next current_cyctime change.
          if (e.Column.ColumnName == "complete_time") {
            Cycle cycle;

            if ((cycleMap.TryGetValue(app.Id, out cycle))) {
              if (!stream.CompleteTime.HasValue) {
                this.CS3Trace().Warn(App =>app.Name, Stream=>stream.StreamName,Msg=> "CompleteTime was null");
                return;
              }
              DateTime streamCompleteTime = stream.CompleteTime.Value;

              if (cycle.CycleRuntime == streamCompleteTime) {


                // Removing the entry before raising the end makes a repeated complete_time change
                // find nothing and not end the cycle twice.
                cycleMap.TryRemove(app.Id, out cycle);

                EOCDetected(cycle, "stream.complete_time");
              }
            }
          }
        } catch (Exception ex) {
          // Any failure in the handler records the message in Error and disposes the whole
          // analyzer connection.
          this.CS3Trace().LogException(ex);
          Error = ex.Message;
          Dispose();
        }
      };

    }

    /// <summary>
    /// The end is raised 5 s after it is seen, on a timer thread, so result rows that reach the
    /// tables within that time are collected. A failure disposes the analyzer.
    /// </summary>
    void EOCDetected(Cycle cycle, string debugInfo) {

      Observable.Timer(TimeSpan.FromSeconds(5))
      .Subscribe(_ => {
        try {
          EOCDetectedDelayed(cycle, debugInfo);
        } catch (Exception ex) {
          this.CS3Trace().LogException(ex); Dispose();
        }
      }, (ex) => { this.CS3Trace().LogException(ex); Dispose(); });
    }

    /// <summary>
    /// With no subscribers, no results are collected and nothing is raised. The Cycle object
    /// already sent as a start is switched to EndOfCycle and sent again.
    /// </summary>
    void EOCDetectedDelayed(Cycle cycle, string debugInfo) {
      Action<MxAnalyzer, Cycle, string> del = CycleEvent;

      if (del != null) {
        CollectMeasuredResults(cycle);
        cycle.EventType = CycleEventType.EndOfCycle;
        del.BeginInvoke(this, cycle, debugInfo, null, null); // async-Call, if there are subscribers
      }
    }

    void SOCDetected(Cycle cycle, string debugInfo) {
      Action<MxAnalyzer, Cycle, string> del = CycleEvent;

      if (del != null) {
        del.BeginInvoke(this, cycle, debugInfo, null, null); // async-Call, if there are subscribers
      }
    }

    /// <summary>
    /// Picks the rows for this cycle's application, stream and start time from the cached tables;
    /// chromatogram peaks must also match the method.
    /// </summary>
    void CollectMeasuredResults(Cycle cycle) {
      var cycleRuntime = cycle.CycleRuntime;
      var app = cycle.App;
      var stream = cycle.Stream;
      var method = cycle.Method;

      cycle.Results = this.All<MxResult>().Where(r => r.ApplicationId == app.Id && r.StreamId == stream.StreamId && r.CycleRuntime.UtcTime == cycleRuntime).ToArray();
      cycle.EzchromResultChrompeaks = this.All<MxEzchromResultChrompeak>().Where(r => r.ApplicationId == app.Id && r.StreamId == stream.StreamId && r.MethodId == method.Id && r.CycleRuntime.UtcTime == cycleRuntime).ToArray();
      cycle.Chromatograms = this.All<MxChromatogram>().Where(r => r.ApplicationId == app.Id && r.StreamId == cycle.Stream.StreamId && r.CycleRuntime.UtcTime == cycleRuntime).ToArray();
    }

    /// <summary>
    /// Maps each type name to its position in this list, after trimming spaces and line breaks:
    /// MxSystemControl gets 0, MxSystemInfo 1, MxApplication 8. A name listed twice would make
    /// ToDictionary throw.
    /// </summary>
    static MxAnalyzer() {
      var unordered =@"
                MxSystemControl, MxSystemInfo, MxTimer,
                MxSysDigitalInput, MxSysDigitalOutput, MxSysAnalogInput, MxSysAnalogOutput, MxSysController,
                MxApplication, MxApplicationState,
                MxTrain,MxTrainElement,
                MxSequence, MxMethod, MxStream, 
                MxSequenceEntry, MxModbusItem, MxStreamMethod, MxChannel,
                MxChromatogram,MxChromatogramStorage,MxResult, MxEzchromResultChrompeak,
                MxAppDigitalInput, MxAppDigitalOutput, MxAppAnalogInput, MxAppAnalogOutput, MxAppDetector, MxAppPressureController, MxAppTemperatureController,
                MxProgram, MxRealtimeBuffer,
                MxAlarmLog, MxStatmon, MxAlarmhandler,
                MxTextAlarm,
                ";

      var unorderedSplit = unordered.Split(new char[]{','});
      ParentChildTableOrder = unorderedSplit.Select(x =>x.Trim()).Select((x, idx) => new { T = x, Index = idx }).ToDictionary(x => x.T, x => x.Index);
    }

    /// <summary>
    /// Open only between a successful connect and Dispose, which sets it back to null.
    /// </summary>
    public PolyConnection PC { get; set; }
    /// <summary>
    /// Dispatcher of the connect task's thread; GetTable fills tables through it and Dispose
    /// marshals back onto it.
    /// </summary>
    Dispatcher Disp { get; set; }
    /// <summary>
    /// Cache of filled tables by business-object type; every loaded type must appear in
    /// ParentChildTableOrder for the ordered operations.
    /// </summary>
    public Dictionary<Type, IMaxumDataTable> LoadedTables = new Dictionary<Type, IMaxumDataTable>();

    /// <summary>
    /// Only records the address; no connection is made until Connect or ConnectAsync.
    /// </summary>
    public MxAnalyzer(string ip) {
      IpAddress = ip;
      this.CS3Trace().Log(3, NewAnalyzer_IP => ip);
    }

    /// <summary>
    /// The returned event is set when the attempt ends; action runs on the dispatcher thread, only
    /// after a successful setup.
    /// </summary>
    public ManualResetEvent ConnectAsync(Action<MxAnalyzer> action, int timeout_in_ms = 1000) {
      ConnectAsyncStartDispatcher(action, timeout_in_ms);
      return mre;
    }
    /// <summary>
    /// Blocks for at most 10 s; a setup still running then yields false even if it later succeeds.
    /// </summary>
    public bool Connect(int timeout_in_ms = 1000) {
      ConnectAsyncStartDispatcher(null, timeout_in_ms);

      mre.WaitOne(10000);
      mre = null;
      return IsConnected;
    }

    /// <summary>
    /// Returns -2 for an invalid address, -1 when ping fails within 50 ms, and 0 when neither
    /// service port answers. Otherwise it returns the port that connected, and 4179 wins if both
    /// connect. Both connects are started, 20 ms apart, and the wait ends when one connects, both
    /// have finished or the timeout expires.
    /// </summary>
    public static int GetPort(string addr, int timout_in_ms = 2000) {
      if (!IpAddressHelper.IsValidIpAddress(addr))
        return -2;

      using (var pinger = new Ping()) {
        if (pinger.Send(addr, 50).Status != IPStatus.Success)
          return -1;
      }

      // Port 4179 is tried first and port 8001 about 20 ms later, each on its own client.
      using (var tcpCpu1 = new TcpClient()) 
      using (var tcpCpu2 = new TcpClient()) {
        IAsyncResult result1, result2;
        try {
          result1 = tcpCpu1.BeginConnect(addr, 4179, null, null);
          Thread.Sleep(20);
          result2 = tcpCpu2.BeginConnect(addr, 8001, null, null);
          var handles = new WaitHandle[] { result1.AsyncWaitHandle, result2.AsyncWaitHandle };
          var watch = System.Diagnostics.Stopwatch.StartNew();
          int first = WaitHandle.WaitAny(handles, TimeSpan.FromMilliseconds(timout_in_ms));
          // A refused connect ends the wait too: the other one then gets the time left.
          if (first != WaitHandle.WaitTimeout && !tcpCpu1.Connected && !tcpCpu2.Connected)
            handles[1 - first].WaitOne(Math.Max(0, timout_in_ms - (int)watch.ElapsedMilliseconds));

          if (tcpCpu1.Connected)
            return 4179;

          if (tcpCpu2.Connected)
            return 8001;

          return 0;
        } finally {
          // Both clients are closed on every path, so the probe never leaves an open connection.
          tcpCpu1.Close();
          tcpCpu2.Close();
        }
      }
    }

    /// <summary>
    /// The task started here becomes the analyzer's dispatcher thread and stays inside
    /// Dispatcher.Run until Dispose exits its frames.
    /// </summary>
    void ConnectAsyncStartDispatcher(Action<MxAnalyzer> action, int timeout_in_ms) {
      this.Error = null;
      mre = new ManualResetEvent(false);

      var task = Task.Factory.StartNew(() => {
        var addr = this.IpAddress;
        // GetPort runs with its own 2000 ms default timeout.
        int port = GetPort(this.IpAddress);

        // Each failure code from GetPort gets its own message, then the waiter is released and the
        // task ends without opening a connection.
        if (port <= 0) {
          if (port == -2)
            this.Error = "Invalid address!";

          if (port == -1)
            this.Error = "Host not reachable!";

          if (port == 0)
            this.Error = "No maxum database service running!";

          if (mre != null) {
            mre.Set();
          }

          IsConnected = false;
          mre.Set();
          return;
        }

        this.IsNewMaxum = port == 4179;

        if (!IsNewMaxum) {
          addr = "127.0.0.1";
          port = GetPBProxyPort(this.IpAddress);
        }

        PC = new PolyConnection() { ConnectionString = $"data service={addr}:{port};Connect Timeout={10000};env=GCP-{FileHelper.GetVersionInfo()}" };
        PC.Open();

        // Disp is not yet set here, so Dispose runs inline on this thread.
        if (PC.State != System.Data.ConnectionState.Open) { 
          Error = PC.State.ToString();
          Dispose();
          mre.Set();
          IsConnected = false;
          return;
        }

        ReadAnalyzerTime();

        // Captured from this task thread; the setup and every later table fill run on it.
        Disp = Dispatcher.CurrentDispatcher;

        // Queued before the loop starts and runs once Dispatcher.Run begins processing on this
        // thread.
        var mxaSetupAction = new Action(() => {
          // The first system control row backs Name, LID and the other delegated properties; its
          // property changes are raised again by the analyzer.
          this.SC = GetTable<MxSystemControl>()[0];
          this.SC.PropertyChanged += (s, e) => RaisePropertyChanged(e.PropertyName);
          this.Capabilities = new Capabilities(this);
          this.SystemHardware = new SystemHardware { MXA = this };
          this.IsConnected = true;

          var vv = TableObservers.ToObservable(GetTable<MxApplication>());
          var timeout = TimeSpan.FromSeconds(60);

          // Buffer emits the events of each 60 s window; an empty window logs a timeout and
          // re-reads the analyzer time, which disposes the analyzer if the query fails.
          this.timeoutDetection = vv.Select(_ => true).
             Buffer(timeout).
             Where(buf => buf.Count() == 0).
          Subscribe(buf => { this.CS3Trace().Info(Msg => $"{IpAddress} --> AppEvents Timeout"); this.ReadAnalyzerTime(); });

          // Connect clears mre as soon as Set releases it, or when it gave up waiting before
          // this setup ran, so the event is held here. It is not disposed, as the caller of
          // ConnectAsync may wait on it at any time.
          var resetEvent = mre;
          if (resetEvent != null) {
            resetEvent.Set();
          }

          if (action != null) {
            action(this);
          }
        });

        Disp.BeginInvokeAction(mxaSetupAction);
        // Blocks this task until Dispose calls ExitAllFrames, so "Task Completed" is logged only
        // after disposal.
        System.Windows.Threading.Dispatcher.Run();
      });

      // Runs when the task throws, for example from GetPBProxyPort or PC.Open. An Error already
      // set is kept, the waiter is released and the analyzer is disposed.
      task.ContinueWith(t => {
        var ex = t.Exception.GetBaseException();
        var msg = (ex.InnerException ?? ex).Message;

        if (Error == null)
          Error = msg;

        var resetEvent = this.mre;
        if (resetEvent != null) {
          resetEvent.Set();
        }

        Dispose();
        this.CS3Trace().Warn2(Msg => $"{IpAddress} --> Task Faulted: {msg}");
      }, TaskContinuationOptions.OnlyOnFaulted);

      task.ContinueWith(t => { this.CS3Trace().Info(Msg => $"{IpAddress} --> Task Completed"); }, TaskContinuationOptions.OnlyOnRanToCompletion);
    }

    /// <summary>
    /// Called from any thread other than the dispatcher's, it queues itself onto the dispatcher and
    /// returns; only the dispatcher thread, or a missing dispatcher, does the teardown. A second
    /// call finds PC and Disp null and does little.
    /// </summary>
    public void Dispose() {
      if (Disp != null && Disp != Dispatcher.FromThread(Thread.CurrentThread))
        Disp.BeginInvokeAction(() => Dispose());
      else {
        try {
          if (this.timeoutDetection != null)
            this.timeoutDetection.Dispose();
         
          // Tables are disposed in parent-child order; a loaded type missing from the order
          // dictionary throws here, which is only logged.
          UsedTablesInOrder.ForEach(t=>t.Dispose());
          LoadedTables.Clear();

          if (PC != null) {
            PC.Dispose();
            PC = null;
          }
          cycleMap = null;

          var del = CycleEvent;
          if (del != null) {
            var subscribers = del.GetInvocationList().ToList();
            // Removes every CycleEvent handler so no subscriber outlives the connection.
            subscribers.ForEach(h => CycleEvent -= (Action<MxAnalyzer, Cycle, string>)h);
          }
          if (Disp != null) {
            // Makes Dispatcher.Run in the connect task return, which ends that task.
            Disp.InvokeAction(() => Dispatcher.ExitAllFrames());
            Disp = null;
          }
        } catch (Exception ex) {
          this.CS3Trace().Error(Ip => IpAddress, Msg => ex.Message);
        }
      }
      // Runs on both branches, so IsConnected is false at once even when teardown is queued.
      IsConnected = false;
    }

    string error;
    bool isConnected;

    public string Error {
      get { return error; }
      set { SetField(ref error, value, "Error"); }
    }

    public bool IsConnected {
      get { return isConnected; }
      // Raises the change on every set, even when the value is the same.
      set { isConnected = value; RaisePropertyChanged("IsConnected"); }
    }

    public string IpAddress { get; set; }
    public bool IsNewMaxum { get; set; }

    public string Name { get { return SC.Name; } set { SC.Name = value; } }
    public Int32? LID { get { return SC.LID; } set { SC.LID = value; } }
    public string SerialNumber { get { return SC.SerialNumber; } set { SC.SerialNumber = value; } }

    
    /// <summary>
    /// Doubles as a liveness check: it skips when Error is already set, otherwise queries down_date
    /// with a 5 s timeout. A failure sets "Connection Lost" and disposes the analyzer.
    /// </summary>
    bool ReadAnalyzerTime() {
      try {
        if (Error != null)
          return false;

        var cmd = new PolyCommand("select down_date from system_control", PC);
        cmd.CommandTimeout = 5;
        // A null down_date yields a DateTimeUnit built from null rather than an error.
        var localTime_or_null = (DateTime?)cmd.ExecuteScalar();
        analyzerTime = new DateTimeUnit(localTime_or_null);
        RaisePropertyChanged("AnalyzerTime");
        return true;
      } catch (Exception ex) {
        this.CS3Trace().Error1(Connection_Lost => IpAddress, SNO => SerialNumber, Msg => ex.Message);
      }
      Error = "Connection Lost";
      this.Dispose();
      return false;
    }

    void WriteAnalyzerTime(DateTime localTime) {
    }

    DateTimeUnit analyzerTime;
    public DateTimeUnit AnalyzerTime { get { return analyzerTime; } set { WriteAnalyzerTime(value.LocalTime); analyzerTime = value; } }

    /// <summary>
    /// Properties delegated to the System-Control-Object
    /// </summary>
    public Int32 Id { get { return SC.Id; } set { SC.Id = value; } }
    public AnalyzerDeviceType AnalyzerDeviceType { get { return SC.AnalyzerDeviceType; } set { SC.AnalyzerDeviceType = value; } }
    public double VersionNumber { get { return SC.VersionNumber; } }

    public string Version { get { return SC.Version; } set { SC.Version = value; } }
    public string Revision { get { return SC.Revision; } set { SC.Revision = value; } }
    public string ModbusSetting { get { return SC.ModbusSetting; } set { SC.ModbusSetting = value; } }
    public DateTime? BootDate { get { return SC.BootDate; } set { SC.BootDate = value; } }
    public Int32? SystemStatus { get { return SC.SystemStatus; } set { SC.SystemStatus = value; } }
    public string SystemStatusMsg { get { return SC.SystemStatusMsg; } set { SC.SystemStatusMsg = value; } }
    public MxApplication[] Applications { get { return GetTable<MxApplication>().Items; } }

    public MxModbusItem[] ModbusItems { get { return GetTable<MxModbusItem>().Items; } }
    public MxAlarmLog[] Alarms { get { return GetTable<MxAlarmLog>().Items; } }

    public MxSystemControl SC { get; set; }

    public Capabilities Capabilities { get; set; }
    public SystemHardware SystemHardware { get; set; }

    /// <summary>
    /// Loads each type once and caches it. TableName and FieldNames are read from static fields of
    /// the type by reflection, and the fill runs through the dispatcher. A failure is logged and
    /// returns null without caching, so the next call tries again.
    /// </summary>
    public MaxumDataTable<BO> GetTable<BO>() where BO : IBO, new() {
      IMaxumDataTable imdt;

      if (LoadedTables.TryGetValue(typeof(BO), out imdt))
        return imdt as MaxumDataTable<BO>;

      try {
        string tableName = typeof(BO).GetField("TableName").GetValue(null) as string;

        var mdtNew = new MaxumDataTable<BO>(this, tableName, typeof(BO).GetField("FieldNames").GetValue(null) as string);
        Disp.InvokeAction(() => mdtNew.CreateAdapterAndFill());
        LoadedTables[typeof(BO)] = mdtNew;

        return mdtNew;
      } catch (Exception ex) {
        this.CS3Trace().Warn2(Msg => ex.Message);
      }
      return null;
    }

    /// <summary>
    /// Copies the table's items into a new list, while All returns the table's item array.
    /// </summary>
    public List<BO> All2<BO>() where BO : IBO, new() => this.GetTable<BO>().Items.ToList();
    public BO[] All<BO>() where BO : IBO, new() => this.GetTable<BO>().Items;

    public BO Create<BO>() where BO : IBO, new() {
      var bo = GetTable<BO>().CreateBO();
      bo.InitCreated<BO>();
      return bo;
    }
    /// <summary>
    /// GetTable already turns load failures into null, so this returns false for a table that could
    /// not be loaded.
    /// </summary>
    public bool TableExists<BO>() where BO : IBO, new() {
      try {
        return GetTable<BO>() != null;
      } catch (Exception ex) {
        var m = ex.Message;
      }
      return false;
    }

    /// <summary>
    /// A property counts as key when one of the table's primary key columns maps to that property
    /// name.
    /// </summary>
    public bool IsPrimaryKey<BO>(string propertyName, BO bo = null) where BO : class, IBO, new() {
      var tbl = GetTable<BO>();
      var map = BOBase<BO>.Field2PropertyMap;
      return tbl.PrimaryKey.Any(dc => map.ContainsKey(dc.ColumnName) && map[dc.ColumnName] == propertyName);
    }
    /// <summary>
    /// FieldName and IsPrimaryKey are filled only for mapped properties; propName must name a
    /// public property of BO, or the DataType lookup throws.
    /// </summary>
    public PropertyDescr GetPropertyInfo<BO>(string propName) where BO : IBO, new() {
      var map = BOBase<BO>.Property2FieldMap;
      var pi = new PropertyDescr { Name = propName };

      if (map.ContainsKey(propName)) {
        pi.FieldName = map[propName];
        pi.IsPrimaryKey = GetTable<BO>().PrimaryKey.Any(dc => dc.ColumnName == pi.FieldName);
      }
      pi.DataType = typeof(BO).GetProperty(propName).PropertyType;
      return pi;
    }
    /// <summary>
    /// Lower index means parent; built once in the static constructor.
    /// </summary>
    static public Dictionary<string, int> ParentChildTableOrder;

    /// <summary>
    /// Loaded tables sorted by their position in ParentChildTableOrder.
    /// </summary>
    IMaxumDataTable[] UsedTablesInOrder =>
      LoadedTables.AsEnumerable()
      .OrderBy(e => ParentChildTableOrder[e.Key.Name])
      .Select(e => e.Value).ToArray();

    IMaxumDataTable[] ChangedTablesInOrder => UsedTablesInOrder.Where(t => t.IsChanged).ToArray();

    bool modified;
    public bool IsModified { get { return modified; } set { SetField(ref modified, value, "IsModified"); } }

    /// <summary>
    /// Save1 runs children first and Save2 parents first: with MxApplication at 8 and MxStream at
    /// 14, Save1 handles streams before applications and Save2 applications before streams.
    /// </summary>
    public void Save() {
      var changedTablesInOrder = this.ChangedTablesInOrder;
      Enumerable.Reverse(changedTablesInOrder).ForEach(mdt=>mdt.Save1());
      changedTablesInOrder.ForEach(mdt => mdt.Save2());
      IsModified = false;
    }

    /// <summary>
    /// Only tables marked changed are cancelled.
    /// </summary>
    public void Cancel() {
      this.ChangedTablesInOrder.ForEach(table => table.Cancel());
      IsModified = false;
    }

    public string UsedTablesInOrderStr => this.UsedTablesInOrder.Select(t => t.BOName).StrJoin(",");
    public string ChangedTableInOrderStr => this.ChangedTablesInOrder.Where(t => t.IsChanged).Select(t => t.BOName).StrJoin(",");


    /// <summary>
    /// Compares every exported type whose name starts with "Mx" (other than MxAnalyzer) against the
    /// order dictionary and throws, naming the gaps, if any is missing.
    /// </summary>
    static bool Assure_ParentChildTableOrder_IsComplete() {
      var typeNames = typeof(MxAnalyzer).Assembly.GetExportedTypes()
                      .Where(t => t.Name.StartsWith("Mx"))
                      .Select(t => t.Name);

      var missingEntries = typeNames.Except(ParentChildTableOrder.Keys).ToList();
      missingEntries.Remove("MxAnalyzer");

      if (missingEntries.Any()) {
        string msg = $"MxAnalyzer.ParentChildTableOrder missing entries: {missingEntries.StrJoin(",")}";
        new CS3Trace(null).Error(Msg => msg);
        throw new Exception(msg);
      }

      return true;
    }

    /// <summary>
    /// Business-object types whose names start with "Mx", sorted by name.
    /// </summary>
    static public Type[] GetMxTypes() {
      Type thisType = typeof(MxAnalyzer);
      var mxTypes = thisType.Assembly.GetExportedTypes()
              .Where(t => typeof(IBO).IsAssignableFrom(t) && t.Name.StartsWith("Mx"))
              .OrderBy(t => t.Name).ToArray();
      return mxTypes;
    }

    /// <summary>
    /// Returns whether the socket connected within the timeout; any exception gives false, and the
    /// socket is disposed in every case.
    /// </summary>
    public static bool CanConnect(string ip, int port, int timeout_in_ms = 1000) {
      Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
      try {
        IAsyncResult result = s.BeginConnect(ip, port, null, null);
        result.AsyncWaitHandle.WaitOne(timeout_in_ms, true);
        return s.Connected;
      } catch (Exception) {
        return false;
      } finally {
        try {
          if (s.Connected) s.Close();
          s.Dispose();
        } catch (Exception) {
        }
      }
    }

    /// <summary>
    /// Asks the local proxy for the port it forwards to this address on 8001, registering the
    /// address if the proxy returns a negative port. Errors are logged and rethrown, which faults
    /// the connect task.
    /// </summary>
    static public int GetPBProxyPort(string ip) {
      try {

        var pbClient = new PbConnection("localhost");
        pbClient.Connect("localhost");
        var pbPort = pbClient.GetPbPort(ip, 8001);

        if (pbPort < 0) {
          pbPort = pbClient.AddIpAdressToPb(ip, 8001);
        }
        pbClient.Close();
        return pbPort;
      } catch (Exception ex) {
        new CS3Trace(null).Error(Msg => ex.Message);
        throw;
      }
    }

    /// <summary>
    /// One measuring cycle of an application; the same instance is sent as the start, then changed
    /// to an end and filled with results.
    /// </summary>
    public class Cycle {
      MxStream stream;
      MxMethod method;

      public CycleEventType EventType { get; set; }
      public bool IsStartOfCycle => EventType == CycleEventType.StartOfCycle;
      public bool IsEndOfCycle => EventType == CycleEventType.EndOfCycle;
      public DateTime CycleRuntime { get; set; }
      public MxAnalyzer Analyzer { get; set; }
      public MxApplication App { get; set; }
      public MxStream Stream { get { return stream; } set { stream = value; } }
      public MxMethod Method { get { return method; } set { method = value; } }
      public MxResult[] Results { get; set; }
      public MxEzchromResultChrompeak[] EzchromResultChrompeaks { get; set; }
      public MxChromatogram[] Chromatograms { get; set; }
      /// <summary>
      /// LID is right-aligned in 3 characters and the application/stream name left-aligned in 30,
      /// so LID 7 starts as "[  7/".
      /// </summary>
      public string Ident => $"[{Analyzer.LID,3}/{App.AppName_StreamName,-30}[{CycleRuntime:HH:mm:ss}]]";
      public object SOC_State { get; set; }
    }

  }
}
