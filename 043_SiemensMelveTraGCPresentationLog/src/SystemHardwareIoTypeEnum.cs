/*
 * Hardware I/O kinds: None is 0, then local Sne, Can and Dummy are 1 to 3 and AdhOptichrom is 4.
 */
namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public enum SystemHardwareIoTypeEnum
    {
        None = 0,
        LocalSne = 1,
        LocalCan = 2,
        LocalDummy = 3,
        AdhOptichrom = 4,
        /// <summary>
        /// Each remote kind is its local counterpart plus 4, so LocalSne 1 maps to RemoteSne 5 and
        /// LocalDummy 3 maps to RemoteDummy 7.
        /// </summary>
        RemoteSne = 5,
        RemoteCan = 6,
        RemoteDummy = 7
    }
}
