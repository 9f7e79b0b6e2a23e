/*
 * Method kinds with explicit codes 0 to 3. Unknown comes last rather than first.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum MethodType
    {
        EZChrom = 0,
        Quantra = 1,
        SimClock = 2,
        Unknown = 3,
    }
}
