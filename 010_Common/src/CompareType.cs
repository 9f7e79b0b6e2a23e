/*
 * Comparison direction codes; values start at 1, so 0 matches neither member.
 */
namespace Common
{
    public enum CompareType
    {
        eGreaterThan = 1,
        eLessThan = 2
    }
}
