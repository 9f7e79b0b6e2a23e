/*
 * Writes a given date and time into the date and time columns of the system_info row whose id is
 * 1, using an SqlUpdateBuilder rather than a hand-built string. SetConnection must supply an
 * RtrdbConnection before Execute runs. Any exception while building or executing is logged with
 * the builder's text and makes Execute return false.
 */
using System;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
  internal class CmdSystemInfoSetDateTime : DBAccessBase, ICmdSystemInfoSetDateTime
  {
    Logging log = Logging.GetInstance();
    private string _dbTable = "system_info";

    #region ICmdSystemInfoSetDateTime Members

    public bool Execute(IDtoGcAnalyzer analyzer, DateTime dateTime)
    {
      CS3Trace log = this.CS3Trace();
      String methodName = GetNameOf(this, "Execute()");
      this.log.TraceEventDA(LoggingSeverity.Information, String.Format(logInfoBeg, methodName));
      bool dtoResult = false;
      SqlUpdateBuilder builder = new SqlUpdateBuilder(this._dbTable);
      try
      {
        // Both values are stored as dot-separated, zero-padded text: month.day.four-digit-year,
        // and a 24-hour time such as 14.07.09 for 2:07:09 PM.
        string sDate = String.Format("{0:MM}.{0:dd}.{0:yyyy}", dateTime);
        string sTime = String.Format("{0:HH}.{0:mm}.{0:ss}", dateTime);

        // id takes the flag true, as the identifying columns do in the stream method command,
        // while date and time take false as written values.
        builder.AddValueField("id", 1, true);
        builder.AddValueField("date", sDate, false);
        builder.AddValueField("time", sTime, false);
        this.log.TraceEventDA(LoggingSeverity.Information, String.Format(logInfoSql, builder.ToString()));
        log.InfoHigh(_ => "[SetDateTimeCommand] in Dto");
        string res = this.connection.ExecuteNonQuery(builder);

        if (res != null || !res.Equals(string.Empty))
          dtoResult = true;
      }
      catch (Exception ex)
      {
        String errText = String.Format(errCommonError, methodName, ex.Message, builder.ToString());
        this.log.LogEvent(LoggingSeverity.Error, errText);
        log.Error(_ => "[SetDateTimeCommand] Error in Dto");
      }
      this.log.TraceEventDA(LoggingSeverity.Information, String.Format(logInfoEnd, methodName));
      return dtoResult;
    }


    public void SetConnection(object connection)
    {
      this.connection = connection as RtrdbConnection;
    }

    public object GetConnection()
    {
      return this.connection;
    }

  


    #endregion
  }
}
