/*
 * Temperature controller kinds with implicit values: Null 0, Unknown 1, then
 * OptimizedFullIsothermal 2 through AdvPlusTc4 14. Member order therefore fixes the codes.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum TemperatureControllerType
    {
        Null,
        Unknown,
        OptimizedFullIsothermal,
        MaxumMethanator,
        FidBlock,
        HalfIsothermal,
        Ptgc,
        Sliv,
        Generic,
        AirlessOven,
        Maxum2Methanator,
        MicroSAM,
        Custom,
        AdvPlusTc3,
        AdvPlusTc4
    }
}
