namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcAnalogOutputState records and reports their changes.
    /// </summary>
    public interface IDtoGcAnalogOutputStateAccessor : IDtoAccessor<IDtoGcAnalogOutputState, DtoGcAnalogOutputStateCriteria>, IDtoActiveAccessor<IDtoGcAnalogOutputState, DtoGcAnalogOutputStateCriteria>
    {
    }
}
