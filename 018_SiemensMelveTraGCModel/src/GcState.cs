/*
 * Keeps a read-only list of per-stream state records for one analyzer and updates it while the
 * data changes. GcOpcStateList.GetOpcStateList goes through the Csla data portal to the list's
 * Child_Fetch. That method queries an ActiveDataSource, builds one GcOpcState per returned DTO
 * through BuildOpc, and then subscribes to the source's update event. Later update, insert and
 * delete notifications change the list in place, finding items by AnalyzerId, ApplicationId and
 * StreamId together. Release disposes the data source held in _ads.
 */
using System;

using System.Linq;
using System.Linq.Expressions;
using Csla;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;


namespace Siemens.MelveTra.GC.Model
{
  /// <summary>
  /// One state record with getters only; its values are first loaded by Child_Fetch and can later
  /// be overwritten as a whole by Refresh.
  /// </summary>
  [Serializable]
  public class GcOpcState : GcBindableReadOnlyBase<GcOpcState>
	{
    #region Constructors

		//This is the constructor that will be used from the child list.
		private GcOpcState()
		{ }
		//This is the constructor that will be used from the parent.
		internal static GcOpcState BuildOpc(GcAnalyzer analyzer, IDtoGcOpcState elem)
		{
			// FetchChild creates the object through the private constructor and then calls
			// Child_Fetch with these same two arguments.
			return DataPortal.FetchChild<GcOpcState>(analyzer, elem);
		}

		#endregion

	
		#region Factory Methods

		//Fetch the child data from the Data Access Layer (DAL)
		protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcOpcState dto)
		{

      CS3Trace _ACTWTRC = OBJECT.CS3Trace(this);
      _ACTWTRC.Debug(msg => { return "Begin"; });

      IDtoGcOpcStateAccessor accessor = (IDtoGcOpcStateAccessor)Lookup.CreateObject(typeof(IDtoGcOpcStateAccessor), analyzer.Implementation);
      accessor.SetConnection(analyzer.GetConnection());

	    // Each DTO value is stored straight into its registered property through LoadProperty, not
	    // through a public setter.
	    LoadProperty(AnalyzerIdProperty, dto.AnalyzerId);
      LoadProperty(ApplicationIdProperty, dto.ApplicationId);
      LoadProperty(StreamIdProperty, dto.StreamId);
      LoadProperty(RunStatusProperty, dto.RunStatus);
      LoadProperty(LastReceivedProperty, dto.LastReceived);
      LoadProperty(EnabledProperty, dto.Enabled);
      LoadProperty(ForceProperty, dto.Force);
      LoadProperty(NextStreamProperty, dto.NextStream);
      LoadProperty(StreamnameProperty, dto.Streamname);
      LoadProperty(AlarmStatusProperty, dto.AlarmStatus);
      LoadProperty(AlarmMessageProperty, dto.AlarmMessage);
      LoadProperty(SysAlarmStatusProperty, dto.SysAlarmStatus);
      LoadProperty(SysAlarmMessageProperty, dto.SysAlarmMessage);
      LoadProperty(NumResultsProperty, dto.NumResults);
      LoadProperty(XmitCountProperty, dto.XmitCount);
      LoadProperty(RunEventProperty, dto.RunEvent);
      LoadProperty(SetAlarmProperty, dto.SetAlarm);

      // Child_Fetch and Refresh copy the same nineteen fields, so a new property has to be
      // registered below and added to both methods.
      LoadProperty(BinVersionProperty, dto.BinVersion);
      LoadProperty(SetTimeProperty, dto.SetTime);

      _ACTWTRC.Debug(msg => { return "End"; });
    }

		#endregion


    #region "Locals Properties"
    
    /// <summary>
    /// AnalyzerId, ApplicationId and StreamId are plain ints, and the three together are the key
    /// the list uses to match notifications to items.
    /// </summary>
    private static PropertyInfo<int> AnalyzerIdProperty = RegisterProperty<int>(o => o.AnalyzerId);
    public int AnalyzerId
    {
      get { return GetProperty(AnalyzerIdProperty); }
    }

    private static PropertyInfo<int> ApplicationIdProperty = RegisterProperty<int>(o => o.ApplicationId);
    public int ApplicationId
    {
      get { return GetProperty(ApplicationIdProperty); }
    }

      private static PropertyInfo<int> StreamIdProperty = RegisterProperty<int>(o => o.StreamId);
    public int StreamId
    {
      get { return GetProperty(StreamIdProperty); }
    }


    /// <summary>
    /// The nullable properties pass a null from the DTO through unchanged.
    /// </summary>
    private static PropertyInfo<DateTime?> LastReceivedProperty = RegisterProperty<DateTime?>(o => o.LastReceived);
    public DateTime? LastReceived
    {
      get { return GetProperty(LastReceivedProperty); }
    }

    private static PropertyInfo<int?> RunStatusProperty = RegisterProperty<int?>(o => o.RunStatus);
    public int? RunStatus
    {
      get { return GetProperty(RunStatusProperty); }
    }

    private static PropertyInfo<bool?> EnabledProperty = RegisterProperty<bool?>(o => o.Enabled);
    public bool? Enabled
    {
      get { return GetProperty(EnabledProperty); }
    }


    private static PropertyInfo<string> StreamnameProperty = RegisterProperty<string>(o => o.Streamname);
    public string Streamname
    {
      get { return GetProperty(StreamnameProperty); }
    }

    private static PropertyInfo<bool?> ForceProperty = RegisterProperty<bool?>(o => o.Force);
    public bool? Force
    {
      get { return GetProperty(ForceProperty); }
    }

    private static PropertyInfo<int?> NextStreamProperty = RegisterProperty<int?>(o => o.NextStream);
    public int? NextStream
    {
      get { return GetProperty(NextStreamProperty); }
    }

    private static PropertyInfo<DateTime?> SetTimeProperty = RegisterProperty<DateTime?>(o => o.SetTime);
    public DateTime? SetTime
    {
      get { return GetProperty(SetTimeProperty); }
    }

    private static PropertyInfo<int?> AlarmStatusProperty = RegisterProperty<int?>(o => o.AlarmStatus);
    public int? AlarmStatus
    {
      get { return GetProperty(AlarmStatusProperty); }
    }

    private static PropertyInfo<string> AlarmMessageProperty = RegisterProperty<string>(o => o.AlarmMessage);
    public string AlarmMessage
    {
      get { return GetProperty(AlarmMessageProperty); }
    }

    private static PropertyInfo<int?> SysAlarmStatusProperty = RegisterProperty<int?>(o => o.SysAlarmStatus);
    public int? SysAlarmStatus
    {
      get { return GetProperty(SysAlarmStatusProperty); }
    }

    private static PropertyInfo<string> SysAlarmMessageProperty = RegisterProperty<string>(o => o.SysAlarmMessage);
    public string SysAlarmMessage
    {
      get { return GetProperty(SysAlarmMessageProperty); }
    }


    private static PropertyInfo<int?> BinVersionProperty = RegisterProperty<int?>(o => o.BinVersion);
    public int? BinVersion
    {
      get { return GetProperty(BinVersionProperty); }
    }

    private static PropertyInfo<int?> NumResultsProperty = RegisterProperty<int?>(o => o.NumResults);
    public int? NumResults
    {
      get { return GetProperty(NumResultsProperty); }
    }

    private static PropertyInfo<int?> XmitCountProperty = RegisterProperty<int?>(o => o.XmitCount);
    public int? XmitCount
    {
      get { return GetProperty(XmitCountProperty); }
    }

    private static PropertyInfo<int?> RunEventProperty = RegisterProperty<int?>(o => o.RunEvent);
    public int? RunEvent
    {
      get { return GetProperty(RunEventProperty); }
    }

    private static PropertyInfo<int?> SetAlarmProperty = RegisterProperty<int?>(o => o.SetAlarm);
    public int? SetAlarm
    {
      get { return GetProperty(SetAlarmProperty); }
    }
    #endregion

    #region "Locals Methods"

    /// <summary>
    /// Overwrites every field with SetProperty, the three key fields included; the list calls this
    /// only after matching on those keys, so on that path the key values stay the same.
    /// </summary>
    public void Refresh(IDtoGcOpcState dto)
    {

      CS3Trace _ACTWTRC = OBJECT.CS3Trace(this);
      _ACTWTRC.Debug(msg => { return "Begin"; });

      SetProperty(AnalyzerIdProperty  ,   dto.AnalyzerId     );
      SetProperty(ApplicationIdProperty ,   dto.ApplicationId    );
      SetProperty(StreamIdProperty    ,   dto.StreamId       );
      SetProperty(RunStatusProperty   ,   dto.RunStatus      );
      SetProperty(LastReceivedProperty ,    dto.LastReceived   );
      SetProperty(EnabledProperty  ,   dto.Enabled      );
      SetProperty(ForceProperty    ,   dto.Force        );
      SetProperty(NextStreamProperty   ,   dto.NextStream     );
      SetProperty(StreamnameProperty    ,   dto.Streamname       );
      SetProperty(AlarmStatusProperty  ,   dto.AlarmStatus      );
      SetProperty(AlarmMessageProperty   ,   dto.AlarmMessage     );
      SetProperty(SysAlarmStatusProperty   ,   dto.SysAlarmStatus     );
      SetProperty(SysAlarmMessageProperty   ,   dto.SysAlarmMessage     );
      SetProperty(NumResultsProperty   ,   dto.NumResults     );
      SetProperty(XmitCountProperty    ,   dto.XmitCount       );
      SetProperty(RunEventProperty   ,   dto.RunEvent     );
      SetProperty(SetAlarmProperty   ,   dto.SetAlarm     );

      SetProperty(BinVersionProperty, dto.BinVersion);
      SetProperty(SetTimeProperty, dto.SetTime);

      _ACTWTRC.Debug(msg => { return "End"; });
    }

		#endregion
	}

  [Serializable]
  public class GcOpcStateList : GcReadOnlyListBase<GcOpcStateList, GcOpcState>
  {

    #region Factory Methods

    /// <summary>
    /// Entry point for the list; the data portal calls Child_Fetch(GcAnalyzer) with this analyzer.
    /// </summary>
    internal static GcOpcStateList GetOpcStateList(GcAnalyzer gcAnalyzer)
    {
      return DataPortal.FetchChild<GcOpcStateList>(gcAnalyzer);
    }

    //This is the constructor that will be used from the child list.
    private GcOpcStateList()
    { }

    //Fetch the child data from the Data Access Layer (DAL)
    private void Child_Fetch(GcAnalyzer analyzer)
    {
       // The data source is kept in _ads so that the event handler can reach its Analyzer and
       // Release can dispose it.
       _ads = new ActiveDataSource<IDtoGcOpcState, IDtoGcOpcStateAccessor, DtoGcOpcStateCriteria>(analyzer);
       // The query gets a newly created criteria object with no values set.
       var list = _ads.QueryActiveList(new DtoGcOpcStateCriteria());
      // The list is opened for writing only while loading, and change events are switched off so
      // that the bulk load does not raise one notification per item; both are restored once all
      // items are added.
      IsReadOnly = false;
      this.RaiseListChangedEvents = false;
      foreach (IDtoGcOpcState dto in list)
      {
        var g = GcOpcState.BuildOpc(analyzer, dto);
        this.Add(g);
      }
      this.RaiseListChangedEvents = true;
      // The update handler is attached only after the initial items are in the list.
      IsReadOnly = true;
      //"Wire" up the accessor update events.
      _ads.UpdateEvent += new EventHandler<GenericEventArgs<IDtoGcOpcState>>(accessor_UpdateEvent);
    }


    /// <summary>
    /// Ignores notifications whose ValueObject is null, and notification types other than Update,
    /// Insert and Delete.
    /// </summary>
    private void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcOpcState> e)
    {
      var dto = e.ValueObject;
      if (dto != null)
      {
        if (e.NotificationType == ActiveDataNotificationType.Update)
        {
          // Example: a DTO with keys (1, 2, 3) refreshes the first item whose AnalyzerId is 1,
          // ApplicationId is 2 and StreamId is 3; if no item matches, the update is dropped and
          // nothing is added.
          var g = this.FirstOrDefault(p => p.AnalyzerId == dto.AnalyzerId && p.ApplicationId == dto.ApplicationId && p.StreamId == dto.StreamId);
          if (g != null)
          {
            g.Refresh(dto);
          }
        }
        else if (e.NotificationType == ActiveDataNotificationType.Insert)
        {
          // The list must be writable for Add to work, and it is locked again right after.
          IsReadOnly = false;
          // The handler has no analyzer argument, so the item is built with the analyzer stored on
          // the data source.
          var g = GcOpcState.BuildOpc(_ads.Analyzer, dto);
          // Change events are switched on so that bound views see the new item; the item is
          // appended without checking for an existing item with the same key.
          this.RaiseListChangedEvents = true;
          this.Add(g);
          IsReadOnly = true;
        }
        else if (e.NotificationType == ActiveDataNotificationType.Delete)
        {
          // Uses the same three-key match as Update; a delete with no matching item changes
          // nothing.
          var g = this.FirstOrDefault(p => p.AnalyzerId == dto.AnalyzerId && p.ApplicationId == dto.ApplicationId && p.StreamId == dto.StreamId);
          if (g != null)
          {
            IsReadOnly = false;
            this.RaiseListChangedEvents = true;
            // Removes only the first matching item, with change events on so that bound views are
            // told.
            this.Remove(g);
            IsReadOnly = true;
          }
        }
      }
    }

    #endregion

    /// <summary>
    /// Calls the base release first, then disposes the data source; _ads is still null if
    /// Child_Fetch never ran, hence the check.
    /// </summary>
    public override void Release()
    {
      base.Release();
      if (_ads != null)
      {
        _ads.Dispose();
      }
    }

    #region "Locals"
    /// <summary>
    /// Set in Child_Fetch and used by the update handler and Release.
    /// </summary>
    private ActiveDataSource<IDtoGcOpcState, IDtoGcOpcStateAccessor, DtoGcOpcStateCriteria> _ads = null;
    #endregion



  }
}
