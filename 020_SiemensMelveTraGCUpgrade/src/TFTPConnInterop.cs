using System;
using System.Runtime.InteropServices;

namespace Siemens.MelveTra.GC.Upgrade
{
    /// <summary>
    /// Interop wrapper for the TFTPConn native library.
    /// </summary>
    public class TFTPConnInterop
    {
        // PInvoke declarations
        //

        [DllImport(@"TFTPConn.dll", EntryPoint = "CheckForTftpServer")]
        /// <summary>
        /// Checks to see if the CIP Flash TFTP server is running on the remote device
        /// </summary>
        /// <param name="ip">The ip address of the MH</param>
        /// <param name="fName">The filename to check for</param>
        /// <returns>Either <c>1</c> if a CIP like tftp server is found on the device
        /// Either <c>0</c> if a CIP like tftp server is NOT found on the device
        /// </returns>
        private static extern int CheckForTftpServerImpl(String ip,
                                               [MarshalAs(UnmanagedType.LPStr)] String fName);

        /// <summary>
        /// Returns 1 if the flash TFTP server answers and 0 if it does not. The ip and fName
        /// arguments are not logged, unlike the other wrappers.
        /// </summary>
        public static int CheckForTftpServer(String ip,
                                               String fName)
        {
            UpgradeLog.Log("TFTPConn.CheckForTftpServer (begin)");
            // The ip argument has no MarshalAs, so it marshals as an ANSI string by default, the
            // same as fName.
            int retVal = CheckForTftpServerImpl(ip, fName);
            UpgradeLog.Log("TFTPConn.CheckForTftpServer (end)", retVal);
            return retVal;
        }
    }

}
