namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcAlarmInfo records and reports their changes.
    /// </summary>
    public interface IDtoGcAlarmInfoAccessor : IDtoAccessor<IDtoGcAlarmInfo, string>, IDtoActiveAccessor<IDtoGcAlarmInfo, string>
    {
    }
}
