namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcDigitalOutputState records and reports their changes.
    /// </summary>
    public interface IDtoGcDigitalOutputStateAccessor : IDtoAccessor<IDtoGcDigitalOutputState, DtoGcDigitalOutputStateCriteria>, IDtoActiveAccessor<IDtoGcDigitalOutputState, DtoGcDigitalOutputStateCriteria>
    {
    }
}
