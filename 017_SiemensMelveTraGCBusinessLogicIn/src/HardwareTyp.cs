namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// sys_hardware type codes of the hardware that a HardwareTypFilter selects: Analog for the
    /// detectors, Cvm for the pressure controllers and Digital for the temperature controllers.
    /// </summary>
    public enum HardwareTyp : int
    {
        Digital = 6,
        Analog = 7,
        Cvm = 8
    }
}
