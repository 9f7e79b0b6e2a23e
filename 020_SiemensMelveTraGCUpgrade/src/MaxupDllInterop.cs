/*
 * Wraps the native MaxupDll.dll entry points in static methods that log a begin entry with their
 * arguments, make the native call, log an end entry with the result and return it unchanged. The
 * class keeps no state of its own, so whatever MaxupConnectToServer sets up is held only inside
 * the native library. Nothing here checks that it was called before the file or command methods.
 */
using System;
using System.Runtime.InteropServices;


namespace Siemens.MelveTra.GC.Upgrade
{
    /// <summary>
    /// Interop wrapper for the MaxupDll native library.
    /// </summary>
    public class MaxupDllInterop
    {
        // PInvoke declarations
        //
        #region MaxupDll.dll Entry Points

        [DllImport(@"MaxupDll.dll", EntryPoint = "MaxupConnectToServer")]
        private static extern Boolean MaxupConnectToServerImpl(
            [MarshalAs(UnmanagedType.LPStr)] String ip,
            int timeout);

        /// <summary>
        /// Returns a raw int whose meaning is set by the native library; the wrapper logs and
        /// returns it without interpreting it.
        /// </summary>
        [DllImport(@"MaxupDll.dll", EntryPoint = "MaxupGetState")]
        private static extern int MaxupGetStateImpl();

        /// <summary>
        /// Both paths cross as null-terminated ANSI strings; which of sFile and dFile is local and
        /// which is remote is decided natively, not here.
        /// </summary>
        [DllImport(@"MaxupDll.dll", EntryPoint = "MaxupGetFile")]
        private static extern Boolean MaxupGetFileImpl(
            [MarshalAs(UnmanagedType.LPStr)] String sFile,
            [MarshalAs(UnmanagedType.LPStr)] String dFile);

        [DllImport(@"MaxupDll.dll", EntryPoint = "MaxupPutFile")]
        private static extern Boolean MaxupPutFileImpl(
            [MarshalAs(UnmanagedType.LPStr)] String sFile,
            [MarshalAs(UnmanagedType.LPStr)] String dFile);

        [DllImport(@"MaxupDll.dll", EntryPoint = "MaxupProcessCmdFile")]
        private static extern Boolean MaxupProcessCmdFileImpl(
            [MarshalAs(UnmanagedType.LPStr)] String sFile);

        /// <summary>
        /// cmdNo is passed by value as a 32-bit int, with no range check on the managed side.
        /// </summary>
        [DllImport(@"MaxupDll.dll", EntryPoint = "MaxupSimpleCmd")]
        private static extern Boolean MaxupSimpleCmdImpl(int cmdNo);

        /// <summary>
        /// Unlike the other externs this one is public, so callers can reach the native close
        /// directly and skip the log entries that the wrapper adds.
        /// </summary>
        [DllImport(@"MaxupDll.dll", EntryPoint = "MaxupClose")]
        public static extern Boolean MaxupCloseImpl();

        #endregion


        /// <summary>
        /// timeout is logged alongside ip and passed through unchanged, in whatever unit the native
        /// side expects.
        /// </summary>
        public static Boolean MaxupConnectToServer(string ip, int timeout)
        {
            UpgradeLog.Log("MaxupDll.MaxupConnectToServer (begin)", ip, timeout);
            Boolean retVal = MaxupConnectToServerImpl(ip, timeout);
            UpgradeLog.Log("MaxupDll.MaxupConnectToServer (end)", retVal);
            return retVal;
        }

        public static int MaxupGetState()
        {
            UpgradeLog.Log("MaxupDll.MaxupGetState (begin)");
            int retVal = MaxupGetStateImpl();
            UpgradeLog.Log("MaxupDll.MaxupGetState (end)", retVal);
            return retVal;
        }

        public static Boolean MaxupGetFile(String sFile, String dFile)
        {
            UpgradeLog.Log("MaxupDll.MaxupGetFile (begin)", sFile, dFile);
            Boolean retVal = MaxupGetFileImpl(sFile, dFile);
            UpgradeLog.Log("MaxupDll.MaxupGetFile (end)", retVal);
            return retVal;
        }

        public static Boolean MaxupPutFile(String sFile, String dFile)
        {
            UpgradeLog.Log("MaxupDll.MaxupPutFile (begin)", sFile, dFile);
            Boolean retVal = MaxupPutFileImpl(sFile, dFile);
            UpgradeLog.Log("MaxupDll.MaxupPutFile (end)", retVal);
            return retVal;
        }

        public static Boolean MaxupProcessCmdFile(String sFile)
        {
            UpgradeLog.Log("MaxupDll.MaxupProcessCmdFile (begin)", sFile);
            Boolean retVal = MaxupProcessCmdFileImpl(sFile);
            UpgradeLog.Log("MaxupDll.MaxupProcessCmdFile (end)", retVal);
            return retVal;
        }

        public static Boolean MaxupSimpleCmd(int cmdNo)
        {
            UpgradeLog.Log("MaxupDll.MaxupSimpleCmd (begin)", cmdNo);
            Boolean retVal = MaxupSimpleCmdImpl(cmdNo);
            UpgradeLog.Log("MaxupDll.MaxupSimpleCmd (end)", retVal);
            return retVal;
        }

        public static Boolean MaxupClose()
        {
            UpgradeLog.Log("MaxupDll.MaxupClose (begin)");
            Boolean retVal = MaxupCloseImpl();
            UpgradeLog.Log("MaxupDll.MaxupClose (end)", retVal);
            return retVal;
        }


    }
    
}
