using System;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase; 

namespace Siemens.MelveTra.GC.GcModel
{
    //this is a collection of SimulationChrom values
    [Serializable()]
    public class SimulationChromList: GcBusinessListBase<SimulationChromList, SimulationChrom>
    {
    }
}
