/*
 * Holds one detector's smoothing setup as a CSLA child object: an enable flag, a detector id and a
 * smooth item list that is created on first use. An array is either built blank for a detector or
 * read from a binary blob. It can be written back in the same binary layout or as an XML element,
 * and each item appends its own data. Detector lookups walk up the parent chain to a
 * GcApplication, so they only succeed once the object sits under one. Changes to Enabled or to the
 * item list raise change notifications for the two derived counts.
 */
using System;
using System.Linq;
using System.ComponentModel;
using Csla;
using Csla.Core;
using Csla.Validation;
using System.IO;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.DbAccess;
using Common;
using Siemens.MelveTra.GC.CommonUtilities;
using System.Xml.Linq;

namespace Siemens.MelveTra.GC.GcModel
{
  [Serializable]
  public class SmoothArray :GcBusinessBase<SmoothArray>
  {
    /// <summary>
    /// Defaults to false. The binary writer stores it as an int 1 or 0, and the reader treats any
    /// positive int as true.
    /// </summary>
    private static PropertyInfo<bool> EnabledProperty = RegisterProperty<bool>(new PropertyInfo<bool>("Enabled", "Enabled", false));
    public bool Enabled
    {
      get { return GetProperty(EnabledProperty); }
      set { SetProperty(EnabledProperty, value); }
    }
  
    /// <summary>
    /// Stays at -1 until a constructor loads a real detector id.
    /// </summary>
    private static PropertyInfo<int> DetectorIdProperty = RegisterProperty<int>(new PropertyInfo<int>("DetectorId", "DetectorId", -1));
    public int DetectorId
    {
      get { return GetProperty(DetectorIdProperty); }
      set { SetProperty(DetectorIdProperty, value); }
    }

    /// <summary>
    /// Finds the detector whose Id matches DetectorId in the ancestor application's DetectorList.
    /// Returns null when there is no GcApplication ancestor or no id matches.
    /// </summary>
    public AppDetector Detector
    {
      get
      {
        AppDetector appDetector = null;

        var appPE = ((IChild)this).GetAncestor(typeof(GcApplication));

        GcApplication application = appPE as GcApplication;

        if (application != null)
          appDetector = application.DetectorList.FirstOrDefault(p => p.Id == DetectorId);
        return appDetector;
      }

    }

    /// <summary>
    /// Uses the same lookup as Detector, but returns the text "---" instead of null when the
    /// application or the detector is missing.
    /// </summary>
    [Obsolete("DetectorName property is deprecated, please use Detector property to get its name instead.")]
    public string DetectorName
    {
      get
      {
        var appPE = ((IChild)this).GetAncestor(typeof (GcApplication));

        GcApplication application = appPE as GcApplication;

        if (application != null)
        {
          var appDetector = application.DetectorList.FirstOrDefault(p => p.Id == DetectorId);
          if (appDetector != null)
            return appDetector.Name;
        }
        return "---";
      }
    }

    /// <summary>
    /// Fixed at true, so binary output always writes 1 here and XML output always writes true.
    /// </summary>
    public bool RetainChrom
    {
      get { return true; }
    }

    /// <summary>
    /// Registered with a null default so that the getter below can tell the list has not been
    /// created yet.
    /// </summary>
    private static PropertyInfo<SmoothItemList> SmoothItemListProperty = RegisterProperty<SmoothItemList>(new PropertyInfo<SmoothItemList>("SmoothItemList", "SmoothItemList", (SmoothItemList)null));
    public SmoothItemList SmoothItemList
    {
      get
      {
        // The list is created on first access and stored with LoadProperty, which does not mark
        // this object dirty. Both change handlers are attached once, at creation, so later item
        // edits, additions and removals refresh the counts. The binary constructor adds its items
        // through this getter, so the list is already hooked when they arrive.
        if (!this.FieldExistsAndIsNotNull(SmoothItemListProperty))
        {
          var newList = SmoothItemList.NewSmoothItemList();
          LoadProperty(SmoothItemListProperty, newList);

          newList.ChildChanged += new EventHandler<ChildChangedEventArgs>(smoothItemListChanged);
          newList.ListChanged += new ListChangedEventHandler(newList_ListChanged);
        }

        return GetProperty(SmoothItemListProperty);
      }
    }

    /// <summary>
    /// Counts enabled items that are convolution or wavelet. For example, enabled items of one
    /// convolution, one wavelet and one noise calc give 2. A disabled array reports 0 whatever its
    /// items.
    /// </summary>
    public int SmoothItemCount
    {
      get 
      {
        return Enabled ? SmoothItemList.Count(p => p.Enabled && (p.IsConvolution || p.IsWavelet)) : 0;
      }
    }

    /// <summary>
    /// Counts enabled noise-calc items under the same rule: 0 whenever the array itself is
    /// disabled.
    /// </summary>
    public int NoiseCalcCount
    {
      get
      {
        return Enabled ? SmoothItemList.Count(p => p.Enabled && p.IsNoiseCalc) : 0;
      }
    }

    /// <summary>
    /// Only raises notifications. The counts are recomputed by their getters when a listener reads
    /// them.
    /// </summary>
    private void ReevaluateCountProperties()
    {
      OnPropertyChanged("SmoothItemCount");
      OnPropertyChanged("NoiseCalcCount");
    }

    private void newList_ListChanged(object sender, ListChangedEventArgs e)
    {
      ReevaluateCountProperties();
    }

    private void smoothItemListChanged (object sender, ChildChangedEventArgs e)
    {
      ReevaluateCountProperties();
    }

    /// <summary>
    /// Enabled feeds both counts, so a change to it also announces them. The name check keeps the
    /// count notifications, which pass through this override too, from triggering themselves again.
    /// </summary>
    protected override void OnPropertyChanged(string propertyName)
    {
      base.OnPropertyChanged(propertyName);
      
      //Update information fields.
      if (propertyName == EnabledProperty.Name)
      {
        ReevaluateCountProperties();
      }

    }

    /// <summary>
    /// Re-runs only the FromTime and ToTime rules on each item. Other rule results stay as they
    /// were.
    /// </summary>
    internal void CheckFromToTimeRules()
    {
      foreach (SmoothItem smi in this.SmoothItemList)
      {
        smi.CheckRules("FromTime");
        smi.CheckRules("ToTime");
      }
    }

    /// <summary>
    /// Layout: header string, uint object version 1, Enabled as int, DetectorId, RetainChrom as
    /// int, item count, then each item's own record. The BinaryReader constructor reads back in
    /// this order, so both must change together.
    /// </summary>
    internal byte[] ToByteArray(float dbVersion)
    {
      byte[] result = null;

      using (MemoryStream ms = new MemoryStream())
      {
        using (BinaryWriter bw = new BinaryWriter(ms))
        {
          EZChromBinaryUtilities.WriteString(bw, "[CSmoothArray]");
          uint objectVersion = 1;
          bw.Write(objectVersion);
          bw.Write(Enabled ? 1 : 0);
          bw.Write(DetectorId);
          bw.Write(RetainChrom ? 1 : 0);
          bw.Write(SmoothItemList.Count);
          foreach (SmoothItem si in SmoothItemList)
          {
            si.WriteBinary(bw, dbVersion);
          }
        }

        // ToArray is taken after the writer is disposed, so everything written has reached the
        // stream. MemoryStream.ToArray still works on a closed stream.
        result = ms.ToArray();
      }
      return result;
    }

    public void SaveXmlFile(string filePath)
    {
      // Takes the database version from the current analyzer context, so that context must be set
      // before this is called.
      SaveXmlFile(filePath, AnalyzerContext.Analyzer.DbVersion);
    }
    
    public void SaveXmlFile(string filePath, float dbVersion)
    {
      var xml = this.GetXml(dbVersion);
      xml.Save(filePath);
    }

    internal void WriteXml(XElement parent, float dbVersion)
    {
     
      parent.Add(GetXml(dbVersion));
    }

    /// <summary>
    /// Attributes mirror the binary fields, with Size holding the item count. Each item appends its
    /// own child element and is passed dbVersion.
    /// </summary>
    private XElement GetXml(float dbVersion)
    {
     
      XElement bo = new XElement("SmoothArray",
              new XAttribute("ObjectVersion", 1),
              new XAttribute("Enabled", this.Enabled),
              new XAttribute("DetId", this.DetectorId),
              new XAttribute("RetainChrom", this.RetainChrom),
              new XAttribute("Size", this.SmoothItemList.Count));
      foreach (SmoothItem si in SmoothItemList)
      {
        si.WriteXml(bo, dbVersion);
      }

      return bo;
    }

    /// <summary>
    /// Checks the as empty default. Used when modifying methods.
    /// </summary>
    /// <returns>
    /// 	<c>true</c> if is as empty default; otherwise, <c>false</c>.
    /// </returns>
    internal bool IsAsEmptyDefault()
    {
      // True only for a disabled array with no items, which is the state the detector-id
      // constructor leaves behind. RetainChrom is always true, so that term never changes the
      // result.
      if (!Enabled && RetainChrom && SmoothItemList.Count == 0)
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Cleans the item list first, then MarkOld flags this object as existing and not dirty.
    /// </summary>
    public override void MarkAllClean()
    {
      this.SmoothItemList.MarkAllClean();
      this.MarkOld();
    }

    /// <summary>
    /// Runs this object's own rules, then cascades to every item through the list.
    /// </summary>
    public override void CheckRules()
    {
      base.CheckRules();
      this.SmoothItemList.CheckRules();
    }

    internal static SmoothArray NewSmoothArray(int detId)
    {
      return new SmoothArray(detId);
    }

    internal static SmoothArray GetSmoothArray(BinaryReader br)
    {
      return new SmoothArray(br);
    }

    /// <summary>
    /// A null blob returns null, which lets SmoothArrayList skip rows with no stored data. A blob
    /// with the wrong object version throws from the constructor.
    /// </summary>
    public static SmoothArray GetSmoothArray(byte[] bin)
    {
     
      SmoothArray result = null;
      if (bin != null)
      {
        using (MemoryStream ms = new MemoryStream(bin))
        {
          using (BinaryReader br = new BinaryReader(ms))
          {
           result = GetSmoothArray(br);
          }
        }
      }
      return result;
    }

    private SmoothArray(BinaryReader br)
    {
      // Marked as a child before loading, so CSLA treats it as owned by a parent list.
      MarkAsChild();

      // The header string is read past without being checked; only the object version is
      // validated.
      EZChromBinaryUtilities.ReadString(br);
      uint objectVersion = br.ReadUInt32();
      if (objectVersion != 1)
      {
        throw new Exception("Invalid SmoothArray object version.");
      }
    
      // Any positive int reads as true: 1 gives true, while 0 or -1 gives false.
      this.LoadProperty(EnabledProperty, br.ReadInt32() > 0 ? true : false);
      this.LoadProperty(DetectorIdProperty, br.ReadInt32());
      bool retain = br.ReadInt32() > 0 ? true : false;
      int count = br.ReadInt32();
      // Items are read in sequence from the same reader, in the order ToByteArray wrote them.
      for (int i = 0; i < count; i++)
      {
        this.SmoothItemList.Add(SmoothItem.GetSmoothItem(br));
      }
      // Comes last so the freshly read object ends up flagged as existing and unchanged.
      MarkOld();
    }

    /// <summary>
    /// Public entry point that gives the same blank result as NewSmoothArray. SmoothArrayList uses
    /// it to fill in a missing detector.
    /// </summary>
    public static SmoothArray BuildSmoothArray(int detectorId)
    {
      return new SmoothArray(detectorId);
    }

    /// <summary>
    /// This constructor is used to build a smooth array object from scratch (no data in database for corresponding classId).
    /// </summary>
    /// <param name="detId">The detector id on which the smooth array applies.</param>
    private SmoothArray(int detId)
    {
      // Produces a blank array: detector set, disabled, no items. MarkClean clears the dirty flag
      // but leaves the object new.
      MarkAsChild();
      LoadProperty(DetectorIdProperty, detId);
      LoadProperty(EnabledProperty, false);

      MarkClean();
    }
  }
}
