/*
 * Function kinds numbered from 1: Hold = 1, Ramp = 2, Wait = 3.
 */
namespace Common
{
    public enum FunctionType
    {
        Hold = 1,
        Ramp,
        Wait
    };
}
