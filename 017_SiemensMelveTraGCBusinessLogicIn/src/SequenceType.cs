/*
 * Sequence kinds: process, calibration, mixed or validation, with codes 2 to 5 after NULL and
 * Unknown.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum SequenceType
    {
        NULL = 0,
        Unknown = 1,
        ProcessSequence = 2,
        CalibrationSequence = 3,
        MixedSequence = 4,
        ValidationSequence = 5,
    }
}
