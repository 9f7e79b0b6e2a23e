/*
 * Which stream an alarm is posted to: current 1 or flowing 2. Unknown is 3.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum StreamConnectionMode
    {
        NULL = 0,
        PostAlarmToCurrentStream = 1,
        PostAlarmToFlowingStream = 2,
        Unknown = 3,
    }
}
