namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcPrinterSetting records.
    /// </summary>
    public interface IDtoGcPrinterSettingAccessor : IDtoAccessor<IDtoGcPrinterSetting, DtoGcPrinterSettingCriteria>
    {
    }
}
