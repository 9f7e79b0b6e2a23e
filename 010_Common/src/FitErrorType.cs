/*
 * Curve-fit error codes 0 to 5, with eErrorNone as the zero value.
 */
namespace Common
{
    public enum FitErrorType
    {
        eErrorNone = 0,
        eErrorNoData = 1,
        eErrorBadData = 2,
        eErrorMemory = 3,
        eErrorCalc = 4,
        eErrorInvalidFit = 5
    }
}
