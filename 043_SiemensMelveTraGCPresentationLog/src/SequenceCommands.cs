using System;
using System.Windows;
using System.Windows.Input;


namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Defines the commands for the SequenceUserControl
    /// </summary>
    public class SequenceCommands
    {
        /// <summary>
        /// Create Stream with Create Stream Wizard
        /// </summary>
        public static RoutedCommand CreateStreamCommand = new RoutedCommand("CreateStreamCommand", typeof(SequenceUserControl));

        /// <summary>
        /// Delete the stream
        /// </summary>
        public static RoutedCommand DeleteStreamCommand = new RoutedCommand("DeleteStreamCommand", typeof(SequenceUserControl));

        /// <summary>
        /// Command for creating a new sequence
        /// </summary>
        public static RoutedCommand CreateSequenceCommand = new RoutedCommand("CreateSequenceCommand", typeof(SequenceUserControl));

        /// <summary>
        /// Command for deleting a sequence
        /// </summary>
        public static RoutedCommand DeleteSequenceCommand = new RoutedCommand("DeleteSequenceCommand", typeof(SequenceUserControl));

        /// <summary>
        /// Command for scheduling a sequence
        /// </summary>
        public static RoutedCommand ScheduleSequenceCommand = new RoutedCommand("ScheduleSequenceCommand", typeof(SequenceUserControl));

        /// <summary>
        /// Adds a MethodStreamPair to the actual Sequence
        /// </summary>
        public static RoutedCommand AddMethodStreamPair = new RoutedCommand("AddMethodStreamPair", typeof(SequenceUserControl));

        /// <summary>
        /// Command for deleting a sequence item
        /// </summary>
        public static RoutedCommand DeleteSequenceItemCommand = new RoutedCommand("DeleteSequenceItemCommand", typeof(SequenceUserControl));

        /// <summary>
        /// Command for enabling or disabling a sequence item
        /// </summary>
        public static RoutedCommand SequenceItemEnableCommand = new RoutedCommand("SequenceItemEnableCommand", typeof(SequenceUserControl));

        /// <summary>
        /// Command for step in a Stream
        /// </summary>
        public static RoutedCommand StreamStepCommand = new RoutedCommand("StreamStepCommand", typeof(SequenceUserControl));

        /// <summary>
        /// Command for set a Stream to Active for future Runs
        /// </summary>
        public static RoutedCommand SetActiveCommand = new RoutedCommand("SetActiveCommand", typeof(SequenceUserControl));

        /// <summary>
        /// Command for always run a Stream in this sequence
        /// </summary>
        public static RoutedCommand SetAllwaysCommand = new RoutedCommand("SetAllwaysCommand", typeof(SequenceUserControl));


        /// <summary>
        /// Command for resume the on hold Sequence
        /// </summary>
        public static RoutedCommand ResumeCommand = new RoutedCommand("ResumeCommand", typeof(SequenceUserControl));


        /// <summary>
        /// Command for select Chromatogram or Scouting Run
        /// </summary>
        public static RoutedCommand SelectRunTypeCommand = new RoutedCommand("SelectRunTypeCommand", typeof(SequenceUserControl));
    }
}
