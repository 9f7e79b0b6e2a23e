using System;
using System.IO;
using System.Xml.Linq;
using Common;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Calibration level struct.  This struct corresponds to the CCalibLevel class
    /// in the native code.
    /// </summary>
    [System.Serializable]
    public class CalibLevel : GcBusinessBase<CalibLevel>
    {
        /// <summary>
        /// Gets or sets the level.
        /// </summary>
        /// <value>
        /// The level.
        /// </value>
        public int Level
        {
            get { return GetProperty(LevelProperty); }
            set { SetProperty(LevelProperty, value); }
        }

        /// <summary>
        /// Gets or sets the known.
        /// </summary>
        /// <value>
        /// The known.
        /// </value>
        public double Known
        {
            get { return GetProperty(KnownProperty); }
            set
            {
                SetProperty(KnownProperty, value);
                // ResponseFactor is computed from Known, so it is raised as changed along with it.
                OnPropertyChanged("ResponseFactor");
            }
        }

        /// <summary>
        /// Gets or sets the i STD known.
        /// </summary>
        /// <value>
        /// The i STD known.
        /// </value>
        public double IStdKnown
        {
            get { return GetProperty(IStdKnownProperty); }
            set { SetProperty(IStdKnownProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether a level is used for calibration.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is used; otherwise, <c>false</c>.
        /// </value>
        public bool IsUsed
        {
            // IsUsed has no field of its own; it is the IsUsable bit in Flags, which is set by
            // default.
            get { return (Flags & LevelType.IsUsable) != 0; }
            set
            {
                if (IsUsed != value)
                {
                    if (value)
                    {
                        this.Flags |= LevelType.IsUsable;
                    }
                    else
                    {
                        this.Flags &= ~LevelType.IsUsable;
                    }

                    // Flags raises its own change, so IsUsed is raised here separately for
                    // anything bound to it.
                    OnPropertyChanged("IsUsed");
                }
            }
        }

        /// <summary>
        /// Gets or sets the measured.
        /// </summary>
        /// <value>
        /// The measured.
        /// </value>
        public double Measured
        {
            get { return GetProperty(MeasuredProperty); }
            set
            {
                SetProperty(MeasuredProperty, value);
                // Setting any value, including NaN, sets HasMeasured; ClearMeasured has to clear
                // the bit afterwards for this reason.
                this.Flags |= LevelType.HasMeasured;
                OnPropertyChanged("ResponseFactor");
            }
        }

        /// <summary>
        /// Gets the response factor.
        /// </summary>
        /// <value>
        /// The response factor.
        /// </value>
        /// <remarks>
        /// This value depends on whether the amount is over the area or the area is over the amount.
        /// </remarks>
        public double ResponseFactor
        {
            get
            {
                double ret = 0;

                // This requires a Method ancestor; it throws when the level is not attached under
                // a Method.
                bool amountOverArea = (((IChild)this).GetAncestor(typeof(Method)) as Method).RunRecord.AmountOverArea;
                if (amountOverArea)
                {
                    // With amount over area the factor is Known / Measured, for example 10 / 4 =
                    // 2.5; otherwise it is Measured / Known. Division by zero is left to
                    // DoubleRatio.
                    ret = MathEx.DoubleRatio(this.Known, this.Measured);
                }
                else
                {
                    ret = MathEx.DoubleRatio(this.Measured, this.Known);
                }

                return ret;
            }
        }

        /// <summary>
        /// Gets whether the measured value has been set for the level.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has measured; otherwise, <c>false</c>.
        /// </value>
        public bool HasMeasured
        {
            get { return (this.Flags & LevelType.HasMeasured) != 0; }
        }

        /// <summary>
        /// Clears the measured field.
        /// </summary>
        public void ClearMeasured()
        {
            // The setter sets HasMeasured, so the flag is cleared after the NaN has been assigned.
            this.Measured = double.NaN;
            this.Flags &= ~LevelType.HasMeasured;
        }

        /// <summary>
        /// Gets or sets the old measured value.
        /// </summary>
        /// <value>
        /// The old measured.
        /// </value>
        public double OldMeasured
        {
            get { return GetProperty(OldMeasuredProperty); }
            set
            {
                SetProperty(OldMeasuredProperty, value);
                // As with Measured, any assignment sets HasOldMeasured.
                this.Flags |= LevelType.HasOldMeasured;
            }
        }

        /// <summary>
        /// Gets whether the old measured value has been set for the level.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has old measured; otherwise, <c>false</c>.
        /// </value>
        public bool HasOldMeasured
        {
            get { return (this.Flags & LevelType.HasOldMeasured) != 0; }
        }

        /// <summary>
        /// Clears the old measured field.
        /// </summary>
        public void ClearOldMeasured()
        {
            this.OldMeasured = double.NaN;
            // The order matters here too: the flag is cleared after the setter has set it.
            this.Flags &= ~LevelType.HasOldMeasured;
        }

        /// <summary>
        /// Gets or sets the flags.
        /// </summary>
        /// <value>
        /// The flags.
        /// </value>
        public LevelType Flags
        {
            get { return GetProperty(FlagsProperty); }
            set { SetProperty(FlagsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the residual.
        /// </summary>
        /// <value>
        /// The residual.
        /// </value>
        public double Residual
        {
            get { return GetProperty(ResidualProperty); }
            set { SetProperty(ResidualProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether to calculate the residual.
        /// </summary>
        /// <value>
        /// <c>true</c> if [residual calc]; otherwise, <c>false</c>.
        /// </value>
        public bool ResidualCalc
        {
            get { return GetProperty(ResidualCalcProperty); }
            set { SetProperty(ResidualCalcProperty, value); }
        }

        /// <summary>
        /// Gets the calib rep list.
        /// </summary>
        /// <value>
        /// The calib rep list.
        /// </value>
        public CalibRepList CalibRepList
        {
            get
            {
                if (!FieldExistsAndIsNotNull(CalibRepListProperty))
                {
                    LoadProperty(CalibRepListProperty, CalibRepList.NewCalibRepList());
                }

                return GetProperty(CalibRepListProperty);
            }
        }

        /// <summary>
        /// Gets whether this calibration level is used to calibrate the FPD exponent.
        /// This is only possible if the detector is an FPD.
        /// </summary>
        public bool IsUsedForFpdExponent
        {
            get
            {
                bool isUsedForFpdCalib = false;
                int detId = -1;
                // we need to check whether we are doing fpd exponent stuff based on the detector or a derived detector
                NamedPeakArray npa = ((IChild)this).GetAncestor(typeof(NamedPeakArray)) as NamedPeakArray;
                if (npa != null)
                {
                    detId = npa.DetectorId;
                }
                else
                {
                    // get the base detector id from the group array
                    GroupArray grp = ((IChild)this).GetAncestor(typeof(GroupArray)) as GroupArray;
                    // Without a NamedPeakArray ancestor, a GroupArray ancestor must exist;
                    // otherwise this throws.
                    detId = grp.DetectorId;
                }

                GcApplication app = ((IChild)this).GetAncestor(typeof(GcApplication)) as GcApplication;
                if (app.IsFpd(detId))
                {
                    RunRecord rr = (((IChild)this).GetAncestor(typeof(Method)) as Method).RunRecord;
                    // CustomParam1Arg is used as the number of levels, and zero or a negative
                    // value falls back to 10.
                    int numLevels = rr.CustomParam1Arg;
                    if (numLevels <= 0)
                    {
                        numLevels = 10;
                    }

                    // Only the last level qualifies; levels are 0-based, so with 10 levels only
                    // Level 9 is used.
                    isUsedForFpdCalib = this.Level + 1 == numLevels;
                }

                return isUsedForFpdCalib;
            }
        }

        #region Internal Methods

        /// <summary>
        /// Writes to binary
        /// </summary>
        /// <param name="bw">The BinaryWriter object</param>
        /// <param name="dbVersion">Database version</param>
        public void WriteBinary(BinaryWriter bw, float dbVersion)
        {
            EZChromBinaryUtilities.WriteString(bw, "[CCalibLevel]");
            uint objVersion = 3;
            // Object version depends on the database version: exactly 3.2 gives version 2, 1.0
            // through 3.11 gives version 1, and anything else gives version 3. Version 3 writes
            // doubles, while versions 1 and 2 narrow the values to float.
            if (MathEx.FloatCompare(dbVersion, 3.2f) == 0)
            {
                objVersion = 2;
            }
            else if (MathEx.FloatCompare(dbVersion, 1.0f) >= 0 && MathEx.FloatCompare(dbVersion, 3.11f) <= 0)
            {
                objVersion = 1;
            }

            bw.Write(objVersion);
            bw.Write(this.Level);
            // The field order here has to match the CalibLevel binary constructor exactly.
            if (objVersion < 3)
            {
                bw.Write((float)this.Known);
                bw.Write((float)this.IStdKnown);
                bw.Write((float)this.Measured);
                bw.Write((float)this.OldMeasured);
            }
            else
            {
                bw.Write(this.Known);
                bw.Write(this.IStdKnown);
                bw.Write(this.Measured);
                bw.Write(this.OldMeasured);
            }

            bw.Write((int)this.Flags);
            // Residual and ResidualCalc exist only from version 2 on; version 2 stores the
            // residual as a float.
            if (objVersion >= 2)
            {
                if (objVersion == 2)
                {
                    bw.Write((float)this.Residual);
                }
                else
                {
                    bw.Write(this.Residual);
                }

                // The bool is written as an int, 1 or 0; the reader treats any value greater than
                // 0 as true.
                bw.Write(this.ResidualCalc ? 1 : 0);
            }

            // The rep list comes last, and the reader also reads it last.
            this.CalibRepList.WriteBinary(bw, dbVersion);
        }

        /// <summary>
        /// Writes XML
        /// </summary>
        /// <param name="parent">Parent element</param>
        /// <param name="dbVersion">Database version</param>
        public void WriteXml(XElement parent, float dbVersion)
        {
            // These version rules must stay the same as in WriteBinary.
            uint objVersion = 3;
            if (MathEx.FloatCompare(dbVersion, 3.2f) == 0)
            {
                objVersion = 2;
            }
            else if (MathEx.FloatCompare(dbVersion, 1.0f) >= 0 && MathEx.FloatCompare(dbVersion, 3.11f) <= 0)
            {
                objVersion = 1;
            }

            XElement levelElement = new XElement("CalibLevel",
                                            new XAttribute("ObjectVersion", objVersion),
                                            new XAttribute("Level", this.Level));
            if (objVersion < 3)
            {
                levelElement.Add(new XAttribute("Known", (float)this.Known),
                                 new XAttribute("IStdKnown", (float)this.IStdKnown),
                                 new XAttribute("Measured", (float)this.Measured),
                                 new XAttribute("OldMeasured", (float)this.OldMeasured));
            }
            else
            {
                levelElement.Add(new XAttribute("Known", this.Known),
                                 new XAttribute("IStdKnown", this.IStdKnown),
                                 new XAttribute("Measured", this.Measured),
                                 new XAttribute("OldMeasured", this.OldMeasured));
            }

            levelElement.Add(new XAttribute("Flags", this.Flags));
            if (objVersion >= 2)
            {
                levelElement.Add(new XAttribute("Residual", objVersion == 2 ? (float)this.Residual : this.Residual),
                                 new XAttribute("ResidualCalc", this.ResidualCalc));
            }

            this.CalibRepList.WriteXml(levelElement, dbVersion);
            parent.Add(levelElement);
        }
        #endregion

        #region Unused
        /// <summary>
        /// Copies to destination
        /// </summary>
        /// <param name="dest">Destination</param>
        public void CopyTo(CalibLevel dest)
        {
            if (this.Level != dest.Level)
            {
                dest.Level = this.Level;
            }

            if (MathEx.DoubleCompare(this.Known, dest.Known) != 0)
            {
                dest.Known = this.Known;
            }

            if (MathEx.DoubleCompare(this.IStdKnown, dest.IStdKnown) != 0)
            {
                dest.IStdKnown = this.IStdKnown;
            }

            if (MathEx.DoubleCompare(this.Measured, dest.Measured) != 0)
            {
                dest.Measured = this.Measured;
            }

            if (MathEx.DoubleCompare(this.OldMeasured, dest.OldMeasured) != 0)
            {
                dest.OldMeasured = this.OldMeasured;
            }

            if (this.Flags != dest.Flags)
            {
                dest.Flags = this.Flags;
            }

            if (MathEx.DoubleCompare(this.Residual, dest.Residual) != 0)
            {
                dest.Residual = this.Residual;
            }

            if (this.ResidualCalc != dest.ResidualCalc)
            {
                dest.ResidualCalc = this.ResidualCalc;
            }

            this.CalibRepList.CopyTo(dest.CalibRepList);
        }
        #endregion

        /// <summary>
        /// Clears all the flags used for determining whether the object is dirty.
        /// </summary>
        public override void MarkAllClean()
        {
            this.CalibRepList.MarkAllClean();
            MarkOld();
        }

        /// <summary>
        /// Property info for the Level property.
        /// </summary>
        private static PropertyInfo<int> LevelProperty = RegisterProperty<int>(c => c.Level);

        /// <summary>
        /// Property info for the Known property.
        /// </summary>
        private static PropertyInfo<double> KnownProperty = RegisterProperty<double>(c => c.Known, "Known", 1.0);

        /// <summary>
        /// Property info for the IStdKnown property.
        /// </summary>
        private static PropertyInfo<double> IStdKnownProperty = RegisterProperty<double>(c => c.IStdKnown);

        /// <summary>
        /// Property info for Measured property.
        /// </summary>
        private static PropertyInfo<double> MeasuredProperty = RegisterProperty<double>(c => c.Measured, "Measured", double.NaN);

        /// <summary>
        /// Property info for the Old Measured property.
        /// </summary>
        private static PropertyInfo<double> OldMeasuredProperty = RegisterProperty<double>(c => c.OldMeasured, "OldMeasured", double.NaN);

        /// <summary>
        /// Property info for the Flags property.
        /// </summary>
        private static PropertyInfo<LevelType> FlagsProperty = RegisterProperty<LevelType>(c => c.Flags, "Flags", LevelType.IsUsable);

        /// <summary>
        /// Property info for the Residual property.
        /// </summary>
        private static PropertyInfo<double> ResidualProperty = RegisterProperty<double>(c => c.Residual);

        /// <summary>
        /// Property info for Residual Calc property.
        /// </summary>
        private static PropertyInfo<bool> ResidualCalcProperty = RegisterProperty<bool>(c => c.ResidualCalc);

        /// <summary>
        /// Property info for Calib Rep List property.
        /// </summary>
        private static PropertyInfo<CalibRepList> CalibRepListProperty = RegisterProperty<CalibRepList>(c => c.CalibRepList);

        #region Factory Methods

        /// <summary>
        /// Factory method to create a new instance of CCalibLevel
        /// </summary>
        /// <returns>The new calibration level.</returns>
        public static CalibLevel NewCalibLevel()
        {
            return new CalibLevel();
        }

        /// <summary>
        /// Factory method to create a new instance of a calibration level retrieved from
        /// the database.
        /// </summary>
        /// <param name="br">Data Reader object</param>
        /// <returns>The loaded calibration level.</returns>
        internal static CalibLevel GetCalibLevel(BinaryReader br)
        {
            return new CalibLevel(br);
        }

        /// <summary>
        /// Constructor used to create a new instance of CCalibLevel from
        /// the database.
        /// </summary>
        /// <param name="br">Data Reader object</param>
        private CalibLevel(BinaryReader br)
        {
            MarkAsChild();
            EZChromBinaryUtilities.ReadString(br);
            uint objVersion = br.ReadUInt32();
            // Version 0 carries no fields after the version, so the level keeps its property
            // defaults and no rep list is read; versions above 3 throw.
            switch (objVersion)
            {
                case 0:
                    break;

                case 1:
                case 2:
                case 3:
                    LoadProperty(LevelProperty, br.ReadInt32());
                    double known = 1.0;
                    double istdKnown = 0.0;
                    double measured = 1.0;
                    double oldMeasured = 1.0;
                    // Versions 1 and 2 store float values, which are widened to double on read.
                    if (objVersion < 3)
                    {
                        known = br.ReadSingle();
                        istdKnown = br.ReadSingle();
                        measured = br.ReadSingle();
                        oldMeasured = br.ReadSingle();
                    }
                    else
                    {
                        known = br.ReadDouble();
                        istdKnown = br.ReadDouble();
                        measured = br.ReadDouble();
                        oldMeasured = br.ReadDouble();
                    }

                    LoadProperty(KnownProperty, known);
                    LoadProperty(IStdKnownProperty, istdKnown);
                    LoadProperty(MeasuredProperty, measured);
                    LoadProperty(OldMeasuredProperty, oldMeasured);
                    LoadProperty(FlagsProperty, (LevelType)br.ReadInt32());
                    // Version 1 has no residual fields, so Residual and ResidualCalc keep their
                    // defaults.
                    if (objVersion >= 2)
                    {
                        double residual = 0.0;
                        if (objVersion == 2)
                        {
                            residual = br.ReadSingle();
                        }
                        else
                        {
                            residual = br.ReadDouble();
                        }

                        LoadProperty(ResidualProperty, residual);
                        LoadProperty(ResidualCalcProperty, br.ReadInt32() > 0 ? true : false);
                    }

                    LoadProperty(CalibRepListProperty, CalibRepList.GetCCalibRepList(br));
                    break;

                default:
                    throw new Exception("Invalid CCalibLevel object version.");
            }

            MarkOld();
        }

        /// <summary>
        /// Constructor to create a new instance of type CCalibLevel
        /// </summary>
        private CalibLevel()
        {
            // Unlike the binary constructor, this one does not call MarkOld, so a new level stays
            // new.
            MarkAsChild();
        }
        #endregion
    }
}
