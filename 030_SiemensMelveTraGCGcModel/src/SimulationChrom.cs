/*
 * An empty CSLA business type, with no members of its own.
 */
using System;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable()]
    public class SimulationChrom: GcBusinessBase<SimulationChrom>
    {
    }
}
