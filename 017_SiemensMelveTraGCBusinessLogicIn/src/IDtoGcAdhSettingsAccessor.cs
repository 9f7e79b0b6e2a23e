namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcAdhSettings records.
    /// </summary>
    public interface IDtoGcAdhSettingsAccessor : IDtoAccessor<IDtoGcAdhSettings, object>
    {
    }
}
