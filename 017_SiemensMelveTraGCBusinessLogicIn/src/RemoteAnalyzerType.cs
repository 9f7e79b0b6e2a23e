/*
 * Remote analyzer type codes, explicit and sparse: 16 to 18, 32, 64, 65, 96, 112, 128, 145 to 147
 * and 250. Unknown is 255 and NULL is 0.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum RemoteAnalyzerType
    {
        Unknown = 255,
        NULL = 0,
        Maxum = 16,
        Maxum_17 = 17,
        Maxum_18 = 18,
        AdhAttachedAnalyzer = 32,
        NAU = 64,
        NAU_65 = 65,
        MicroSAM = 96,
        CGA = 112,
        Quantra = 128,
        PGC302 = 145,
        PGC202 = 146,
        PGC102 = 147,
        VirtualAnalyzer = 250,
    }
}
