/*
 * Log-now option: Default 0 or ForceLogNext 1.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum LogNowType
    {
        Default = 0,
        ForceLogNext = 1,
    }
}
