/*
 * Stream commands; PreDeleteStream is the only member, with value 0.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum StreamCommandType
    {
        PreDeleteStream,
    }
}
