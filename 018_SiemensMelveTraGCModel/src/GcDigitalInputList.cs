using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;



namespace Siemens.MelveTra.GC.Model
{
  /// <summary>
  /// Digital inputs of one application. The parent is a GcApplicationHardware.
  /// </summary>
  [Serializable()]
  public class GcDigitalInputList : GcBusinessListBase<GcDigitalInputList, GcDigitalInput>
  {
    #region Properties

    internal GcApplicationHardware ApplicationHardware
    {
      get { return Parent as GcApplicationHardware; }
    }

    #endregion

    #region Factory Methods

    /// <summary>
    /// Get a list of digital inputs within an application.
    /// </summary>
    /// <param name="analyzer">Parent analyzer.</param>
    /// <param name="app">Parent application.</param>
    /// <returns>The list of digital inputs.</returns>
    public static GcDigitalInputList GetGcAppdiListbyApplication(GcAnalyzer analyzer, GcApplication app)
    {
      DtoGcAppdiCriteria criteria = new DtoGcAppdiCriteria();
      criteria.ApplicationId = app.Id;
      return DataPortal.FetchChild<GcDigitalInputList>(criteria, analyzer, app);
    }

    /// <summary>
    /// Add a element to the list.
    /// It returns the GcDigitalInput and in function the calling method should be checking if GcDigitalInput isn't null.
    /// </summary>        
    /// <returns>The new GcDigitalInput.</returns>
    public GcDigitalInput NewDigitalInput(GcSystemDigitalInput element)
    {
      GcAnalyzer pa = ParentAnalyzer;
      GcApplication app = ParentApplication;

      // Create item.
      GcDigitalInput newItem = GcDigitalInput.NewGcDigitalInput(pa, element, app);

      // intitial items id starts at 1.
      // if it is persisted then the data will auto-increment from the db.
      if (newItem.Id <= 0)
      {
        // A non-persisted input gets id 1 first, so the duplicate check below always compares
        // against a positive id.
        newItem.Id = 1;
      }

      // check for duplicate item ids, reset to next available number if a conflict is found.
      List<int> digitalInputIds = new List<int>();
      // Set only when some existing input already has the new id. With no clash, or an empty list,
      // the id stays as it is.
      bool foundInputIdConflict = false;
      foreach (GcDigitalInput input in this)
      {
        digitalInputIds.Add(input.Id);
        if (newItem.Id == input.Id)
        {
          foundInputIdConflict = true;
        }
      }

      if (foundInputIdConflict)
      {
        // Only called on a clash. The other inputs' ids go in as the exclusion list, with 1 as the
        // base and 101 and 499 as the range bounds the helper takes.
        newItem.Id = NumericHelper.GetNextLowestIdOutsideExcludedRange(digitalInputIds, 1, 101, 499);
      }

      // adding element to the list
      Add(newItem);

      // add the application id to the hardware list
      element.AddApplicationIdToList(app.Id);

      return newItem;
    }

    /// <summary>
    /// Remove an item from the collection
    /// </summary>
    /// <param name="item"></param>
    public void RemoveItem(GcDigitalInput item)
    {
      // Remove from the collection
      Remove(item);

      // Remove the application id from the system catalogue list
      IInternalSystemHardwareElement element = ParentAnalyzer.SystemHardware.SystemDigitalInputList.FirstOrDefault(p => p.HardwareId == item.HardwareId);

      // An input whose hardware is not in the system catalogue is still removed from this list. It
      // is left assigned to its trains and no catalogue entry is refreshed.
      if (element != null)
      {
        // This runs after Remove, so the refresh works from the list without this input.
        element.RefreshApplicationContainment();
        item.UnassignFromAllTrains();
      }
    }

    #endregion

    #region Internal/Private Methods

    /// <summary>
    /// Private, so instances only come from the factory method or the data portal.
    /// </summary>
    private GcDigitalInputList()
    {
      /* require use of factory methods */
    }

    /// <summary>
    /// Called by the server-side DataPortal to fetch the child list.
    /// </summary>
    /// <param name="criteria"></param>
    /// <param name="analyzer"></param>
    /// <param name="app"></param>
    private void Child_Fetch(DtoGcAppdiCriteria criteria, GcAnalyzer analyzer, GcApplication app)
    {
      Logging log = Logging.GetInstance();
      EH eh = new EH(log);

      // Marks the list as a child, so it is saved through its parent and not on its own.
      MarkAsChild();
      var dal = (IDtoGcAppdiAccessor)Lookup.CreateObject(typeof(IDtoGcAppdiAccessor), analyzer.Implementation);
      dal.SetConnection(analyzer.GetConnection());
      IList<IDtoGcAppdi> list = dal.QueryList(criteria);
      // Change notifications stay off while the fetched rows are added, so listeners do not see
      // one event per row during the load.
      RaiseListChangedEvents = false;

      foreach (IDtoGcAppdi data in list)
      {
        GcDigitalInput newInput = GcDigitalInput.BuildDigitalInput(analyzer, app, this, data);
        Add(newInput);
      }

      RaiseListChangedEvents = true;

      eh.Exit();
    }

    /// <summary>
    /// Update all elements of the list
    /// </summary>
    protected override void DataPortal_Update()
    {
    }


    #endregion
  }
}
