namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcOpc records.
    /// </summary>
    public interface IDtoGcOpcAccessor : IDtoAccessor<IDtoGcOpc, DtoGcOpcCriteria>
    {
    }
}
