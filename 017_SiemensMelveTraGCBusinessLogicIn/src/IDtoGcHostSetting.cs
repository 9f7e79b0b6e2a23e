/*
 * Declares a host connection setting read-only; Id and Type are the only properties that can never
 * be null, and LastUsed may be absent.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcHostSetting
    {
        int Id { get; }
        string Name { get; }
        int? Loop { get; }
        int? Unit { get; }
        string Address { get; }
        HostType Type { get; }
        bool? Enabled { get; }
        bool? LogTransmission { get; }
        double? ScaleFactor { get; }
        int? AnalyzerId { get; }
        System.DateTime? LastUsed { get; }
    }
}
