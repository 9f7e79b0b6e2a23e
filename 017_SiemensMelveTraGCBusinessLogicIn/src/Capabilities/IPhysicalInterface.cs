using System.Collections.Generic;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces.Capabilities
{
    /// <summary>
    /// One physical port can expose several logical interfaces, held in LogicalInterfaceList.
    /// </summary>
    public interface IPhysicalInterface
    {
        /// <summary>
        /// interface name
        /// </summary>
        string Name { get; }
        /// <summary>
        /// list of logical interfaces exposed by this physical interface
        /// </summary>
        List<ILogicalInterface> LogicalInterfaceList { get; }
        /// <summary>
        /// interface properties key,value pair. each attribute is placed here
        /// </summary>
        Dictionary<string, object> Properties { get;}
    }
}
