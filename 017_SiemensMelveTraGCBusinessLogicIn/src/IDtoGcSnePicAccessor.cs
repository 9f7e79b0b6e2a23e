namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcSnePic records and reports their changes.
    /// </summary>
    public interface IDtoGcSnePicAccessor : IDtoAccessor<IDtoGcSnePic, DtoGcSnePicCriteria>, IDtoActiveAccessor<IDtoGcSnePic, DtoGcSnePicCriteria>
    {
    }
}
