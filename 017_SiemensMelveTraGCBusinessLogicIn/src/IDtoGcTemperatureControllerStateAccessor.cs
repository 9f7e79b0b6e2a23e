namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcTemperatureControllerState records and reports their changes.
    /// </summary>
    public interface IDtoGcTemperatureControllerStateAccessor : IDtoAccessor<IDtoGcTemperatureControllerState, DtoGcTemperatureControllerStateCriteria>, IDtoActiveAccessor<IDtoGcTemperatureControllerState, DtoGcTemperatureControllerStateCriteria>
    {
    }
}
