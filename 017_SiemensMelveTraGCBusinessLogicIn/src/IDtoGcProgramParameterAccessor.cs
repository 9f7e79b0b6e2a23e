namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcProgramParameter records.
    /// </summary>
    public interface IDtoGcProgramParameterAccessor : IDtoAccessor<IDtoGcProgramParameter, DtoGcProgramParameterCriteria>
    {
    }
}
