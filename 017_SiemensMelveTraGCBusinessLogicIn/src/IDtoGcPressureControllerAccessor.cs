namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcPressureController records.
    /// </summary>
    public interface IDtoGcPressureControllerAccessor : IDtoAccessor<IDtoGcPressureController, DtoGcPressureControllerCriteria>
    {
    }
}
