/*
 * Loads an analyzer's system digital outputs into a CSLA child list. BuildSystemDigitalOutputList
 * passes a new criteria object and the analyzer to the data portal. Child_Fetch then resolves the
 * accessor for the analyzer's implementation, sets its connection and queries. Each returned DTO
 * becomes a GcSystemDigitalOutput, added while list-change events are switched off.
 */
using System.Collections.Generic;
using Csla;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.Model {
  [System.Serializable()]
  public class GcSystemDigitalOutputList : GcBusinessListBase<GcSystemDigitalOutputList, GcSystemDigitalOutput> {
    /// <summary>
    /// Creates a new GcSystemDigitalOutputList.
    /// </summary>
    /// <returns>A reference to the created object.</returns>
    public static GcSystemDigitalOutputList BuildSystemDigitalOutputList(GcAnalyzer analyzer) {
      DtoGcSysDoCriteria criteria = new DtoGcSysDoCriteria();
      return DataPortal.FetchChild<GcSystemDigitalOutputList>(new object[] {criteria, analyzer});
    }

    private GcSystemDigitalOutputList() {}
    private void Child_Fetch(DtoGcSysDoCriteria criteria, GcAnalyzer analyzer) {

      OBJECT.CS3Trace( this );
      EH eh = new EH( Logging.GetInstance() ); {

        var archAccess = (IDtoGcSysDoAccessor)Lookup.CreateObject( typeof(IDtoGcSysDoAccessor),
            analyzer.Implementation);
        archAccess.SetConnection(analyzer.GetConnection());
        // The criteria passed in goes to the accessor unchanged, unlike the input list, which
        // builds a QueryAll criteria of its own.
        IList<IDtoGcSysDo> dtoList = archAccess.QueryList( criteria );
        this.RaiseListChangedEvents = false;
        foreach (IDtoGcSysDo dto in dtoList) {
          var gcSysTo = GcSystemDigitalOutput.BuildSystemDigitalOutput(analyzer, this, dto);
          this.Add(gcSysTo);
        }
        this.RaiseListChangedEvents = true;
      }; eh.Exit();
    }
  }
}
