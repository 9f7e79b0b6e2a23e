/*
 * Removes a database user in three steps. It first sends a revokeall message for the name. It then
 * polls table_privileges once a second, up to 20 times, until no grant for that name is left, and
 * only then deletes the name's row from the users table. The result is true only once that delete
 * has run. If grants remain after the 20 polls, or an earlier step throws, the row is kept and
 * false is returned. The connection must be set through SetConnection first.
 */
using System;
using System.Data;
using System.Threading;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class CmdDeleteUser : DBAccessBase, ICmdDeleteUser
    {
        public bool Execute(IDtoGcAnalyzer analyzer, string userName)
        {
            CS3Trace trace = this.CS3Trace();

            bool result = false;

            string sql = "";
            // Doubling single quotes keeps the name inside the quoted SQL literals, so a'b becomes
            // a''b. A null name is treated as empty.
            string escapedUserName = (userName ?? string.Empty).Replace("'", "''");
            try
            {
                connection.ExecuteNonQuery(String.Format("send 'revokeall' to users where name='{0}'", escapedUserName));
                sql = "SELECT grantee FROM table_privileges WHERE grantee='" + escapedUserName + "'";
                // The sleep comes before each check, which gives the revoke time to take effect. A
                // failing delete is traced and polling goes on, while an exception from the query
                // itself leaves the loop through the outer catch.
                for (int i = 0; i < 20; i++)
                {
                    Thread.Sleep(1000);
                    DataTable table = connection.CreateStaticTable(sql);
                    trace.InfoHigh(x => i.ToString() + ". [DeleteUserCommand] in Dto for user='" + userName + "' Count=" + table.Rows.Count.ToString());
                    if (table.Rows.Count == 0)
                    {
                        try
                        {
                            trace.InfoHigh(x => "[DeleteUserCommand] (" + i.ToString() + " in Dto for user='" + userName + "'");
                            sql = "DELETE FROM " + _dbTable + " WHERE name = '" + escapedUserName + "'";
                            connection.ExecuteNonQuery(sql);
                            result = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            trace.Error(x => ("(" + i.ToString() + ".Error='" + ex.Message + "' UserName=" + userName));
                        }
                    }
                }
                
            }
            catch (Exception ex)
            {
                String.Format(errCommonError, "Execute", ex.Message, sql);
                trace.Error(x => "[DeleteUserCommand] Error in Dto");
            }
            return result;
        }

        public void SetConnection(object connection)
        {
            this.connection = connection as RtrdbConnection;
        }

        public object GetConnection()
        {
            return connection;
        }

        private string _dbTable = "users";
    }
}
