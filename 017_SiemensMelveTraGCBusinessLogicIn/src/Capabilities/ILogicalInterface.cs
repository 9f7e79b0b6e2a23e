using System.Collections.Generic;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces.Capabilities
{
    /// <summary>
    /// A named set of attributes; both a capability set and a physical interface expose these.
    /// </summary>
    public interface ILogicalInterface
    {
        /// <summary>
        /// interface name
        /// </summary>
        string Name { get; }
        /// <summary>
        /// interface properties key,value pair. each attribute is placed here
        /// </summary>
        Dictionary<string, object> Properties { get; }
    }
}
