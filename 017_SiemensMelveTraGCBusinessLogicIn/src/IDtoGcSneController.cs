/*
 * Declares an SneController record read-only; Type, Status, LoadOption and LoadStatus are enums
 * that always hold values, while Simulation and SimMethod are nullable.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcSneController
    {
        int Id { get; }
        string Name { get; }
        SneType Type { get; }
        string SerialNumber { get; }
        string SneVersion { get; }
        string OsVersion { get; }
        SneStatusType Status { get; }
        int? SneConfig { get; }
        int? Simulation { get; }
        SneLoadOptionType LoadOption { get; }
        SneLoadStatusType LoadStatus { get; }
        bool? SimMethod { get; }
    }
}
