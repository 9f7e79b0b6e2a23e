/*
 * Holds the settings for one run of a method: calibration level, a run-type bit mask, sample
 * amounts and factors, custom-parameter entries, and user and data-file details. It converts them
 * to and from a versioned binary layout and an XML element. In both writers the database version
 * picks an object version. That object version decides which fields are written and whether
 * amounts are stored as float or double. ReadBinary uses the version stored in the stream to read
 * the same fields back in the same order. Several boolean properties are views onto single bits of
 * RunTypeMask, and CalLevel keeps the calibration and known-amount bits opposite each other.
 */
using System;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.DbAccess;
using System.Data;
using System.IO;
using System.Xml.Linq;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable]
    public class RunRecord : GcBusinessBase<RunRecord>
    {
        #region Public Interface

        #region Binary/XML

        /// <summary>
        /// Serializes through WriteBinary into an in-memory stream. The writer is disposed before
        /// ToArray so that all its output is in the returned bytes.
        /// </summary>
        public byte[] ToByteArray(float dbVersion)
        {
            byte[] bin = null;
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    WriteBinary(bw, dbVersion);
                }
                bin = ms.ToArray();
            }
            return bin;
        }

        /// <summary>
        /// Writes this object as a binary stream
        /// </summary>
        private void WriteBinary(BinaryWriter bw, float dbVersion)
        {
            // The tag string goes first; ReadBinary reads it back before the version number.
            EZChromBinaryUtilities.WriteString(bw, "[CAaiBatchRecord]");
            // Maps the database version to an object version: 4 or above gives 6, 3.2 up to 4
            // gives 5, 3.1 up to 3.2 gives 3, and anything lower gives 1. Example: dbVersion 3.15
            // gives 3, so floats, TowerIndex and the custom-parameter fields are written, but not
            // the user or data-file fields. Versions 2 and 4 are never produced here, though
            // ReadBinary handles them.
            uint objectVersion = 1;
            if (MathEx.FloatCompare(dbVersion, 4f) >= 0)
                objectVersion = 6;
            else if (MathEx.FloatCompare(dbVersion, 3.2f) >= 0)
                objectVersion = 5;
            else if (MathEx.FloatCompare(dbVersion, 3.1f) >= 0)
                objectVersion = 3;
            bw.Write(objectVersion);
            bw.Write(CalLevel);
            bw.Write((int)RunTypeMask);
            // Below version 4 the amounts are narrowed to 4-byte floats and AmountOverArea comes
            // after them. From version 4 AmountOverArea comes first and all eight values are
            // 8-byte doubles. Example: version 1 writes the tag, then 4+4+4+12+4 = 28 bytes.
            if (objectVersion < 4)
            {
                bw.Write((float)SampleAmount);
                bw.Write((float)ISTDAmount);
                bw.Write((float)MultFactor1);
                // Booleans are stored as int 1 or 0; ReadBinary treats any value above 0 as true.
                bw.Write(AmountOverArea ? 1 : 0);
            }
            else
            {
                bw.Write(AmountOverArea ? 1 : 0);
                bw.Write(SampleAmount);
                bw.Write(ISTDAmount);
                bw.Write(MultFactor1);
                bw.Write(MultFactor2);
                bw.Write(MultFactor3);
                bw.Write(DilFactor1);
                bw.Write(DilFactor2);
                bw.Write(DilFactor3);
            }
            if (objectVersion >= 2)
                bw.Write(TowerIndex);
            if (objectVersion >= 3)
            {
                // Before writing the custom-parameter fields the record may adjust them. This
                // happens when an ancestor application's detector list reports HasFpd and a used
                // detector event in the ancestor method's cycle matches, by Id, a detector whose
                // IsFpd is set. The first such match sets RunCustomParam to 1 and the name to
                // "Fpd31.dll".
                GcApplication app = ((IChild) this).GetAncestor(typeof(GcApplication)) as GcApplication;
                if ((app != null) && app.DetectorList.HasFpd)
                {
                    Method meth = ((IChild) this).GetAncestor(typeof (Method)) as Method;
                    var fpdEvents = from p in meth.Cycle.DetectorEventList
                                    where p.Use
                                    select p;

                    foreach (var de in fpdEvents)
                    {
                        AppDetector ad =
                            (from p in app.DetectorList where p.Id == de.Id select p).
                                FirstOrDefault();
                        if ((ad != null) && ad.IsFpd)
                        {
                            // LoadProperty stores the value without going through the public
                            // setter, so serializing changes the record's own state. This has to
                            // happen before the writes below so that they carry the updated
                            // values.
                            LoadProperty(RunCustomParamProperty, 1);
                            LoadProperty<string>(CustomParam1NameProperty, "Fpd31.dll");
                            break;
                        }
                    }
                }
                else if (RunCustomParam <= 0 && CustomParam1Name == "Fpd31.dll")
                {
                    // When no application with HasFpd is found, a record already named "Fpd31.dll"
                    // but with RunCustomParam at 0 or below has it raised to 1 before writing.
                    LoadProperty(RunCustomParamProperty, 1);
                }  
                // Written as int, string, int; ReadBinary reads these three in the same order.
                bw.Write(RunCustomParam);
                EZChromBinaryUtilities.WriteString(bw, CustomParam1Name);
                bw.Write(CustomParam1Arg);
            }
            if (objectVersion >= 5)
            {
                // Version 5 adds three strings, an int flag and a double frequency, in this order.
                EZChromBinaryUtilities.WriteString(bw, User);
                EZChromBinaryUtilities.WriteString(bw, DataFileName);
                EZChromBinaryUtilities.WriteString(bw, SampleID);
                bw.Write(AnalyzeDuringRun ? 1 : 0);
                bw.Write(AnalysisFrequency);
            }
            if (objectVersion >= 6)
                bw.Write(BackCalcConcFlag ? 1 : 0);
        }

        public void SaveXmlFile(string filePath)
        {
            // Uses the database version of the current analyzer context.
            SaveXmlFile(filePath, AnalyzerContext.Analyzer.DbVersion);
        }

        public void SaveXmlFile(string filePath, float dbVersion)
        {
            XElement parent = GetXml(dbVersion);
            // The record element becomes the root of the saved document.
            parent.Save(filePath);
        }

        internal void WriteXml(XElement parent, float dbVersion)
        {
            // Appends the record as a child so it can be embedded in a larger XML document.
            parent.Add(GetXml(dbVersion));
        }

        private XElement GetXml(float dbVersion)
        {
            // Same version mapping as WriteBinary. The two must stay in step so that binary and
            // XML output carry the same set of fields.
            uint objectVersion = 1;
            if (MathEx.FloatCompare(dbVersion, 4f) >= 0)
                objectVersion = 6;
            else if (MathEx.FloatCompare(dbVersion, 3.2f) >= 0)
                objectVersion = 5;
            else if (MathEx.FloatCompare(dbVersion, 3.1f) >= 0)
                objectVersion = 3;

            // Version, calibration level and run-type mask are always present; the mask is written
            // as its enum text.
            XElement RunRecord = new XElement("AaiBatchRecord",
                new XAttribute("ObjectVersion", objectVersion),
                new XAttribute("CalLevel", CalLevel),
                new XAttribute("RunTypeMask", RunTypeMask));

            if (objectVersion < 4)
            {
                // Old versions use the attribute name MultFactor and cast to float so the values
                // match the precision of the binary layout.
                RunRecord.Add(new XAttribute("SampleAmount", (float)SampleAmount),
                new XAttribute("ISTDAmount", (float)ISTDAmount),
                new XAttribute("MultFactor", (float)MultFactor1),
                new XAttribute("AmountOverArea", AmountOverArea));
            }
            else
            {
                RunRecord.Add(new XAttribute("AmountOverArea", AmountOverArea),
                new XAttribute("SampleAmount", SampleAmount),
                new XAttribute("ISTDAmount", ISTDAmount),
                new XAttribute("MultFactor1", MultFactor1),
                new XAttribute("MultFactor2", MultFactor2),
                new XAttribute("MultFactor3", MultFactor3),
                new XAttribute("DilFactor1", DilFactor1),
                new XAttribute("DilFactor2", DilFactor2),
                new XAttribute("DilFactor3", DilFactor3));
            }

            if (objectVersion >= 2)
                RunRecord.Add(new XAttribute("TowerIndex", TowerIndex));
            if (objectVersion >= 3)
            {
                // Unlike WriteBinary, no detector check happens here; the custom-parameter values
                // are written as they currently stand.
                RunRecord.Add(new XAttribute("RunCustomParam", RunCustomParam),
                    new XAttribute("CustomParam1Name", CustomParam1Name),
                    new XAttribute("CustomParam1Arg", CustomParam1Arg));
            }
            if (objectVersion >= 5)
            {
                RunRecord.Add(new XAttribute("User", User),
                new XAttribute("DataFileName", DataFileName),
                new XAttribute("SampleID", SampleID),
                new XAttribute("AnalyzeDuringRun", AnalyzeDuringRun),
                new XAttribute("AnalysisFrequency", AnalysisFrequency));
            }
            if (objectVersion >= 6)
                RunRecord.Add(new XAttribute("BackCalcConcFlag", BackCalcConcFlag));

            return RunRecord;
        }

        #endregion

        #region Properties

        public int CalLevel
        {
            get { return GetProperty(CalLevelProperty); }
            // Changing the level also rewrites two bits of the mask. A level above 0 sets
            // Calibration and clears KnownAmtUnkwnComp; 0 or below does the reverse. Example:
            // going from 0 to 2 turns Calibration on and KnownAmtUnkwnComp off, and other bits are
            // kept. Setting the same value again does nothing.
            set
            {
                if (CalLevel != value)
                {
                    SetProperty(CalLevelProperty, value);
                    if (value > 0)
                    {
                        RunTypeMask |= Common.RunType.Calibration;
                        RunTypeMask &= ~Common.RunType.KnownAmtUnkwnComp;
                    }
                    else
                    {
                        RunTypeMask |= Common.RunType.KnownAmtUnkwnComp;
                        RunTypeMask &= ~Common.RunType.Calibration;
                    }
                    // Raised explicitly because the mask changed as a side effect of the level.
                    OnPropertyChanged("RunTypeMask");
                }
            }
        }

        /// <summary>
        /// A view of the ClearAllCalLevels bit. Setting it only flips that bit and leaves every
        /// other bit of the mask unchanged.
        /// </summary>
        public bool ClearAllCalibrationLevels
        {
            get { return ((RunTypeMask & Common.RunType.ClearAllCalLevels) != 0); }
            set
            {
                if (ClearAllCalibrationLevels != value)
                {
                    if (value)
                        RunTypeMask |= Common.RunType.ClearAllCalLevels;
                    else RunTypeMask &= ~Common.RunType.ClearAllCalLevels;
                    OnPropertyChanged("ClearAllCalibrationLevels");
                    OnPropertyChanged("RunTypeMask");
                }
            }
        }

        /// <summary>
        /// A view of the ClearThisCalLevel bit, toggled the same way as the other clear flags.
        /// </summary>
        public bool ClearThisCalibrationLevel
        {
            get { return ((RunTypeMask & Common.RunType.ClearThisCalLevel) != 0); }
            set
            {
                if (ClearThisCalibrationLevel != value)
                {
                    if (value)
                        RunTypeMask |= Common.RunType.ClearThisCalLevel;
                    else RunTypeMask &= ~Common.RunType.ClearThisCalLevel;
                    OnPropertyChanged("ClearThisCalibrationLevel");
                    OnPropertyChanged("RunTypeMask");
                }
            }
        }

        /// <summary>
        /// A view of the ClearSpecifiedReps bit, with no effect on the other bits.
        /// </summary>
        public bool ClearReplicates
        {
            get { return ((RunTypeMask & Common.RunType.ClearSpecifiedReps) != 0); }
            set
            {
                if (ClearReplicates != value)
                {
                    if (value)
                        RunTypeMask |= Common.RunType.ClearSpecifiedReps;
                    else RunTypeMask &= ~Common.RunType.ClearSpecifiedReps;
                    OnPropertyChanged("ClearReplicates");
                    OnPropertyChanged("RunTypeMask");
                }
            }
        }

        /// <summary>
        /// A view of the AverageRepsAmosts bit, with no effect on the other bits.
        /// </summary>
        public bool AverageReplicates
        {
            get { return ((RunTypeMask & Common.RunType.AverageRepsAmosts) != 0); }
            set
            {
                if (AverageReplicates != value)
                {
                    if (value)
                        RunTypeMask |= Common.RunType.AverageRepsAmosts;
                    else RunTypeMask &= ~Common.RunType.AverageRepsAmosts;
                    OnPropertyChanged("AverageReplicates");
                    OnPropertyChanged("RunTypeMask");
                }
            }
        }

        /// <summary>
        /// Backing store for the bit views above. Setting it directly skips the CalLevel coupling,
        /// so the calibration and known-amount bits are taken as given.
        /// </summary>
        public Common.RunType RunTypeMask
        {
            get { return GetProperty(RunTypeMaskProperty); }
            set { SetProperty(RunTypeMaskProperty, value); }
        }

        public bool AmountOverArea
        {
            get { return GetProperty(AmountOverAreaProperty); }
            set { SetProperty(AmountOverAreaProperty, value); }
        }

        /// <summary>
        /// Gets/Sets a Boolean that indicates if Fpd linearization is enabled.
        /// </summary>
        public bool UseFpdLinearization
        {
            // True only when all four conditions hold: RunCustomParam above 0, the name
            // "Fpd31.dll", and an argument from 1 to 10.
            get { return ((RunCustomParam > 0) && (CustomParam1Name == "Fpd31.dll") && 
                    (CustomParam1Arg > 0) && (CustomParam1Arg < 11)); }
            set
            {
                if (UseFpdLinearization != value)
                {
                    if (value)
                    {
                        RunCustomParam = 1;
                        CustomParam1Name = "Fpd31.dll";
                        // A nonzero argument is kept; 0 is replaced by 10, which is the same as
                        // the registered default.
                        if (CustomParam1Arg == 0)
                        {
                            CustomParam1Arg = 10;
                        }
                    }
                    else
                    {
                        // Disabling clears all three custom-parameter values, not only the flag.
                        RunCustomParam = 0;
                        CustomParam1Name = String.Empty;
                        CustomParam1Arg = 0;
                    }
                    // Notifications are raised for the view and for the three values it changes.
                    OnPropertyChanged("UseFpdLinearization");
                    OnPropertyChanged("RunCustomParam");
                    OnPropertyChanged("CustomParam1Name");
                    OnPropertyChanged("CustomParam1Arg");
                }
            }
        }

        public int RunCustomParam
        {
            get { return GetProperty(RunCustomParamProperty); }
            set { SetProperty(RunCustomParamProperty, value); }
        }

        public string CustomParam1Name
        {
            get { return GetProperty(CustomParam1NameProperty); }
            set { SetProperty(CustomParam1NameProperty, value); }
        }

        public int CustomParam1Arg
        {
            get { return GetProperty(CustomParam1ArgProperty); }
            set { SetProperty(CustomParam1ArgProperty, value); }
        }

        public string User
        {
            get { return GetProperty(UserProperty); }
            set { SetProperty(UserProperty, value); }
        }

        public string DataFileName
        {
            get { return GetProperty(DataFileNameProperty); }
            set { SetProperty(DataFileNameProperty, value); }
        }

        public bool BackCalcConcFlag
        {
            get { return GetProperty(BackCalcConcFlagProperty); }
            set { SetProperty(BackCalcConcFlagProperty, value); }
        }

        #endregion

        #region Factory Methods

        /// <summary>
        /// Builds a new child record whose values come from the registered property defaults and
        /// the field initializers.
        /// </summary>
        internal static RunRecord NewRunRecord()
        {
            return new RunRecord();
        }

        public static RunRecord NewRunRecord(int calLevel, bool clearAllCalLevels,
            bool clearThisCalLevel, bool clearReps, bool averageReps)
        {
            return new RunRecord(calLevel, clearAllCalLevels,
                                 clearThisCalLevel, clearReps, averageReps);
        }

        /// <summary>
        /// Finds the method's row by the key (ApplicationId, Id) in the connection's method table
        /// and decodes its bin_run bytes. Returns null when the connection is not connected.
        /// </summary>
        internal static RunRecord GetRunRecord(Method method)
        {
            RunRecord runRecord = null;
            RtrdbConnection connection = method.DbConnection;
            if (connection.IsConnected)
            {
                Object[] keyValues = new Object[] { method.ApplicationId, method.Id };
                DataRow dr = connection.method.Rows.Find(keyValues);
                byte[] bin = dr["bin_run"] as byte[];
                runRecord = new RunRecord(bin);
            }
            return runRecord;
        }

        public static RunRecord GetRunRecord(byte[] bin)
        {
            return new RunRecord(bin);
        }

        /// <summary>
        /// Reads from the reader's current position and leaves it just past this record, so the
        /// caller can go on reading what follows.
        /// </summary>
        public static RunRecord GetRunRecord(BinaryReader br)
        {
            return new RunRecord(br);
        }
        #endregion

        #endregion

        #region Private Stuff

        #region Privates

        /// <summary>
        /// Plain fields, not registered properties; they reach storage only through the binary and
        /// XML paths. For object versions below 4 they pass through float precision.
        /// </summary>
        private double SampleAmount = 1.0;
        private double MultFactor1 = 1.0;
        private double MultFactor2 = 1.0;
        private double MultFactor3 = 1.0;
        private double DilFactor1 = 1.0;
        private double DilFactor2 = 1.0;
        private double DilFactor3 = 1.0;
        private double ISTDAmount = 0.0;
        private string SampleID = String.Empty;
        private int TowerIndex = 0;
        private bool AnalyzeDuringRun = false;
        private double AnalysisFrequency = 0.0;
        #endregion

        #region CSLA Property Definitions

        /// <summary>
        /// Registered defaults apply to new records and to fields that an older stream does not
        /// contain. For example, User stays "System" below version 5 and BackCalcConcFlag stays
        /// true below version 6.
        /// </summary>
        private static PropertyInfo<int> CalLevelProperty =
            RegisterProperty(new PropertyInfo<int>("CalLevel", "CalLevel"));
        private static PropertyInfo<Common.RunType> RunTypeMaskProperty =
            RegisterProperty(new PropertyInfo<Common.RunType>("RunTypeMask", "RunTypeMask", Common.RunType.KnownAmtUnkwnComp));

        private static PropertyInfo<bool> AmountOverAreaProperty =
            RegisterProperty(new PropertyInfo<bool>("AmountOverArea", "AmountOverArea", false));

        private static PropertyInfo<int> RunCustomParamProperty =
            RegisterProperty(new PropertyInfo<int>("RunCustomParam", "RunCustomParam", 0));
        private static PropertyInfo<string> CustomParam1NameProperty =
            RegisterProperty(new PropertyInfo<string>("CustomParam1Name", "CustomParam1Name", String.Empty));
        private static PropertyInfo<int> CustomParam1ArgProperty =
            RegisterProperty(new PropertyInfo<int>("CustomParam1Arg", "CustomParam1Arg", 10));

        private static PropertyInfo<string> UserProperty =
            RegisterProperty(new PropertyInfo<string>("User", "User", "System"));
        private static PropertyInfo<string> DataFileNameProperty =
            RegisterProperty(new PropertyInfo<string>("DataFileName", "DataFileName", String.Empty));

        private static PropertyInfo<bool> BackCalcConcFlagProperty =
            RegisterProperty(new PropertyInfo<bool>("BackCalcConcFlag", "BackCalcConcFlag", true));
        #endregion

        #region Constructors
        /// <summary>
        /// Marked as a child first, then filled from the stream, then marked old, so the loaded
        /// record counts as existing rather than new.
        /// </summary>
        private RunRecord(BinaryReader br)
        {
            MarkAsChild();
            ReadBinary(br);
            MarkOld();
        }

        private void ReadBinary(BinaryReader br)
        {
            // The leading tag is read to move past it; its content is not checked.
            string reqTriplet = EZChromBinaryUtilities.ReadString(br);
            // The stored version drives every conditional read below. These must mirror
            // WriteBinary's order exactly, or all later fields shift.
            uint objectVersion = br.ReadUInt32();

            LoadProperty(CalLevelProperty, br.ReadInt32());
            LoadProperty(RunTypeMaskProperty, (Common.RunType)br.ReadInt32());
            if (objectVersion < 4)
            {
                // Version 1 to 3 streams store floats; they are widened to double here.
                SampleAmount = br.ReadSingle();
                ISTDAmount = br.ReadSingle();
                MultFactor1 = br.ReadSingle();
                LoadProperty(AmountOverAreaProperty, br.ReadInt32() > 0 ? true : false);
            }
            else
            {
                // From version 4 the flag comes before the amounts instead of after them.
                LoadProperty(AmountOverAreaProperty, br.ReadInt32() > 0 ? true : false);
                SampleAmount = br.ReadDouble();
                ISTDAmount = br.ReadDouble();
                MultFactor1 = br.ReadDouble();
                MultFactor2 = br.ReadDouble();
                MultFactor3 = br.ReadDouble();
                DilFactor1 = br.ReadDouble();
                DilFactor2 = br.ReadDouble();
                DilFactor3 = br.ReadDouble();
            }
            if (objectVersion >= 2)
                TowerIndex = br.ReadInt32();
            if (objectVersion >= 3)
            {
                LoadProperty(RunCustomParamProperty, br.ReadInt32());
                LoadProperty<string>(CustomParam1NameProperty, EZChromBinaryUtilities.ReadString(br));
                LoadProperty(CustomParam1ArgProperty, br.ReadInt32());
            }
            if (objectVersion >= 5)
            {
                LoadProperty<string>(UserProperty, EZChromBinaryUtilities.ReadString(br));
                LoadProperty(DataFileNameProperty, EZChromBinaryUtilities.ReadString(br));
                SampleID = EZChromBinaryUtilities.ReadString(br);
                AnalyzeDuringRun = br.ReadInt32() > 0 ? true : false;
                AnalysisFrequency = br.ReadDouble();
            }
            if (objectVersion >= 6)
                LoadProperty(BackCalcConcFlagProperty, br.ReadInt32() > 0 ? true : false);
        }

        /// <summary>
        /// Wraps the bytes in a stream and reads one record from the start; any bytes after the
        /// record are ignored.
        /// </summary>
        private RunRecord(byte[] bin)
        {
            MarkAsChild();
            using (MemoryStream ms = new MemoryStream(bin))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    ReadBinary(br);
                }
            }
            MarkOld();
        }

        /// <summary>
        /// Creates a new child record that stays marked as new.
        /// </summary>
        private RunRecord()
        { MarkAsChild(); }

        /// <summary>
        /// Builds the run-type mask directly from the arguments. It starts from KnownAmtUnkwnComp
        /// and then clears it together with Calibration. It then sets Calibration for a level above
        /// 0 and KnownAmtUnkwnComp otherwise, like the CalLevel setter.
        /// </summary>
        private RunRecord(int calLevel, bool clearAllCalLevels,
            bool clearThisCalLevel, bool clearReps, bool averageReps)
        {
            MarkAsChild();
            LoadProperty(CalLevelProperty, calLevel);
            Common.RunType runType = Common.RunType.KnownAmtUnkwnComp;
            runType &= ~(Common.RunType.KnownAmtUnkwnComp | Common.RunType.Calibration);
            if (calLevel > 0)
                runType |= Common.RunType.Calibration;
            else
                runType |= Common.RunType.KnownAmtUnkwnComp;
            // Each flag ORs its own bit onto the base bits, so any combination of flags can be set
            // together.
            if (clearAllCalLevels)
                runType |= Common.RunType.ClearAllCalLevels;
            if (clearThisCalLevel)
                runType |= Common.RunType.ClearThisCalLevel;
            if (clearReps)
                runType |= Common.RunType.ClearSpecifiedReps;
            if (averageReps)
                runType |= Common.RunType.AverageRepsAmosts;
            LoadProperty(RunTypeMaskProperty, runType);
        }
        #endregion

        #endregion
    }
}
