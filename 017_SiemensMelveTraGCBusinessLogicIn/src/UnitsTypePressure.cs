/*
 * Pressure units with implicit codes from Null 0 to Kgcm2 5.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum UnitsTypePressure
    {
        Null,
        Unknown,
        PSig,
        KPa,
        Bar,
        Kgcm2
    }
  }
