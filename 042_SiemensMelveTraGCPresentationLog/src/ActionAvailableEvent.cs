namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using Microsoft.Practices.Composite.Presentation.Events;

    /// <summary>
    /// Announces an action (menu or tool bar command) that has become available or is to be
    /// removed.
    /// </summary>
    public class ActionAvailableEvent : CompositePresentationEvent<IActionAvailableArgument>
    {
    }
}
