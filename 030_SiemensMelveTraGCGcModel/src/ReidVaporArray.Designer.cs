using System;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Data.SqlClient;
using Csla;
using GO=Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
  public class ReidVaporArray : GO.GcBusinessListBase<ReidVaporArray, ReidVapor>
  {
    #region Binary import and export
    internal void WriteBinary(BinaryWriter bw)
    {
      EZChromBinaryUtilities.WriteString(bw, "[CReidVaporArray]");
      uint objectVersion = 1;
      bw.Write(objectVersion);
      bw.Write(this.Count);
      foreach (ReidVapor item in this)
        item.WriteBinary(bw);
    }
    #endregion
    #region XML creation and parsing
    internal void WriteXml(XElement parent)
    {
      uint objectVersion = 1;
      XElement arrayNode =
        new XElement("ReidVaporArray",
          new XAttribute("ObjectVersion", objectVersion),
          new XAttribute("Size", this.Count));
      foreach (ReidVapor item in this)
        item.WriteXml(arrayNode);
      parent.Add(arrayNode);
    }
    
    #endregion

    #region Constructors
    internal static ReidVaporArray NewReidVaporArray()
    {
      return new ReidVaporArray();
    }
    internal static ReidVaporArray GetReidVaporArray(BinaryReader br)
    {
      return new ReidVaporArray(br);
    }
    
    #endregion

    #region Helper Methods
    private ReidVaporArray(BinaryReader br)
    {
      // Tell CSLA that this is a child object.
      this.MarkAsChild();
      // Skip past the object type.
      EZChromBinaryUtilities.ReadString(br);
      // Read and check the object version.
      uint objectVersion = br.ReadUInt32();
      if (objectVersion != 1)
        throw new Exception("Invalid ReidVaporArray object version.");
      int count = br.ReadInt32();
      for (int n = 0; n < count; n++)
      {
        Add(ReidVapor.GetReidVapor(br));
      }
    }
    #endregion

    private ReidVaporArray()
    {
      // Tell CSLA that this is a child object.
      this.MarkAsChild();
    }
  }
}
