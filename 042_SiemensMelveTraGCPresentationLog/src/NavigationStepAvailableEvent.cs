namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using Microsoft.Practices.Composite.Presentation.Events;

    /// <summary>
    /// Announces a navigation step that a module offers for the navigation view with the given id.
    /// </summary>
    public class NavigationStepAvailableEvent : CompositePresentationEvent<NavigationStepAvailableArgument>
    {
    }

    /// <summary>
    /// A navigation step and the id of the navigation view it belongs to.
    /// </summary>
    public class NavigationStepAvailableArgument
    {
        public NavigationStepAvailableArgument(int navigationViewId, ITreeNodeVm step)
        {
            NavigationViewId = navigationViewId;
            Step = step;
        }

        public int NavigationViewId { get; private set; }

        public ITreeNodeVm Step { get; private set; }
    }
}
