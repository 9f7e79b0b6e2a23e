/*
 * Holds the analog outputs of one application as a CSLA child list. It is loaded per application
 * id through the data portal, which runs Child_Fetch to query the dtos and build each item from
 * them. New items are created from a system analog output and given an id that does not clash with
 * their siblings. Removing an item refreshes the matching system output's application containment.
 * DataPortal_Update is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
  [Serializable]
  public class GcAnalogOutputList : GcBusinessListBase<GcAnalogOutputList, GcAnalogOutput>
  {
    internal GcApplicationHardware ApplicationHardware
    {
      get { return this.Parent as GcApplicationHardware; }
    }
    public static GcAnalogOutputList GetGcAppaoListbyApplication(GcAnalyzer analyzer, Int32 applicationId)
    {
      var request = new DtoGcAppaoCriteria();
      request.ApplicationId = applicationId;

      return DataPortal.FetchChild<GcAnalogOutputList>(request, analyzer);
    }

    /// <summary>
    /// A proposed id of 0 or less becomes 1; if any sibling already has that id, NumericHelper is
    /// asked for a new one given the existing ids, a start of 1 and the range 101 to 499 that
    /// ExcludedIds rejects. The system output then records the application id.
    /// </summary>
    public GcAnalogOutput NewAnalogOutput(GcSystemAnalogOutput element)
    {
      var analyzer = this.ParentAnalyzer;
      var application = this.ParentApplication;
      var result = GcAnalogOutput.NewGcAnalogOutput(analyzer, element, application);
      if (result.Id <= 0)
        result.Id = 1;
      var idList = new List<Int32>();
      var fDup = false;
      foreach (var item in this)
      {
        idList.Add(item.Id);
        if (result.Id == item.Id)
          fDup = true;
      }
      if (fDup)
        result.Id = NumericHelper.GetNextLowestIdOutsideExcludedRange(idList, 1, 101, 499);
      Add(result);
      element.AddApplicationIdToList(application.Id); 
      return result;
    }

    /// <summary>
    /// After removal the matching system output refreshes its containment; the item is unassigned
    /// from all trains only when such an output is found.
    /// </summary>
    public void RemoveItem(GcAnalogOutput item)
    {
      this.Remove(item);
      var model = this.ParentAnalyzer.SystemHardware.SystemAnalogOutputList.FirstOrDefault(p => p.HardwareId == item.HardwareId);

      if (model != null)
      {
        model.RefreshApplicationContainment();
        item.UnassignFromAllTrains();
      }
    }

    #region Constructor + Create and Fetch

    private GcAnalogOutputList()
    {
    }

    private void Child_Fetch(DtoGcAppaoCriteria criteria, GcAnalyzer analyzer)
    {
      EH eh = new EH(Logging.GetInstance());
      MarkAsChild();
      IDtoGcAppaoAccessor dao = (IDtoGcAppaoAccessor) Lookup.CreateObject(typeof (IDtoGcAppaoAccessor),
                                                                          analyzer.Implementation);
      dao.SetConnection(analyzer.GetConnection());
      var dtoList = dao.QueryList(criteria);
      // List-changed events are suppressed while the fetched items are added and turned back on
      // afterwards.
      RaiseListChangedEvents = false;
      foreach (var dto in dtoList)
      {
        var result = GcAnalogOutput.BuildAnalogOutput(analyzer, this, dto);
        Add(result);
      }
      RaiseListChangedEvents = true;
      eh.Exit();
    }

    #endregion

    protected override void DataPortal_Update()
    {
    }
  }
}
