using System;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Data.SqlClient;
using Csla;
using GO=Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
  public class SimdisResCutArray : GO.GcBusinessListBase<SimdisResCutArray, SimdisResCut>
  {
    #region Binary import and export
    internal void WriteBinary(BinaryWriter bw)
    {
      EZChromBinaryUtilities.WriteString(bw, "[CSimdisResCutArray]");
      uint objectVersion = 1;
      bw.Write(objectVersion);
      bw.Write(this.Count);
      foreach (SimdisResCut item in this)
        item.WriteBinary(bw);
    }
    #endregion
    #region XML creation and parsing
    internal void WriteXml(XElement parent, string elementName)
    {
      uint objectVersion = 1;
      XElement arrayNode =
        new XElement(elementName,
          new XAttribute("ObjectVersion", objectVersion),
          new XAttribute("Size", this.Count));
      foreach (SimdisResCut item in this)
        item.WriteXml(arrayNode);
      parent.Add(arrayNode);
    }
    
    #endregion

    #region Constructors
    internal static SimdisResCutArray NewSimdisResCutArray()
    {
      return new SimdisResCutArray();
    }
    internal static SimdisResCutArray GetSimdisResCutArray(BinaryReader br)
    {
      return new SimdisResCutArray(br);
    }
    
    #endregion

    #region Helper Methods
    private SimdisResCutArray(BinaryReader br)
    {
      // Tell CSLA that this is a child object.
      this.MarkAsChild();
      // Skip past the object type.
      EZChromBinaryUtilities.ReadString(br);
      // Read and check the object version.
      uint objectVersion = br.ReadUInt32();
      if (objectVersion != 1)
        throw new Exception("Invalid SimdisResCutArray object version.");
      int count = br.ReadInt32();
      for (int n = 0; n < count; n++)
      {
        Add(SimdisResCut.GetSimdisResCut(br));
      }
    }
    #endregion

    private SimdisResCutArray()
    {
      // Tell CSLA that this is a child object.
      this.MarkAsChild();
    }
  }
}
