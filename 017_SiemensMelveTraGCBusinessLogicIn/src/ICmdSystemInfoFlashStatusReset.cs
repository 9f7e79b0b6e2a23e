/*
 * Command contract that resets an analyzer's flash status to the given value, reports success as a
 * bool, and exposes accessors to set and get the connection.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface ICmdSystemInfoFlashStatusReset
    {
        bool Execute(IDtoGcAnalyzer analyzer, FlashStatusType status);
        void SetConnection(object connection);
        object GetConnection();
    }
}
