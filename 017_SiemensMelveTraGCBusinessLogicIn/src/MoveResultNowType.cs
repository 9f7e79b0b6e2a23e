/*
 * Move-result-now option: Default 0, ForceNormalFault 1 or ForceMove 2.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum MoveResultNowType
    {
        Default = 0,
        ForceNormalFault = 1,
        ForceMove = 2,
    }
}
