/*
 * Validation outcome: ValidationSuccessful is 0, the default, and Unknown is last at 2.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum ValidationStatus
    {
        ValidationSuccessful,
        ValidationFailed,
        Unknown,
    }
}
