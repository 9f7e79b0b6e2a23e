namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcSysHardware records and reports their changes.
    /// </summary>
    public interface IDtoGcSysHardwareAccessor : IDtoAccessor<IDtoGcSysHardware, DtoGcSysHardwareCriteria>, IDtoActiveAccessor<IDtoGcSysHardware, DtoGcSysHardwareCriteria>
    {
    }
}
