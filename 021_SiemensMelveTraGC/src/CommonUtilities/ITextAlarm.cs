/*
 * Read-only data of one alarm: its numeric code, its text, a description and an action.
 */
using System;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    public interface ITextAlarm
    {
        int AlarmCode { get; }
        string AlarmText { get; }
        string Description { get; }
        string Action { get; }
    }
}
