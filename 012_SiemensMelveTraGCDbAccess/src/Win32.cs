namespace Siemens.MelveTra.GC.DbAccess
{
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// Windows API calls used for the local database and broker processes.
    /// </summary>
    public static class Win32
    {
        /// <summary>
        /// Writes the short (8.3) form of longPath into shortPath, which must hold at least
        /// maxShortPathLen characters. Returns 0 on failure.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int GetShortPathName(string longPath, StringBuilder shortPath, int maxShortPathLen);
    }
}
