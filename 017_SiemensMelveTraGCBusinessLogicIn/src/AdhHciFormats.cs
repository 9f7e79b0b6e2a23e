using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Specifies the adh hci formats.
    /// </summary>
    public enum AdhHciFormats : int
    {
        /// <summary>
        /// Numbering differs from HostType, so these values cannot be cast between the two enums.
        /// </summary>
        NULL = 0,
        HCI_H = 1,
        HCI_C01 = 2,
        HCI_C04 = 3,
        HCI_A = 4
    }
}
