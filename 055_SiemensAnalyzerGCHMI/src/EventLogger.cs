/*
 * Appends timestamped messages to HMI.log in the application's base directory under one static
 * lock, and exposes a shared LogFacility named "HMI".
 */
using System;
using System.IO;
using Siemens.Logger.LogCF;
using Siemens.Analyzer.GC.HMI;


public class EventLogger	
{
    public enum EventLoggerLavel
    {
        Error = 0,
        Warning = 1,
        Information = 2,
        All = 3
    }

    public static LogFacility log;
    private static string s_EventLogPath;
    static object s_LockObj;

    static EventLogger()
    {
        log = new LogFacility("HMI");
        s_LockObj = new object();
        s_EventLogPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HMI.log");
    }

    public static void Log(string message)
    {
        // Locks are reentrant for the same thread, so taking s_LockObj again inside WriteToFileLog
        // doesn't block.
        lock (s_LockObj)
        {
            WriteToFileLog(s_EventLogPath, message);
        }

    }

    private static void WriteToFileLog(string logFilePath, string message)
    {
        lock (s_LockObj)
        {
            StreamWriter sw = null;
            try
            {
                if (File.Exists(logFilePath) == true)
                {
                    FileInfo fInfo = new FileInfo(logFilePath);
                    int maxSize = HMISettings.MaxLogFileSizeKB;
                    // With MaxLogFileSizeKB = 64, the file is deleted once it passes 65536 bytes
                    // and AppendText starts a new one. Each entry is the time, a tab, the message
                    // and a blank line; I/O errors are swallowed.
                    if (fInfo.Length > maxSize * 1024)
                    {
                        File.Delete(logFilePath);
                    }
                }
                sw = File.AppendText(logFilePath);
                sw.WriteLine(DateTime.Now + "\t" + message);
                sw.WriteLine();
                sw.Close();
            }
            catch (Exception)
            {
            }
            sw = null;
        }

    }
}
