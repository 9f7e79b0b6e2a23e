/*
 * Declares a remote analyzer record read-only; IpAdddress and Version are strings, and
 * LastBroadcast may be null.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcRemoteAnalyzer
    {
        int Id { get; }
        string Name { get; }
        RemoteAnalyzerType Type { get; }
        string IpAdddress { get; }
        int? Loop { get; }
        int? Unit { get; }
        RemoteAnalyzerStatus Status { get; }
        string Version { get; }
        System.DateTime? LastBroadcast { get; }
    }
}
