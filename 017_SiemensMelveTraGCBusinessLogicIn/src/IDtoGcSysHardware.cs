/*
 * Read-only hardware record keyed by a string id, with nullable type, status, channel and PicId
 * plus a module id string.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcSysHardware
    {
        String HardwareId { get; }
        Int32? Type { get; }
        Int32? Status { get; }
        String ModuleId { get; }
        Int32? Channel { get; }
        Int32? PicId { get; }
    }
}
