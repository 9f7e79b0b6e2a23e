/*
 * Holds the address, port and credentials for connecting to an analyzer. Every value is set in a
 * constructor and is read-only afterwards, because the setters are private.
 */
using System;
using System.Net;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public class DtoGcAnalyzerConnectCriteria
    {
        public string Username { get; private set; }
        public string Password { get; private set; }

        public IPAddress Address { get; private set; }
        public int Port { get; private set; }

        public DtoGcAnalyzerConnectCriteria(IPAddress Address, int Port, string Username, string Password)
        {
            this.Address = Address;
            this.Port = Port;
            this.Username = Username;
            this.Password = Password;
        }
        public DtoGcAnalyzerConnectCriteria(IPAddress Address, string Username, string Password)
        {
            this.Address = Address;
            // Port -1 marks that the caller gave no port; -1 is not a valid TCP port number.
            this.Port = -1;
            this.Username = Username;
            this.Password = Password;
        }
    }
}
