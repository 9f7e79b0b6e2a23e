/*
 * Origin codes 0 to 2 for a created item, each with Description text for display.
 */
using System.ComponentModel;

namespace Common
{
    public enum CreateType
    {
        [Description("Acquired")]
        eAcquired = 0,

        [Description("UserCreate")]
        eUserCreate = 1,

        [Description("AlgCreate")]
        eAlgCreate = 2
    }
}
