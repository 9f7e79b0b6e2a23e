namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcOpcState records and reports their changes.
    /// </summary>
    public interface IDtoGcOpcStateAccessor : IDtoAccessor<IDtoGcOpcState, DtoGcOpcStateCriteria>, IDtoActiveAccessor<IDtoGcOpcState, DtoGcOpcStateCriteria>
    {
    }
}
