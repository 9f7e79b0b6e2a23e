namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcEzchromResultChromPeak records and reports their changes.
    /// </summary>
    public interface IDtoGcEzchromResultChromPeakAccessor : IDtoAccessor<IDtoGcEzchromResultChromPeak, DtoGcEzchromResultChromPeakCriteria>, IDtoActiveAccessor<IDtoGcEzchromResultChromPeak, DtoGcEzchromResultChromPeakCriteria>
    {
    }
}
