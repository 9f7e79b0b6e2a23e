using System;

namespace Siemens.MelveTra.GC.Network.AnalyzerStatusInterface
{
    /// <summary>
    /// This list holds the flag to support different analyzer types.
    /// This is to support Analyzer Factory desgin.
    /// </summary>
    public enum NetworkAnalyzerType
    {
        /// <summary>
        /// Unknown and NULL are separate members, so code must check for both instead of treating
        /// them as one value.
        /// </summary>
        Unknown,
        NULL,
        Maxum,
        AdhAttachedAnalyzer,
        NAU,
        MicroSAM,
        CGA,
        Quantra,
        PGC302,
        PGC202,
        PGC102,
        VirtualAnalyzer,
        Optichrom,
        Test,
        Log4000V,
        Maxum21PlusLike,
        MaxumIIMVP,
        MaxumIIEdgePlus,
        MaxumIIEdge,
        Upgraded,
        AstraPIMicro,
        AstraPITrain
        
    }
}
