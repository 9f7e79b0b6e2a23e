using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Csla;
using Csla.Core;


namespace Siemens.MelveTra.GC.Model
{
  /// <summary>
  /// Stream list
  /// </summary>
  [Serializable]
  public class GcStreamList : GcBusinessListBase<GcStreamList, GcStream>
  {


    #region Basic funtions
    /// <summary>
    /// Add a new item to the list
    /// </summary>
    /// <returns>The new item</returns>
    public GcStream AddItem()
    {
      // An empty list starts numbering at 1; otherwise the new id is one above the current
      // maximum, e.g. ids 1, 2, 5 give 6, so gaps are never refilled.
      int index = 1;
      if (this.Count > 0)
      {
        index = this.Max(p => p.Id) + 1;
      }
      // Kreiere neuen Datensatz
      GcStream item = GcStream.CreateGcStream(this.ParentApplication, index);
      this.Add(item);
      return item;
    }

    #endregion


    #region get functions

    /// <summary>
    /// returns the gcStream object of given id 
    /// </summary>
    /// <param name="streamId">id to search</param>
    /// <returns>GcStream or null</returns>
    public GcStream GetStreamById(int? streamId)
    {
      // A null streamId never matches, even if an item's Id were also null, so the method returns
      // null for it.
      foreach (GcStream item in Items)
      {
        if (item.Id == streamId && streamId != null)
        {
          return item;
        }
      }
      return null;

    }

    #endregion

    
    #region Factory Methods

    /// <summary>
    /// Returns a GcStreamList for the given GcApplication
    /// </summary>
    /// <param name="analyzer">Analyzer</param>
    /// <param name="application">GcApplication</param>
    /// <returns>Application list or null</returns>
    public static GcStreamList GetGcStreamListbyApplication(GcAnalyzer analyzer, GcApplication application)
    {
      // The analyzer and application are passed on to the private Child_Fetch of this class, which
      // loads the streams of that application only.
      return DataPortal.FetchChild<GcStreamList>(analyzer, application);
    }

    /// <summary>
    /// Returns all Stream of the given analyzer
    /// </summary>
    /// <param name="analyzer">Analyzer</param>
    /// <returns>Stream list or null</returns>
    public static GcStreamList GetGcStreamListByAnalyzer(GcAnalyzer analyzer)
    {
      // The criteria carry no application id here.
      DtoGcStreamCriteria crit = new DtoGcStreamCriteria();
      return DataPortal.FetchChild<GcStreamList>(crit, analyzer);
    }



    #endregion


    #region Csla Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    private GcStreamList()
    { /* require use of factory methods */ }
  

    /// <summary>
    /// DataPortal calls the method with decorator Fetch to load the streams of an application
    /// </summary>
    /// <param name="analyzer"></param>
    /// <param name="application"></param>
    private void Child_Fetch(GcAnalyzer analyzer, GcApplication application)
    {
      EH eh;
      const string ModuleName = "GcStreamList";
      Logging cslog = Logging.GetInstance();
      eh = new EH(cslog);
      IDtoGcStreamAccessor dtoAccessor = (IDtoGcStreamAccessor)Lookup.CreateObject(typeof(IDtoGcStreamAccessor), analyzer.Implementation);
      dtoAccessor.SetConnection(analyzer.GetConnection());
      DtoGcStreamCriteria criteria = new DtoGcStreamCriteria();
      criteria.ApplicationId = application.Id;
      IList<IDtoGcStream> list = dtoAccessor.QueryList(criteria);
      // Change notifications stay off while the list is filled so listeners see one finished list
      // instead of one event per stream; they are turned back on before returning.
      RaiseListChangedEvents = false;
      GcStream aItem;

      // The streams are added in ascending Id order, whatever order the accessor returns.
      foreach (IDtoGcStream IDtoItem in list.OrderBy(p => p.Id))
      {
        aItem = GcStream.BuildGcStream(analyzer, application, IDtoItem);
        Add(aItem);

      }

      RaiseListChangedEvents = true;
      eh.Exit();
     
    }
    #endregion

  }
}
