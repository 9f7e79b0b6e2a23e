/*
 * Models one smoothing or noise step for a detector signal as a CSLA child object whose fields are
 * registered managed properties. Choosing a SmoothFunction resets Name, Unit and a default
 * Parameter. Business rules check the parameter and the From/To window against the detector event
 * found by walking up to the owning SmoothArray and Method. Changing Enabled or the time window
 * can ask that detector event to re-validate its times. Items are saved through WriteBinary or
 * WriteXml, and GetSmoothItem reloads them by reading fields in exactly the order WriteBinary
 * writes them; new items come from BuildSmoothItem or Copy.
 */
using Csla;
using Csla.Core;
using Csla.Validation;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;
using Common;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable]
    public class SmoothItem : GcBusinessBase<SmoothItem>
    {
        /// <summary>
        /// Defaults to false; stored in binary as an int, where any positive value reads back as
        /// true.
        /// </summary>
        private static PropertyInfo<bool> EnabledProperty = RegisterProperty<bool>(new PropertyInfo<bool>("Enabled", "Enabled", false));
        public bool Enabled
        {
            get
            {
                return GetProperty(EnabledProperty);
            }
            set
            {
                // True when the incoming value differs from the current one, so the detector check
                // below runs only on a real change.
                bool wasEnabled = !(this.Enabled == value);
                // Captured before the set so the check below knows whether the item's rules were
                // failing before this change.
                bool wasValid = this.IsValid;
                SetProperty(EnabledProperty, value);
                if (wasEnabled)
                {
                    // After a change, detector times are re-validated when the item is now
                    // enabled, or when it was invalid before; disabling a failing item therefore
                    // also gives the detector a chance to clear its errors.
                    if (!wasValid || this.Enabled)
                    {
                        ValidateDetectorTimes();
                    }
                }
            }
        }

        #region SmoothFunction

        /// <summary>
        /// Its setter does more than store the value: it drives Name, Unit and Parameter, and for
        /// noise types it also sets EntireTime.
        /// </summary>
        private static PropertyInfo<SmoothFunctionType> SmoothFunctionProperty = RegisterProperty<SmoothFunctionType>(new PropertyInfo<SmoothFunctionType>("SmoothFunction", "SmoothFunction", SmoothFunctionType.None));
        public SmoothFunctionType SmoothFunction
        {
            get
            {
                return GetProperty(SmoothFunctionProperty);
            }
            set
            {
                SetProperty(SmoothFunctionProperty, value);

                // Name and Unit are overwritten on every set, so any custom text is replaced by
                // the defaults for the new type.
                this.Name = ShortName(this.SmoothFunction);
                this.Unit = DefaultUnitName(this.SmoothFunction);

                // Noise calculations turn EntireTime off through its setter, which can itself
                // trigger detector re-validation, and take 999 as their parameter.
                if (value == SmoothFunctionType.RmsNoise || value == SmoothFunctionType.PeakPeakNoise)
                {
                    this.EntireTime = false;
                    this.Parameter = 999;
                }
                else
                {
                    // The convolution defaults are odd to satisfy ConvulationParameterMustBeOdd,
                    // and the wavelet default lies in the 1–99 range of
                    // WaveletParameterMustBeInRange. Any type without a case keeps its current
                    // Parameter.
                    switch (value)
                    {
                        case SmoothFunctionType.Boxcar:
                            this.Parameter = 7;
                            break;
                        case SmoothFunctionType.Gaussian:
                        case SmoothFunctionType.SavitzkyGolay:
                            this.Parameter = 11;
                            break;
                        case SmoothFunctionType.Wavelet:
                            this.Parameter = 1;
                            break;
                    }
                }
                // IsWavelet, IsConvolution and IsNoiseCalc have no backing field, so bound views
                // learn of their change only through these notifications.
                this.OnPropertyChanged("IsWavelet");
                this.OnPropertyChanged("IsConvolution");
                this.OnPropertyChanged("IsNoiseCalc");
            }
        }

        /// <summary>
        /// Display label for a function; values without a case fall back to the enum member's own
        /// name.
        /// </summary>
        private static string ShortName(SmoothFunctionType value)
        {
            switch (value)
            {
                case SmoothFunctionType.Boxcar:
                    return "Boxcar";
                case SmoothFunctionType.Gaussian:
                    return "Gaussian";
                case SmoothFunctionType.SavitzkyGolay:
                    return "Savitzky-Golay";
                case SmoothFunctionType.RmsNoise:
                    return "RMS noise";
                case SmoothFunctionType.PeakPeakNoise:
                    return "Peak-to-peak noise";
                case SmoothFunctionType.Wavelet:
                    return "Wavelet (Haar)";
                default:
                    return value.ToString();
            }
        }

        /// <summary>
        /// Unit label shown with Parameter: a point count for the three window filters, µV for
        /// noise, percent for the Haar wavelet, and empty for anything else.
        /// </summary>
        private static string DefaultUnitName(SmoothFunctionType value)
        {
            switch (value)
            {
                case SmoothFunctionType.Boxcar:
                case SmoothFunctionType.Gaussian:
                case SmoothFunctionType.SavitzkyGolay:
                    return "Points";
                case SmoothFunctionType.RmsNoise:
                case SmoothFunctionType.PeakPeakNoise:
                    return "µV";
                case SmoothFunctionType.Wavelet:
                    return "%";
                default:
                    return String.Empty;
            }
        }

        #endregion // SmoothFunction

        #region FromTime

        private static PropertyInfo<double> FromTimeProperty = RegisterProperty<double>(new PropertyInfo<double>("FromTime", "FromTime", 0.0));
        public double FromTime
        {
            get
            {
                return GetProperty(FromTimeProperty);
            }
            set
            {
                // Compared through MathEx.DoubleCompare rather than ==, so the changed flag
                // follows that helper's notion of equality for doubles.
                bool changed = !(MathEx.DoubleCompare(this.FromTime, value) == 0);
                bool wasValid = this.IsValid;

                SetProperty(FromTimeProperty, value);
                // Only enabled items touch the detector, and only when the value really changed
                // and the item's validity flipped. For example, moving FromTime from 2.0 to 9.0
                // past a ToTime of 5.0 makes the item invalid and triggers the check.
                if (this.Enabled)
                {
                    if (changed && (wasValid != this.IsValid))
                    {
                        ValidateDetectorTimes();
                    }
                }
            }
        }

        #endregion // FromTime

        #region ToTime

        private static PropertyInfo<double> ToTimeProperty = RegisterProperty<double>(new PropertyInfo<double>("ToTime", "ToTime", 0.0));
        public double ToTime
        {
            get
            {
                return GetProperty(ToTimeProperty);
            }
            set
            {
                // Same pattern as FromTime: detector times are re-validated only on a real change
                // that flips validity while the item is enabled.
                bool changed = !(MathEx.DoubleCompare(this.ToTime, value) == 0);
                bool wasValid = this.IsValid;

                SetProperty(ToTimeProperty, value);
                if (this.Enabled)
                {
                    if (changed && (wasValid != this.IsValid))
                    {
                        ValidateDetectorTimes();
                    }
                }
            }
        }

        #endregion // ToTime

        #region EntireTime

        private static PropertyInfo<bool> EntireTimeProperty = RegisterProperty<bool>(new PropertyInfo<bool>("EntireTime", "EntireTime", false));
        public bool EntireTime
        {
            get
            {
                return GetProperty(EntireTimeProperty);
            }
            set
            {
                bool changed = !(this.EntireTime == value);
                bool wasValid = this.IsValid;

                SetProperty(EntireTimeProperty, value);
                // With the whole run selected, the window is zeroed through LoadProperty, which
                // skips rules and notifications, so the two change events are raised by hand.
                if (this.EntireTime)
                {
                    this.LoadProperty(FromTimeProperty, 0.0);
                    this.LoadProperty(ToTimeProperty, 0.0);
                    this.OnPropertyChanged("FromTime");
                    this.OnPropertyChanged("ToTime");
                }
                if (this.Enabled)
                {
                    if (changed && (wasValid != this.IsValid))
                    {
                        ValidateDetectorTimes();
                    }
                }
            }
        }

        #endregion // EntireTime

        #region Parameter

        /// <summary>
        /// Its meaning depends on SmoothFunction: window width in points for convolution, percent
        /// for wavelets, and 999 as set for noise. Parity and range are enforced by the business
        /// rules.
        /// </summary>
        private static PropertyInfo<int> ParameterProperty = RegisterProperty<int>(new PropertyInfo<int>("Parameter", "Parameter", 0));
        public int Parameter
        {
            get
            {
                return GetProperty(ParameterProperty);
            }
            set
            {
                SetProperty(ParameterProperty, value);
            }
        }

        #endregion // Parameter

        #region Name

        private static PropertyInfo<string> NameProperty = RegisterProperty<string>(new PropertyInfo<string>("Name", "Name", String.Empty));
        public string Name
        {
            get
            {
                return GetProperty(NameProperty);
            }
            set
            {
                SetProperty(NameProperty, value);
            }
        }

        #endregion

        #region Units

        /// <summary>
        /// Registered under the name "Unit", while WriteXml writes it as the "Units" attribute.
        /// </summary>
        private static PropertyInfo<string> UnitsProperty = RegisterProperty<string>(new PropertyInfo<string>("Unit", "Unit", String.Empty));
        public string Unit
        {
            get
            {
                return GetProperty(UnitsProperty);
            }
            set
            {
                SetProperty(UnitsProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// Walks up from this item to its SmoothArray and then to the Method, and finds the cycle's
        /// detector event whose Id equals the array's DetectorId. If that event is in use, it is
        /// asked to re-validate; if any link is missing, nothing happens.
        /// </summary>
        private void ValidateDetectorTimes()
        {
            SmoothArray sa = ((IChild)this).GetAncestor(typeof(SmoothArray)) as SmoothArray;
            if (sa != null)
            {
                Method m = ((IChild)sa).GetAncestor(typeof(Method)) as Method;
                if (m != null)
                {
                    // FirstOrDefault takes the first event with a matching Id; any later event
                    // with the same Id is never consulted.
                    DetectorEvent de = m.Cycle.DetectorEventList.FirstOrDefault(p => p.Id == sa.DetectorId);
                    if (de != null)
                    {
                        if (de.Use)
                        {
                            de.ValidateDetectorTimes();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A new Haar wavelet is created on each read when IsWavelet is true; otherwise the result
        /// is null.
        /// </summary>
        public Wavelet Wavelet
        {
            get
            {
                return this.IsWavelet ? Wavelet.CreateHaarWavelet() : null;
            }
        }

        #region IsWavelet property

        public bool IsWavelet
        {
            get
            {
                return SmoothItem.EvalWavelet(this.SmoothFunction);
            }
        }

        public bool IsConvolution
        {
            get
            {
                return SmoothItem.EvalConvolution(this.SmoothFunction);
            }
        }

        public bool IsNoiseCalc
        {
            get
            {
                return SmoothItem.EvalNoiseCalc(this.SmoothFunction);
            }
        }

        #endregion // IsWavelet property

        /// <summary>
        /// True for Wavelet and for the other wavelet-family members of SmoothFunctionType.
        /// ShortName, DefaultUnitName and the SmoothFunction setter give special handling only to
        /// Wavelet.
        /// </summary>
        private static bool EvalWavelet(SmoothFunctionType nFunction)
        {
            switch (nFunction)
            {
                case SmoothFunctionType.eWaveOther:
                case SmoothFunctionType.Wavelet:
                case SmoothFunctionType.eWaveDaubechies:
                case SmoothFunctionType.eWaveCoiflet:
                case SmoothFunctionType.eWaveSymmlet:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The three window filters; these are the only types to which the odd-parameter rule
        /// applies.
        /// </summary>
        private static bool EvalConvolution(SmoothFunctionType nFunction)
        {
            switch (nFunction)
            {
                case SmoothFunctionType.Boxcar:
                case SmoothFunctionType.Gaussian:
                case SmoothFunctionType.SavitzkyGolay:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The two noise measurements, which the SmoothFunction setter gives Parameter 999 and
        /// EntireTime false.
        /// </summary>
        private static bool EvalNoiseCalc(SmoothFunctionType nFunction)
        {
            switch (nFunction)
            {
                case SmoothFunctionType.PeakPeakNoise:
                case SmoothFunctionType.RmsNoise:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// True when the type falls into any of the three categories, so None and any other
        /// unlisted value yield false.
        /// </summary>
        private static bool EvalFunction(SmoothFunctionType nFunction)
        {
            switch (nFunction)
            {
                default:
                    if (SmoothItem.EvalConvolution(nFunction))
                    {
                        return true;
                    }
                    if (SmoothItem.EvalNoiseCalc(nFunction))
                    {
                        return true;
                    }
                    if (SmoothItem.EvalWavelet(nFunction))
                    {
                        return true;
                    }
                    return false;

            }
        }

        /// <summary>
        /// Writes nothing at all when dbVersion is below 4.2. Otherwise it writes the tag, object
        /// version 1 and each field in the order the binary constructor reads them back, with
        /// booleans written as 1 or 0.
        /// </summary>
        internal void WriteBinary(BinaryWriter bw, float dbVersion)
        {
            if (MathEx.FloatCompare(dbVersion, 4.2f) >= 0)
            {
                EZChromBinaryUtilities.WriteString(bw, "[CSmoothItem]");
                uint objectVersion = 1;
                bw.Write(objectVersion);
                bw.Write(this.Enabled ? 1 : 0);
                int flags = (int)this.SmoothFunction;
                bw.Write(flags);
                bw.Write(this.FromTime);
                bw.Write(this.ToTime);
                bw.Write(this.EntireTime ? 1 : 0);
                bw.Write(this.Parameter);
                EZChromBinaryUtilities.WriteString(bw, this.Name);
                EZChromBinaryUtilities.WriteString(bw, this.Unit);
                // The wavelet flag comes before the optional wavelet block, so a reader knows
                // whether one follows.
                bw.Write(this.IsWavelet ? 1 : 0);
                if (this.IsWavelet)
                {
                    if (Wavelet != null)
                    {
                        this.Wavelet.WriteBinary(bw, dbVersion);
                    }
                }
            }
        }

        /// <summary>
        /// Appends one SmoothItem element that carries every field as an attribute, plus the
        /// wavelet's own output when IsWavelet is true; dbVersion is only passed on to the wavelet.
        /// </summary>
        internal void WriteXml(XElement parent, float dbVersion)
        {
            uint objectVersion = 1;

            XElement xi = new XElement("SmoothItem",
                new XAttribute("ObjectVersion", objectVersion),
                new XAttribute("Enabled", this.Enabled),
                new XAttribute("SmoothFunction", this.SmoothFunction),
                new XAttribute("FromTime", this.FromTime),
                new XAttribute("ToTime", this.ToTime),
                new XAttribute("EntireTime", this.EntireTime),
                new XAttribute("Parameter", this.Parameter),
                new XAttribute("Name", this.Name),
                new XAttribute("Units", this.Unit),
                new XAttribute("IsWavelet", this.IsWavelet));
            if (this.IsWavelet)
            {
                if (Wavelet != null)
                {
                    this.Wavelet.WriteXml(xi, dbVersion);
                }
            }
            parent.Add(xi);
        }

        /// <summary>
        /// Marks the wavelet returned by the Wavelet getter clean, then marks this item as old and
        /// unchanged.
        /// </summary>
        public override void MarkAllClean()
        {
            if (this.Wavelet != null)
            {
                this.Wavelet.MarkAllClean();
            }
            this.MarkOld();
        }

        /// <summary>
        /// The trailing numbers are rule priorities, which put the parameter checks ahead of the
        /// time-order and detector-window checks.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            
            ValidationRules.AddRule<SmoothItem>(ConvulationParameterMustBeOdd,
                ParameterProperty, 1);
            ValidationRules.AddRule<SmoothItem>(WaveletParameterMustBeInRange,
                ParameterProperty, 2);
            // The true flag makes the dependency two-way, so changing SmoothFunction re-checks
            // Parameter and the reverse; FromTime and ToTime are linked the same way below.
            ValidationRules.AddDependentProperty(
                    SmoothItem.SmoothFunctionProperty,
                    SmoothItem.ParameterProperty, true);

            // The same order rule is attached to both ends, so the error appears on whichever
            // field the user edits.
            ValidationRules.AddRule<SmoothItem>(FromTimeLEToTime,
                SmoothItem.FromTimeProperty, 3);
            ValidationRules.AddRule<SmoothItem>(FromTimeLEToTime,
                SmoothItem.ToTimeProperty, 4);
            ValidationRules.AddDependentProperty(
                    SmoothItem.FromTimeProperty,
                    SmoothItem.ToTimeProperty, true);
            ValidationRules.AddRule<SmoothItem>(
                    FromTimeWithinDetectorTime,
                    SmoothItem.FromTimeProperty, 5);
            ValidationRules.AddRule<SmoothItem>(
                    ToTimeWithinDetectorTime,
                    SmoothItem.ToTimeProperty, 6);

            // These links are one-way: toggling Enabled or EntireTime re-runs the From and To
            // rules, because both flags decide whether those rules check anything.
            ValidationRules.AddDependentProperty(
                    SmoothItem.EnabledProperty,
                    SmoothItem.FromTimeProperty, false);
            ValidationRules.AddDependentProperty(
                    SmoothItem.EnabledProperty,
                    SmoothItem.ToTimeProperty, false);
            ValidationRules.AddDependentProperty(
                    SmoothItem.EntireTimeProperty,
                    SmoothItem.FromTimeProperty, false);
            ValidationRules.AddDependentProperty(
                    SmoothItem.EntireTimeProperty,
                    SmoothItem.ToTimeProperty, false);
        }

        /// <summary>
        /// Passes unless every condition holds: the item is enabled and not set to EntireTime, it
        /// sits under a SmoothArray and Method whose cycle has a used detector event for the
        /// array's DetectorId, and FromTime exceeds ToTime. For example, From 6.0 with To 4.0
        /// fails.
        /// </summary>
        private static bool FromTimeLEToTime(SmoothItem si, RuleArgs e)
        {
            bool returnValue = true;
            if (si.Enabled && !si.EntireTime)
            {
                SmoothArray sa = ((IChild)si).GetAncestor(typeof(SmoothArray)) as SmoothArray;
                Method m = ((IChild)si).GetAncestor(typeof(Method)) as Method;
                if (sa != null && m != null)
                {
                    DetectorEvent de = m.Cycle.DetectorEventList.FirstOrDefault(p => p.Id == sa.DetectorId);
                    if (de != null)
                    {
                        if (de.Use)
                        {
                            if (MathEx.DoubleCompare(si.FromTime, si.ToTime) > 0)
                            {
                                e.Description =
                                    "From-time must be less than or equal to To-time";
                                returnValue = false;
                            }
                        }
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Fails under the same conditions as FromTimeLEToTime, but when FromTime lies outside the
        /// detector's StartTime–StopTime span. With a 0–10 span, 12.5 fails and 10.0 passes, since
        /// both bounds are inclusive.
        /// </summary>
        private static bool FromTimeWithinDetectorTime(SmoothItem si, RuleArgs e)
        {
            bool returnValue = true;
            if (si.Enabled && !si.EntireTime)
            {
                SmoothArray sa = ((IChild)si).GetAncestor(typeof(SmoothArray)) as SmoothArray;
                Method m = ((IChild)si).GetAncestor(typeof(Method)) as Method;
                if (sa != null && m != null)
                {
                    DetectorEvent de = m.Cycle.DetectorEventList.FirstOrDefault(p => p.Id == sa.DetectorId);
                    if (de != null)
                    {
                        if (de.Use)
                        {
                            if (MathEx.DoubleCompare(si.FromTime, de.StartTime) < 0
                                || MathEx.DoubleCompare(si.FromTime, de.StopTime) > 0)
                            {
                                e.Description =
                                    "Smoothing From-time must be within detector acquisition time";
                                returnValue = false;
                            }
                        }
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Mirror of FromTimeWithinDetectorTime for ToTime, with both bounds inclusive.
        /// </summary>
        private static bool ToTimeWithinDetectorTime(SmoothItem si, RuleArgs e)
        {
            bool returnValue = true;
            if (si.Enabled && !si.EntireTime)
            {
                SmoothArray sa = ((IChild)si).GetAncestor(typeof(SmoothArray)) as SmoothArray;
                Method m = ((IChild)si).GetAncestor(typeof(Method)) as Method;
                if (sa != null && m != null)
                {
                    DetectorEvent de = m.Cycle.DetectorEventList.FirstOrDefault(p => p.Id == sa.DetectorId);
                    if (de != null)
                    {
                        if (de.Use)
                        {
                            if (MathEx.DoubleCompare(si.ToTime, de.StartTime) < 0
                                || MathEx.DoubleCompare(si.ToTime, de.StopTime) > 0)
                            {
                                e.Description =
                                    "Smoothing To-time must be within detector acquisition time";
                                returnValue = false;
                            }
                        }
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Applies only to convolution types on an item under a used detector event. An even width
        /// such as 8 fails, while the defaults 7 and 11 pass.
        /// </summary>
        private static bool ConvulationParameterMustBeOdd<T>(T target,
          RuleArgs e)
            where T : SmoothItem
        {
            bool returnValue = true;
            if (target.IsConvolution)
            {
                SmoothArray sa = ((IChild)target).GetAncestor(typeof(SmoothArray))
                    as SmoothArray;
                Method m = ((IChild)target).GetAncestor(typeof(Method)) as Method;
                if (sa != null && m != null)
                {
                    DetectorEvent de = m.Cycle.DetectorEventList.FirstOrDefault(p => p.Id == sa.DetectorId);
                    if (de != null)
                    {
                        if (de.Use)
                        {
                            // ReadProperty fetches the stored value directly instead of going
                            // through the public getter.
                            int parameter = target.ReadProperty(
                                SmoothItem.ParameterProperty);
                            if (parameter % 2 == 0)
                            {
                                e.Description =
                                    "Smoothing parameter must be odd in case of Convolution Smoothing.";
                                returnValue = false;
                            }
                        }
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Applies only to wavelet types on an item under a used detector event. It accepts 1
        /// through 99 inclusive, so 0 or 100 fails.
        /// </summary>
        private static bool WaveletParameterMustBeInRange<T>(T target,
         RuleArgs e)
           where T : SmoothItem
        {
            bool returnValue = true;
            if (target.IsWavelet)
            {
                SmoothArray sa = ((IChild)target).GetAncestor(typeof(SmoothArray))
                    as SmoothArray;
                Method m = ((IChild)target).GetAncestor(typeof(Method)) as Method;
                if (sa != null && m != null)
                {
                    DetectorEvent de = m.Cycle.DetectorEventList.FirstOrDefault(p => p.Id == sa.DetectorId);
                    if (de != null)
                    {
                        if (de.Use)
                        {
                            int parameter = target.ReadProperty(
                                SmoothItem.ParameterProperty);
                            if (parameter < 1 || parameter > 99)
                            {
                                e.Description =
                                    "Smoothing parameter must be between 1 and 99 percent in case of Wavelet Denoising.";
                                returnValue = false;
                            }
                        }
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// called from SmoothArray when loading from binary file
        /// </summary>
        internal static SmoothItem GetSmoothItem(BinaryReader br)
        {
            return new SmoothItem(br);
        }

        /// <summary>
        /// Reads fields in exactly the order WriteBinary writes them and throws on any object
        /// version other than 1. The loaded item ends up marked as an existing, unchanged child.
        /// </summary>
        private SmoothItem(BinaryReader br)
        {
            this.MarkAsChild();
            // Consumes the "[CSmoothItem]" tag written by WriteBinary without checking its text.
            EZChromBinaryUtilities.ReadString(br);
            uint objectVersion = br.ReadUInt32();
            if (objectVersion != 1)
            {
                throw new Exception("Invalid SmoothItem object version.");
            }
            // Any positive int reads as true, matching the 1 or 0 that WriteBinary writes.
            LoadProperty(EnabledProperty, (br.ReadInt32() > 0));
            LoadProperty(SmoothFunctionProperty, (SmoothFunctionType)br.ReadInt32());
            LoadProperty(FromTimeProperty, br.ReadDouble());
            LoadProperty(ToTimeProperty, br.ReadDouble());
            LoadProperty(EntireTimeProperty, (br.ReadInt32() > 0));
            LoadProperty(ParameterProperty, br.ReadInt32());
            LoadProperty(NameProperty, EZChromBinaryUtilities.ReadString(br));
            LoadProperty(UnitsProperty, EZChromBinaryUtilities.ReadString(br));
            bool isWavelet = (br.ReadInt32() > 0);
            // The wavelet block that WriteBinary writes after the flag is read here, keeping the
            // reader in step with that layout.
            if (isWavelet)
            {
                Wavelet wavelet = Wavelet.GetWavelet(br);
            }
            this.MarkOld();
        }

        /// <summary>
        /// Initialized new object
        /// </summary>
        private SmoothItem(SmoothFunctionType type,
            int parameter)
        {
            // New items start enabled over the whole run with a zero window, and take the given
            // parameter as is rather than the SmoothFunction setter's defaults for the type.
            this.MarkAsChild();
            LoadProperty(EnabledProperty, true);
            LoadProperty(SmoothFunctionProperty, type);
            LoadProperty(FromTimeProperty, 0.0);
            LoadProperty(ToTimeProperty, 0.0);
            LoadProperty(EntireTimeProperty, true);
            LoadProperty(ParameterProperty, parameter);
            LoadProperty(NameProperty, ShortName(type));
            LoadProperty(UnitsProperty, DefaultUnitName(type));
        }

        /// <summary>
        /// Public factory for new items; it hands type and parameter straight to the private
        /// constructor.
        /// </summary>
        public static SmoothItem BuildSmoothItem(
            SmoothFunctionType type,
            int parameter)
        {
            SmoothItem item =
                new SmoothItem(type, parameter);
            return item;
        }

        /// <summary>
        /// Copies this SmoothItem to a new instance
        /// </summary>
        /// <returns>new SmoothItem</returns>
        public SmoothItem Copy()
        {
            // Construction fixes type and parameter without the SmoothFunction setter's defaults.
            // The remaining fields then go through their setters, and Name and Unit are assigned
            // last so the source's labels are kept.
            SmoothItem returnValue = SmoothItem.BuildSmoothItem(
                this.SmoothFunction,
                this.Parameter);
            returnValue.Enabled = this.Enabled;
            returnValue.FromTime = this.FromTime;
            returnValue.ToTime = this.ToTime;
            returnValue.EntireTime = this.EntireTime;
            returnValue.Name = this.Name;
            returnValue.Unit = this.Unit;
            return returnValue;
        }
    }
}
