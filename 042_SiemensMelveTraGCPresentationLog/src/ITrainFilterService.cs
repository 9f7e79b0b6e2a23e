namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System.ComponentModel;

    /// <summary>
    /// Interface of <see cref="TrainFilterService"/>
    /// </summary>
    public interface ITrainFilterService : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the selected train identifier.
        /// </summary>
        /// <value>
        /// The selected train identifier.
        /// </value>
        int SelectedTrainId { get; }
    }
}
