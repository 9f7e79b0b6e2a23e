namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    /// <summary>
    /// Service that can be used to abstract the view from the view model
    /// </summary>
    public interface INavigationAware
    {
        /// <summary>
        /// Called when the view has been activated
        /// </summary>
        /// <param name="argument">Argument provided with the activation</param>
        void Activate(object argument);
    }
}
