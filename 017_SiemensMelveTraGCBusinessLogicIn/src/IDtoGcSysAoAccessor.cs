namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcSysAo records.
    /// </summary>
    public interface IDtoGcSysAoAccessor : IDtoAccessor<IDtoGcSysAo, DtoGcSysAoCriteria>
    {
    }
}
