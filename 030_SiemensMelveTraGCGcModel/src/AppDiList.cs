using System;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Represents the set of digital input objects for an instrument control system.
    /// </summary>
    [Serializable()]
    public class AppDiList : GcBusinessListBase<AppDiList, AppDi>
    {
    }
}
