/*
 * One lab calibration point that pairs a percent-off value with a boiling point, carrying the
 * inherited enabled flag and ID, with binary and XML writers, a binary loader and validation
 * rules. New points come from NewLabCalib and stored ones from GetLabCalib. Both are marked as
 * children of a containing list, but only the loaded one is marked old. The binary reader must
 * consume the fields in exactly the order WriteBinary emits them.
 */
using System;
using Csla;
using Csla.Core;
using Csla.Validation;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.GcModel.SimDisObjectBase;
using System.IO;
using System.Xml.Linq;

namespace Siemens.MelveTra.GC.GcModel
{
  [Serializable]
  public partial class LabCalib : SimDisObjectBase<LabCalib>
  {
    #region Property Definitions

    private static PropertyInfo<double> PercentOffProperty =
      RegisterProperty<double>(new PropertyInfo<double>("PercentOff", "PercentOff", 0));

    public double PercentOff
    {
      get { return GetProperty<double>(PercentOffProperty); }
      set { SetProperty<double>(PercentOffProperty, value); }
    }

    private static PropertyInfo<double> BoilingPointProperty =
      RegisterProperty<double>(new PropertyInfo<double>("BoilingPoint", "BoilingPoint", 0));

    public double BoilingPoint
    {
      get { return GetProperty<double>(BoilingPointProperty); }
      set { SetProperty<double>(BoilingPointProperty, value); }
    }

    #endregion Property Definitions

    #region Internal Methods - Persistence

    internal void WriteBinary(BinaryWriter bw)
    {
      EZChromBinaryUtilities.WriteString(bw, "[CLabCalib]");

      uint objectVersion = 1;

      bw.Write(objectVersion);

      // Enabled is stored as an int of 1 or 0, and the reader treats any positive value as true.
      bw.Write(this.Enabled ? 1 : 0);

      bw.Write(this.ID);

      bw.Write(PercentOff);

      bw.Write(BoilingPoint);
    }

    internal void WriteXml(XElement parent)
    {
      uint objectVersion = 1;

      XElement labCalibElement = new XElement("LabCalib");

      XAttribute objectVersionAttribute = new XAttribute("ObjectVersion", objectVersion);

      labCalibElement.Add(objectVersionAttribute);

      XAttribute enabledAttribute = new XAttribute("Enabled", this.Enabled);

      labCalibElement.Add(enabledAttribute);

      XAttribute idAttribute = new XAttribute("ID", this.ID);

      labCalibElement.Add(idAttribute);

      XAttribute percentOffAttribute = new XAttribute("PercentOff", this.PercentOff);

      labCalibElement.Add(percentOffAttribute);

      XAttribute boilingPointAttribute = new XAttribute("BoilingPoint", this.BoilingPoint);

      labCalibElement.Add(boilingPointAttribute);

      parent.Add(labCalibElement);
    }

    #endregion Internal Methods - Persistence

    #region Internal Methods - Class Factories

    internal static LabCalib NewLabCalib(int id, double percentOff, double boilingPoint)
    {
      return new LabCalib(id, percentOff, boilingPoint);
    }

    #endregion Internal Methods - Class Factories

    #region Internal Methods - Load From Persistence

    internal static LabCalib GetLabCalib(BinaryReader br)
    {
      return new LabCalib(br);
    }

    #endregion Internal Methods - Load From Persistence

    #region Protected Methods

    /// <summary>
    /// Attaches one rule to each property: PercentOffZeroToHundred to PercentOff and
    /// BoilingPointOrder to BoilingPoint.
    /// </summary>
    protected override void AddBusinessRules()
    {
      this.ValidationRules.AddRule<LabCalib>(PercentOffZeroToHundred, PercentOffProperty);

      this.ValidationRules.AddRule<LabCalib>(BoilingPointOrder, BoilingPointProperty);
    }

    #endregion Protected Methods

    #region Private Methods

    /// <summary>
    /// A value is valid only inside the open interval, so 0 and 100 both fail while 50 passes. On
    /// failure the rule sets the message for the broken rule and returns false.
    /// </summary>
    private static bool PercentOffZeroToHundred(LabCalib la,
                                                RuleArgs e)
    {
      double percentOff = la.ReadProperty(PercentOffProperty);

      bool isValid = MathEx.DoubleCompare(percentOff, 0.0) > 0 && MathEx.DoubleCompare(percentOff, 100.0) < 0;

      if (!isValid)
      {
        e.Description = "Percent off value must be greater than 0 and less than 100.";
      }

      return isValid;
    }


    #endregion Private Methods

    #region Private Constructors

    private LabCalib(BinaryReader br)
    {
      this.MarkAsChild();

      // Read headers
      string classDescriptor = EZChromBinaryUtilities.ReadString(br);

      // The version must be 1; any other value throws before a single property is loaded.
      uint objectVersion = br.ReadUInt32();

      if (objectVersion != 1)
      {
        throw new Exception("Invalid LabCalib object version.");
      }


      // LoadProperty sets values without running rules or marking the object dirty, which suits
      // data read from storage. The fields are read in write order: enabled, ID, percent off, then
      // boiling point.
      this.LoadProperty(EnabledProperty, br.ReadInt32() > 0);

      this.LoadProperty(IDProperty, br.ReadInt32());

      this.LoadProperty(PercentOffProperty, br.ReadDouble());

      this.LoadProperty(BoilingPointProperty, br.ReadDouble());

      // MarkOld flags the loaded point as existing and unchanged, whereas points from the other
      // constructors stay new.
      this.MarkOld();
    }

    /// <summary>
    /// Creates an unsaved point. Enabled keeps its default because only the ID and the two values
    /// are loaded.
    /// </summary>
    private LabCalib(int id, double percentOff, double boilingPoint)
    {
      this.MarkAsChild();

      this.LoadProperty(IDProperty, id);

      this.LoadProperty(PercentOffProperty, percentOff);

      this.LoadProperty(BoilingPointProperty, boilingPoint);
    }

    private LabCalib(int id)
    {
      this.MarkAsChild();

      LoadProperty(IDProperty, id);
    }

    /// <summary>
    /// This public parameterless constructor satisfies the new() constraint that
    /// SimDisObjectListBase places on its item type.
    /// </summary>
    public LabCalib()
    {
      this.MarkAsChild();
    }

    #endregion Private Constructors
  }
}
