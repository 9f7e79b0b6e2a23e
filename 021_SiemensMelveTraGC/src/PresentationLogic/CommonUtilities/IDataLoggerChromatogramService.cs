/*
 * Reads chromatogram data from the data logger, given an analyzer serial number and an application
 * id.
 */
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.PresentationLogic.CommonUtilities
{
    public interface IDataLoggerChromatogramService
    {
        ChromData ReadChromatogramDataFromDataLogger(string analyzerSerialNumber, int applicationId);
    }
}
