namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcEzchromResultGroup records and reports their changes.
    /// </summary>
    public interface IDtoGcEzchromResultGroupAccessor : IDtoAccessor<IDtoGcEzchromResultGroup, DtoGcEzchromResultGroupCriteria>, IDtoActiveAccessor<IDtoGcEzchromResultGroup, DtoGcEzchromResultGroupCriteria>
    {
    }
}
