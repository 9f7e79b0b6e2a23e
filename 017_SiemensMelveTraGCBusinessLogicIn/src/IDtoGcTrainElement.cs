/*
 * One element of a train, tied to it by TrainId. Its optional ElementId refers to an item of the
 * kind that ElementType names.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcTrainElement
    {
        Int32 Id { get; }
        Int32 TrainId { get; }
        Int32 ApplicationId { get; }
        TrainElementType ElementType { get; }
        Int32? ElementId { get; }
        String Name { get; }
    }
}
