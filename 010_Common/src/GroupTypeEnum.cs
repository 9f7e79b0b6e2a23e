/*
 * Uses the same 0, 1, 2 offsets from its first member as the GroupType enum.
 */
namespace Common
{
    public enum GroupTypeEnum
    {
        eUncalibratedRange=0,
        eCalibratedRange=eUncalibratedRange+1,
        eNamedPeaks=eUncalibratedRange+2
    }
}
