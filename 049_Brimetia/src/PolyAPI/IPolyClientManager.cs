/*
 * Callbacks for connection-level results: open and abort outcomes, server version and size, FtMode
 * values and typed feature values.
 */
using System.Net.Sockets;


namespace Brimetia.PolyAPI
{
    public interface IPolyClientManager
    {
        void OnOpen(uint code, string msg);
        void OnAbort(uint code, string msg);
        void OnServerInfo(uint version, int txsize);
        void OnFtMode(uint mode);
        void OnFeature(PolyFeatureCode code, Brimetia.Polyhedra.PolyDbType type, object value);
    }
}
