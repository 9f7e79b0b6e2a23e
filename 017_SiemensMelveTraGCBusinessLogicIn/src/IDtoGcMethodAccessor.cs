namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcMethod records and reports their changes.
    /// </summary>
    public interface IDtoGcMethodAccessor : IDtoAccessor<IDtoGcMethod, DtoGcMethodCriteria>, IDtoActiveAccessor<IDtoGcMethod, DtoGcMethodCriteria>
    {
    }
}
