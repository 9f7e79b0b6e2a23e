namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcUser records.
    /// </summary>
    public interface IDtoGcUserAccessor : IDtoAccessor<IDtoGcUser, DtoGcUserCriteria>
    {
    }
}
