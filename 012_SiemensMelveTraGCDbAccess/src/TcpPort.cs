using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Net;


namespace Siemens.MelveTra.GC.DbAccess
{
    public class TcpPort
    {
        public static int DefaultNewDbPort = 4179;
        public static int DefaultOldDbPort = 8001;
        public static int PbPort = 9998;

        /// <summary>
        /// Layout must match the native TCP table row: five 4-byte fields, 20 bytes in all, read in
        /// sequence from the buffer.
        /// </summary>
        private struct MIB_TCPROW
        {
            public uint state;
            public uint localAddr;
            public uint localPort;
            public uint remoteAddr;
            public uint remotePort;
        }

        [DllImport("iphlpapi.dll")]
        static extern int GetTcpTable(IntPtr table, ref int size, bool sort);

        /// <summary>
        /// Get a usable TCP port, starting from startPort (reference DBPort)
        /// </summary>
        public static int GetAvailableTcpPort(int startPort)
        {
            // The port table is read once, so a port taken after this snapshot can still be
            // returned.
            List<int> activePorts = GetActiveLocalPorts();

            bool stepDBPort = false;
            // Steps up one port at a time until one is not in the table; there is no upper bound
            // at 65535.
            while(!stepDBPort)
            {
                if (activePorts.Contains(startPort))
                    startPort++;
                else
                    stepDBPort = true;
            }

            return startPort;
        }

        /// <summary>
        /// Check whether the TCP port is used by an active local connection
        /// </summary>
        public static bool IsUsed(int port)
        {
            List<int> activePorts = GetActiveLocalPorts();

            bool isUsed = activePorts.Contains(port);
            return isUsed;
        }

        /// <summary>
        /// Get a list of active local ports from TCP table
        /// </summary>
        /// <returns></returns>
        private static List<int> GetActiveLocalPorts()
        {
            List<int> activePorts = new List<int>();
            IntPtr activePortsBuffer = IntPtr.Zero;

            try
            {
                int newBytesSize = 0;

                // get required buffer size
                GetTcpTable(IntPtr.Zero, ref newBytesSize, true);

                activePortsBuffer = Marshal.AllocHGlobal(newBytesSize);

                int result = GetTcpTable(activePortsBuffer, ref newBytesSize, true);
                while (result == 122) // ERROR_INSUFFICIENT_BUFFER: the table grew since the size query
                {
                    Marshal.FreeHGlobal(activePortsBuffer);
                    activePortsBuffer = IntPtr.Zero;
                    activePortsBuffer = Marshal.AllocHGlobal(newBytesSize);
                    result = GetTcpTable(activePortsBuffer, ref newBytesSize, true);
                }
                if (result != 0)
                    return activePorts;

                // The buffer starts with a 4-byte entry count, followed by the rows.
                int tableNEntries = Marshal.ReadInt32(activePortsBuffer, 0);

                for (int i = 0; i < tableNEntries; ++i)
                {
                    MIB_TCPROW mibr = new MIB_TCPROW();

                    // Row i sits at 4 + i * 20 bytes; for example, row 2 starts at byte 44.
                    IntPtr rtePtr = new IntPtr((long)activePortsBuffer + 4 + i * Marshal.SizeOf(mibr));

                    mibr = (MIB_TCPROW)Marshal.PtrToStructure(rtePtr, typeof(MIB_TCPROW));

                    // The port is kept in the low 16 bits in network byte order. Casting to short
                    // and swapping gives host order; ports above 32767 come out negative, so the
                    // value is read back as unsigned before it is stored.
                    short ss = IPAddress.NetworkToHostOrder((short)mibr.localPort);

                    activePorts.Add((int)(ushort)ss);
                }
            }
            finally
            {
                if (activePortsBuffer != IntPtr.Zero)
                    Marshal.FreeHGlobal(activePortsBuffer);
            }


            return activePorts;
        }
    }
}
