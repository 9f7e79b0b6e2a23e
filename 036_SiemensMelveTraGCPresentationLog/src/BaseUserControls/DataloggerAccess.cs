/*
 * Keeps one shared, lazily created record of data logger addresses that is persisted to an XML
 * list file. It also holds the currently selected logger and the analyzer logging configurations
 * fetched from that logger's service. Setting the selection reloads the configurations, and a
 * recurring 30-second job on the default Rx scheduler reloads them as well. A failed fetch stores
 * its error text in ErrorState. While that is set, the per-analyzer getters return null and the
 * setters do nothing. Setters change the cached config and then send that one config to the
 * service.
 */
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.Network.DataLogger.Contracts;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Concurrency;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
  public class DataloggerAccess : INPC, IDataLoggerAccessInstance, INotifyPropertyChanged
  {
    #region The one and only

    /// <summary>
    /// Lazy creates the instance on the first read of Instance, running the private constructor
    /// once.
    /// </summary>
    static readonly Lazy<DataloggerAccess> _instance = new Lazy<DataloggerAccess>(() => new DataloggerAccess());
    public static DataloggerAccess Instance { get { return _instance.Value; } }

    private string selectedDatalogger;
    private string errorState;


    public DelegateCommand RemoveDLAddress { get; set; }

    #endregion

    public ObservableCollection<string> Dataloggers { get; set; }

    FileContent<ObservableCollection<string>> FileContent = new FileContent<ObservableCollection<string>>(GCP.CommonDataPath(@"GCN\DataloggerList.xml"));

    List<AnalyzerConfig> analyzerConfigs = new List<AnalyzerConfig>();
    private DataloggerAccess()
    {
      // The command parameter must be a string address; null or other types are ignored. A removal
      // is written straight back to the list file.
      RemoveDLAddress = new DelegateCommand(x =>
      {
        var item = x as string;
        if (item == null) return;
        Dataloggers.Remove(item);
        this.FileContent.Write(this.Dataloggers);
      });

      FileContent.PropertyChanged += (s, e) =>
      {
        try
        {
          new CS3Trace((object)null).Info(DataloggerFileContentChanged => FileContent.CurrentData.Count());
        }
        catch (Exception x) { Console.WriteLine($"{x.Message}"); }
      };

      // Scheduler.Default runs this reload on the thread pool, so the property notifications it
      // raises come from a background thread.
      RxExtensions.ScheduleRecurringAction(Scheduler.Default, 30.Seconds(), LoadAnalyzerConfigs);
      // Dataloggers must be read before AddNewDatalogger, which uses it. An empty file yields
      // "localhost", which is also written back, so First() always has an entry.
      this.Dataloggers = FileContent.Read();
      if (!this.Dataloggers.Any()) this.AddNewDatalogger("localhost");
      this.SelectedDatalogger = this.Dataloggers.First();

      this.LoadAnalyzerConfigs();
    }


    public void LoadAnalyzerConfigs()
    {
      if (this.SelectedDatalogger == null) return;
      var sel = this.SelectedDatalogger;
      if (sel.ToLower() == "localhost") sel = "127.0.0.1";
      var result = Service<IDataLoggerConfigContract>.CallSafe(sel, svc => svc.GetConfigurations());
      this.ErrorState = result.Error;
      // A failed call leaves an empty list, so AnalyzerConfigs is not set to null here.
      this.AnalyzerConfigs = result.Value ?? new List<AnalyzerConfig>();
    }

    public void AddNewDatalogger(string ip)
    {
      // Duplicates are found by exact string match, so "LocalHost" and "localhost" would both be
      // kept.
      if (this.Dataloggers.Any(x => x == ip)) return;
      this.Dataloggers.Add(ip);
      this.FileContent.Write(this.Dataloggers);
    }

    public string SelectedDatalogger
    {
      get { return this.selectedDatalogger; }
      set
      {
        // The configurations are reloaded before notifying, and IsSettingsEditable is raised too
        // because it depends on the selection.
        this.selectedDatalogger = value;
        this.LoadAnalyzerConfigs();
        this.RaisePropertyChanged("SelectedDatalogger", "IsSettingsEditable");
      }
    }

    public string ErrorState
    {
      get { return this.errorState; }
      set
      {
        this.errorState = value;
        // Any non-null text without one of the two known prefixes is shown as "Invalid Address".
        // ErrorStateLocalized raises no change itself; it is notified together with ErrorState.
        if (errorState == null) this.ErrorStateLocalized = null;
        else if (this.errorState.StartsWith("host-not-reachable:")) this.ErrorStateLocalized = "Host not reachable";
        else if (this.errorState.StartsWith("service-not-running:")) this.ErrorStateLocalized = "Service not running";
        else this.ErrorStateLocalized = "Invalid Address";
        if (errorState != null)
        {
          OBJECT.CS3Trace(this).Warn2(InvalideAddress => this.SelectedDatalogger, Msg => this.errorState);
        }
        this.RaisePropertyChanged("ErrorState", "ErrorStateLocalized");
      }
    }
    public string ErrorStateLocalized { get; set; }

    public List<AnalyzerConfig> AnalyzerConfigs
    {
      get { return analyzerConfigs; }
      set { this.SetField(ref analyzerConfigs, value, "AnalyzerConfigs"); }
    }

    /// <summary>
    /// Reading it gives the selection. Writing a new, non-empty address adds it to the list and
    /// selects it; the current address or an empty value is ignored.
    /// </summary>
    public string NewDatalogger
    {
      get { return SelectedDatalogger; }
      set
      {
        if (SelectedDatalogger != null && SelectedDatalogger == value) return;
        if (!string.IsNullOrEmpty(value))
        {
          this.AddNewDatalogger(value);
          this.SelectedDatalogger = value;
        }
      }
    }
    public bool IsSettingsEditable { get { return SelectedDatalogger.IsLocalAddress(); } }

    /// <summary>
    /// Matches by serial number only; ip and name are used only to create a missing entry. That
    /// entry is added to the cached list without a change notification and reaches the service only
    /// through SetConfig.
    /// </summary>
    AnalyzerConfig GetConfig(string ip, string sno, string name)
    {
      var cfg = AnalyzerConfigs.FirstOrDefault(ac => ac.SerialNumber == sno);
      if (cfg == null)
      {
        cfg = new AnalyzerConfig(ip, sno, name);
        this.analyzerConfigs.Add(cfg);
      }
      return cfg;
    }

    void SetConfig(AnalyzerConfig cfg)
    {
      // Sends a list holding just this one configuration to the selected logger.
      Service<IDataLoggerConfigContract>.Call(SelectedDatalogger, svc => svc.SetConfigurations(new List<AnalyzerConfig> { cfg }));
    }

    public bool? IsCycleLoggingAll(string ip, string sno, string name)
    {
      // Null means the state is unknown because the last fetch failed.
      if (this.ErrorState != null) return null;
      return GetConfig(ip, sno, name).IsLoggingWithChromatograms;
    }
    public bool? IsCycleLoggingReduced(string ip, string sno, string name)
    {
      if (this.ErrorState != null) return null;
      return GetConfig(ip, sno, name).IsLoggingChromatogramsOnAlarm;
    }

    public void SetCycleLoggingAll(string ip, string sno, string name, bool val)
    {
      if (this.ErrorState != null) return;
      var cfg = GetConfig(ip, sno, name);
      cfg.IsLoggingWithChromatograms = val;
      this.SetConfig(cfg);
    }
    public void SetCycleLoggingReduced(string ip, string sno, string name, bool val)
    {
      if (this.ErrorState != null) return;
      var cfg = GetConfig(ip, sno, name);
      cfg.IsLoggingChromatogramsOnAlarm = val;
      this.SetConfig(cfg);
    }
  }


  public static class EXTENSIONS
  {
    public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> v)
    {
      // A null source gives an empty collection rather than null.
      if (v == null) return new ObservableCollection<T>();
      return new ObservableCollection<T>(v);
    }

    public static TimeSpan Seconds(this int secs) => TimeSpan.FromSeconds(secs);
  }
}
