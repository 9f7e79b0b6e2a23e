using System;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.Model
{
  /// <summary>
  /// Serializable so the object can cross the data portal; the setters are public, yet refreshed
  /// values come from the analyzer's data source.
  /// </summary>
  [Serializable]
  public class GcPressureControllerState : GcBindableReadOnlyBase<GcPressureControllerState>
  {
    #region Properties
    #region Public Properties

    /// <summary>
    /// This property is a part of the primary key.
    /// </summary>
    public int ApplicationId
    {
      get { return GetProperty(applicationIdProperty); }
      set { SetProperty(applicationIdProperty, value); }
    }

    /// <summary>
    /// This property is a part of the primary key.
    /// </summary>
    public int Id
    {
      get { return GetProperty(idProperty); }
      set { SetProperty(idProperty, value); }
    }

    /// <summary>
    /// This property is only read
    /// </summary>
    public bool? Pwmenread
    {
      get { return GetProperty(pwmenreadProperty); }
      set { SetProperty(pwmenreadProperty, value); }
    }

    /// <summary>
    /// This property is pulled from the Device-EventType table
    /// </summary>
    public double? MaximumDeviationAIValue
    {
      get { return GetProperty(maximumDeviationAIValueProperty); }
      set { SetProperty(maximumDeviationAIValueProperty, value); }
    }

    /// <summary>
    /// This property is only read
    /// </summary>
    public PressureControllerType PressureCtrlType
    {
      get { return GetProperty(pressureCtrlTypeProperty); }
      set { SetProperty(pressureCtrlTypeProperty, value); }
    }

    /// <summary>
    /// This property is only read
    /// </summary>
    public bool? WaitEnabled
    {
      get { return GetProperty(waitEnabledProperty); }
      set { SetProperty(waitEnabledProperty, value); }
    }

    /// <summary>
    /// This property is pulled from the Device-EventType table.
    /// The Pressure value will gradually change over time.
    /// </summary>
    public double? Value
    {
      get { return GetProperty(valueProperty); }
      set { SetProperty(valueProperty, value); }
    }

    /// <summary>
    /// This property is only read. It looks to pick up the value from
    /// the Value property.
    /// </summary>
    public double? Setread
    {
      get { return GetProperty(setreadProperty); }
      set { SetProperty(setreadProperty, value); }
    }

    /// <summary>
    /// This property is pulled from the Device-EventType table.
    /// </summary>
    public string Name
    {
      get { return GetProperty(nameProperty); }
      set { SetProperty(nameProperty, value); }
    }

    /// <summary>
    /// This property is pulled from the Device-EventType table
    /// </summary>
    public bool? OutOfControl
    {
      get { return GetProperty(outOfControlProperty); }
      set { SetProperty(outOfControlProperty, value); }
    }

    /// <summary>
    /// This property is for flow controllers and not for pressure controllers.
    /// It should not have a value.
    /// </summary>
    public double? PowerMeter
    {
      get { return GetProperty(powerMeterProperty); }
      set { SetProperty(powerMeterProperty, value); }
    }

    /// <summary>
    /// This property is pulled from the Device-EventType table.  It
    /// is set to 'run' when noted as a pressure controller.
    /// </summary>
    public RunHoldType RunHold
    {
      get { return GetProperty(runHoldProperty); }
      set { SetProperty(runHoldProperty, value); }
    }

    /// <summary>
    /// This property is only read
    /// </summary>
    public ControllerStatus Status
    {
      get { return GetProperty(statusProperty); }
      set { SetProperty(statusProperty, value); }
    }

    /// <summary>
    /// This property is the value for the analyzer that is set by the controller.
    /// The property Status will change as well from READY to OOC as the value changes.
    /// </summary>
    public double? MaximumPressureAIValue
    {
      get { return GetProperty(maximumPressureAIValueProperty); }
      set { SetProperty(maximumPressureAIValueProperty, value); }
    }

    /// <summary>
    /// This property is pulled from the Device-EventType table.
    /// For a pressure controller, it should be PSI.
    /// </summary>
    public UnitsTypePressure UnitsType
    {
      get { return GetProperty(unitsTypeProperty); }
      set { SetProperty(unitsTypeProperty, value); }
    }

    #endregion Public Properties

    #region Register Properties

    /// <summary>
    /// Each registration name must match its public property, or change notifications will name the
    /// wrong property.
    /// </summary>
    private static PropertyInfo<int> applicationIdProperty = RegisterProperty<int>(p => p.ApplicationId, "ApplicationId");
    private static PropertyInfo<int> idProperty = RegisterProperty<int>(p => p.Id, "Id");
    private static PropertyInfo<bool?> pwmenreadProperty = RegisterProperty<bool?>(p => p.Pwmenread, "Pwmenread");
    private static PropertyInfo<double?> maximumDeviationAIValueProperty = RegisterProperty<double?>(p => p.MaximumDeviationAIValue, "MaximumDeviationAIValue");
    private static PropertyInfo<PressureControllerType> pressureCtrlTypeProperty = RegisterProperty<PressureControllerType>(p => p.PressureCtrlType, "PressureCtrlType");
    private static PropertyInfo<bool?> waitEnabledProperty = RegisterProperty<bool?>(p => p.WaitEnabled, "WaitEnabled");
    private static PropertyInfo<double?> valueProperty = RegisterProperty<double?>(p => p.Value, "Value");
    private static PropertyInfo<double?> setreadProperty = RegisterProperty<double?>(p => p.Setread, "Setread");
    private static PropertyInfo<string> nameProperty = RegisterProperty<string>(p => p.Name, "Name");
    private static PropertyInfo<bool?> outOfControlProperty = RegisterProperty<bool?>(p => p.OutOfControl, "OutOfControl");
    private static PropertyInfo<double?> powerMeterProperty = RegisterProperty<double?>(p => p.PowerMeter, "PowerMeter");
    private static PropertyInfo<RunHoldType> runHoldProperty = RegisterProperty<RunHoldType>(p => p.RunHold, "RunHold");
    private static PropertyInfo<ControllerStatus> statusProperty = RegisterProperty<ControllerStatus>(p => p.Status, "Status");
    private static PropertyInfo<double?> maximumPressureAIValueProperty = RegisterProperty<double?>(p => p.MaximumPressureAIValue, "MaximumPressureAIValue");
    private static PropertyInfo<UnitsTypePressure> unitsTypeProperty = RegisterProperty<UnitsTypePressure>(p => p.UnitsType, "UnitsType");

    #endregion Register Properties

    #endregion Properties

    #region Construction / Finalization

    public GcPressureControllerState()
    {
    }

    #endregion Construction / Finalization

    #region Factory Methods

    /// <summary>
    /// The list argument is not used; the state is built through the data portal from the analyzer
    /// and the transfer object.
    /// </summary>
    internal static GcPressureControllerState BuildPressureControllerState(GcAnalyzer analyzer, GcPressureControllerStateList gcPressureControllerStateList, IDtoGcPressureControllerState dto)
    {
      return DataPortal.FetchChild<GcPressureControllerState>(analyzer, dto);
    }

    #endregion Factory Methods

    #region Data Helper Methods

    /// <summary>
    /// LoadProperty sets values without raising change notifications or marking the object changed,
    /// which suits the initial load.
    /// </summary>
    protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcPressureControllerState dto)
    {
      Siemens.MelveTra.GC.CommonUtilities.Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
      Siemens.MelveTra.GC.CommonUtilities.EH eh = new Siemens.MelveTra.GC.CommonUtilities.EH(log);

      LoadProperty<int>(applicationIdProperty, dto.ApplicationId);
      LoadProperty<double?>(maximumDeviationAIValueProperty, dto.MaximumDeviationAIValue);
      LoadProperty<PressureControllerType>(pressureCtrlTypeProperty, dto.PressureCtrlType);
      LoadProperty<bool?>(waitEnabledProperty, dto.WaitEnabled);
      LoadProperty<int>(idProperty, dto.Id);
      LoadProperty<bool?>(pwmenreadProperty, dto.Pwmenread);
      LoadProperty<double?>(valueProperty, dto.Value);
      LoadProperty<double?>(setreadProperty, dto.Setread);
      LoadProperty<string>(nameProperty, dto.Name);
      LoadProperty<bool?>(outOfControlProperty, dto.OutOfControl);
      LoadProperty<double?>(powerMeterProperty, dto.PowerMeter);
      LoadProperty<RunHoldType>(runHoldProperty, dto.RunHold);
      LoadProperty<ControllerStatus>(statusProperty, dto.Status);
      LoadProperty<double?>(maximumPressureAIValueProperty, dto.MaximumPressureAIValue);
      LoadProperty<UnitsTypePressure>(unitsTypeProperty, dto.UnitsType);
      // Exit is reached only when every load succeeds; an exception in a load skips it.
      eh.Exit();
    }

    /// <summary>
    /// Ignores notifications without a payload; this handler is not attached anywhere in the class
    /// itself.
    /// </summary>
    private void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcPressureControllerState> e)
    {
      if (e.ValueObject != null)
        Refresh(e.ValueObject);
    }

    /// <summary>
    /// Uses SetProperty rather than LoadProperty so each changed value raises PropertyChanged and
    /// bound controls update. The key fields are overwritten too, so an entry could move to a
    /// different key if the transfer object carries one.
    /// </summary>
    internal void Refresh(IDtoGcPressureControllerState dto)
    {

      SetProperty<int>(applicationIdProperty, dto.ApplicationId);
      SetProperty<double?>(maximumDeviationAIValueProperty, dto.MaximumDeviationAIValue);
      SetProperty<PressureControllerType>(pressureCtrlTypeProperty, dto.PressureCtrlType);
      SetProperty<bool?>(waitEnabledProperty, dto.WaitEnabled);
      SetProperty<int>(idProperty, dto.Id);
      SetProperty<bool?>(pwmenreadProperty, dto.Pwmenread);
      SetProperty<double?>(valueProperty, dto.Value);
      SetProperty<double?>(setreadProperty, dto.Setread);
      SetProperty<string>(nameProperty, dto.Name);
      SetProperty<bool?>(outOfControlProperty, dto.OutOfControl);
      SetProperty<double?>(powerMeterProperty, dto.PowerMeter);
      SetProperty<RunHoldType>(runHoldProperty, dto.RunHold);
      SetProperty<ControllerStatus>(statusProperty, dto.Status);
      SetProperty<double?>(maximumPressureAIValueProperty, dto.MaximumPressureAIValue);
      SetProperty<UnitsTypePressure>(unitsTypeProperty, dto.UnitsType);

    }

    #endregion Data Helper Methods

    #region Framework Contract Property Change Notification Methods

    /// <summary>
    /// Delegates straight to the base class; kept as an extension point for reacting to property
    /// changes.
    /// </summary>
    protected override void OnPropertyChanged(string propertyName)
    {
      base.OnPropertyChanged(propertyName);
    }

    protected override void OnPropertyChanging(string propertyName)
    {
      base.OnPropertyChanging(propertyName);
    }

    #endregion Framework Contract Property Change Notification Methods
  }


  [Serializable]
  public class GcPressureControllerStateList : GcReadOnlyListBase<GcPressureControllerStateList, GcPressureControllerState>
  {

    #region Properties

    private ActiveDataSource<IDtoGcPressureControllerState, IDtoGcPressureControllerStateAccessor, DtoGcPressureControllerStateCriteria> _ads;

    #region Public Methods

    /// <summary>
    /// Linear search on Id alone; if two applications share an Id, the first match in list order is
    /// returned. Returns null when nothing matches.
    /// </summary>
    internal GcPressureControllerState GetById(int id)
    {
      foreach (var item in this)
        if (item.Id == id)
          return item;

      return null;
    }

    #endregion

    #endregion
    #region Factory Methods

    #region Public Factory Methods

    /// <summary>
    /// Loads every controller for the analyzer using an empty criteria object and keeps the data
    /// source open for change notifications.
    /// </summary>
    public static GcPressureControllerStateList GetGcPressureControllerStateList(GcAnalyzer analyzer)
    {
      var criteria = new DtoGcPressureControllerStateCriteria();
      return DataPortal.FetchChild<GcPressureControllerStateList>(criteria, analyzer);
    }

    #endregion Public Factory Methods

    #region Private Factory Methods

    /// <summary>
    /// Private so instances are created only through the factory method and the data portal.
    /// </summary>
    private GcPressureControllerStateList()
    {
      /* require use of factory methods */
    }

    #endregion Private Factory Methods
    #endregion Factory Methods

    #region Data Helper Methods
    /// <summary>
    /// Runs once per list; the data source created here is kept in _ads and lives until Release.
    /// </summary>
    private void Child_Fetch(DtoGcPressureControllerStateCriteria criteria, GcAnalyzer analyzer)
    {

      Siemens.MelveTra.GC.CommonUtilities.Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
      Siemens.MelveTra.GC.CommonUtilities.EH eh = new Siemens.MelveTra.GC.CommonUtilities.EH(log);

      // Go to analyzer and query to get all of the GcPressureControllerStatesLatest objects
      _ads = new ActiveDataSource<IDtoGcPressureControllerState, IDtoGcPressureControllerStateAccessor, DtoGcPressureControllerStateCriteria>(analyzer);
      var results = _ads.QueryActiveList(criteria);

      // Suppress list-change notifications and lift read-only while the initial rows are added;
      // both must be restored in the reverse order afterwards, or the list stays writable or
      // silent to bound controls.
      RaiseListChangedEvents = false;
      IsReadOnly = false;
      foreach (var dto in results)
      {
        var gcPressureControllerState = GcPressureControllerState.BuildPressureControllerState(analyzer, this, dto);
        Add(gcPressureControllerState);
      }
      IsReadOnly = true;
      RaiseListChangedEvents = true;

      // We want to know when changes are made on the accessor side.
      _ads.UpdateEvent += new EventHandler<GenericEventArgs<IDtoGcPressureControllerState>>(accessor_UpdateEvent);
      eh.Exit();
    }

    private void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcPressureControllerState> e)
    {
      // Notifications without a payload are dropped, since every branch needs the Id and
      // ApplicationId of the changed controller.
      if (e.ValueObject != null)
      {

        // Notification types other than Update, Insert and Delete fall through the switch and
        // change nothing.
        switch (e.NotificationType)
        {
          case ActiveDataNotificationType.Update:
            // If we got a notification that the data has been updated from the accessor, refresh this 
            // domain object with the same data. The data contract between the domain and accessor layer 
            // won't change while the application is running, only potential data, so refreshing means just 
            // loading the properties in this object without database calls.
            var updated = this.FirstOrDefault(p => p.Id == e.ValueObject.Id && p.ApplicationId == e.ValueObject.ApplicationId);
            if (updated != null)
            {
              updated.Refresh(e.ValueObject);
            }
            break;
          case ActiveDataNotificationType.Insert:

            // If its an insert, build a new object, populate it, and add it to it's 
            // self which is a GcPressureControllerState. We turn on notifications so the BindingList model will
            // update it's UI.
            var newItem = GcPressureControllerState.BuildPressureControllerState(_ads.Analyzer, this, e.ValueObject);
            ((System.ComponentModel.BindingList<GcPressureControllerState>)this).RaiseListChangedEvents = true;
            // The list is read-only outside these brackets, so Add and Remove must always be
            // wrapped by clearing and restoring IsReadOnly.
            IsReadOnly = false;
            Add(newItem);
            IsReadOnly = true;
            break;
          case ActiveDataNotificationType.Delete:
            // If its a delete, remove it from self. No notifications get sent in this case, 
            // so the UI won't automatically update.
            var deletedItem = this.FirstOrDefault(p => p.Id == e.ValueObject.Id && p.ApplicationId == e.ValueObject.ApplicationId);
            if (deletedItem != null)
            {
              IsReadOnly = false;
              Remove(deletedItem);
              IsReadOnly = true;
            }
            break;
        }
      }
    }



    #endregion Data Helper Methods

    #region Framework Overrides

    /// <summary>
    /// Releases the base list first, then disposes the data source that feeds change notifications;
    /// _ads is null if Child_Fetch never ran.
    /// </summary>
    public override void Release()
    {
      base.Release();
      // After disposal this list receives no further updates, inserts or deletes.
      if (_ads != null)
        _ads.Dispose();
    }
    #endregion
  }
}
