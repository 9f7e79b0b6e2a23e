namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcDigitalOutput records.
    /// </summary>
    public interface IDtoGcDigitalOutputAccessor : IDtoAccessor<IDtoGcDigitalOutput, DtoGcDigitalOutputCriteria>
    {
    }
}
