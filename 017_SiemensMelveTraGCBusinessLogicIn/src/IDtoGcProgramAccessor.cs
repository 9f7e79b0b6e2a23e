namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcProgram records.
    /// </summary>
    public interface IDtoGcProgramAccessor : IDtoAccessor<IDtoGcProgram, DtoGcProgramCriteria>
    {
    }
}
