/*
 * Read-only train record: an integer id and a name within one application.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcTrain
    {
        Int32 ApplicationId { get; }
        Int32 Id { get; }
        String Name { get; }
    }
}
