/*
 * Kinds of object that can be exported: 0 for Unknown, then 1 to 3 in declaration order, each with
 * Description text.
 */
using System.ComponentModel;

namespace Common
{
    public enum ExportObjectType
    {
        [Description("Unknown")]
        Unknown = 0,

        [Description("Method")]
        Method,

        [Description("Sequence")]
        Sequence,

        [Description("Stream")]
        Stream
    }
}
