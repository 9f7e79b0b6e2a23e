using System;

namespace Common
{
    /// <summary>
    /// Represents source(s) of an object
    /// </summary>
    [Flags]
    public enum ObjectSource
    {
        /// <summary>
        /// Flags can combine when an object exists in more than one place.
        /// </summary>
        None = 0,
        Memory  = 0x1,
        Database= 0x2,  // assume database means database and Sycon flat file
        File = 0x4
    }
}
