/*
 * Exposes the native CacSH4BtldrWrapper.dll entry points as static managed methods. Each one logs
 * a begin entry with its input, calls the matching private extern, logs an end entry with the
 * result and returns that result unchanged. The class keeps no fields, so any state between calls
 * lives only in the native library, and nothing here checks the order in which callers use these
 * methods. Every Boolean result is marshalled from a 4-byte native BOOL, where any nonzero value
 * reads as true. Every string argument crosses as a null-terminated ANSI string.
 */
using System;
using System.Runtime.InteropServices;

namespace Siemens.MelveTra.GC.Upgrade
{
    /// <summary>
    /// Interop wrapper for the CacSH4BtldrWrapper native library.
    /// </summary>
    public class CacSH4BtldrWrapperInterop
    {
        // PInvoke declarations
        //

        [DllImport(@"CacSH4BtldrWrapper.dll", EntryPoint = "BldrSearchDevice")]
        private static extern Boolean BldrSearchDeviceImpl(
            [MarshalAs(UnmanagedType.LPStr)] String szIpAddress);

        /// <summary>
        /// Same marshalling as the search entry point; the IP address is passed as given, with no
        /// format check on the managed side.
        /// </summary>
        [DllImport(@"CacSH4BtldrWrapper.dll", EntryPoint = "BldrConnectDevice")]
        private static extern Boolean BldrConnectDeviceImpl(
            [MarshalAs(UnmanagedType.LPStr)] String szIpAddress);

        /// <summary>
        /// The DLL name here is a regular string literal, not a verbatim one; with no backslashes
        /// in it, both forms name the same file.
        /// </summary>
        [DllImport("CacSH4BtldrWrapper.dll", EntryPoint = "BldrConnectToBoard")]
        private static extern Boolean BldrConnectToBoardImpl(
            [MarshalAs(UnmanagedType.LPStr)] String szIpAddress);

        /// <summary>
        /// Each ref parameter passes the address of the caller's variable, so values written by the
        /// native side land directly in it. The caller must supply UInt32, byte, UInt32 and byte
        /// variables in that order.
        /// </summary>
        [DllImport(@"CacSH4BtldrWrapper.dll", EntryPoint = "BldrGetBoardInfo")]
        private static extern Boolean BldrGetBoardInfoImpl(ref UInt32 verFormat, ref byte Type, ref UInt32 DeviceSetting, ref byte ConfigType);

        [DllImport(@"CacSH4BtldrWrapper.dll", EntryPoint = "BldrSwitchToConfigurationMode")]
        private static extern Boolean BldrSwitchToConfigurationModeImpl();

        /// <summary>
        /// The file path is converted to the ANSI code page, so characters outside that code page
        /// may not reach native code intact; the same holds for the FPGA and OS upgrade paths.
        /// </summary>
        [DllImport(@"CacSH4BtldrWrapper.dll", EntryPoint = "BldrUpgradeBootloader")]
        private static extern Boolean BldrUpgradeBootloaderImpl(
            [MarshalAs(UnmanagedType.LPStr)] String szFile);

        [DllImport(@"CacSH4BtldrWrapper.dll", EntryPoint = "BldrResetDevice")]
        private static extern Boolean BldrResetDeviceImpl();

        [DllImport(@"CacSH4BtldrWrapper.dll", EntryPoint = "BldrUpgradeFpga")]
        private static extern Boolean BldrUpgradeFpgaImpl(
            [MarshalAs(UnmanagedType.LPStr)] String szFile);

        [DllImport(@"CacSH4BtldrWrapper.dll", EntryPoint = "BldrUpgradeOS")]
        private static extern Boolean BldrUpgradeOSImpl(
            [MarshalAs(UnmanagedType.LPStr)] String szFile);

        [DllImport(@"CacSH4BtldrWrapper.dll", EntryPoint = "BldrLaunchOS")]
        private static extern Boolean BldrLaunchOSImpl();

        [DllImport(@"CacSH4BtldrWrapper.dll", EntryPoint = "BldrClearRegistry")]
        private static extern Boolean BldrClearRegistryImpl();

        [DllImport(@"CacSH4BtldrWrapper.dll", EntryPoint = "BldrClearRegistryAndLaunchOS")]
        private static extern Boolean BldrClearRegistryAndLaunchOSImpl();

        [DllImport(@"CacSH4BtldrWrapper.dll", EntryPoint = "BldrDisconnectDevice")]
        private static extern Boolean BldrDisconnectDeviceImpl();

        [DllImport(@"CacSH4BtldrWrapper.dll", EntryPoint = "BldrWrapperClose")]
        private static extern Boolean BldrWrapperCloseImpl();

        /// <summary>
        /// Returns a raw pointer rather than a string so the wrapper can copy the text itself; with
        /// a string return type the marshaller would try to free the native buffer.
        /// </summary>
        [DllImport(@"CacSH4BtldrWrapper.dll", EntryPoint = "BldrGetProgressMessage")]
        private static extern IntPtr BldrGetProgressMessageImpl();


        /// <summary>
        /// Every wrapper below follows the same pattern: log the argument, call the extern, log the
        /// result, return it. A missing DLL or entry point raises an exception that is not caught
        /// here and reaches the caller.
        /// </summary>
        public static Boolean BldrSearchDevice(String szIpAddress)
        {
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrSearchDevice (begin)", szIpAddress);
            Boolean retVal = BldrSearchDeviceImpl(szIpAddress);
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrSearchDevice (end)", retVal);
            return retVal;
        }

        public static Boolean BldrConnectDevice(String szIpAddress)
        {
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrConnectDevice (begin)", szIpAddress);
            Boolean retVal = BldrConnectDeviceImpl(szIpAddress);
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrConnectDevice (end)", retVal);
            return retVal;
        }

        public static Boolean BldrConnectToBoard(String szIpAddress)
        {
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrConnectToBoard (begin)", szIpAddress);
            Boolean retVal = BldrConnectToBoardImpl(szIpAddress);
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrConnectToBoard (end)", retVal);
            return retVal;
        }

        /// <summary>
        /// Nothing is logged on entry because all four arguments are outputs, and the filled-in
        /// values are not logged afterwards either; only the Boolean result is.
        /// </summary>
        public static Boolean BldrGetBoardInfo(ref UInt32 verFormat, ref byte Type, ref UInt32 DeviceSetting,  ref byte ConfigType)
        {
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrGetBoardInfo (begin)");
            Boolean retVal = BldrGetBoardInfoImpl(ref verFormat, ref Type, ref DeviceSetting, ref ConfigType);
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrGetBoardInfo (end)", retVal);
            return retVal;
        }

        public static Boolean BldrSwitchToConfigurationMode()
        {
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrSwitchToConfigurationMode (begin)");
            Boolean retVal = BldrSwitchToConfigurationModeImpl();
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrSwitchToConfigurationMode (end)", retVal);
            return retVal;
        }

        public static Boolean BldrUpgradeBootloader(String szFile)
        {
            // The path is logged before the native call, so it is recorded even if that call
            // throws or never returns.
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrUpgradeBootloader (begin)", szFile);
            Boolean retVal = BldrUpgradeBootloaderImpl(szFile);
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrUpgradeBootloader (end)", retVal);
            return retVal;
        }

        public static Boolean BldrResetDevice()
        {
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrResetDevice (begin)");
            Boolean retVal = BldrResetDeviceImpl();
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrResetDevice (end)", retVal);
            return retVal;
        }

        public static Boolean BldrUpgradeFpga(String szFile)
        {
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrUpgradeFpga (begin)", szFile);
            Boolean retVal = BldrUpgradeFpgaImpl(szFile);
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrUpgradeFpga (end)", retVal);
            return retVal;
        }

        public static Boolean BldrUpgradeOS(String szFile)
        {
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrUpgradeOS (begin)", szFile);
            Boolean retVal = BldrUpgradeOSImpl(szFile);
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrUpgradeOS (end)", retVal);
            return retVal;
        }

        public static Boolean BldrLaunchOS()
        {
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrLaunchOS (begin)");
            Boolean retVal = BldrLaunchOSImpl();
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrLaunchOS (end)", retVal);
            return retVal;
        }

        public static Boolean BldrClearRegistry()
        {
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrClearRegistry (begin)");
            Boolean retVal = BldrClearRegistryImpl();
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrClearRegistry (end)", retVal);
            return retVal;
        }

        /// <summary>
        /// This is a single native call, not BldrClearRegistry followed by BldrLaunchOS, so its one
        /// Boolean cannot show which step failed.
        /// </summary>
        public static Boolean BldrClearRegistryAndLaunchOS()
        {
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrClearRegistryAndLaunchOS (begin)");
            Boolean retVal = BldrClearRegistryAndLaunchOSImpl();
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrClearRegistryAndLaunchOS (end)", retVal);
            return retVal;
        }

        public static Boolean BldrDisconnectDevice()
        {
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrDisconnectDevice (begin)");
            Boolean retVal = BldrDisconnectDeviceImpl();
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrDisconnectDevice (end)", retVal);
            return retVal;
        }

        public static Boolean BldrWrapperClose()
        {
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrWrapperClose (begin)");
            Boolean retVal = BldrWrapperCloseImpl();
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrWrapperClose (end)", retVal);
            return retVal;
        }


        //
        // BldrGetProgressMessage
        //
        public static String BldrGetProgressMessage()
        {
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrGetProgressMessage (begin)");
            // PtrToStringAnsi copies the characters up to the first null into a new managed
            // string; a zero pointer yields null, which is logged and returned as is.
            String retVal = Marshal.PtrToStringAnsi(BldrGetProgressMessageImpl());
            UpgradeLog.Log("CacSH4BtldrWrapper.BldrGetProgressMessage (end)", retVal);
            return retVal;
        }
    }
    
}
