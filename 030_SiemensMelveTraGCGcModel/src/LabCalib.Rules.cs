using Csla.Validation;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
  public partial class LabCalib
  {
    /// <summary>
    /// Percent off ascends through the array, so the boiling points must too: a point's boiling
    /// point lies above the one before it and below the one after it. Points without a boiling
    /// point (Constants.RT_NONE) are not compared.
    /// </summary>
    private static bool BoilingPointOrder(LabCalib la, RuleArgs e)
    {
      LabCalibArray array = ((IChild)la).GetParent() as LabCalibArray;
      double boilingPoint = la.ReadProperty(BoilingPointProperty);
      if (array == null || MathEx.DoubleCompare(boilingPoint, Constants.RT_NONE) == 0)
        return true;

      int index = array.IndexOf(la);
      LabCalib previous = index > 0 ? array[index - 1] : null;
      LabCalib next = index >= 0 && index < array.Count - 1 ? array[index + 1] : null;
      bool isValid =
        (previous == null || MathEx.DoubleCompare(previous.BoilingPoint, Constants.RT_NONE) == 0 || MathEx.DoubleCompare(boilingPoint, previous.BoilingPoint) > 0) &&
        (next == null || MathEx.DoubleCompare(next.BoilingPoint, Constants.RT_NONE) == 0 || MathEx.DoubleCompare(boilingPoint, next.BoilingPoint) < 0);

      if (!isValid)
      {
        e.Description = "Boiling point must be greater than the previous point's and less than the next point's.";
      }

      return isValid;
    }
  }
}
