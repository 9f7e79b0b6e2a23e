/*
 * Keeps four result settings named VL4, VL20, VL45 and VL20L, each with a calculate flag, a result
 * id and a display name, as a CSLA child object. Setting a flag re-runs all of this object's
 * rules. Setting an id asks a SimDisSetup parent to recheck the id rule across all its SimDis
 * objects, since one changed id can make or clear a duplicate in a sibling. Each id rule can only
 * fail while its flag is on, and it leaves the duplicate decision to the parent. The settings are
 * written and read in one fixed binary order and can also be written as XML.
 */
using System;
using Csla;
using Csla.Validation;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Common;
using System.IO;
using System.Xml.Linq;

namespace Siemens.MelveTra.GC.GcModel
{
  [Serializable]
  public class VaporLiquidMethod :GcBusinessBase<VaporLiquidMethod>
  {
    /// <summary>
    /// CheckRules after the set re-evaluates every rule. Switching the flag decides whether the VL4
    /// id rule can fail at all.
    /// </summary>
    public bool VL4Calc
    {
      get
      {
        return GetProperty(VL4CalcProperty);
      }
      set
      {
        SetProperty(VL4CalcProperty, value);
        this.CheckRules();
      }
    }

    /// <summary>
    /// Same pattern as VL4Calc. This is the only flag whose default is true.
    /// </summary>
    public bool VL20Calc
    {
      get
      {
        return GetProperty(VL20CalcProperty);
      }
      set
      {
        SetProperty(VL20CalcProperty, value);
        this.CheckRules();
      }
    }

    /// <summary>
    /// Same pattern as VL4Calc, tied to the VL45 id rule.
    /// </summary>
    public bool VL45Calc
    {
      get
      {
        return GetProperty(VL45CalcProperty);
      }
      set
      {
        SetProperty(VL45CalcProperty, value);
        this.CheckRules();
      }
    }

    /// <summary>
    /// Same pattern as VL4Calc, tied to the VL20L id rule.
    /// </summary>
    public bool VL20LCalc
    {
      get
      {
        return GetProperty(VL20LCalcProperty);
      }
      set
      {
        SetProperty(VL20LCalcProperty, value);
        this.CheckRules();
      }
    }
    /// <summary>
    /// The recheck runs over the whole parent SimDisSetup, so a sibling that clashed with the old
    /// or new value updates its broken state too. Without a SimDisSetup parent, only the value is
    /// stored.
    /// </summary>
    public int VL4ID
    {
      get { return GetProperty(VL4IDProperty); }
      set 
      { 
        SetProperty(VL4IDProperty, value);

        SimDisSetup simDisSetup = base.Parent as SimDisSetup;
        if (simDisSetup != null)
          simDisSetup.CheckIdRuleOfAllSimDisObjects(null, VL4IDProperty.Name);
      }
    }

    /// <summary>
    /// Same parent-wide recheck as VL4ID, keyed by the VL20ID property name.
    /// </summary>
    public int VL20ID
    {
      get { return GetProperty(VL20IDProperty); }
      set
      {
        SetProperty(VL20IDProperty, value);

        SimDisSetup simDisSetup = base.Parent as SimDisSetup;
        if (simDisSetup != null)
          simDisSetup.CheckIdRuleOfAllSimDisObjects(null, VL20IDProperty.Name);
      }
    }

    /// <summary>
    /// Same parent-wide recheck as VL4ID, keyed by the VL45ID property name.
    /// </summary>
    public int VL45ID
    {
      get { return GetProperty(VL45IDProperty); }
      set 
      {
        SetProperty(VL45IDProperty, value);

        SimDisSetup simDisSetup = base.Parent as SimDisSetup;
        if (simDisSetup != null)
          simDisSetup.CheckIdRuleOfAllSimDisObjects(null, VL45IDProperty.Name);
      }
    }

    /// <summary>
    /// Same parent-wide recheck as VL4ID, keyed by the VL20LID property name.
    /// </summary>
    public int VL20LID
    {
      get { return GetProperty(VL20LIDProperty); }
      set 
      {
        SetProperty(VL20LIDProperty, value);

        SimDisSetup simDisSetup = base.Parent as SimDisSetup;
        if (simDisSetup != null)
          simDisSetup.CheckIdRuleOfAllSimDisObjects(null, VL20LIDProperty.Name);
      }
    }


    /// <summary>
    /// Display names have no rule and are stored as given. Their defaults come from the property
    /// registrations at the end of the class.
    /// </summary>
    public string VL4Name
    {
      get { return GetProperty(VL4NameProperty); }
      set { SetProperty(VL4NameProperty, value); }
    }

    public string VL20Name
    {
      get { return GetProperty(VL20NameProperty); }
      set { SetProperty(VL20NameProperty, value); }
    }

    public string VL45Name
    {
      get { return GetProperty(VL45NameProperty); }
      set { SetProperty(VL45NameProperty, value); }
    }

    public string VL20LName
    {
      get { return GetProperty(VL20LNameProperty); }
      set { SetProperty(VL20LNameProperty, value); }
    }

    /// <summary>
    /// Field order: header string, uint version 1, the four flags as ints, the four ids, then the
    /// four names. The BinaryReader constructor reads back in exactly this order, so any change
    /// must be made in both places.
    /// </summary>
    internal void WriteBinary(BinaryWriter bw)
    {
      EZChromBinaryUtilities.WriteString(bw, "[CVaporLiquidMethod]");
      uint objectVersion = 1;
      bw.Write(objectVersion);
      bw.Write(this.VL4Calc ? 1 : 0);
      bw.Write(this.VL20Calc ? 1 : 0);
      bw.Write(this.VL45Calc ? 1 : 0);
      bw.Write(this.VL20LCalc ? 1 : 0);
      bw.Write(this.VL4ID);
      bw.Write(this.VL20ID);
      bw.Write(this.VL45ID);
      bw.Write(this.VL20LID);
      EZChromBinaryUtilities.WriteString(bw, this.VL4Name);
      EZChromBinaryUtilities.WriteString(bw, this.VL20Name);
      EZChromBinaryUtilities.WriteString(bw, this.VL45Name);
      EZChromBinaryUtilities.WriteString(bw, this.VL20LName);
    }

    /// <summary>
    /// The attributes carry the same values as the binary record, under names that match the
    /// properties, with the object version written as 1.
    /// </summary>
    internal void WriteXml(XElement parent)
    {
      uint binaryObjectVersion = 1;
      XElement bo = new XElement("VaporLiquidMethod",
              new XAttribute("ObjectVersion", binaryObjectVersion),
              new XAttribute("VL4Calc", this.VL4Calc),
              new XAttribute("VL20Calc", this.VL20Calc),
              new XAttribute("VL45Calc", this.VL45Calc),
              new XAttribute("VL20LCalc", this.VL20LCalc),
              new XAttribute("VL4ID", this.VL4ID),
              new XAttribute("VL20ID", this.VL20ID),
              new XAttribute("VL45ID", this.VL45ID),
              new XAttribute("VL20LID", this.VL20LID),
              new XAttribute("VL4Name", this.VL4Name),
              new XAttribute("VL20Name", this.VL20Name),
              new XAttribute("VL45Name", this.VL45Name),
              new XAttribute("VL20LName", this.VL20LName)
              );
      parent.Add(bo);
    }

    /// <summary>
    /// Each id property gets its own rule, but the flags have none. That is why the flag setters
    /// call CheckRules, so the id rules are re-run when a flag changes.
    /// </summary>
    protected override void AddBusinessRules()
    {
      base.ValidationRules.AddRule<VaporLiquidMethod>(NoVL4IDDuplicates, VL4IDProperty);
      base.ValidationRules.AddRule<VaporLiquidMethod>(NoVL20IDDuplicates, VL20IDProperty);
      base.ValidationRules.AddRule<VaporLiquidMethod>(NoVL45IDDuplicates, VL45IDProperty);
      base.ValidationRules.AddRule<VaporLiquidMethod>(NoVL20LIDDuplicates, VL20LIDProperty);
    }

    /// <summary>
    /// Passes when VL4Calc is off or there is no parent. Otherwise the parent's
    /// ValidateSimDisObjectId judges the VL4 id. If it returns false, the rule breaks with the
    /// duplicate message. The parent is cast directly, so any parent is taken to be a SimDisSetup.
    /// </summary>
    private static bool NoVL4IDDuplicates(VaporLiquidMethod vlm, RuleArgs e)
    {
      //This means that this VL method is activated. If it is not activated then its id (even if it is duplicate) cannot have side-effect, might as well ignore it.
      bool result = true;
      bool vl4Calc = vlm.ReadProperty(VL4CalcProperty);
      if (vl4Calc)
      {
        SimDisSetup simDisSetup = (SimDisSetup)vlm.Parent;
        if (simDisSetup != null && !simDisSetup.ValidateSimDisObjectId(vlm.ReadProperty(VL4IDProperty), null, e.PropertyName))
        {
          e.Description = string.Format("Duplicate SimDis result IDs found");
          result = false;
        }
      }
      return result;
    }

    /// <summary>
    /// Same test as NoVL4IDDuplicates, applied to the VL20Calc flag and VL20 id.
    /// </summary>
    private static bool NoVL20IDDuplicates(VaporLiquidMethod vlm, RuleArgs e)
    {
      //This means that this VL method is activated. If it is not activated then its id (even if it is duplicate) cannot have side-effect, might as well ignore it.
      bool result = true;
      bool vl20Calc = vlm.ReadProperty(VL20CalcProperty);

      if (vl20Calc)
      {
        SimDisSetup simDisSetup = (SimDisSetup)vlm.Parent;
        if (simDisSetup != null && !simDisSetup.ValidateSimDisObjectId(vlm.ReadProperty(VL20IDProperty), null, e.PropertyName))
        {
          e.Description = string.Format("Duplicate SimDis result IDs found");
          result = false;
        }
      }
      return result;
    }

    /// <summary>
    /// Same test as NoVL4IDDuplicates, applied to the VL45Calc flag and VL45 id.
    /// </summary>
    private static bool NoVL45IDDuplicates(VaporLiquidMethod vlm, RuleArgs e)
    {
      //This means that this VL method is activated. If it is not activated then its id (even if it is duplicate) cannot have side-effect, might as well ignore it.
      bool result = true;
      bool vl45Calc = vlm.ReadProperty(VL45CalcProperty);

      if (vl45Calc)
      {
        SimDisSetup simDisSetup = (SimDisSetup)vlm.Parent;
        if (simDisSetup != null && !simDisSetup.ValidateSimDisObjectId(vlm.ReadProperty(VL45IDProperty), null, e.PropertyName))
        {
          e.Description = string.Format("Duplicate SimDis result IDs found");
          result = false;
        }
      }

      return result;
    }

    /// <summary>
    /// Same test as NoVL4IDDuplicates, applied to the VL20LCalc flag and VL20L id.
    /// </summary>
    private static bool NoVL20LIDDuplicates(VaporLiquidMethod vlm, RuleArgs e)
    {
      //This means that this VL method is activated. If it is not activated then its id (even if it is duplicate) cannot have side-effect, might as well ignore it.
      bool result = true;
      bool vl20LCalc = vlm.ReadProperty(VL20LCalcProperty);

      if (vl20LCalc)
      {
        SimDisSetup simDisSetup = (SimDisSetup)vlm.Parent;
        if (simDisSetup != null && !simDisSetup.ValidateSimDisObjectId(vlm.ReadProperty(VL20LIDProperty), null, e.PropertyName))
        {
          e.Description = string.Format("Duplicate SimDis result IDs found");
          result = false;
        }
      }
      return result;
    }

    /// <summary>
    /// These defaults hold for objects from the parameterless constructor, so a new object starts
    /// with only VL20 calculation switched on.
    /// </summary>
    private static PropertyInfo<bool> VL4CalcProperty = RegisterProperty<bool>(new PropertyInfo<bool>("VL4Calc", "VL4Calc", false));
    private static PropertyInfo<bool> VL20CalcProperty = RegisterProperty<bool>(new PropertyInfo<bool>("VL20Calc", "VL20Calc", true));
    private static PropertyInfo<bool> VL45CalcProperty = RegisterProperty<bool>(new PropertyInfo<bool>("VL45Calc", "VL45Calc", false));
    private static PropertyInfo<bool> VL20LCalcProperty = RegisterProperty<bool>(new PropertyInfo<bool>("VL20LCalc", "VL20LCalc", false));

    /// <summary>
    /// The default ids run from 601 to 604, so a new object starts with four distinct ids and no
    /// duplicates among its own settings.
    /// </summary>
    private static PropertyInfo<int> VL4IDProperty = RegisterProperty<int>(new PropertyInfo<int>("VL4ID", "VL4ID", 601));
    private static PropertyInfo<int> VL20IDProperty = RegisterProperty<int>(new PropertyInfo<int>("VL20ID", "VL20ID", 602));
    private static PropertyInfo<int> VL45IDProperty = RegisterProperty<int>(new PropertyInfo<int>("VL45ID", "VL45ID", 603));
    private static PropertyInfo<int> VL20LIDProperty = RegisterProperty<int>(new PropertyInfo<int>("VL20LID", "VL20LID", 604));

    private static PropertyInfo<string> VL4NameProperty = RegisterProperty<string>(new PropertyInfo<string>("VL4Name", "VL4Name", "V/L4"));
    private static PropertyInfo<string> VL20NameProperty = RegisterProperty<string>(new PropertyInfo<string>("VL20Name", "VL20Name", "V/L20"));
    private static PropertyInfo<string> VL45NameProperty = RegisterProperty<string>(new PropertyInfo<string>("VL45Name", "VL45Name", "V/L45"));
    private static PropertyInfo<string> VL20LNameProperty = RegisterProperty<string>(new PropertyInfo<string>("VL20LName", "VL20LName", "V/L20 (Linear Eq.)"));

    internal static VaporLiquidMethod NewVaporLiquidMethod()
    {
      return new VaporLiquidMethod();
    }

    internal static VaporLiquidMethod GetVaporLiquidMethod(BinaryReader br)
    {
      return new VaporLiquidMethod(br);
    }

    /// <summary>
    /// Reads the layout WriteBinary produces. The header string is skipped unchecked, and any
    /// object version other than 1 throws before a property is loaded.
    /// </summary>
    private VaporLiquidMethod (BinaryReader br)
    {
      MarkAsChild();

      EZChromBinaryUtilities.ReadString(br);
      uint objectVersion = br.ReadUInt32();
      if (objectVersion != 1)
      {
        throw new Exception("Invalid VaporLiquidMethod object version.");
      }

      // LoadProperty bypasses the setters, so neither CheckRules nor the parent's id recheck runs
      // while loading. Any positive int reads as true.
      this.LoadProperty(VL4CalcProperty, br.ReadInt32() > 0 ? true : false);
      this.LoadProperty(VL20CalcProperty, br.ReadInt32() > 0 ? true : false);
      this.LoadProperty(VL45CalcProperty, br.ReadInt32() > 0 ? true : false);
      this.LoadProperty(VL20LCalcProperty, br.ReadInt32() > 0 ? true : false);
      this.LoadProperty(VL4IDProperty, br.ReadInt32());
      this.LoadProperty(VL20IDProperty, br.ReadInt32());
      this.LoadProperty(VL45IDProperty, br.ReadInt32());
      this.LoadProperty(VL20LIDProperty, br.ReadInt32());
      this.LoadProperty(VL4NameProperty, EZChromBinaryUtilities.ReadString(br));
      this.LoadProperty(VL20NameProperty, EZChromBinaryUtilities.ReadString(br));
      this.LoadProperty(VL45NameProperty, EZChromBinaryUtilities.ReadString(br));
      this.LoadProperty(VL20LNameProperty, EZChromBinaryUtilities.ReadString(br));

      // Flags the loaded object as existing and unchanged once every field has been read.
      MarkOld();
    }

    /// <summary>
    /// Keeps all registration defaults and is only marked as a child. Unlike the binary path it is
    /// never marked old, so it stays new.
    /// </summary>
    private VaporLiquidMethod()
    {
      MarkAsChild();
    }
  }
}
