/*
 * Screen status of a sequence entry, with explicit codes 0 to 5; NoStatus is 0.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum SequenceEntryScreenStatus
    {
        NoStatus = 0,
        Disabled = 1,
        Current = 2,
        Always = 3,
        CurNext = 4,
        Next = 5
    }
}
