namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcAnalogInputState records and reports their changes.
    /// </summary>
    public interface IDtoGcAnalogInputStateAccessor : IDtoAccessor<IDtoGcAnalogInputState, DtoGcAnalogInputStateCriteria>, IDtoActiveAccessor<IDtoGcAnalogInputState, DtoGcAnalogInputStateCriteria>
    {
    }
}
