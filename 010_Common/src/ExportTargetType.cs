/*
 * Export destinations are an analyzer, a binary file or an XML file, with values 0 to 2.
 */
namespace Common
{
    public enum ExportTargetType
    {
        Analyzer,
        BinaryFile,
        XmlFile
    }
}
