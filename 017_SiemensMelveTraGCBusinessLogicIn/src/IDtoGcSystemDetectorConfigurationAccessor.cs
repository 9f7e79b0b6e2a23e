namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcSystemDetectorConfiguration records and reports their changes.
    /// </summary>
    public interface IDtoGcSystemDetectorConfigurationAccessor : IDtoAccessor<IDtoGcSystemDetectorConfiguration, DtoGcSystemDetectorConfigurationCriteria>, IDtoActiveAccessor<IDtoGcSystemDetectorConfiguration, DtoGcSystemDetectorConfigurationCriteria>
    {
    }
}
