using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Specifes the modbus data layout, which is used to transfer results to a modbus master
    /// </summary>
    public enum HostType : int
    {
        /// <summary>
        /// Value numbers differ from AdhHciFormats. For example HCI_H is 4 here but 1 there, so
        /// convert by name and never by cast.
        /// </summary>
        NULL = 0,
        Unknown = 1,
        /// <summary>
        /// HCI C is the basic Modbus data layout format with full header and 2 consecutive trailer sections.
        /// HCI C Server data format with 2 independent stream data buffers.
        /// HCI C01 — 1 SS for session data buffer then the other SS’s for each stream's data buffer.
        /// </summary>
        HCI_C01 = 2,
        /// <summary>
        /// HCI C is the basic Modbus data layout format with full header and 2 consecutive trailer sections.
        /// HCI C Server data format with 2 independent stream data buffers.
        /// HCI C04 — 2 SS’s for each stream's data buffer.
        /// </summary>
        HCI_C04 = 3,
        /// <summary>
        /// HCI H Server data format for dual stream GC-2010 instrument. Continuous basic with header, no trailer. Equals the HCI-C01 cyclic data buffer.
        /// </summary>
        HCI_H = 4,
        /// <summary>
        /// HCI-A latest result only Modbus data layout
        /// </summary>
        HCI_A = 5,
        /// <summary>
        /// HCI Comp. Results #1 Server data format for Batches only. Used by SA 91 instruments. Same as HCI-H.
        /// </summary>
        HCI_ResultsOnly = 6,
        Modbus = 7,
        ModbusFreeform = 8,
        HCI_A_CycleLengthAsLastResult = 9,
        ExternalResults = 10
    }
}
