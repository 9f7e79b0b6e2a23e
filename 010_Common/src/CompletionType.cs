/*
 * Completion states with fixed codes 0 to 2, each with Description text for display.
 */
using System.ComponentModel;

namespace Common
{
    public enum CompletionType
    {
        [Description("Aborted")]
        eAborted = 0,

        [Description("Complete")]
        eComplete = 1,

        [Description("InProgress")]
        eInProgress = 2
    }
}
