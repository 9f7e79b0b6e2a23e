using System.Collections.Generic;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    /// <summary>
    /// The stored toolbar positions, one entry "name:band:bandIndex" per toolbar.
    /// </summary>
    public class ToolBarConfig : List<string>
    {
    }
}
