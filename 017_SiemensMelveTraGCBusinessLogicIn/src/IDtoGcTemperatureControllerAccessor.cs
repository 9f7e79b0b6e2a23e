namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcTemperatureController records.
    /// </summary>
    public interface IDtoGcTemperatureControllerAccessor : IDtoAccessor<IDtoGcTemperatureController, DtoGcTemperatureControllerCriteria>
    {
    }
}
