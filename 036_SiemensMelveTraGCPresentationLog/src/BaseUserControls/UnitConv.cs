using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
  /// <summary>
  /// Maps the model pressure unit to the conversion utility's unit.
  /// </summary>
  internal class UnitConv
  {
    public static UnitConversion.PressureUnit ConvertToUtilsEnum(UnitsTypePressure unit)
    {
      UnitsTypePressure unitsType = unit;
      if (unitsType == UnitsTypePressure.bar)
      {
        return UnitConversion.PressureUnit.bar;
      }
      if (unitsType == UnitsTypePressure.hPa)
      {
        return UnitConversion.PressureUnit.hPa;
      }
      if (unitsType == UnitsTypePressure.kPa)
      {
        return UnitConversion.PressureUnit.kPa;
      }
      if (unitsType == UnitsTypePressure.mbar)
      {
        return UnitConversion.PressureUnit.mbar;
      }
      // Any unit not matched above, Unknown included, is treated as psig.
      return UnitConversion.PressureUnit.psi;
    }
  }
}
