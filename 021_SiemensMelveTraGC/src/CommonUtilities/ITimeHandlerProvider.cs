/*
 * Gives access to the time handler that is currently active.
 */
using System;


namespace Siemens.MelveTra.GC.CommonUtilities
{
    public interface ITimeHandlerProvider
    {
        ITimeHandler CurrentTimeHandler { get; }
    }
}
