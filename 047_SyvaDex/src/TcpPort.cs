/*
 * Finds free or in-use local TCP ports by reading the system TCP connection table through the
 * iphlpapi GetTcpTable call. Both public queries rebuild the port list on every call, so a result
 * reflects only that moment and a port reported free may be taken before it is bound. The three
 * public static fields hold port numbers for callers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Net;

namespace SyvaDex
{
    public class TcpPort
    {
        /// <summary>
        /// The layout must match the native row: five 32-bit fields, 20 bytes per row, which is
        /// also the stride used when walking the table.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct MIB_TCPROW
        {
            public uint state;
            public uint localAddr;
            /// <summary>
            /// Only the low 16 bits hold the port, in network byte order.
            /// </summary>
            public uint localPort;
            public uint remoteAddr;
            public uint remotePort;
        }

        [DllImport("iphlpapi.dll", EntryPoint = "GetTcpTable")]
        private static extern int GetTcpTable(IntPtr ptrTcpTable, ref Int32 pdwSize, bool bOrder);

        public static int DefaultNewDbPort = 4179;

        public static int DefaultOldDbPort = 8001;

        public static int PbPort = 9998;

        /// <summary>
        /// Returns startPort itself when it is free, otherwise the next higher number not in the
        /// list; for example, if 4179 and 4180 are listed, 4181 comes back.
        /// </summary>
        public static int GetAvailableTcpPort(int startPort)
        {
            List<int> allActivePorts = GetActiveLocalPorts();
            
            bool found = false;
            while (!found)
            {
                if (allActivePorts.Contains(startPort))
                    startPort++;
                else
                    found = true;
            }

            return startPort;
        }

        public static bool IsUsed(int port)
        {
           List<int> allActivePorts = GetActiveLocalPorts();
           return allActivePorts.Contains(port);
        }

        private static List<int> GetActiveLocalPorts()
        {
            List<int> activePorts = new List<int>();
            IntPtr buffer = IntPtr.Zero;

            try
            {
                // retrieve number of bytes that we need
                int bytesNeeded = 0;
                // With a null buffer this call only fills in bytesNeeded, so its result is
                // ignored.
                int result = GetTcpTable(IntPtr.Zero, ref bytesNeeded, true);
                
                // allocate buffer and get table
                buffer = Marshal.AllocHGlobal(bytesNeeded);
                result = GetTcpTable(buffer, ref bytesNeeded, true);
                while (result == 122)
                {
                    // The table grew since the size was reported; retry with the new size.
                    Marshal.FreeHGlobal(buffer);
                    // Clearing the pointer first keeps the finally block from freeing it a second
                    // time if AllocHGlobal throws.
                    buffer = IntPtr.Zero;
                    buffer = Marshal.AllocHGlobal(bytesNeeded);
                    result = GetTcpTable(buffer, ref bytesNeeded, true);
                }
                // On any other failure an empty list comes back, so IsUsed reports false and
                // GetAvailableTcpPort returns startPort unchanged.
                if (result != 0)
                    return activePorts;

                // marshal the table into MIB_TCPROW structs using the value in the first 4 bytes
                int rowCount = Marshal.ReadInt32(buffer,0);
                for (int i = 0; i < rowCount; ++i)
                {
                    MIB_TCPROW rowInfo = new MIB_TCPROW();
                    // Rows begin after the 4-byte count, so row i sits at buffer + 4 + i * 20.
                    IntPtr buffPtr = (IntPtr)((long)buffer + 4L + (i * Marshal.SizeOf(rowInfo)));
                    rowInfo = (MIB_TCPROW)Marshal.PtrToStructure(buffPtr, typeof(MIB_TCPROW));
                    // The cast keeps the low 16 bits and the bytes are then swapped; a stored
                    // 0x5B10 becomes 0x105B, which is 4187.
                    short port = IPAddress.NetworkToHostOrder((short)rowInfo.localPort);
                    // The ushort cast turns ports above 32767, which are negative as a short, back
                    // into positive values; duplicates stay because several connections can share
                    // one local port.
                    activePorts.Add((ushort)port);
                }
            }
            finally
            {
                if (buffer != IntPtr.Zero) Marshal.FreeHGlobal(buffer);
            }

            return activePorts;
        }
    }
}
