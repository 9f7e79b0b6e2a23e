/*
 * An object holding an optional analyzer key that is told when it leaves the registry.
 */
using System;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    public interface IAnalyzerRegisterObject
    {
        int? AnalyzerKey { get; set; }
        void RemovedFromAnalyzerRegistry();
    }
}
