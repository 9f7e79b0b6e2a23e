using System;

namespace Common
{
    /// <summary>
    /// Modes combine bitwise; All is the OR of all five single flags (1+2+4+8+16 = 31).
    /// </summary>
    [Flags]
    public enum ActivationModeFlags
    {
        None = 0,
        Run = 1,  
        Cal = 2,
        Ver = 4,
        Bln = 8,
        Sav =16,
        All = 31
    }
}
