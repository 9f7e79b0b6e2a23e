/*
 * Extension helpers for any RtrdbConnection. One turns off three reconnect and connection-loss
 * flags; the other writes the address and port to a writer the caller supplies.
 */
using System;
using System.IO;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public static class RtrdbExtension
    {
        public static void SetConfiguredSettings(this RtrdbConnection connection)
        {
            connection.ReconnectionDlgOnReconnect = false;
            connection.ConnectionLossHandling = false;
            connection.ConnectionDlgOnReconnect = false;
        }

        public static void DumpInfo(this RtrdbConnection connection, StreamWriter sw)
        {
            // Writes only; the writer is neither flushed nor closed here, so the caller keeps
            // ownership.
            sw.WriteLine();
            sw.WriteLine($"RtrbdInfo");
            sw.WriteLine();
            sw.WriteLine($"IpAddress : {connection.IpAddress}");
            sw.WriteLine($"Port      : {connection.Port}");
        }
    }
}
