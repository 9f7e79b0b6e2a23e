/*
 * Declares a printer setting read-only; Loop, Unit and the Receive flags are plain values, and
 * LastUsed is the only nullable value type.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcPrinterSetting
    {
        int Id { get; }
        string Name { get; }
        int Loop { get; }
        int Unit { get; }
        string Address { get; }
        PrinterType Type { get; }
        bool ReceiveAlarms { get; }
        bool ReceiveResults { get; }
        bool ReceiveCalibration { get; }
        System.DateTime? LastUsed { get; }
    }
}
