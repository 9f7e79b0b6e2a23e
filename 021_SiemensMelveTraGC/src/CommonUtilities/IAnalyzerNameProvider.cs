/*
 * Supplies the analyzer's name as a string through a single method.
 */
namespace Siemens.MelveTra.GC.CommonUtilities
{
    public interface IAnalyzerNameProvider
    {
        string GetAnalyzerName();
    }
}
