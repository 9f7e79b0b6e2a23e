namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using Microsoft.Practices.Composite.Presentation.Events;

    /// <summary>
    /// Asks open editors to commit their pending input (published before saving or navigating).
    /// </summary>
    public class RequestEndEditEvent : CompositePresentationEvent<object>
    {
    }
}
