/*
 * Pulse polarity for outputs; Null is the zero default.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum IoPulsePolarity
    {
        Null,
        PositivePulse,
        NegativePulse
    }
}
