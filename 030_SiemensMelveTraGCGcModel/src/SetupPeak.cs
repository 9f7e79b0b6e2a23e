/*
 * Represents one named peak that can be switched on or off in a setup peak list; SimDisPeakBase
 * supplies Enabled, ID and Name, and this class adds persistence and construction. WriteBinary
 * writes a tag, version 1, the enabled flag as an int, the ID and the name, and the binary
 * constructor reads the same sequence back.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Csla;
using Csla.Validation;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.GcModel.SimDisObjectBase;


namespace Siemens.MelveTra.GC.GcModel
{
  [Serializable]
  public class SetupPeak : SimDisPeakBase<SetupPeak>
  {

    #region File I/O
    internal void WriteBinary(BinaryWriter bw)
    {
      EZChromBinaryUtilities.WriteString(bw, "[CSetupPeak]");
      uint version = 1;
      bw.Write(version);
      bw.Write(Enabled ? 1 : 0);
      bw.Write(ID);
      EZChromBinaryUtilities.WriteString(bw, Name);
    }

    internal void WriteXml(XElement parent)
    {
      uint version = 1;

      XElement root = new XElement("SetupPeak",
        new XAttribute("ObjectVersion", version),
        new XAttribute("Enabled", Enabled),
        new XAttribute("ID", ID),
        new XAttribute("Name", Name));
      parent.Add(root);

    }
    #endregion

    #region Public
    public static SetupPeak NewNamedPeak(int id, string name)
    {
      return new SetupPeak(id, name);
    }

    internal static SetupPeak GetSetupPeak(BinaryReader br)
    {
      return new SetupPeak(br);
    }
    #endregion

    // File/DB initialize
    private SetupPeak(BinaryReader br)
    {
      MarkAsChild();

      EZChromBinaryUtilities.ReadString(br); // read object ID
      uint version = br.ReadUInt32();

      // Here any version other than exactly 1 throws.
      if (version != 1)
      {
        throw new Exception("Invalid SetupPeak object version.");
      }

      LoadProperty(SetupPeak.EnabledProperty, br.ReadInt32 () > 0 ? true : false);
      LoadProperty(SetupPeak.IDProperty, br.ReadInt32());
      LoadProperty(SetupPeak.NameProperty, EZChromBinaryUtilities.ReadString(br));

      MarkOld();

    }

    //Constructor for named (well known) setup peaks used for automatically entering initial values for peaks defined in 
    //cTotalArea, cAmountArea, cLVolume
    private SetupPeak(int id, string name)
    {
      MarkAsChild();
      // Values go in through LoadProperty, so rules do not run and the new peak is not marked
      // dirty.
      LoadProperty(IDProperty, id);
      LoadProperty(NameProperty, name);
    }

    public SetupPeak()
    {
      MarkAsChild();
    }
  }

}
