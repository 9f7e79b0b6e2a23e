using System;
using System.Windows;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    public static class ConnectionDialogExtension
    {
        /// <summary>
        /// Creates and show connection dialog and provides results.
        /// Connection object has to have Environment, UserName and Password properties set.
        /// </summary>
        /// <param name="connection">RtrdbConnection connection</param>
        /// <returns>ConnectExResult: Incomplete, Success, InvalidUserPassword, Timeout </returns>
        public static ConnectExResult ConnectEx(this RtrdbConnection connection)
        {
            var connectionDialog = new ConnectionDialog(connection);
            connectionDialog.ShowDialog();
            return connectionDialog.ResultValue;
        }
    }
}
