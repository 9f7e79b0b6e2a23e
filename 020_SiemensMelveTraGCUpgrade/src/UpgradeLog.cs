/*
 * Appends timestamped lines to a per-device log file in the temporary upgrade folder. StartLog
 * picks the file, Log appends to it, and StopLog turns logging off again. If a write throws, Log
 * sends the exception and the lines to the trace instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Upgrade
{
  internal class UpgradeLog
  {
    static UpgradeLog _instance = new UpgradeLog();
    /// <summary>
    /// Null means logging is off, so Log does nothing before StartLog or after StopLog.
    /// </summary>
    static string _filename = null;

    private UpgradeLog()
    {
    }

    public static void StartLog(string ipAddress)
    {
      // The name is the IP address followed by the local date and time to the second, so each
      // session gets its own file.
      var fname = string.Format("{0}_{1:yyyy-MM-dd_HHmmss}.log", ipAddress, DateTime.Now);
      _filename = Path.Combine(FolderManager.TempUpgradePath, fname);
    }

    public static void Log(params object[] lines)
    {
      var trace = new CS3Trace(null);
      try
      {
        if (_filename == null) return;

        var list = new List<string>();
        for (int i = 0; i < lines.Length; i++)
        {
          // Only the first line carries the time, with tenths of a second. Later lines get spaces
          // in its place, so continuation text lines up under the message.
          if (i == 0)
            list.Add(string.Format("{0:HH:mm:ss,f} {1}", DateTime.Now, lines[i].ToString()));
          else
            list.Add(string.Format("               {1}", DateTime.Now, lines[i].ToString()));
        }
        File.AppendAllLines(_filename, list);
      }
      catch (Exception ex)
      {
        trace.LogException(ex);
        for (int i = 0; i < lines.Length; i++)
          trace.Info(message => lines[i].ToString());
      }
    }


    internal static void StopLog()
    {
      _filename = null;
    }
  }
}
