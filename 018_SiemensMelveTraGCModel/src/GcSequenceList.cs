/*
 * Holds the sequences of one application as a CSLA child list. Child_Fetch queries the sequence
 * accessor by application id and turns each returned record into a GcSequence. GetSequenceById
 * then finds a loaded sequence by its Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System.Xml.Serialization;
using System.Xml.Schema;
using Microsoft.Win32.SafeHandles;

using Csla;

using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.Model
{
  [Serializable()]
  public class GcSequenceList : GcBusinessListBase<GcSequenceList, GcSequence>
  {
    public GcSequence GetSequenceById(int? sequenceId)
    {
      foreach (GcSequence sequence in this)
      {
        // A null id never matches, and the first sequence with an equal Id is returned; null is
        // returned when none match.
        if (sequence.Id == sequenceId && sequenceId != null)
        {
          return sequence;
        }
      }

      return null;
    }

    #region Retrieval

    public static GcSequenceList GetGcSequenceListbyApplication(GcApplication application)
    {
      var criteria = new DtoGcSequenceCriteria();
      // DataPortal.FetchChild calls Child_Fetch with the application.
      return DataPortal.FetchChild<GcSequenceList>(application);
    }
    #endregion

    #region Data Access

    /// <summary>
    /// Initializes a new instance of the <see cref="GcSequenceList"/> class.
    /// </summary>
    private GcSequenceList() { }

    private void Child_Fetch(GcApplication application)
    {
      Logging logger = Logging.GetInstance();
      EH eh = new EH(logger);


      this.MarkAsChild();

      IDtoGcSequenceAccessor da = (IDtoGcSequenceAccessor)Lookup.CreateObject(typeof(IDtoGcSequenceAccessor), application.ParentAnalyzer.Implementation);
      // The accessor comes from the application's analyzer and uses the analyzer's connection.
      da.SetConnection(application.ParentAnalyzer.GetConnection());

      var criteria = new DtoGcSequenceCriteria();
      criteria.ApplicationId = application.Id;

      IList<IDtoGcSequence> dtoSequenceList = da.QueryList(criteria);

      // List-changed notifications are turned off while the loaded items are added and turned back
      // on afterwards.
      this.RaiseListChangedEvents = false;
      foreach (var dto in dtoSequenceList)
      {
        GcSequence item = GcSequence.BuildGcSequence(application.ParentAnalyzer, application, dto);
        this.Add(item);
      }
      this.RaiseListChangedEvents = true;

      eh.Exit();
    }

    protected override void DataPortal_Update()
    {
    }
    #endregion
  }
}
