namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using Microsoft.Practices.Composite.Presentation.Events;

    /// <summary>
    /// Published when the view switches between its advanced and basic mode.
    /// </summary>
    public class ViewModeChangedEvent : CompositePresentationEvent<ViewModeChangedArgument>
    {
    }

    /// <summary>
    /// Argument of <see cref="ViewModeChangedEvent"/>; the subscribers only need to know that the
    /// mode changed.
    /// </summary>
    public class ViewModeChangedArgument
    {
    }
}
