namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcHostSetting records.
    /// </summary>
    public interface IDtoGcHostSettingAccessor : IDtoAccessor<IDtoGcHostSetting, DtoGcHostSettingCriteria>
    {
    }
}
