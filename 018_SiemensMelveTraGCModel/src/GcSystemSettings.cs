  using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

using Csla;
using Csla.Core;

namespace Siemens.MelveTra.GC.Model
{
  /// <summary>
  /// container for system setting and system info
  /// </summary>
  [Serializable]
  public class GcSystemSettings : GcBusinessBase<GcSystemSettings>
  {
    #region Business Methods
    /// <summary>
    /// check the modified state of the system settings
    /// </summary>
    public override bool IsObjectModified
    {
      // Only the two settings children count toward the modified state; the control state and info
      // state objects are never consulted here, so status changes do not mark the settings as
      // modified.
      get { return SystemControlSettings.IsObjectModified || SystemInfoSettings.IsObjectModified; }
    }

    /// <summary>
    /// Informs the parent business object that its state may have changed.
    /// </summary>
    /// <param name="e">Event arguments from child object</param>
    protected override void OnChildChanged(ChildChangedEventArgs e)
    {
      // The base call runs first so CSLA's own child-changed handling and ChildChanged event
      // happen before the extra IsObjectModified notification.
      base.OnChildChanged(e);
      // Only child "IsObjectModified" notifications are relayed, and only from the two settings
      // children, so bindings on this object refresh when either settings child changes its
      // modified state.
      if (e.PropertyChangedArgs.PropertyName == "IsObjectModified")
      {
        if (e.ChildObject == SystemControlSettings || e.ChildObject == SystemInfoSettings)
        {
          this.OnPropertyChanged("IsObjectModified");
        }
      }
    }
    #endregion

    #region Properties

    /// <summary>
    /// control settings, provides configuration data of the different Gas chromatographs
    /// (Chromatograph, Channel0 and/or Channel1, currently only pss1404 needs more subchannels: 0,1,2,3)
    /// </summary>
    public GcSystemControlSettings SystemControlSettings
    {
      get { return GetProperty(systemControlSettingsProperty); }
      set { SetProperty(systemControlSettingsProperty, value); }
    }
    private static readonly PropertyInfo<GcSystemControlSettings> systemControlSettingsProperty = RegisterProperty<GcSystemControlSettings>(o => o.SystemControlSettings);


    /// <summary>
    /// info settings, provides configuration data of the different available analyzer modules
    /// (detectors,  controller, analog and digital signals, aggregates)
    /// </summary>
    public GcSystemInfoSettings SystemInfoSettings
    {
      get { return GetProperty(systemInfoSettingsProperty); }
      set { SetProperty(systemInfoSettingsProperty, value); }
    }
    private static readonly PropertyInfo<GcSystemInfoSettings> systemInfoSettingsProperty = RegisterProperty<GcSystemInfoSettings>(o => o.SystemInfoSettings);



    /// <summary>
    /// info state, provides the current status data of the different avalaible analyzer modules
    /// (detectors,  controller, analog and digital signals, aggregates)
    /// </summary>
    public GcSystemInfoState SystemInfoState
    {
      get { return GetProperty(systemInfoStateProperty); }
      set { SetProperty(systemInfoStateProperty, value); }
    }
    private static readonly PropertyInfo<GcSystemInfoState> systemInfoStateProperty = RegisterProperty<GcSystemInfoState>(o => o.SystemInfoState);


    /// <summary>
    /// control state, provides the current status data of the different Gas chromatographs
    /// (Chromatograph, Channel0 and/or Channel1, currently only pss1404 needs more subchannels: 0,1,2,3)
    /// </summary>
    public GcSystemControlState SystemControlState
    {
      get { return GetProperty(systemControlStateProperty); }
      set { SetProperty(systemControlStateProperty, value); }
    }
    private static readonly PropertyInfo<GcSystemControlState> systemControlStateProperty = RegisterProperty<GcSystemControlState>(o => o.SystemControlState);

    #endregion

    #region Factory Methods
    /// <summary>
    /// Standard constructor for CSLA.NET
    /// </summary>
    private GcSystemSettings()
    { /* require use of factory method */ }

    /// <summary>
    /// Fetches the system settings of the given analyzer as a child object.
    /// </summary>
    public static GcSystemSettings GetSystemSettings(GcAnalyzer analyzer)
    {
      // Runs Child_Fetch locally as a child fetch; the result is marked as a child and is saved
      // through its parent, not on its own.
      return DataPortal.FetchChild<GcSystemSettings>(analyzer);
    }
    #endregion

    #region Data Access
    /// <summary>
    /// Loads a <see cref="GcSystemSettings"/> object from the database
    /// </summary>
    /// <param name="analyzer">The analyzer.</param>
    protected void Child_Fetch(GcAnalyzer analyzer)
    {
      var trace = OBJECT.CS3Trace(this);
      trace.Debug(msg => "Begin");

      // Mark it as a child object
      this.MarkAsChild();
      // Store a reference to the analyzer this system belongs to.
      ParentAnalyzer = analyzer;

      // load info state
      LoadProperty(systemInfoStateProperty, GcSystemInfoState.BuildSystemInfo(analyzer));

      // load info settings
      LoadProperty(systemInfoSettingsProperty, GcSystemInfoSettings.BuildSystemInfoSettings(analyzer));

      // load control state
      LoadProperty(systemControlStateProperty, GcSystemControlState.BuildSystemInfo(analyzer));

      // load control settings
      LoadProperty(systemControlSettingsProperty, GcSystemControlSettings.BuildSystemControlSettings(analyzer));

      trace.Debug(msg => "End");
    }

    /// <summary>
    /// The update runs in a TransactionScope, so a failure while saving either settings child rolls
    /// back both.
    /// </summary>
    [Transactional(TransactionalTypes.TransactionScope)]
    /// <summary>
    /// Persists the control settings and info settings.
    /// </summary>
    protected void Child_Update()
    {
      var trace = OBJECT.CS3Trace(this);
      trace.Debug(msg => "Begin");
      
      // Only the two settings children are saved; the state objects hold status data and are never
      // written back.
      this.CheckedUpdateChild(systemControlSettingsProperty);
      this.CheckedUpdateChild(systemInfoSettingsProperty);

      trace.Debug(msg => "End");
    }

    #endregion

    #region Commands

    /// <summary>
    /// Releases the control state and the info state objects.
    /// </summary>
    public override void Release()
    {
        // Both state objects must be loaded, since a null state would throw here; Child_Fetch
        // always loads them.
        this.SystemControlState.Release();
        this.SystemInfoState.Release();
    }

    /// <summary>
    /// Directs a FlashStatus reset command to the parent analyzer
    /// </summary>
    /// <param name="analyzer">The analyzer.</param>
    /// <param name="status">The status.</param>
    public void FlashStatusReset(GcAnalyzer analyzer, FlashStatusType status)
    {
      var trace = OBJECT.CS3Trace(this);
      trace.InfoHigh(buttonPressed => "[FlashStatusResetCommand] in BO");

      // The analyzer is passed in by the caller instead of using ParentAnalyzer, so the reset can
      // target an analyzer other than the one that fetched these settings.
      GcSystemInfoFlashResetCommand.Execute(analyzer, status);
    }

    /// <summary>
    /// Sets the analyzers date time.
    /// </summary>
    public void SetAnaylzersDateTime(DateTime dateTime)
    {
      var trace = OBJECT.CS3Trace(this);
      trace.InfoHigh(buttonPressed => "[SetAnalayzersDateTimeCommand] in BO");

      // Uses ParentAnalyzer, which is set only in Child_Fetch; calling this on an object that was
      // never fetched has no analyzer to target.
      GcSystemInfoSetDateTimeCommand.Execute(ParentAnalyzer, dateTime);
    }

    #endregion
  }
}
