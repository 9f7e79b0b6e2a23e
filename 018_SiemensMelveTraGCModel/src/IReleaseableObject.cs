/*
 * Declares a single Release method for objects that can be released.
 */
using System;

namespace Siemens.MelveTra.GC.Model
{
    #region IReleaseableObject
    public interface IReleaseableObject
    {
        void Release();
    }
    #endregion
}
