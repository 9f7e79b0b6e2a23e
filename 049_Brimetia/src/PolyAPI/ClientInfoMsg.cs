/*
 * Builds a ClientInfo message: the TxMsg header, then the requested version, message size, client
 * type and environment strings, with End filling in the length.
 */
using System;
using Brimetia.Polyhedra;

namespace Brimetia.PolyAPI
{
    internal sealed class ClientInfoMsg : TxMsg
    {
        public ClientInfoMsg(PolyClient owner, uint requestedVersion, int msgSize, string clientType, string env)
            : base(PolyMessageType.ClientInfo, owner)
        {

            ULong(requestedVersion);
            Long(msgSize);
            String(clientType);
            String(env);
            End();
        }
    }
}
