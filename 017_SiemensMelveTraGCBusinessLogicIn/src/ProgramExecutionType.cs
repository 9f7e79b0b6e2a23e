/*
 * Program execution kinds: NULL 0, Unknown 1, then Item1 2 and Item2 3.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum ProgramExecutionType
    {
        NULL = 0,
        Unknown = 1,
        Item1 = 2,
        Item2 = 3,
    }
}
