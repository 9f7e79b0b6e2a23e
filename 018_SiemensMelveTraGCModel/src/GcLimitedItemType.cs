/*
 * Lists six item kinds: results, external results, and analog and digital inputs and outputs.
 */
using System;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    #region GcLimitedItemType

    public enum GcLimitedItemType
    {
        Result,
        ExternalResult,
        AnalogInput,
        AnalogOutput,
        DigitalInput,
        DigitalOutput,
    }
    #endregion // GcLimitedItemType
}
