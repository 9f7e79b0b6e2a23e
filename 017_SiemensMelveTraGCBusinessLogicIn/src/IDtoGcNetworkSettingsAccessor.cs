namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcNetworkSettings records.
    /// </summary>
    public interface IDtoGcNetworkSettingsAccessor : IDtoAccessor<IDtoGcNetworkSettings, object>
    {
    }
}
