using System;
using System.Runtime.InteropServices;

namespace Siemens.MelveTra.GC.Upgrade
{
    /// <summary>
    /// Interop wrapper for the FtpMhClient native library.
    /// </summary>
    public class FtpMhClientInterop
    {
        // PInvoke declarations
        //

        [DllImport(@"FtpMhClient.dll", EntryPoint = "IsConnected")]
        /// <summary>
        ///     Gets status indicating whether the instance is connected to an MH device.
        /// </summary>
        /// <returns>
        /// Either <c>true</c> if connected, <c>false</c> otherwise.
        /// </returns>
        private static extern Boolean IsConnectedImpl();

        /// <summary>
        /// Strings without an explicit MarshalAs go out as ANSI char pointers, the DllImport
        /// default, like the LPStr parameters in this file.
        /// </summary>
        [DllImport(@"FtpMhClient.dll", EntryPoint = "Login")]
        /// <summary>
        /// Connects to an MH device.
        /// </summary>
        /// <param name="szHost">Host.</param>
        /// <param name="szPort">Port.</param>
        /// <param name="szUser">User name.</param>
        /// <param name="szPassword">Password.</param>
        /// <returns>
        ///    Either <c>true</c> if successfully connected, <c>false</c> otherwise.
        /// </returns>
        private static extern Boolean LoginImpl(String szHost,
                                            String szPort,
                                            String szUser,
                                            String szPassword);

        [DllImport(@"FtpMhClient.dll", EntryPoint = "LoginTest")]
        /// <summary>
        /// Attempts a login and then logout, consuming the least number of resources.
        /// </summary>
        /// <param name="szHost">Host.</param>
        /// <param name="szPort">Port.</param>
        /// <param name="szUser">User name.</param>
        /// <param name="szPassword">Password.</param>
        /// <returns>
        ///    Either <c>true</c> if log-in was successful, <c>false</c> otherwise.
        /// </returns>
        private static extern Boolean LoginTestImpl(String szHost,
                                                String szPort,
                                                String szUser,
                                                String szPassword);

        [DllImport(@"FtpMhClient.dll", EntryPoint = "Close")]
        /// <summary>
        /// Performs FTP Client cleanup.
        /// </summary>
        /// <returns>
        /// Either <c>true</c> if successful, <c>false</c> otherwise.
        /// </returns>
        private static extern Boolean CloseImpl();

        /// <summary>
        /// The command is passed to the native SITE call unchanged. This wrapper adds no quoting or
        /// validation.
        /// </summary>
        [DllImport(@"FtpMhClient.dll", EntryPoint = "SiteExec")]
        private static extern Boolean SiteExecImpl(
            [MarshalAs(UnmanagedType.LPStr)] String szCommand);

        [DllImport(@"FtpMhClient.dll", EntryPoint = "PutFile")]
        /// <summary>
        /// Transfers a file to the MH device.
        /// </summary>
        /// <param name="szRemoteFile">The remote file name.</param>
        /// <param name="szLocalFile">The local file name.</param>
        /// <returns>
        /// Either <c>true</c> if successful, <c>false</c> otherwise.
        /// </returns>
        private static extern Boolean PutFileImpl(String szRemoteFile,
                                              String szLocalFile);

        [DllImport(@"FtpMhClient.dll", EntryPoint = "GetFile")]
        /// <summary>
        /// Downloads a file from the MH device.
        /// </summary>
        /// <param name="szRemoteFile">The remote file.</param>
        /// <param name="szLocalFile">The local file.</param>
        /// <returns>
        /// Either <c>true</c> if successful, <c>false</c> otherwise.
        /// </returns>
        private static extern Boolean GetFileImpl(String szRemoteFile,
                                              String szLocalFile);

        /// <summary>
        /// The native side writes the size through the pointer. The caller's value is only
        /// meaningful when the call returns true.
        /// </summary>
        [DllImport(@"FtpMhClient.dll", EntryPoint = "GetFileSizeMh")]
        /// <summary>
        /// Get the size of a remote file.
        /// </summary>
        /// <param name="szRemoteFile">The remote file name with directory.</param>
        /// <param name="size">[output] The remote file size.</param>
        /// <returns>
        ///    Either <c>true</c> if operation is successful, <c>false</c> otherwise.
        /// </returns>
        private static extern Boolean GetFileSizeMhImpl(String szRemoteFile,
                                              ref long size);

        [DllImport(@"FtpMhClient.dll", EntryPoint = "SetBinaryMode")]
        /// <summary>
        /// Sets the binary transfer mode.
        /// This method is called to ensure that the FTP connection is in binary mode when
        /// transferring a file.
        /// </summary>
        /// <returns>
        /// Either <c>true</c> if successful, <c>false</c> otherwise.
        /// </returns>
        private static extern Boolean SetBinaryModeImpl();

        [DllImport(@"FtpMhClient.dll", EntryPoint = "SetAsciiMode")]
        /// <summary>
        /// Sets the ASCII transfer mode.
        /// This method is called to ensure that the FTP connection is in ascii mode when
        /// transferring a file.
        /// </summary>
        /// <returns>
        /// Either <c>true</c> if successful, <c>false</c> otherwise.
        /// </returns>
        private static extern Boolean SetAsciiModeImpl();

        /// <summary>
        /// The meaning of the int mode is defined by the native library. It is passed through
        /// unchanged.
        /// </summary>
        [DllImport(@"FtpMhClient.dll", EntryPoint = "SetFtpMode")]
        /// <summary>
        ///  Sets the FTP mode.
        /// </summary>
        /// <param name="mode">The mode.</param>
        /// <returns>
        /// Either <c>true</c> if successful, <c>false</c> otherwise.
        /// </returns>
        private static extern Boolean SetFtpModeImpl(int mode);

        [DllImport(@"FtpMhClient.dll", EntryPoint = "GetFtpMode")]
        /// <summary>
        /// Gets FTP mode.
        /// </summary>
        /// <returns>
        /// The FTP mode.
        /// </returns>
        private static extern int GetFtpModeImpl();

        [DllImport(@"FtpMhClient.dll", EntryPoint = "DelFile")]
        /// <summary>
        /// Deletes the remote file.
        /// </summary>
        /// <param name="szRemoteFile">The remote file.</param>
        /// <returns>
        /// Either <c>true</c> if successful, <c>false</c> otherwise.
        /// </returns>
        private static extern Boolean DelFileImpl(String szRemoteFile);

        /// <summary>
        /// Every public method logs a begin line, calls the native entry point, then logs an end
        /// line, usually with the result. An exception from the native call leaves only the begin
        /// line in the log.
        /// </summary>
        public static Boolean IsConnected()
        {
            UpgradeLog.Log("FtpMhClient.IsConnected (begin)");
            Boolean retVal = IsConnectedImpl();
            UpgradeLog.Log("FtpMhClient.IsConnected (end)");
            return retVal;
        }

        public static Boolean Login(String szHost,
                                            String szPort,
                                            String szUser,
                                            String szPassword)
        {
            // Only host and port are logged. User and password are kept out of the log.
            UpgradeLog.Log("FtpMhClient.Login (begin)", szHost, szPort);
            Boolean retVal = LoginImpl(szHost, szPort, szUser, szPassword);
            UpgradeLog.Log("FtpMhClient.Login (end)", retVal);
            return retVal;
        }

        public static Boolean LoginTest(String szHost,
                                                String szPort,
                                                String szUser,
                                                String szPassword)
        {
            // Unlike Login, this logs neither host nor port.
            UpgradeLog.Log("FtpMhClient.LoginTest (begin)");
            Boolean retVal = LoginTestImpl(szHost, szPort, szUser, szPassword);
            UpgradeLog.Log("FtpMhClient.LoginTest (end)", retVal);
            return retVal;
        }

        public static Boolean Close()
        {
            UpgradeLog.Log("FtpMhClient.Close (begin)");
            Boolean retVal = CloseImpl();
            UpgradeLog.Log("FtpMhClient.Close (end)", retVal);
            return retVal;
        }

        public static Boolean SiteExec(String szCommand)
        {
            UpgradeLog.Log("FtpMhClient.SiteExec (begin)", szCommand);
            Boolean retVal = SiteExecImpl(szCommand);
            UpgradeLog.Log("FtpMhClient.SiteExec (end)", retVal);
            return retVal;
        }

        /// <summary>
        /// The "2" variants switch the connection to binary mode first and then call the plain
        /// method. The result of SetBinaryMode is logged but ignored, so the command runs even if
        /// the mode switch failed.
        /// </summary>
        public static Boolean SiteExec2(String szCommand)
        {
            UpgradeLog.Log("FtpMhClient.SiteExec2 (begin)", szCommand);
            SetBinaryMode();
            Boolean retVal = SiteExec(szCommand);
            UpgradeLog.Log("FtpMhClient.SiteExec2 (end)", retVal);
            return retVal;
        }

        public static Boolean PutFile(String szRemoteFile,
                                              String szLocalFile)
        {
            UpgradeLog.Log("FtpMhClient.PutFile (begin)", szRemoteFile, szLocalFile);
            Boolean retVal = PutFileImpl(szRemoteFile, szLocalFile);
            UpgradeLog.Log("FtpMhClient.PutFile (end)", retVal);
            return retVal;
        }

        /// <summary>
        /// Use this form for image files, so the transfer does not run in ASCII mode left over from
        /// an earlier call.
        /// </summary>
        public static Boolean PutFile2(String szRemoteFile,
                                              String szLocalFile)
        {
            UpgradeLog.Log("FtpMhClient.PutFile2 (begin)", szRemoteFile, szLocalFile);
            SetBinaryMode();
            Boolean retVal = PutFile(szRemoteFile, szLocalFile);
            UpgradeLog.Log("FtpMhClient.PutFile2 (end)", retVal);
            return retVal;
        }

        public static Boolean GetFile(String szRemoteFile,
                                              String szLocalFile)
        {
            UpgradeLog.Log("FtpMhClient.GetFile (begin)", szRemoteFile, szLocalFile);
            Boolean retVal = GetFileImpl(szRemoteFile, szLocalFile);
            UpgradeLog.Log("FtpMhClient.GetFile (end)", retVal);
            return retVal;
        }

        public static Boolean GetFile2(String szRemoteFile,
                                              String szLocalFile)
        {
            UpgradeLog.Log("FtpMhClient.GetFile2 (begin)", szRemoteFile, szLocalFile);
            SetBinaryMode();
            Boolean retVal = GetFile(szRemoteFile, szLocalFile);
            UpgradeLog.Log("FtpMhClient.GetFile2 (end)", retVal);
            return retVal;
        }

        /// <summary>
        /// The size argument is passed by reference straight through. On failure it keeps whatever
        /// the native call left in it.
        /// </summary>
        public static Boolean GetFileSizeMh(String szRemoteFile,
                                              ref long size)
        {
            UpgradeLog.Log("FtpMhClient.GetFileSizeMh (begin)", szRemoteFile);
            Boolean retVal = GetFileSizeMhImpl(szRemoteFile, ref size);
            UpgradeLog.Log("FtpMhClient.GetFileSizeMh (end)", retVal);
            return retVal;
        }

        public static Boolean GetFileSizeMh2(String szRemoteFile,
                                              ref long size)
        {
            UpgradeLog.Log("FtpMhClient.GetFileSizeMh2 (begin)", szRemoteFile);
            SetBinaryMode();
            Boolean retVal = GetFileSizeMh(szRemoteFile, ref size);
            UpgradeLog.Log("FtpMhClient.GetFileSizeMh2 (end)", retVal);
            return retVal;
        }

        /// <summary>
        /// The mode persists on the connection for later transfers until SetAsciiMode or another
        /// mode call changes it.
        /// </summary>
        public static Boolean SetBinaryMode()
        {
            UpgradeLog.Log("FtpMhClient.SetBinaryMode (begin)");
            Boolean retVal = SetBinaryModeImpl();
            UpgradeLog.Log("FtpMhClient.SetBinaryMode (end)", retVal);
            return retVal;
        }

        public static Boolean SetAsciiMode()
        {
            UpgradeLog.Log("FtpMhClient.SetAsciiMode (begin)");
            Boolean retVal = SetAsciiModeImpl();
            UpgradeLog.Log("FtpMhClient.SetAsciiMode (end)", retVal);
            return retVal;
        }

        public static Boolean SetFtpMode(int mode)
        {
            UpgradeLog.Log("FtpMhClient.SetFtpMode (begin)", mode);
            Boolean retVal = SetFtpModeImpl(mode);
            UpgradeLog.Log("FtpMhClient.SetFtpMode (end)", retVal);
            return retVal;
        }

        public static int GetFtpMode()
        {
            UpgradeLog.Log("FtpMhClient.GetFtpMode (begin)");
            int retVal = GetFtpModeImpl();
            UpgradeLog.Log("FtpMhClient.GetFtpMode (end)", retVal);
            return retVal;
        }

        public static Boolean DelFile(String szRemoteFile)
        {
            UpgradeLog.Log("FtpMhClient.DelFile (begin)", szRemoteFile);
            Boolean retVal = DelFileImpl(szRemoteFile);
            UpgradeLog.Log("FtpMhClient.DelFile (end)", retVal);
            return retVal;
        }

        /// <summary>
        /// Forces binary mode before deleting, matching the other "2" variants. Mode switch
        /// failures are not checked.
        /// </summary>
        public static Boolean DelFile2(String szRemoteFile)
        {
            UpgradeLog.Log("FtpMhClient.DelFile2 (begin)", szRemoteFile);
            SetBinaryMode();
            Boolean retVal = DelFile(szRemoteFile);
            UpgradeLog.Log("FtpMhClient.DelFile2 (end)", retVal);
            return retVal;
        }
    }

}
