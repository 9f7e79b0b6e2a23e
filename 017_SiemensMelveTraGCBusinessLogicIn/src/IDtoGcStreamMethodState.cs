/*
 * Read-only state of one stream-method pairing, keyed by application, stream and method ids. It
 * has an optional enable flag and status text.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcStreamMethodState
    {
        Int32 ApplicationId { get; }
        Int32 StreamId { get; }
        Int32 MethodId { get; }
        Boolean? Enable { get; }
        String Status { get; }
    }
}
