/*
 * User levels with explicit codes 0 to 7, from Unknown 0 and SYSTEM 1 up to Super 7.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum UserLevelType
    {
        Unknown = 0,
        SYSTEM  = 1,
        PUBLIC  = 2,
        Operate  = 3,
        Calibrate   = 4,
        Maintain  = 5,
        Configure   = 6,
        Super  = 7
    }
}
