using System;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Holds no properties of its own.
    /// </summary>
    [Serializable()]
    public class SimulationChrom: GcBusinessBase<SimulationChrom>
    {
    }
}
