using System;
using System.Xml.Linq;
using System.IO;
using System.Data.SqlClient;
using Csla;
using GO=Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
  public class SimdisResCut : GO.GcBusinessBase<SimdisResCut>
    {
    #region Property registrations
    private static PropertyInfo<int> IDProperty = RegisterProperty<int>(new PropertyInfo<int>("ID", "ID", 0));
    private static PropertyInfo<double> RetentionTimeProperty = RegisterProperty<double>(new PropertyInfo<double>("RetentionTime", "RetentionTime", 0d));
    private static PropertyInfo<double> BoilingPointProperty = RegisterProperty<double>(new PropertyInfo<double>("BoilingPoint", "BoilingPoint", 0d));
    private static PropertyInfo<double> VolumeProperty = RegisterProperty<double>(new PropertyInfo<double>("Volume", "Volume", 0d));
    #endregion
    #region Properties
    public int ID
    {
      get { return GetProperty<int>(IDProperty); }
      set { SetProperty<int>(IDProperty, value); }
    }
    public double RetentionTime
    {
      get { return GetProperty<double>(RetentionTimeProperty); }
      set { SetProperty<double>(RetentionTimeProperty, value); }
    }
    public double BoilingPoint
    {
      get { return GetProperty<double>(BoilingPointProperty); }
      set { SetProperty<double>(BoilingPointProperty, value); }
    }
    public double Volume
    {
      get { return GetProperty<double>(VolumeProperty); }
      set { SetProperty<double>(VolumeProperty, value); }
    }
    #endregion
    #region Binary import and export
    internal void WriteBinary(BinaryWriter bw)
    {
      EZChromBinaryUtilities.WriteString(bw, "[CSimdisResCut]");
      uint objectVersion = 1;
      bw.Write(objectVersion);
      bw.Write(this.ID);
      bw.Write(this.RetentionTime);
      bw.Write(this.BoilingPoint);
      bw.Write(this.Volume);
    }
    #endregion
    #region XML creation and parsing
    internal void WriteXml(XElement parent)
    {
      uint objectVersion = 1;
      XElement objectNode =
        new XElement("SimdisResCut",
          new XAttribute("ObjectVersion", objectVersion),
          new XAttribute("ID", this.ID),
          new XAttribute("RetentionTime", this.RetentionTime),
          new XAttribute("BoilingPoint", this.BoilingPoint),
          new XAttribute("Volume", this.Volume)
          );
      parent.Add(objectNode);
    }
    #endregion

    #region Constructors
    internal static SimdisResCut GetSimdisResCut(BinaryReader br)
    {
      return new SimdisResCut(br);
    }
    #endregion

    #region Helper Methods
    private SimdisResCut(BinaryReader br)
    {
      // Tell CSLA that this is a child object.
      this.MarkAsChild();
      // Skip past the object type.
      EZChromBinaryUtilities.ReadString(br);
      // Read and check the object version.
      uint objectVersion = br.ReadUInt32();
      if (objectVersion != 1)
        throw new Exception("Invalid SimdisResCut object version.");
      LoadProperty<int>(IDProperty, br.ReadInt32());
      LoadProperty<double>(RetentionTimeProperty, br.ReadDouble());
      LoadProperty<double>(BoilingPointProperty, br.ReadDouble());
      LoadProperty<double>(VolumeProperty, br.ReadDouble());
      MarkOld();
    }
    #endregion
  }
}
