using System;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    /// <summary>
    /// By implementation this interface an user control has to report
    /// a sequenced id and the name of module screen view such as TraceView, DeviceView, NavigationsView
    /// </summary>
    public interface ISequenceElement
    {
        /// <summary>
        /// Sequence id of the implementing view
        /// </summary>
        int SequenceId { get; }


        /// <summary>
        /// The view specific name
        /// </summary>
        string Name { get; }
    }
}
