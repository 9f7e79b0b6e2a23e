namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcSystemInfoSettings records.
    /// </summary>
    public interface IDtoGcSystemInfoSettingsAccessor : IDtoAccessor<IDtoGcSystemInfoSettings, DtoGcSystemInfoSettingsCriteria>
    {
    }
}
