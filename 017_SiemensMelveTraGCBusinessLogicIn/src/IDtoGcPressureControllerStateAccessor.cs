namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcPressureControllerState records and reports their changes.
    /// </summary>
    public interface IDtoGcPressureControllerStateAccessor : IDtoAccessor<IDtoGcPressureControllerState, DtoGcPressureControllerStateCriteria>, IDtoActiveAccessor<IDtoGcPressureControllerState, DtoGcPressureControllerStateCriteria>
    {
    }
}
