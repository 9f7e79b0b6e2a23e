namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcSystemInfo records and reports their changes.
    /// </summary>
    public interface IDtoGcSystemInfoAccessor : IDtoAccessor<IDtoGcSystemInfo, DtoGcSystemInfoCriteria>, IDtoActiveAccessor<IDtoGcSystemInfo, DtoGcSystemInfoCriteria>
    {
    }
}
