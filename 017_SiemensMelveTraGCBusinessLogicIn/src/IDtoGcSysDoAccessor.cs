namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcSysDo records.
    /// </summary>
    public interface IDtoGcSysDoAccessor : IDtoAccessor<IDtoGcSysDo, DtoGcSysDoCriteria>
    {
    }
}
