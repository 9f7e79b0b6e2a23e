/*
 * Read-only link between a stream and a method within an application. It is keyed by three
 * non-nullable ids and carries optional auto move, log and transmit flags.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcStreamMethod
    {
        Int32 ApplicationId { get; }
        Int32 StreamId { get; }
        Int32 MethodId { get; }
        Boolean? AutoMoveResult { get; }
        Boolean? AutoLogResult { get; }
        Int32? RunMaxBasicProgram { get; }
        Boolean? AutoTransmitResult { get; }
        Int32? HostReference { get; }
    }
}
