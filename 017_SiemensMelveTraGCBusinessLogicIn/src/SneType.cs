/*
 * Sne kinds with explicit codes: NULL 0, Unknown 1, then Syscon 2 through Quantra 8.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum SneType
    {
        NULL = 0,
        Unknown = 1,
        Syscon = 2,
        Gc = 3,
        AdvancePlusDoor = 4,
        EmbeddedSNE = 5,
        IoExtender = 6,
        MicroSAM = 7,
        Quantra = 8,
    }
}
