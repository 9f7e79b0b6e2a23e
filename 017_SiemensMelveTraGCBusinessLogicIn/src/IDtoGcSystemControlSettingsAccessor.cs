namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcSystemControlSettings records.
    /// </summary>
    public interface IDtoGcSystemControlSettingsAccessor : IDtoAccessor<IDtoGcSystemControlSettings, DtoGcSystemControlSettingsCriteria>
    {
    }
}
