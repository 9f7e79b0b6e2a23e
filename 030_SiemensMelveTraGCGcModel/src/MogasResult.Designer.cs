using System;
using System.Xml.Linq;
using System.IO;
using System.Data.SqlClient;
using Csla;
using GO=Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
  public class MogasResult : GO.GcBusinessBase<MogasResult>
    {
    #region Property registrations
    private static PropertyInfo<int> RvpIDProperty = RegisterProperty<int>(new PropertyInfo<int>("RvpID", "RvpID", 0));
    private static PropertyInfo<int> VL4IDProperty = RegisterProperty<int>(new PropertyInfo<int>("VL4ID", "VL4ID", 0));
    private static PropertyInfo<int> VL20IDProperty = RegisterProperty<int>(new PropertyInfo<int>("VL20ID", "VL20ID", 0));
    private static PropertyInfo<int> VL45IDProperty = RegisterProperty<int>(new PropertyInfo<int>("VL45ID", "VL45ID", 0));
    private static PropertyInfo<int> VL20LIDProperty = RegisterProperty<int>(new PropertyInfo<int>("VL20LID", "VL20LID", 0));
    private static PropertyInfo<double> RvpProperty = RegisterProperty<double>(new PropertyInfo<double>("Rvp", "Rvp", 0d));
    private static PropertyInfo<double> VL4Property = RegisterProperty<double>(new PropertyInfo<double>("VL4", "VL4", 0d));
    private static PropertyInfo<double> VL20Property = RegisterProperty<double>(new PropertyInfo<double>("VL20", "VL20", 0d));
    private static PropertyInfo<double> VL45Property = RegisterProperty<double>(new PropertyInfo<double>("VL45", "VL45", 0d));
    private static PropertyInfo<double> VL20LProperty = RegisterProperty<double>(new PropertyInfo<double>("VL20L", "VL20L", 0d));
    private static PropertyInfo<string> RvpNameProperty = RegisterProperty<string>(new PropertyInfo<string>("RvpName", "RvpName", string.Empty));
    private static PropertyInfo<string> VL4NameProperty = RegisterProperty<string>(new PropertyInfo<string>("VL4Name", "VL4Name", string.Empty));
    private static PropertyInfo<string> VL20NameProperty = RegisterProperty<string>(new PropertyInfo<string>("VL20Name", "VL20Name", string.Empty));
    private static PropertyInfo<string> VL45NameProperty = RegisterProperty<string>(new PropertyInfo<string>("VL45Name", "VL45Name", string.Empty));
    private static PropertyInfo<string> VL20LNameProperty = RegisterProperty<string>(new PropertyInfo<string>("VL20LName", "VL20LName", string.Empty));
    private static PropertyInfo<SimdisResCutArray> ArcoProperty = RegisterProperty<SimdisResCutArray>(new PropertyInfo<SimdisResCutArray>("Arco", "Arco", null));
    private static PropertyInfo<SimdisResCutArray> ExxonProperty = RegisterProperty<SimdisResCutArray>(new PropertyInfo<SimdisResCutArray>("Exxon", "Exxon", null));
    private static PropertyInfo<SimdisResCutArray> ExxonCutResProperty = RegisterProperty<SimdisResCutArray>(new PropertyInfo<SimdisResCutArray>("ExxonCutRes", "ExxonCutRes", null));
    private static PropertyInfo<ReidVaporArray> ReidVaporArrayProperty = RegisterProperty<ReidVaporArray>(new PropertyInfo<ReidVaporArray>("ReidVaporArray", "ReidVaporArray", null));
    #endregion
    #region Properties
    public int RvpID
    {
      get { return GetProperty<int>(RvpIDProperty); }
      set { SetProperty<int>(RvpIDProperty, value); }
    }
    public int VL4ID
    {
      get { return GetProperty<int>(VL4IDProperty); }
      set { SetProperty<int>(VL4IDProperty, value); }
    }
    public int VL20ID
    {
      get { return GetProperty<int>(VL20IDProperty); }
      set { SetProperty<int>(VL20IDProperty, value); }
    }
    public int VL45ID
    {
      get { return GetProperty<int>(VL45IDProperty); }
      set { SetProperty<int>(VL45IDProperty, value); }
    }
    public int VL20LID
    {
      get { return GetProperty<int>(VL20LIDProperty); }
      set { SetProperty<int>(VL20LIDProperty, value); }
    }
    public double Rvp
    {
      get { return GetProperty<double>(RvpProperty); }
      set { SetProperty<double>(RvpProperty, value); }
    }
    public double VL4
    {
      get { return GetProperty<double>(VL4Property); }
      set { SetProperty<double>(VL4Property, value); }
    }
    public double VL20
    {
      get { return GetProperty<double>(VL20Property); }
      set { SetProperty<double>(VL20Property, value); }
    }
    public double VL45
    {
      get { return GetProperty<double>(VL45Property); }
      set { SetProperty<double>(VL45Property, value); }
    }
    public double VL20L
    {
      get { return GetProperty<double>(VL20LProperty); }
      set { SetProperty<double>(VL20LProperty, value); }
    }
    public string RvpName
    {
      get { return GetProperty<string>(RvpNameProperty); }
      set { SetProperty<string>(RvpNameProperty, value); }
    }
    public string VL4Name
    {
      get { return GetProperty<string>(VL4NameProperty); }
      set { SetProperty<string>(VL4NameProperty, value); }
    }
    public string VL20Name
    {
      get { return GetProperty<string>(VL20NameProperty); }
      set { SetProperty<string>(VL20NameProperty, value); }
    }
    public string VL45Name
    {
      get { return GetProperty<string>(VL45NameProperty); }
      set { SetProperty<string>(VL45NameProperty, value); }
    }
    public string VL20LName
    {
      get { return GetProperty<string>(VL20LNameProperty); }
      set { SetProperty<string>(VL20LNameProperty, value); }
    }
    public SimdisResCutArray Arco
    {
      get
      {
        if(!FieldExistsAndIsNotNull(ArcoProperty))
        {
          LoadProperty<SimdisResCutArray>(ArcoProperty, SimdisResCutArray.NewSimdisResCutArray());
        }
        return GetProperty<SimdisResCutArray>(ArcoProperty);
      }
    }
    public SimdisResCutArray Exxon
    {
      get
      {
        if(!FieldExistsAndIsNotNull(ExxonProperty))
        {
          LoadProperty<SimdisResCutArray>(ExxonProperty, SimdisResCutArray.NewSimdisResCutArray());
        }
        return GetProperty<SimdisResCutArray>(ExxonProperty);
      }
    }
    public SimdisResCutArray ExxonCutRes
    {
      get
      {
        if(!FieldExistsAndIsNotNull(ExxonCutResProperty))
        {
          LoadProperty<SimdisResCutArray>(ExxonCutResProperty, SimdisResCutArray.NewSimdisResCutArray());
        }
        return GetProperty<SimdisResCutArray>(ExxonCutResProperty);
      }
    }
    public ReidVaporArray ReidVaporArray
    {
      get
      {
        if(!FieldExistsAndIsNotNull(ReidVaporArrayProperty))
        {
          LoadProperty<ReidVaporArray>(ReidVaporArrayProperty, GcModel.ReidVaporArray.NewReidVaporArray());
        }
        return GetProperty<ReidVaporArray>(ReidVaporArrayProperty);
      }
    }
    #endregion
    #region Binary import and export
    internal void WriteBinary(BinaryWriter bw)
    {
      EZChromBinaryUtilities.WriteString(bw, "[CMogasResult]");
      uint objectVersion = 1;
      bw.Write(objectVersion);
      bw.Write(this.RvpID);
      bw.Write(this.VL4ID);
      bw.Write(this.VL20ID);
      bw.Write(this.VL45ID);
      bw.Write(this.VL20LID);
      bw.Write(this.Rvp);
      bw.Write(this.VL4);
      bw.Write(this.VL20);
      bw.Write(this.VL45);
      bw.Write(this.VL20L);
      EZChromBinaryUtilities.WriteString(bw, this.RvpName);
      EZChromBinaryUtilities.WriteString(bw, this.VL4Name);
      EZChromBinaryUtilities.WriteString(bw, this.VL20Name);
      EZChromBinaryUtilities.WriteString(bw, this.VL45Name);
      EZChromBinaryUtilities.WriteString(bw, this.VL20LName);
      Arco.WriteBinary(bw);
      Exxon.WriteBinary(bw);
      ExxonCutRes.WriteBinary(bw);
      this.ReidVaporArray.WriteBinary(bw);
    }
    #endregion
    #region XML creation and parsing
    internal void WriteXml(XElement parent)
    {
      uint objectVersion = 1;
      XElement objectNode =
        new XElement("MogasResult",
          new XAttribute("ObjectVersion", objectVersion),
          new XAttribute("RvpID", this.RvpID),
          new XAttribute("VL4ID", this.VL4ID),
          new XAttribute("VL20ID", this.VL20ID),
          new XAttribute("VL45ID", this.VL45ID),
          new XAttribute("VL20LID", this.VL20LID),
          new XAttribute("Rvp", this.Rvp),
          new XAttribute("VL4", this.VL4),
          new XAttribute("VL20", this.VL20),
          new XAttribute("VL45", this.VL45),
          new XAttribute("VL20L", this.VL20L),
          new XAttribute("RvpName", this.RvpName),
          new XAttribute("VL4Name", this.VL4Name),
          new XAttribute("VL20Name", this.VL20Name),
          new XAttribute("VL45Name", this.VL45Name),
          new XAttribute("VL20LName", this.VL20LName)
          );
      Arco.WriteXml(objectNode, "Arco");
      Exxon.WriteXml(objectNode, "Exxon");
      ExxonCutRes.WriteXml(objectNode, "ExxonCutRes");
      this.ReidVaporArray.WriteXml(objectNode);
      parent.Add(objectNode);
    }
    #endregion

    #region Constructors
    internal static MogasResult GetMogasResult(BinaryReader br)
    {
      return new MogasResult(br);
    }
    #endregion

    #region Helper Methods
    private MogasResult(BinaryReader br)
    {
      // Tell CSLA that this is a child object.
      this.MarkAsChild();
      // Skip past the object type.
      EZChromBinaryUtilities.ReadString(br);
      // Read and check the object version.
      uint objectVersion = br.ReadUInt32();
      if (objectVersion != 1)
        throw new Exception("Invalid MogasResult object version.");
      LoadProperty<int>(RvpIDProperty, br.ReadInt32());
      LoadProperty<int>(VL4IDProperty, br.ReadInt32());
      LoadProperty<int>(VL20IDProperty, br.ReadInt32());
      LoadProperty<int>(VL45IDProperty, br.ReadInt32());
      LoadProperty<int>(VL20LIDProperty, br.ReadInt32());
      LoadProperty<double>(RvpProperty, br.ReadDouble());
      LoadProperty<double>(VL4Property, br.ReadDouble());
      LoadProperty<double>(VL20Property, br.ReadDouble());
      LoadProperty<double>(VL45Property, br.ReadDouble());
      LoadProperty<double>(VL20LProperty, br.ReadDouble());
      LoadProperty<string>(RvpNameProperty, EZChromBinaryUtilities.ReadString(br));
      LoadProperty<string>(VL4NameProperty, EZChromBinaryUtilities.ReadString(br));
      LoadProperty<string>(VL20NameProperty, EZChromBinaryUtilities.ReadString(br));
      LoadProperty<string>(VL45NameProperty, EZChromBinaryUtilities.ReadString(br));
      LoadProperty<string>(VL20LNameProperty, EZChromBinaryUtilities.ReadString(br));
      LoadProperty<SimdisResCutArray>(ArcoProperty, SimdisResCutArray.GetSimdisResCutArray(br));
      LoadProperty<SimdisResCutArray>(ExxonProperty, SimdisResCutArray.GetSimdisResCutArray(br));
      LoadProperty<SimdisResCutArray>(ExxonCutResProperty, SimdisResCutArray.GetSimdisResCutArray(br));
      LoadProperty<ReidVaporArray>(ReidVaporArrayProperty, GcModel.ReidVaporArray.GetReidVaporArray(br));
      MarkOld();
    }
    #endregion
  }
}
