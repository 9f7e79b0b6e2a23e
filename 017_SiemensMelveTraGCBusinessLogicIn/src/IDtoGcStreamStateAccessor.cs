namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcStreamState records and reports their changes.
    /// </summary>
    public interface IDtoGcStreamStateAccessor : IDtoAccessor<IDtoGcStreamState, DtoGcStreamStateCriteria>, IDtoActiveAccessor<IDtoGcStreamState, DtoGcStreamStateCriteria>
    {
    }
}
