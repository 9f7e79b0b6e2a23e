namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcDigitalInputState records and reports their changes.
    /// </summary>
    public interface IDtoGcDigitalInputStateAccessor : IDtoAccessor<IDtoGcDigitalInputState, DtoGcDigitalInputStateCriteria>, IDtoActiveAccessor<IDtoGcDigitalInputState, DtoGcDigitalInputStateCriteria>
    {
    }
}
