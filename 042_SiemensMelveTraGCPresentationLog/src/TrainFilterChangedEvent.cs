namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using Microsoft.Practices.Composite.Presentation.Events;

    /// <summary>
    /// Published when the user selects another train to filter the views by.
    /// </summary>
    public class TrainFilterChangedEvent : CompositePresentationEvent<TrainFilterChangedArgument>
    {
    }

    /// <summary>
    /// The train now selected (null: none).
    /// </summary>
    public class TrainFilterChangedArgument
    {
        public TrainFilterChangedArgument(int? selectedTrainId)
        {
            SelectedTrainId = selectedTrainId;
        }

        public int? SelectedTrainId { get; private set; }
    }
}
