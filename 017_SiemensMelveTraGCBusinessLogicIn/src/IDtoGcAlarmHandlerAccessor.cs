namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcAlarmHandler records.
    /// </summary>
    public interface IDtoGcAlarmHandlerAccessor : IDtoAccessor<IDtoGcAlarmHandler, DtoGcAlarmHandlerCriteria>
    {
    }
}
