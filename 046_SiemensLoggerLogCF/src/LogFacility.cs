/*
 * Binds a facility name once, so callers can log without repeating it; each method forwards to the
 * Log overload that has no message id, so the thread id fills that slot.
 */
namespace Siemens.Logger.LogCF
{
   public class LogFacility
   {
      readonly string m_facility;

      /// <summary>
      /// The name is not checked here; a null facility makes every logging call throw
      /// ArgumentNullException in DoLog.
      /// </summary>
      public LogFacility(string facility)
      {
         m_facility = facility;
      }

      public string Facility
      {
         get { return m_facility; }
      }

      public void Information(string msg, params object[] args)
      {
         Log.Information(m_facility, msg, args);
      }

      public void Success(string msg, params object[] args)
      {
         Log.Success(m_facility, msg, args);
      }

      public void Warning(string msg, params object[] args)
      {
         Log.Warning(m_facility, msg, args);
      }

      public void Error(string msg, params object[] args)
      {
         Log.Error(m_facility, msg, args);
      }
   }
}
