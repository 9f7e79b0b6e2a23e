namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcModbusMapItem records.
    /// </summary>
    public interface IDtoGcModbusMapItemAccessor : IDtoAccessor<IDtoGcModbusMapItem, DtoGcModbusMapItemCriteria>
    {
    }
}
