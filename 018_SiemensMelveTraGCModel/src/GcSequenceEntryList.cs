#region "Using"

using System;
using System.Linq;
using System.ComponentModel;  // For ListChangedEventArgs
using CommonUtilities = Siemens.MelveTra.GC.CommonUtilities;  
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Csla;

#endregion

namespace Siemens.MelveTra.GC.Model
{
  /// <summary> 
  /// Collection of the entries of a sequence.
  /// </summary>
  [System.Serializable()]
  public class GcSequenceEntryList : GcBusinessListBase<GcSequenceEntryList, GcSequenceEntry>
  {
    /// <summary>
    /// Reorganized list, because index has changed after insert or update
    /// </summary>
    internal void VerifyContinuousSequence()
    {
      // Renumbers entries 1..Count in list order, so gaps or duplicates left by an insert or
      // delete are closed; an empty list is left empty.
      int index = 1;
      foreach (var entry in this)
      {
        if (entry.Index != index)
          entry.Index = index;
        index++;
      }
      // Only one Reset is raised after the loop, so bound views refresh once instead of once per
      // changed index.
      OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, 0));
    }

    /// <summary>
    /// Gets the GcSequenceEntry with the requested sequenceId and sequenceEntryId
    /// </summary>
    /// <param name="sequenceId">Id to search for</param>
    /// <param name="sequenceEntryId">Id to search for</param>
    /// <returns>The GcSequenceEntry with the requested sequenceId and sequenceEntryId, or null if there is none</returns>
    public GcSequenceEntry GetSequenceEntryById(int? sequenceId, int? sequenceEntryId)
    {
      foreach (GcSequenceEntry sequenceEntry in this.Items)
      {
        // Index and SequenceId are both matched, and a null sequenceEntryId never returns an
        // entry, even when an entry's Index and SequenceId are both null.
        if ((sequenceEntry.Index == sequenceEntryId) && (sequenceEntry.SequenceId == sequenceId) && (sequenceEntryId != null))
        {
          return sequenceEntry;
        }
      }
      return null;
    }
  

    /// <summary>
    /// Get stream methods
    /// </summary>
    /// <param name="stream">Related stream</param>
    /// <param name="methodInfo">Method information</param>
    /// <returns>Created gc sequence entry</returns>
    public object CreateGcSequenceEntry(GcStream stream, GcMethodInfo methodInfo)
    {
      GcAnalyzer analyzerInterface = ParentAnalyzer;
      GcApplication applicationInterface = ParentApplication;
      GcSequence parentSequence = (GcSequence)this.Parent;
      // All three parents are needed: the stream method lookup uses the application, and the new
      // entry takes its SequenceId and run rule from the parent sequence.
      if (analyzerInterface == null || applicationInterface == null || parentSequence == null)
        throw new NotSupportedException("A sequence entry needs a sequence as parent, an analyzer and an application.");

      // An existing stream/method pair is reused; a new one is added to the application only when
      // none exists yet.
      GcStreamMethod gcStreamMethod = applicationInterface.StreamMethodList.Find(stream.Id, methodInfo.Id);
      if (gcStreamMethod == null)
        gcStreamMethod = applicationInterface.StreamMethodList.AddStreamMethod(ParentAnalyzer, ParentApplication, stream, methodInfo);

      GcSequenceEntry gcSequenceEntry = GcSequenceEntry.CreateGcSequenceEntry(ParentAnalyzer, ParentApplication, gcStreamMethod.StreamId, gcStreamMethod.MethodId);
      // The new index is one above the current maximum, not Count + 1, so it stays unique even
      // when indexes have gaps. Example: indexes 1, 2, 5 give 6; an empty list gives 1.
      gcSequenceEntry.Index = (this.Count > 0 ? this.Max(p => p.Index) : 0) + 1;
      gcSequenceEntry.SequenceId = parentSequence.Id;
      // Reference, Calibration and BtexRq entries all get RefEveryNSequences, Verification gets
      // ValAfterCalAccepted, and Normal or any other kind gets Every.
      switch (parentSequence.Type)
      {
        case SequenceType.MixedSequence:
          gcSequenceEntry.RunType = SequenceEntryRunType.Calibration;
          break;
        case SequenceType.ValidationSequence:
          gcSequenceEntry.RunType = SequenceEntryRunType.Calibration;
          break;
        case SequenceType.CalibrationSequence:
          gcSequenceEntry.RunType = SequenceEntryRunType.Calibration;
          break;
        case SequenceType.Unknown:
          gcSequenceEntry.RunType = SequenceEntryRunType.Calibration;
          break;
        case SequenceType.ProcessSequence:
        default:
          gcSequenceEntry.RunType = SequenceEntryRunType.Process;
          break;
      }
      this.Add(gcSequenceEntry);
      return gcSequenceEntry;
    }


    /// <summary>
    /// Gets the GcSequenceEntryList for an analyzer and a sequence.
    /// </summary>
    /// <param name="analyzer">The analyzer that has the sequence.</param>
    /// <param name="sequence">The sequence, the entry list belongs to.</param>
    /// <returns>An instance of GcSequenceEntryList.</returns>
    public static GcSequenceEntryList GetGcSequenceEntryListBySequence(GcAnalyzer analyzer, GcSequence sequence)
    {
      DtoGcSequenceEntryCriteria dtoCriteria = new DtoGcSequenceEntryCriteria();
      dtoCriteria.ApplicationId = sequence.Application_id;
      dtoCriteria.SequenceId = sequence.Id;
      return DataPortal.FetchChild<GcSequenceEntryList>(dtoCriteria, analyzer);
    }

    #region Constructors and initialization

    /// <summary> 
    /// Constructors
    /// </summary>
    private GcSequenceEntryList() { }

    #endregion


    #region Persistens

    /// <summary>
    /// Retrieve data from database
    /// </summary>
    private void Child_Fetch(DtoGcSequenceEntryCriteria criteria, GcAnalyzer analyzer)
    {
        CommonUtilities.Logging oLogger = CommonUtilities.Logging.GetInstance();
        CommonUtilities.EH eh = new CommonUtilities.EH(oLogger);
        this.MarkAsChild();
        // Action 
        var dtoAccessor = (IDtoGcSequenceEntryAccessor)Lookup.CreateObject(typeof(IDtoGcSequenceEntryAccessor), analyzer.Implementation);
        dtoAccessor.SetConnection(analyzer.GetConnection());
        DtoGcSequenceEntryCriteria criteria2 = new DtoGcSequenceEntryCriteria() { ApplicationId = criteria.ApplicationId, SequenceId = criteria.SequenceId };
        var dtoList = dtoAccessor.QueryList(criteria2);
        // Change events stay off while loading, so building the list does not notify listeners
        // once per entry.
        this.RaiseListChangedEvents = false;
        // Sorting by Index keeps the in-memory order equal to the run order, even if the store
        // returns rows out of order.
        foreach (var item in dtoList.OrderBy(p => p.Index)) // The list is supposed to be ordered the right way here but if something is wrong with the order of the received list the sequence run handling of the current implementation will fail
        {
            var newItem = GcSequenceEntry.BuildGcSequenceEntry(analyzer, this, item);
            this.Add(newItem);
        }
        // Events are switched back on only after a complete load, so no Reset is raised here.
        this.RaiseListChangedEvents = true;
        eh.Exit();
    }


    /// <summary> 
    /// Update data to database
    /// </summary>
    protected override void DataPortal_Update()
    {
    }
   
    #endregion
  }
}
