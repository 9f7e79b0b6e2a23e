using System;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Represents a digital input unit for an instrument control system.
    /// </summary>
    [Serializable()]
    public class AppDi : GcBusinessBase<AppDi>
    {
    }
}
