/*
 * An ordered list of lab calibration points, with helpers that insert a point between its
 * neighbours or regenerate an evenly spaced set, plus persistence. Insert gives a new point an ID
 * one above the largest present, while RespaceDataPoints numbers its points from 1. Both writers
 * sort the points by PercentOff. A saved and reloaded list therefore comes back in ascending
 * percent-off order, whatever order it had in memory.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Csla;
using Csla.Validation;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.GcModel.SimDisObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
  [Serializable]
  public class LabCalibArray : SimDisObjectListBase<LabCalibArray, LabCalib>
  {
    #region Public Methods

    /// <summary>
    /// Default values come from the neighbours. At index 0 the new point gets half the first
    /// point's percent off and a boiling point 0.1 lower. Between two items it gets the mean of
    /// both. Past the end it lies halfway from the last point to 100, with a boiling point 0.1
    /// higher. For example, neighbours at 10 and 20 give 15, and a last point at 80 gives 90. An
    /// empty list gets 0.5 and RT_NONE.
    /// </summary>
    public LabCalib Insert(int index)
    {
      int id = this.HighestIdUsed + 1;

      double percentOff = 0.5;

      double boilingPoint = Constants.RT_NONE;

      if (this.Count > 0)
      {
        if (index == 0)
        {
          LabCalib labCalibOld = this[index];

          percentOff = labCalibOld.PercentOff * 0.5;

          boilingPoint = labCalibOld.BoilingPoint - 0.1;
        }
        else if (index < this.Count)
        {
          LabCalib labCalibPrev = this[index - 1];

          LabCalib labCalibOld = this[index];

          percentOff = (labCalibPrev.PercentOff + labCalibOld.PercentOff) * 0.5;

          boilingPoint = (labCalibPrev.BoilingPoint + labCalibOld.BoilingPoint) * 0.5;
        }
        else
        {
          LabCalib labCalibOld = this[this.Count - 1];

          percentOff = labCalibOld.PercentOff + ((100 - labCalibOld.PercentOff) * 0.5);

          boilingPoint = labCalibOld.BoilingPoint + 0.1;
        }
      }

      LabCalib labCalibNew = LabCalib.NewLabCalib(id, percentOff, boilingPoint);

      // This resolves to the base list's positional Insert, not this overload, because the
      // argument types differ.
      this.Insert(index, labCalibNew);

      return labCalibNew;
    }

    /// <summary>
    /// Rebuilds the list as an optional initial point at 0.5, then evenly spaced points, then an
    /// optional final point at 99.5. Every point gets RT_NONE as its boiling point, and IDs are
    /// numbered from 1.
    /// </summary>
    public void RespaceDataPoints(bool includeIbp,
                                  bool includeFbp,
                                  double spacing)
    {
      this.ClearWithoutUndo();

      double firstDataPointBelowTenPercent = 0.5;

      double lastDataPointInEightyPercent = 99.5;
      double dataPointSpacingMax = 50.0;
      double dataPointSpacingMin = 0.1;

      // Spacing is clamped to the range 0.1 through 50.
      spacing = spacing > dataPointSpacingMax ? dataPointSpacingMax : spacing;
      spacing = spacing < dataPointSpacingMin ? dataPointSpacingMin : spacing;

      double startingWtPercentOff = spacing;
      // With the initial point included, a small spacing would put the first regular point at or
      // below 0.5. In that case the run starts at 0.5 plus the spacing instead.
      if (includeIbp && spacing <= firstDataPointBelowTenPercent)
      {
        startingWtPercentOff = firstDataPointBelowTenPercent + spacing;
      }

      double maxWtPc = includeFbp ? lastDataPointInEightyPercent : 100;

      // Adding 0.999 before flooring rounds a fractional count up but leaves a whole count alone,
      // so the points stay below maxWtPc. With spacing 10 and both end points, (99.5 - 10) / 10 +
      // 0.999 floors to 9, giving points 10 through 90. Without the end points, (100 - 10) / 10
      // gives 9 as well, so 100 itself is never generated.
      int cntPoints = (int)Math.Floor((maxWtPc - startingWtPercentOff) / spacing + .999);

      int id = 1;

      if (includeIbp)
      {
        this.Add(LabCalib.NewLabCalib(id++, firstDataPointBelowTenPercent, Constants.RT_NONE));
      }

      for (int k = 0; k < cntPoints; k++)
      {
        double pcOff = startingWtPercentOff + k * spacing;

        this.Add(LabCalib.NewLabCalib(id++, pcOff, Constants.RT_NONE));
      }

      if (includeFbp)
      {
        this.Add(LabCalib.NewLabCalib(id++, lastDataPointInEightyPercent, Constants.RT_NONE));
      }
    }


    #endregion Public Methods

    #region Internal Methods - Persistence

    internal void WriteBinary(BinaryWriter bw)
    {
      EZChromBinaryUtilities.WriteString(bw, "[CLabCalibArray]");

      uint objectVersion = 1;

      bw.Write(objectVersion);

      bw.Write(this.Count);

      // Points are written sorted by PercentOff; the count written before them still matches,
      // because sorting drops nothing.
      foreach (LabCalib lc in this.OrderBy(p => p.PercentOff))
      {
        lc.WriteBinary(bw);
      }
    }

    internal void WriteXml(XElement parent)
    {
      uint objectVersion = 1;

      XElement labCalibArrayElement = new XElement("LabCalibArray");

      XAttribute objectVersionAttribute = new XAttribute("ObjectVersion", objectVersion);

      labCalibArrayElement.Add(objectVersionAttribute);

      XAttribute countAttribute = new XAttribute("Size", this.Count);

      labCalibArrayElement.Add(countAttribute);

      foreach (LabCalib lc in this.OrderBy(p => p.PercentOff))
      {
        lc.WriteXml(labCalibArrayElement);
      }

      parent.Add(labCalibArrayElement);
    }

    #endregion Internal Methods - Persistence

    #region Internal Methods - Class Factories

    internal static LabCalibArray NewLabCalibArray()
    {
      return new LabCalibArray();
    }

    #endregion Internal Methods - Class Factories

    #region Internal Methods - Load From Persistence

    internal static LabCalibArray GetLabCalibArray(BinaryReader br)
    {
      return new LabCalibArray(br);
    }

    #endregion Internal Methods - Load From Persistence

    #region Private Constructors

    /// <summary>
    /// Reads points in their stored order, which is ascending PercentOff when the stream was
    /// produced by WriteBinary.
    /// </summary>
    private LabCalibArray(BinaryReader br)
    {
      this.MarkAsChild();

      // Read headers
      string classDescriptor = EZChromBinaryUtilities.ReadString(br);

      uint objectVersion = br.ReadUInt32();

      if (objectVersion != 1)
      {
        throw new Exception("Invalid LabCalibArray object version.");
      }

      int count = br.ReadInt32();

      for (int i = 0; i < count; i++)
      {
        this.Add(LabCalib.GetLabCalib(br));
      }
    }

    private LabCalibArray()
    {
      this.MarkAsChild();
    }

    #endregion Private Constructors
  }
}
