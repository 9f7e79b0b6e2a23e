/*
 * Gives a record read-only, with a string HardwareId, a plain int Address and a nullable Number.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcSnePic
    {
        string HardwareId { get; }
        int Address { get; }
        SneType Type { get; }
        int? Number { get; }
        string Name { get; }
        string Revision { get; }
        string SerialNumber { get; }
        SneStatusType Status { get; }
    }
}
