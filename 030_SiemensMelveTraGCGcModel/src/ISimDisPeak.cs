/*
 * Declares the synchronize call that SimDisPeakBase implements, returning EChange flags for each
 * difference it detects.
 */
using System;
using Siemens.MelveTra.GC.GcModel.SimDisObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    public interface ISimDisPeak
    {
        EChange Synchronize(bool storeChange);
    }
}
