/*
 * Offers static logging calls for four severities, and each call passes the facility, format and
 * arguments to LogInterface.DoLog with a fixed Severity. Each severity has two overloads. One
 * takes an explicit message id. The other passes the calling thread's managed thread id in the
 * message id slot.
 */
using System.Threading;

namespace Siemens.Logger.LogCF
{
   public class Log
   {
      /// <summary>
      /// The format is printf-style and is checked against args by DoLog, which throws
      /// FormatException when a conversion and its argument do not match.
      /// </summary>
      public static void Information(string facility, string format, params object[] args)
      {
         LogInterface.DoLog(Severity.Information, Thread.CurrentThread.ManagedThreadId, facility, format, args);
      }

      /// <summary>
      /// messageId reaches the native call unchanged, and nothing here checks its range.
      /// </summary>
      public static void Information(string facility, int messageId, string format, params object[] args)
      {
         LogInterface.DoLog(Severity.Information, messageId, facility, format, args);
      }

      public static void Success(string facility, string format, params object[] args)
      {
         LogInterface.DoLog(Severity.Success, Thread.CurrentThread.ManagedThreadId, facility, format, args);
      }

      public static void Success(string facility, int messageId, string format, params object[] args)
      {
         LogInterface.DoLog(Severity.Success, messageId, facility, format, args);
      }

      public static void Warning(string facility, string format, params object[] args)
      {
         LogInterface.DoLog(Severity.Warning, Thread.CurrentThread.ManagedThreadId, facility, format, args);
      }

      public static void Warning(string facility, int messageId, string format, params object[] args)
      {
         LogInterface.DoLog(Severity.Warning, messageId, facility, format, args);
      }

      public static void Error(string facility, string format, params object[] args)
      {
         LogInterface.DoLog(Severity.Error, Thread.CurrentThread.ManagedThreadId, facility, format, args);
      }

      public static void Error(string facility, int messageId, string format, params object[] args)
      {
         LogInterface.DoLog(Severity.Error, messageId, facility, format, args);
      }
   }
}
