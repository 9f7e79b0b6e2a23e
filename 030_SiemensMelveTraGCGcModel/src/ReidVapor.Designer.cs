using System;
using System.Xml.Linq;
using System.IO;
using System.Data.SqlClient;
using Csla;
using GO=Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
  public class ReidVapor : GO.GcBusinessBase<ReidVapor>
    {
    #region Property registrations
    private static PropertyInfo<int> IDProperty = RegisterProperty<int>(new PropertyInfo<int>("ID", "ID", 0));
    private static PropertyInfo<double> RetentionTimeProperty = RegisterProperty<double>(new PropertyInfo<double>("RetentionTime", "RetentionTime", 0d));
    private static PropertyInfo<double> BoilingPointProperty = RegisterProperty<double>(new PropertyInfo<double>("BoilingPoint", "BoilingPoint", 0d));
    private static PropertyInfo<double> VolumeProperty = RegisterProperty<double>(new PropertyInfo<double>("Volume", "Volume", 0d));
    private static PropertyInfo<double> PressureProperty = RegisterProperty<double>(new PropertyInfo<double>("Pressure", "Pressure", 0d));
    private static PropertyInfo<double> AvgTempProperty = RegisterProperty<double>(new PropertyInfo<double>("AvgTemp", "AvgTemp", 0d));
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
    public double Pressure
    {
      get { return GetProperty<double>(PressureProperty); }
      set { SetProperty<double>(PressureProperty, value); }
    }
    public double AvgTemp
    {
      get { return GetProperty<double>(AvgTempProperty); }
      set { SetProperty<double>(AvgTempProperty, value); }
    }
    #endregion
    #region Binary import and export
    internal void WriteBinary(BinaryWriter bw)
    {
      EZChromBinaryUtilities.WriteString(bw, "[CReidVapor]");
      uint objectVersion = 1;
      bw.Write(objectVersion);
      bw.Write(this.ID);
      bw.Write(this.RetentionTime);
      bw.Write(this.BoilingPoint);
      bw.Write(this.Volume);
      bw.Write(this.Pressure);
      bw.Write(this.AvgTemp);
    }
    #endregion
    #region XML creation and parsing
    internal void WriteXml(XElement parent)
    {
      uint objectVersion = 1;
      XElement objectNode =
        new XElement("ReidVapor",
          new XAttribute("ObjectVersion", objectVersion),
          new XAttribute("ID", this.ID),
          new XAttribute("RetentionTime", this.RetentionTime),
          new XAttribute("BoilingPoint", this.BoilingPoint),
          new XAttribute("Volume", this.Volume),
          new XAttribute("Pressure", this.Pressure),
          new XAttribute("AvgTemp", this.AvgTemp)
          );
      parent.Add(objectNode);
    }
    #endregion

    #region Constructors
    internal static ReidVapor GetReidVapor(BinaryReader br)
    {
      return new ReidVapor(br);
    }
    #endregion

    #region Helper Methods
    private ReidVapor(BinaryReader br)
    {
      // Tell CSLA that this is a child object.
      this.MarkAsChild();
      // Skip past the object type.
      EZChromBinaryUtilities.ReadString(br);
      // Read and check the object version.
      uint objectVersion = br.ReadUInt32();
      if (objectVersion != 1)
        throw new Exception("Invalid ReidVapor object version.");
      LoadProperty<int>(IDProperty, br.ReadInt32());
      LoadProperty<double>(RetentionTimeProperty, br.ReadDouble());
      LoadProperty<double>(BoilingPointProperty, br.ReadDouble());
      LoadProperty<double>(VolumeProperty, br.ReadDouble());
      LoadProperty<double>(PressureProperty, br.ReadDouble());
      LoadProperty<double>(AvgTempProperty, br.ReadDouble());
      MarkOld();
    }
    #endregion
  }
}
