/*
 * Printer output kinds with explicit codes 0 to 5; NULL is 0.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum PrinterType
    {
        NULL = 0,
        ADH_Standard = 1,
        ADH_Alternative = 2,
        TCP = 3,
        Email = 4,
        PrintClient = 5
    }
}
