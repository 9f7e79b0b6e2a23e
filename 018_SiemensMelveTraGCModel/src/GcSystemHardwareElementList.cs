using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Csla;


namespace Siemens.MelveTra.GC.Model
{
  /// <summary>
  /// List of elements, that are contained in a system hardware object -
  /// Mainly sensors and digital outputs
  /// </summary>
  [Serializable]
  public class GcSystemHardwareElementList : GcBusinessListBase<GcSystemHardwareElementList, GcSystemHardwareElement>
  {

    #region Factory Methods



    /// <summary>
    /// Builds a new detector list
    /// </summary>
    /// <param name="analyzer">the analyzer, where the elements are read from</param>
    /// <returns>The new list or null</returns>
    public static GcSystemHardwareElementList BuildSystemHardwareDetectorList(GcAnalyzer analyzer)
    {
      DtoGcSysHardwareCriteria crit = new DtoGcSysHardwareCriteria();
      // Each factory differs only in the filter, which decides which kind of hardware element the
      // accessor returns.
      crit.Filter = HardwareTypFilter.Detector;
      return DataPortal.FetchChild<GcSystemHardwareElementList>(crit, analyzer);
    }

    /// <summary>
    /// Builds a new temperature list
    /// </summary>
    /// <param name="analyzer">the analyzer, where the elements are read from</param>
    /// <returns>The new list or null</returns>
    public static GcSystemHardwareElementList BuildSystemHardwareTemperatureList(GcAnalyzer analyzer)
    {
      DtoGcSysHardwareCriteria crit = new DtoGcSysHardwareCriteria();
      crit.Filter = HardwareTypFilter.TemperatureController;
      return DataPortal.FetchChild<GcSystemHardwareElementList>(crit, analyzer);
    }
    /// <summary>
    /// Builds a new pressure controller list
    /// </summary>
    /// <param name="analyzer">the analyzer, where the elements are read from</param>
    /// <returns>The new list or null</returns>
    public static GcSystemHardwareElementList BuildSystemHardwarePressureControllerList(GcAnalyzer analyzer)
    {
      DtoGcSysHardwareCriteria crit = new DtoGcSysHardwareCriteria();
      crit.Filter = HardwareTypFilter.PressureController;
      return DataPortal.FetchChild<GcSystemHardwareElementList>(crit, analyzer);
    }

    #endregion



    #region Csla Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    private GcSystemHardwareElementList()
    { /* require use of factory methods */ }


    /// <summary>
    /// DataPortal calls the method with decorator Fetch to load the elements matching the criteria
    /// </summary>
    /// <param name="analyzer">analyzer, containing the elements</param>
    /// <param name="criteria">Criteria</param>
    private void Child_Fetch(DtoGcSysHardwareCriteria criteria, GcAnalyzer analyzer)
    {
      const string ModuleName = "GcSystemHardwareElementList";

      EH eh;
      Logging cslog = Logging.GetInstance();

      eh = new EH(cslog);
      // The accessor type is chosen from the analyzer's Implementation, and it needs the
      // analyzer's connection before the query.
      IDtoGcSysHardwareAccessor dtoAccessor = (IDtoGcSysHardwareAccessor)Lookup.CreateObject(typeof(IDtoGcSysHardwareAccessor), analyzer.Implementation);
      dtoAccessor.SetConnection(analyzer.GetConnection());
      IList<IDtoGcSysHardware> list = dtoAccessor.QueryList(criteria);
      // Notifications are suppressed while filling and restored afterwards; unlike the stream
      // list, the elements keep the order the accessor returns.
      RaiseListChangedEvents = false;

      GcSystemHardwareElement aItem;
      foreach (IDtoGcSysHardware IDtoItem in list)
      {
        // Each element is built with this list as its container.
        aItem = GcSystemHardwareElement.BuildSystemHardwareElement(analyzer, this, IDtoItem);
        Add(aItem);
      }

      RaiseListChangedEvents = true;
      eh.Exit();

    }
    #endregion

  }
}
