/*
 * Stream fault and warning summary. FaultsAndWarnings 5 is its own code, not a combination of
 * flags.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum StreamStatus
    {
        NULL = 0,
        Unknown = 1,
        NoFaultsOrWarnings = 2,
        Warnings = 3,
        Faults = 4,
        FaultsAndWarnings = 5,
    }
}
