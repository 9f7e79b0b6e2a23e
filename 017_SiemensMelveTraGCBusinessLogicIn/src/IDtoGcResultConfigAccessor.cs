namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcResultConfig records.
    /// </summary>
    public interface IDtoGcResultConfigAccessor : IDtoAccessor<IDtoGcResultConfig, DtoGcResultConfigCriteria>
    {
    }
}
