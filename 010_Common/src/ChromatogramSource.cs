/*
 * Places a chromatogram can come from, with Unknown as the default value 0.
 */
namespace Common
{
    public enum ChromatogramSource
    {
        Unknown,
        File,
        LogDatabase,
        SysconLatest,
        SysconArchived,
        SysconSimulation
    }
}
