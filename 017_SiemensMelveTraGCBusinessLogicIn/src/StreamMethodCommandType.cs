/*
 * Commands on a stream-method pairing, with implicit codes from MoveNow 0 to TransmitNow 3.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum StreamMethodCommandType
    {
        MoveNow,
        ForceMoveNow,
        LogNow,
        TransmitNow
    }
}
