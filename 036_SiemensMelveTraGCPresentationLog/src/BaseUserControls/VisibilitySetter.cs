using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    /// <summary>
    /// Public VisibileSetter with default C'tor
    /// </summary>
    public class VisibilitySetter : Siemens.MelveTra.GC.PresentationLogic.UiBase.VisibilitySetter
    {
        /// <summary>
        /// Public parameterless constructor lets XAML and generic code create this type.
        /// </summary>
        public VisibilitySetter() : base() { }
    }
}
