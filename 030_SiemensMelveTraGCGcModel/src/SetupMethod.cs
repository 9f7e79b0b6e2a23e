/*
 * Holds one detector's simulated-distillation setup as a CSLA child object: integration and
 * threshold windows, temperature and pressure units with labels, total-area settings, baseline
 * options and a peak list that is created on demand. Acquisition start and stop are not stored
 * here; they are read from and written to the parent method's detector event whose Id equals
 * DetID. The object is built empty, with a detector id, or from a binary stream, and WriteBinary
 * emits fields in the same order the binary constructor reads them back. Validation rules keep
 * integration start no later than stop and both inside the acquisition window, and ask the parent
 * SimDisSetup to check the total-area ID.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Csla;
using Csla.Validation;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.GcModel.ObjectBase;


namespace Siemens.MelveTra.GC.GcModel
{
  [Serializable]
  public partial class SetupMethod : GcBusinessBase<SetupMethod>
  {
    #region Property registration
    private static PropertyInfo<bool> SimDisEnabledProperty = RegisterProperty(new PropertyInfo<bool>("SimDisEnabled", "SimDis Enabled", false));
    /// <summary>
    /// With the default of -1, AcquisitionStart and AcquisitionStop find only an event whose Id is
    /// -1; otherwise they return 0 and ignore writes.
    /// </summary>
    private static PropertyInfo<int> DetIDProperty = RegisterProperty(new PropertyInfo<int>("DetID", "Detector ID", -1));
    private static PropertyInfo<double> IntegrationStartProperty = RegisterProperty(new PropertyInfo<double>("IntegrationStart", "IntegrationStart", 0d));
    private static PropertyInfo<double> IntegrationStopProperty = RegisterProperty(new PropertyInfo<double>("IntegrationStop", "IntegrationStop", 0d));
    private static PropertyInfo<double> ThresholdStartProperty = RegisterProperty(new PropertyInfo<double>("ThresholdStart", "ThresholdStart", 0d));
    private static PropertyInfo<double> ThresholdStopProperty = RegisterProperty(new PropertyInfo<double>("ThresholdStop", "ThresholdStop", 0d));
    private static PropertyInfo<bool> UseDefaultTemperatureProperty = RegisterProperty(new PropertyInfo<bool>("UseDefaultTemperature", "UseDefaultTemperature", true));
    private static PropertyInfo<TemperatureUnits> TemperatureUnitProperty = RegisterProperty(new PropertyInfo<TemperatureUnits>("TemperatureUnit", "TemperatureUnit", TemperatureUnits.Celsius));
    private static PropertyInfo<string> TemperatureLabelProperty = RegisterProperty(new PropertyInfo<string>("TemperatureLabel", "TemperatureLabel", "°C"));
    private static PropertyInfo<PressureUnits> PressureUnitProperty = RegisterProperty(new PropertyInfo<PressureUnits>("PressureUnit", "PressureUnit", PressureUnits.eKPa));
    private static PropertyInfo<string> PressureLabelProperty = RegisterProperty(new PropertyInfo<string>("PressureLabel", "PressureLabel", "kPa"));
    private static PropertyInfo<string> TotalAreaNameProperty = RegisterProperty(new PropertyInfo<string>("TotalAreaName", "TotalAreaName", "Total Area"));
    private static PropertyInfo<int> TotalAreaIDProperty = RegisterProperty(new PropertyInfo<int>("TotalAreaID", "TotalAreaID", 50));
    private static PropertyInfo<string> TotalAreaLabelProperty = RegisterProperty(new PropertyInfo<string>("TotalAreaLabel", "TotalAreaLabel", "μV-sec"));
    private static PropertyInfo<bool> AmountAreaProperty = RegisterProperty(new PropertyInfo<bool>("AmountArea", "AmountArea", true));
    private static PropertyInfo<string> LiquidVolumeLabelProperty = RegisterProperty(new PropertyInfo<string>("LiquidVolumeLabel", "LiquidVolumeLabel", "LV%"));
    private static PropertyInfo<bool> TotalAreaEnabledProperty = RegisterProperty(new PropertyInfo<bool>("TotalAreaEnabled", "TotalAreaEnabled", true));
    private static PropertyInfo<bool> AttachBaselineStartProperty = RegisterProperty(new PropertyInfo<bool>("AttachBaselineStart", "AttachBaselineStart", true));
    private static PropertyInfo<bool> AttachBaselineStopProperty = RegisterProperty(new PropertyInfo<bool>("AttachBaselineStop", "AttachBaselineStop", false));
    private static PropertyInfo<bool> ClipBelowBaselineProperty = RegisterProperty(new PropertyInfo<bool>("ClipBelowBaseline", "ClipBelowBaseline", true));
    /// <summary>
    /// Registered with a null default; the SetupPeakArray getter creates the array on first access.
    /// </summary>
    private static PropertyInfo<SetupPeakArray> SetupPeakArrayProperty = RegisterProperty(new PropertyInfo<SetupPeakArray>("SetupPeakArray", "SetupPeakArray", null));
    #endregion

    public bool SimDisEnabled
    {
      get { return GetProperty(SimDisEnabledProperty); }
      set { SetProperty(SimDisEnabledProperty, value); }
    }

    public int DetID
    {
      get { return GetProperty(DetIDProperty); }
      set { SetProperty(DetIDProperty, value); }
    }

    /// <summary>
    /// Reads the StartTime of the first event in the parent method's cycle DetectorEventList whose
    /// Id equals DetID, and returns 0 when there is no parent method or no matching event.
    /// </summary>
    public double AcquisitionStart
    {
      get 
      {
        double startVal = 0;
        var parentMethod = AnalyzerContext.GetParentMethod(this);
        if (parentMethod != null)
        {
          var detPtr = parentMethod.Cycle.DetectorEventList.FirstOrDefault(p => p.Id == DetID);
          if(detPtr != null)
          {
            startVal = detPtr.StartTime;
          }
        }
          

        return startVal;

      }

      // Writes straight to the matching detector event instead of a field of this object, so the
      // value does not pass through SetProperty. The change notification is raised only when an
      // event was found; with no parent or no match the value is dropped.
      set 
      {
        var parentMethod = AnalyzerContext.GetParentMethod(this);
        if (parentMethod != null)
        {
          var detPtr = parentMethod.Cycle.DetectorEventList.FirstOrDefault(p => p.Id == DetID);
          if(detPtr != null)
          {
            detPtr.StartTime = value;
            OnPropertyChanged("AcquisitionStart");
          }

        }
      }    
    }

    /// <summary>
    /// Works like AcquisitionStart but reads and writes the event's StopTime.
    /// </summary>
    public double AcquisitionStop
    {
      get
      {
        double startVal = 0;
        var parentMethod = AnalyzerContext.GetParentMethod(this);
        if (parentMethod != null)
        {
          var detPtr = parentMethod.Cycle.DetectorEventList.FirstOrDefault(p => p.Id == DetID);
          if(detPtr != null)
          {
              startVal = detPtr.StopTime;
          }
        }
        return startVal;      
      }
      set
      {
        var parentMethod = AnalyzerContext.GetParentMethod(this);
        if (parentMethod != null)
        {
          var detPtr = parentMethod.Cycle.DetectorEventList.FirstOrDefault(p => p.Id == DetID);
          if(detPtr != null)
          {
            detPtr.StopTime = value;
            OnPropertyChanged("AcquisitionStop");
          }
        }
      }
    }

    public double IntegrationStart
    {
      get { return GetProperty(IntegrationStartProperty); }
      set { SetProperty(IntegrationStartProperty, value); }
    }

    public double IntegrationStop
    {
      get { return GetProperty(IntegrationStopProperty); }
      set { SetProperty(IntegrationStopProperty, value); }
    }

    public double ThresholdStart
    {
      get { return GetProperty(ThresholdStartProperty); }
      set { SetProperty(ThresholdStartProperty, value); }
    }

    public double ThresholdStop
    {
      get { return GetProperty(ThresholdStopProperty); }
      set { SetProperty(ThresholdStopProperty, value); }
    }

    public bool UseDefaultTemperature
    {
      get { return GetProperty(UseDefaultTemperatureProperty); }
      set { SetProperty(UseDefaultTemperatureProperty, value); }
    }

    public TemperatureUnits TemperatureUnit
    {
      get { return GetProperty(TemperatureUnitProperty); }
      set { SetProperty(TemperatureUnitProperty, value); }
    }

    public string TemperatureLabel
    {
      get { return GetProperty(TemperatureLabelProperty); }
      set { SetProperty(TemperatureLabelProperty, value); }
    }
    public PressureUnits PressureUnit
    {
      get { return GetProperty(PressureUnitProperty); }
      set { SetProperty(PressureUnitProperty, value); }
    }

    public string PressureLabel
    {
      get { return GetProperty(PressureLabelProperty); }
      set { SetProperty(PressureLabelProperty, value); }
    }

    public string TotalAreaName
    {
      get { return GetProperty(TotalAreaNameProperty); }
      set { SetProperty(TotalAreaNameProperty, value);}
    }

    public int TotalAreaID
    {
      get { return GetProperty(TotalAreaIDProperty); }
      set 
      {
        SetProperty(TotalAreaIDProperty, value);
        // The ID check is repeated through the parent SimDisSetup, which checks all SimDis objects.

        var ssParent = Parent as SimDisSetup;
        // The cast yields null when the parent is not a SimDisSetup, and then only the rules run
        // by SetProperty apply to the new ID.
        if (ssParent != null)
        {
          ssParent.CheckIdRuleOfAllSimDisObjects(this, string.Empty);
        }
      }
    }

    public string TotalAreaLabel
    {
      get { return GetProperty(TotalAreaLabelProperty); }
      set { SetProperty(TotalAreaLabelProperty, value); }
    }

    public bool AmountArea
    {
      get { return GetProperty(AmountAreaProperty); }
      set { SetProperty(AmountAreaProperty, value); }
    }

    public string LiquidVolumeLabel
    {
      get { return GetProperty(LiquidVolumeLabelProperty); }
      set { SetProperty(LiquidVolumeLabelProperty, value); }
    }

    public bool TotalAreaEnabled
    {
      get { return GetProperty(TotalAreaEnabledProperty); }
      set 
      { 
        SetProperty(TotalAreaEnabledProperty, value);

        // CheckRules reruns every rule of this object, so NoIdDuplicates on TotalAreaID is
        // evaluated again when total area is switched; that rule passes whenever TotalAreaEnabled
        // is false.
        CheckRules();
      }
    }

    public bool AttachBaselineStart
    {
      get { return GetProperty(AttachBaselineStartProperty); }
      set { SetProperty(AttachBaselineStartProperty, value); }
    }

    public bool AttachBaselineStop
    {
      get { return GetProperty(AttachBaselineStopProperty); }
      set { SetProperty(AttachBaselineStopProperty, value); }
    }

    public bool ClipBelowBaseline
    {
      get { return GetProperty(ClipBelowBaselineProperty); }
      set { SetProperty(ClipBelowBaselineProperty, value); }
    }

    //Data Portal only allows creation of root and child objects. Setup Peak is special case in that the relationship 
    //between the parent, setup method, and the child, setup peak list, is 1:1. Each instance of SetupMethod has a setup
    //peak list containing as many peaks as required. If the child instance does not exist, it is created.
    public SetupPeakArray SetupPeakArray 
    {

      get
      {
        // LoadProperty stores the new empty array without marking this object dirty or running
        // rules, so the first read does not change the object's state.
        if (!FieldExistsAndIsNotNull(SetupPeakArrayProperty))
        {
          LoadProperty(SetupPeakArrayProperty, SetupPeakArray.NewSetupPeakArray());
        }
        return GetProperty(SetupPeakArrayProperty);
      }
    }
  }


  public partial class SetupMethod //File IO region
  {
    #region File IO
    /// <summary>
    /// Writes a tag string, a version number, then every field in a fixed order: booleans as 32-bit
    /// 1 or 0, enums as their int values, strings through the shared string helper. The order must
    /// match the binary constructor exactly, because the reader has no field names to go by.
    /// </summary>
    internal void WriteBinary(BinaryWriter bw)
    {
      EZChromBinaryUtilities.WriteString(bw, "[CSetupMethod]");

      uint version = 2;
      bw.Write(version);

      bw.Write(SimDisEnabled ? 1 : 0);
      bw.Write(DetID);
      // The acquisition times are written as resolved from the detector event, 0 when none
      // matches; the binary constructor reads and discards them.
      bw.Write(AcquisitionStart);
      bw.Write(AcquisitionStop);
      bw.Write(IntegrationStart);
      bw.Write(IntegrationStop);
      bw.Write(ThresholdStart);
      bw.Write(ThresholdStop);
      bw.Write(UseDefaultTemperature ? 1 : 0);
      bw.Write((int)TemperatureUnit);
      EZChromBinaryUtilities.WriteString(bw, TemperatureLabel);
      bw.Write((int)PressureUnit);
      EZChromBinaryUtilities.WriteString(bw, PressureLabel);
      EZChromBinaryUtilities.WriteString(bw, TotalAreaName);
      bw.Write(TotalAreaID);
      EZChromBinaryUtilities.WriteString(bw, TotalAreaLabel);
      bw.Write(AmountArea ? 1 : 0);
      EZChromBinaryUtilities.WriteString(bw, LiquidVolumeLabel);
      //V2 changes
      if (version >= 2)
      {
        bw.Write(TotalAreaEnabled ? 1 : 0);
        bw.Write(AttachBaselineStart ? 1 : 0);
        bw.Write(AttachBaselineStop ? 1 : 0);
        bw.Write(ClipBelowBaseline ? 1 : 0);
      }

      // The getter creates an empty array if none exists, so a peak section is always written.
      SetupPeakArray.WriteBinary(bw);
    }

    internal void WriteXml(XElement parent)
    {
      uint version = 2;

      // One attribute per field with the same values as WriteBinary, including the resolved
      // acquisition times; booleans appear as true or false and enums by name, for example
      // Celsius.
      XElement root = new XElement("SetupMethod",
        new XAttribute("ObjectVersion", version),
        new XAttribute("SimDisEnabled", SimDisEnabled),
        new XAttribute("DetID", DetID),
        new XAttribute("AcquisitionStart", AcquisitionStart),
        new XAttribute("AcquisitionStop", AcquisitionStop),
        new XAttribute("IntegrationStart", IntegrationStart),
        new XAttribute("IntegrationStop", IntegrationStop),
        new XAttribute("ThresholdStart", ThresholdStart),
        new XAttribute("ThresholdStop", ThresholdStop),
        new XAttribute("UseDefaultTemperature", UseDefaultTemperature),
        new XAttribute("TemperatureUnit", TemperatureUnit),
        new XAttribute("TemperatureLabel", TemperatureLabel),
        new XAttribute("PressureUnit", PressureUnit),
        new XAttribute("PressureLabel", PressureLabel),
        new XAttribute("TotalAreaName", TotalAreaName),
        new XAttribute("TotalAreaID", TotalAreaID),
        new XAttribute("TotalAreaLabel", TotalAreaLabel),
        new XAttribute("AmountArea", AmountArea),
        new XAttribute("LiquidVolumeLabel", LiquidVolumeLabel)
        );

      if (version >= 2) // V2 attributes
      {
        root.SetAttributeValue("TotalAreaEnabled", TotalAreaEnabled);
        root.SetAttributeValue("AttachBaselineStart", AttachBaselineStart);
        root.SetAttributeValue("AttachBaselineStop", AttachBaselineStop);
        root.SetAttributeValue("ClipBelowBaseline", ClipBelowBaseline);
      }

      // The peak array's element is nested inside this element before it is added to parent.
      SetupPeakArray.WriteXml(root);
      parent.Add(root);

    }

    public override void MarkAllClean()
    {
      // Testing the field first keeps the lazy getter from creating an array just to clean it.
      if (FieldExistsAndIsNotNull(SetupPeakArrayProperty) && SetupPeakArray.IsDirty)
      {
        SetupPeakArray.MarkAllClean();
      }
      // MarkOld clears this object's new and dirty flags.
      MarkOld();
    }

    #endregion

    protected override void AddBusinessRules()
    {
      // The priority arguments set the order in which CSLA runs the rules attached to one
      // property.
      ValidationRules.AddRule<SetupMethod>(NoIdDuplicates, TotalAreaIDProperty,0);
      ValidationRules.AddRule<SetupMethod>(IntegrationStartTimeLEIntegrationStopTime, IntegrationStartProperty, 1);
      ValidationRules.AddRule<SetupMethod>(IntegrationStartTimeLEIntegrationStopTime, IntegrationStopProperty, 2);

      // The true argument makes the link two-way, so a change to either integration time reruns
      // the rules of the other and an ordering error is raised or cleared on both fields together.
      ValidationRules.AddDependentProperty(IntegrationStartProperty, IntegrationStopProperty, true);  

      ValidationRules.AddRule<SetupMethod>(IntegrationStartTimeWithinDetectorTime, IntegrationStartProperty, 3);
      ValidationRules.AddRule<SetupMethod>(IntegrationStopTimeWithinDetectorTime, IntegrationStopProperty, 4);
    }

    //Validation rules region
    #region Validation rules:: Time Being, plugs
    private static bool NoIdDuplicates(SetupMethod sm, RuleArgs e)
    {

      // Passes when total area is disabled or the parent is null; otherwise the parent SimDisSetup
      // decides whether TotalAreaID clashes with another SimDis object.
      bool res = true;
      var useTotalArea = sm.ReadProperty(TotalAreaEnabledProperty);
      if (useTotalArea)
      {      
            // A direct cast, so a non-null parent must be a SimDisSetup.
            var ssParent = (SimDisSetup)sm.Parent;
            if(ssParent != null)
            {
              var id = sm.ReadProperty(TotalAreaIDProperty);
              bool noDupTotal = ssParent.ValidateSimDisObjectId(id, sm, string.Empty);
              if(!noDupTotal)
              {
                e.Description = string.Format("Duplicate SimDis result IDs found");
                res = false;
              }
            }
      }

     return res;
    }

    private static bool IntegrationStartTimeLEIntegrationStopTime(SetupMethod sm, RuleArgs e)
    {

      double start = sm.ReadProperty(IntegrationStartProperty);
      double stop = sm.ReadProperty(IntegrationStopProperty);
      // Equal times pass: start 5.0 with stop 5.0 is valid, start 5.1 with stop 5.0 fails.
      if (start > stop)
      {
        e.Description = "Integration start time must be less than or equal to integration stop time";
        return false;
      }
      return true;
    }
    /// <summary>
    /// The window is inclusive at both ends and comes from the detector event through
    /// AcquisitionStart and AcquisitionStop. With no parent or no matching event both are 0, so any
    /// start other than 0 fails. Example: acquisition 0 to 20, start 20 passes, start 20.5 fails.
    /// </summary>
    private static bool IntegrationStartTimeWithinDetectorTime(SetupMethod sm, RuleArgs e)
    {
      bool res = true;
      var intStart = sm.ReadProperty(IntegrationStartProperty);

      if ( intStart < sm.AcquisitionStart  ||  intStart > sm.AcquisitionStop)
      {
        e.Description = "Integration start time must be within data acquisition time";
        res = false;
      }

      return res;
    }
    /// <summary>
    /// Same inclusive check as the start rule, applied to IntegrationStop.
    /// </summary>
    private static bool IntegrationStopTimeWithinDetectorTime(SetupMethod sm, RuleArgs e)
    {
      bool res = true;
     
      var intStop = sm.ReadProperty(IntegrationStopProperty);

      if(intStop < sm.AcquisitionStart  || intStop > sm.AcquisitionStop)
      {
        e.Description = "Integration stop time must be within data acquisition time";
        res = false;
      }

      return res;
    }
    #endregion Validation rules:: Time Being, plugs....
  }

  public partial class SetupMethod // Inherited methods region
  {
    internal static SetupMethod NewSetupMethod()
    {
      return new SetupMethod();
    }

    /// <summary>
    /// The detector id is loaded without running rules or marking the object dirty.
    /// </summary>
    internal static SetupMethod NewSetupMethod(int detId)
    {
      return new SetupMethod(detId);
    }

    /// <summary>
    /// Expects the stream positioned at this object's tag string, as written by WriteBinary.
    /// </summary>
    internal static SetupMethod GetSetupMethod(BinaryReader br)
    {
      return new SetupMethod(br);
    }

    //File load object private constructors
    private SetupMethod(BinaryReader br)
    {
      // Marks the object as a CSLA child, so it belongs to its parent instead of standing alone.
      MarkAsChild();

      EZChromBinaryUtilities.ReadString(br); // read object ID
      uint version = br.ReadUInt32();
      // Only version 0 is refused; a version above 2 is read with the version 2 layout.
      if (version < 1)
      {
        throw new Exception("Invalid SetupMethod object version.");
      }

      LoadProperty(SimDisEnabledProperty, br.ReadInt32() > 0 );
      LoadProperty(DetIDProperty, br.ReadInt32());
      // These two doubles are the acquisition start and stop written by WriteBinary; those times
      // live in the detector event, so they are skipped.
      br.ReadDouble();  //Db doesn't need it
      br.ReadDouble();   //Db doesn't need it
      LoadProperty(IntegrationStartProperty, br.ReadDouble());
      LoadProperty(IntegrationStopProperty, br.ReadDouble());
      LoadProperty(ThresholdStartProperty, br.ReadDouble());
      LoadProperty(ThresholdStopProperty, br.ReadDouble());
      LoadProperty(UseDefaultTemperatureProperty, br.ReadInt32() > 0 ? true : false);

      LoadProperty(TemperatureUnitProperty, (TemperatureUnits)br.ReadInt32());
      LoadProperty(TemperatureLabelProperty, EZChromBinaryUtilities.ReadString(br));
      LoadProperty(PressureUnitProperty, (PressureUnits)br.ReadInt32());
      LoadProperty(PressureLabelProperty, EZChromBinaryUtilities.ReadString(br));
      LoadProperty(TotalAreaNameProperty, EZChromBinaryUtilities.ReadString(br));
      LoadProperty(TotalAreaIDProperty, br.ReadInt32());
      LoadProperty(TotalAreaLabelProperty, EZChromBinaryUtilities.ReadString(br));
      LoadProperty(AmountAreaProperty, br.ReadInt32() > 0 ? true : false);
      LoadProperty(LiquidVolumeLabelProperty, EZChromBinaryUtilities.ReadString(br));

      // Version 1 streams lack these four flags, so the registered defaults stay: true, true,
      // false and true.
      if (version >= 2) // V2 attributes
      {
        LoadProperty(TotalAreaEnabledProperty, br.ReadInt32() > 0 ? true : false);
        LoadProperty(AttachBaselineStartProperty, br.ReadInt32() > 0 ? true : false);
        LoadProperty(AttachBaselineStopProperty, br.ReadInt32() > 0 ? true : false);
        LoadProperty(ClipBelowBaselineProperty, br.ReadInt32() > 0 ? true : false);
      }

      // The peak array reads itself from the same stream, so it must come right after the last
      // field read above, just as WriteBinary wrote it.
      LoadProperty(SetupPeakArrayProperty, SetupPeakArray.GetSetupPeakArray(br));

      // LoadProperty does not touch the new and dirty flags, so MarkOld records the loaded object
      // as existing and clean.
      MarkOld();
    }

    // File/DB initialize
    private SetupMethod()
    { // prevent direct creation

      MarkAsChild();
    }

    //Constructor for property initialization usage.
    private SetupMethod(int detId)
    {
      MarkAsChild();
      LoadProperty(DetIDProperty, detId);

    }
  }
}
