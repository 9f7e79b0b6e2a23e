/*
 * Sets the flash_status column of the system_info row with id 1 to the stored code of a given
 * flash status, by building an UPDATE statement as text and running it on the connection held by
 * the base class. SetConnection must be given an RtrdbConnection before Execute runs, since any
 * other object leaves the connection null. Execute returns true only when the statement ran
 * without an exception; failures are logged and reported as false.
 */
using System;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
  internal class CmdSystemInfoFlashStatusReset : DBAccessBase, ICmdSystemInfoFlashStatusReset
  {
    Logging log = Logging.GetInstance();
    private string _dbTable = "system_info";

    #region ICmdSystemInfoFlashStatusReset Members

    public bool Execute(IDtoGcAnalyzer analyzer, FlashStatusType status)
    {
      CS3Trace log = this.CS3Trace();
      string methodName = GetNameOf( this, "Execute()");
      this.log.TraceEventDA(LoggingSeverity.Information, String.Format(logInfoBeg, methodName));
      bool dtoResult = false;
      string sql = "";
      try
      {
        // The status enum becomes its stored integer code here; the analyzer argument plays no
        // part in the statement.
        int? degFlashStatus = DtoGcSystemInfoAccessor.FlashStatusTypeMapToDao( status );
        sql = "update " +
          _dbTable +
                " set flash_status = " + degFlashStatus +
                "  where id = 1";
        this.log.TraceEventDA(LoggingSeverity.Information, String.Format(logInfoSql, sql));
        log.InfoHigh( _ => "[FlashStatusResetCommand] in Dto");
        this.connection.ExecuteNonQuery(sql);
        dtoResult = true;
      }
      catch (Exception ex)
      {
        string errText = String.Format( errCommonError, methodName, ex.Message, sql );
        this.log.LogEvent(LoggingSeverity.Error, errText);
        log.Error( _ => "[FlashStatusResetCommand] Error in Dto" );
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
