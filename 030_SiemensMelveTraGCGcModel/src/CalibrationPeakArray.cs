/*
 * Holds the list of calibration peaks and moves it to and from a binary stream and an XML tree.
 * Both writers emit a version of 1 and the item count before the items, and the binary constructor
 * reads them back in that same order. The layout in WriteBinary and the reading constructor must
 * therefore change together. Each peak writes and reads its own record through CalibrationPeak.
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
  [Serializable()]
  public class CalibrationPeakArray : SimDisPeakListBase<CalibrationPeakArray, CalibrationPeak>
  {
    #region Internal Methods - Persistence

    /// <summary>
    /// Binary layout is a descriptor string, a uint version, an int count, then each peak's own
    /// record. The count tells the reader how many peak records follow.
    /// </summary>
    internal void WriteBinary(BinaryWriter bw)
    {
      EZChromBinaryUtilities.WriteString(bw, "[CCalibrationPeakArray]");

      uint objectVersion = 1;

      bw.Write(objectVersion);

      bw.Write(this.Count);

      foreach (CalibrationPeak cp in this)
      {
        cp.WriteBinary(bw);
      }
    }

    /// <summary>
    /// The XML form is one CalibrationPeakArray element with ObjectVersion and Size attributes,
    /// holding the child elements that each peak writes.
    /// </summary>
    internal void WriteXml(XElement parent)
    {
      uint objectVersion = 1;

      XElement calibrationPeakArrayElement = new XElement("CalibrationPeakArray");

      XAttribute objectVersionAttribute = new XAttribute("ObjectVersion", objectVersion);

      calibrationPeakArrayElement.Add(objectVersionAttribute);

      XAttribute countAttribute = new XAttribute("Size", this.Count);

      calibrationPeakArrayElement.Add(countAttribute);

      foreach (CalibrationPeak cp in this)
      {
        cp.WriteXml(calibrationPeakArrayElement);
      }

      parent.Add(calibrationPeakArrayElement);
    }

    #endregion Internal Methods - Persistence

    #region Internal Methods - Class Factories

    internal static CalibrationPeakArray NewCalibrationPeakArray()
    {
      return new CalibrationPeakArray();
    }

    #endregion Internal Methods - Class Factories

    #region Internal Methods - Load From Persistence

    internal static CalibrationPeakArray GetCalibrationPeakArray(BinaryReader br)
    {
      return new CalibrationPeakArray(br);
    }

    private CalibrationPeakArray(BinaryReader br)
    {
      this.MarkAsChild();

      // Read headers
      string classDescriptor = EZChromBinaryUtilities.ReadString(br);

      uint objectVersion = br.ReadUInt32();

      // Any version other than 1 aborts loading with an exception before a single peak is read.
      // The descriptor read just above only advances the stream; its value is never compared.
      if (objectVersion != 1)
      {
        throw new Exception("Invalid CalibrationArray object version.");
      }

      int size = br.ReadInt32();

      for (int i = 0; i < size; i++)
      {
        this.Add(CalibrationPeak.GetCalibrationPeak(br));
      }
    }

    #endregion Internal Methods - Load From Persistence

    #region Private Constructors

    private CalibrationPeakArray()
    {
      this.MarkAsChild();
    }

    #endregion Private Constructors
  }
}
