namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcProgramState records and reports their changes.
    /// </summary>
    public interface IDtoGcProgramStateAccessor : IDtoAccessor<IDtoGcProgramState, DtoGcProgramStateCriteria>, IDtoActiveAccessor<IDtoGcProgramState, DtoGcProgramStateCriteria>
    {
    }
}
