/*
 * Gives an object a read-only string tag that identifies it.
 */
using System;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    public interface IHasIdentificationTag
    {
        string IdentificationTag { get; }
    }
}
