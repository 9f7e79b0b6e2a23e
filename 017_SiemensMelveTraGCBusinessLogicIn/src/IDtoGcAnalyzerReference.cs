using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Is only used for external result to get the id and the name.
    /// </summary>
    public interface IDtoGcAnalyzerReference
    {
        /// <summary>
        /// Id of the remote analyzer referenced by an external result.
        /// </summary>
        int Id { get; }
        string Name { get; }
    }
}
