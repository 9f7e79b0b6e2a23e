namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcModbusMapItemState records and reports their changes.
    /// </summary>
    public interface IDtoGcModbusMapItemStateAccessor : IDtoAccessor<IDtoGcModbusMapItemState, DtoGcModbusMapItemStateCriteria>, IDtoActiveAccessor<IDtoGcModbusMapItemState, DtoGcModbusMapItemStateCriteria>
    {
    }
}
