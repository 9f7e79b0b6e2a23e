/*
 * Holds process-wide static commands: save-all and global undo are AggregateCommand instances,
 * executable when any registered command is, while global refresh is a plain CompositeCommand.
 */
using Microsoft.Practices.Composite.Presentation.Commands;

namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    public static class BaseCompositeCommands
    {
        public static AggregateCommand SaveAllCommand = new AggregateCommand();
        public static AggregateCommand GlobalUndoCommand = new AggregateCommand();
        public static CompositeCommand GlobalRefreshCommand = new CompositeCommand();
    }
}
