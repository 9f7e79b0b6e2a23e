/*
 * Holds the string keys of three named events, so that publishers and subscribers spell them
 * identically.
 */
namespace Siemens.MelveTra.GC.SimDisModule
{
    public static class SimDisEventNames
    {
        public static readonly string SimDisSetupChanging = "SimDisSetupChanging";
        public static readonly string SimDisSetupChanged = "SimDisSetupChanged";
        public static readonly string SetupMethodTemperatureUnitChanged = "SetupMethodTemperatureUnitChanged";
    }
}
