/*
 * Command contract that deletes a named user on an analyzer, reports success as a bool, and
 * exposes accessors to set and get the connection.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface ICmdDeleteUser
    {
        bool Execute(IDtoGcAnalyzer analyzer, string userName);
        void SetConnection(object connection);
        object GetConnection();

    }
}
