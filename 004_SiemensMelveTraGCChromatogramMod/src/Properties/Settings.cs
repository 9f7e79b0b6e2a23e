/*
 * Gives typed access to the user's chromatogram label choices; each property reads and writes the
 * ApplicationSettingsBase entry whose key is its own name. Most boolean flags pair with an int
 * setting named like the flag plus Decimals, whose default is 2. Seven flags have no such partner:
 * Baseline, IntegrationCode, Name, PeakNumber, RtWindow, UndetectedNamedPeaks and Units. A value
 * comes from its DefaultSettingValue attribute text until a saved user value exists, and an
 * assignment changes only the in-memory copy. Properties are sorted by name, so a flag and its
 * Decimals partner can sit apart, as Width5 and Width5Decimals do.
 */
namespace Siemens.MelveTra.GC.ChromatogramModule.Properties {
    
    /// <summary>
    /// The user's chromatogram label options: which peak values the plots show, with their decimal
    /// places, and the baseline, retention window and undetected named peak flags. Kept per user
    /// (Save writes user.config); registered as the chromatogram annotation option service, whose
    /// Name tells whether peak names are shown.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase, global::Common.IChromAnnotationOptionService {
        
        /// <summary>
        /// Built once, when the class is first used, and wrapped by
        /// ApplicationSettingsBase.Synchronized, so reads and writes from several threads go
        /// through a lock instead of racing on the value collection. A separately constructed
        /// Settings keeps its own in-memory values. A change made there is not seen through
        /// Default, so code that changes a setting must use this instance for other readers to see
        /// it.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        /// <summary>
        /// Returns the instance created by the static initializer, so it is never null and all
        /// callers share the same in-memory values.
        /// </summary>
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Area flag, off by default, so a user with no saved value reads false. Its number of
        /// decimal places is the separate AreaDecimals setting.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Area {
            // The base indexer loads the value on first use: the saved user value if there is one,
            // otherwise the attribute text "False" converted to bool. The key must equal a
            // declared setting name, or the indexer throws SettingsPropertyNotFoundException.
            // Changing either this string or the property name on its own breaks the lookup.
            get {
                // The indexer returns object. The unboxing cast holds because the base class has
                // already converted stored text to the declared type, bool, before returning it.
                return ((bool)(this["Area"]));
            }
            // The base indexer first raises SettingChanging, which a handler can cancel; otherwise
            // it stores the value and raises PropertyChanged. For example, after Area = true a
            // read gives true at once, while user.config keeps its old entry until Save is called.
            set {
                this["Area"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for Area, default 2. The attribute text "2" is converted to int on first
        /// read, so the cast in the getter succeeds. The setter stores any int, negative ones
        /// included; nothing here limits the range.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int AreaDecimals {
            get {
                return ((int)(this["AreaDecimals"]));
            }
            set {
                // Like every setter in this class, this changes only the in-memory value. Writing
                // 4 without saving leaves the stored value, or the default 2, for the next run.
                this["AreaDecimals"] = value;
            }
        }
        
        /// <summary>
        /// AreaPercent flag, default off. It is independent of Area, so both can be on at once,
        /// each with its own decimal count.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AreaPercent {
            get {
                return ((bool)(this["AreaPercent"]));
            }
            set {
                this["AreaPercent"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for AreaPercent, default 2. It is separate from AreaDecimals, so changing
        /// one leaves the other as it was.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int AreaPercentDecimals {
            get {
                return ((int)(this["AreaPercentDecimals"]));
            }
            set {
                this["AreaPercentDecimals"] = value;
            }
        }
        
        /// <summary>
        /// AstmLod flag, default off; its places are kept in AstmLodDecimals.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AstmLod {
            get {
                return ((bool)(this["AstmLod"]));
            }
            set {
                this["AstmLod"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for AstmLod, default 2. A saved entry is found by its setting name, so
        /// renaming this property and its key together drops any value the user stored, and reads
        /// fall back to 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int AstmLodDecimals {
            get {
                return ((int)(this["AstmLodDecimals"]));
            }
            set {
                this["AstmLodDecimals"] = value;
            }
        }
        
        /// <summary>
        /// AstmLoq flag, default off, paired with AstmLoqDecimals just below.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AstmLoq {
            get {
                return ((bool)(this["AstmLoq"]));
            }
            set {
                this["AstmLoq"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for AstmLoq, default 2; independent of AstmLodDecimals.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int AstmLoqDecimals {
            get {
                return ((int)(this["AstmLoqDecimals"]));
            }
            set {
                this["AstmLoqDecimals"] = value;
            }
        }
        
        /// <summary>
        /// Asymmetry flag, default off. Asymmetry10 is a separate flag, so turning this one on does
        /// not turn on the other.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Asymmetry {
            get {
                return ((bool)(this["Asymmetry"]));
            }
            set {
                this["Asymmetry"] = value;
            }
        }
        
        /// <summary>
        /// Asymmetry10 flag, default off. Its places setting comes next, before AsymmetryDecimals,
        /// because in name order '1' sorts before 'D'.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Asymmetry10 {
            get {
                return ((bool)(this["Asymmetry10"]));
            }
            set {
                this["Asymmetry10"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for Asymmetry10, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int Asymmetry10Decimals {
            get {
                return ((int)(this["Asymmetry10Decimals"]));
            }
            set {
                this["Asymmetry10Decimals"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for Asymmetry, default 2, kept apart from Asymmetry10Decimals.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int AsymmetryDecimals {
            get {
                return ((int)(this["AsymmetryDecimals"]));
            }
            set {
                this["AsymmetryDecimals"] = value;
            }
        }
        
        /// <summary>
        /// Baseline flag, on by default: the attribute text is "True", so a user with no saved
        /// value reads true. It has no Decimals partner and is only turned on or off.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Baseline {
            get {
                return ((bool)(this["Baseline"]));
            }
            set {
                this["Baseline"] = value;
            }
        }
        
        /// <summary>
        /// CapacityFactor flag, default off; its places are kept in CapacityFactorDecimals.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CapacityFactor {
            get {
                return ((bool)(this["CapacityFactor"]));
            }
            set {
                this["CapacityFactor"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for CapacityFactor, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int CapacityFactorDecimals {
            get {
                return ((int)(this["CapacityFactorDecimals"]));
            }
            set {
                this["CapacityFactorDecimals"] = value;
            }
        }
        
        /// <summary>
        /// CurrentRf flag, default off; its places setting follows.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CurrentRf {
            get {
                return ((bool)(this["CurrentRf"]));
            }
            set {
                this["CurrentRf"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for CurrentRf, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int CurrentRfDecimals {
            get {
                return ((int)(this["CurrentRfDecimals"]));
            }
            set {
                this["CurrentRfDecimals"] = value;
            }
        }
        
        /// <summary>
        /// EstdConcentration flag, default off. IstdConcentration and NormConcentration are
        /// separate flags, each with its own places.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EstdConcentration {
            get {
                return ((bool)(this["EstdConcentration"]));
            }
            set {
                this["EstdConcentration"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for EstdConcentration, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int EstdConcentrationDecimals {
            get {
                return ((int)(this["EstdConcentrationDecimals"]));
            }
            set {
                this["EstdConcentrationDecimals"] = value;
            }
        }
        
        /// <summary>
        /// ExpectedRt flag, default off. RelativeRt and RetentionTime are separate settings and do
        /// not follow this one.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ExpectedRt {
            get {
                return ((bool)(this["ExpectedRt"]));
            }
            set {
                this["ExpectedRt"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for ExpectedRt, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int ExpectedRtDecimals {
            get {
                return ((int)(this["ExpectedRtDecimals"]));
            }
            set {
                this["ExpectedRtDecimals"] = value;
            }
        }
        
        /// <summary>
        /// Height flag, default off. HeightPercent is a separate flag.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Height {
            get {
                return ((bool)(this["Height"]));
            }
            set {
                this["Height"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for Height, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int HeightDecimals {
            get {
                return ((int)(this["HeightDecimals"]));
            }
            set {
                this["HeightDecimals"] = value;
            }
        }
        
        /// <summary>
        /// HeightPercent flag, default off; independent of Height.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool HeightPercent {
            get {
                return ((bool)(this["HeightPercent"]));
            }
            set {
                this["HeightPercent"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for HeightPercent, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int HeightPercentDecimals {
            get {
                return ((int)(this["HeightPercentDecimals"]));
            }
            set {
                this["HeightPercentDecimals"] = value;
            }
        }
        
        /// <summary>
        /// IntegrationCode flag, default off. It has no places setting and is only turned on or
        /// off.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IntegrationCode {
            get {
                return ((bool)(this["IntegrationCode"]));
            }
            set {
                this["IntegrationCode"] = value;
            }
        }
        
        /// <summary>
        /// IstdConcentration flag, default off.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IstdConcentration {
            get {
                return ((bool)(this["IstdConcentration"]));
            }
            set {
                this["IstdConcentration"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for IstdConcentration, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int IstdConcentrationDecimals {
            get {
                return ((int)(this["IstdConcentrationDecimals"]));
            }
            set {
                this["IstdConcentrationDecimals"] = value;
            }
        }
        
        /// <summary>
        /// Name flag, on by default and without a places setting. Once set to false in memory, or
        /// read as false from a saved entry, it returns false to every reader of Default.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Name {
            get {
                return ((bool)(this["Name"]));
            }
            set {
                this["Name"] = value;
            }
        }
        
        /// <summary>
        /// NormConcentration flag, default off.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool NormConcentration {
            get {
                return ((bool)(this["NormConcentration"]));
            }
            set {
                this["NormConcentration"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for NormConcentration, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int NormConcentrationDecimals {
            get {
                return ((int)(this["NormConcentrationDecimals"]));
            }
            set {
                this["NormConcentrationDecimals"] = value;
            }
        }
        
        /// <summary>
        /// PeakNumber flag, default off, without a places setting.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PeakNumber {
            get {
                return ((bool)(this["PeakNumber"]));
            }
            set {
                this["PeakNumber"] = value;
            }
        }
        
        /// <summary>
        /// First of five PlatesPerMeter flags, with the suffixes Aoh, Dab, Emg, Jp and Usp. Each is
        /// off by default and is followed by its own places setting, and any number of them can be
        /// on at once.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PlatesPerMeterAoh {
            get {
                return ((bool)(this["PlatesPerMeterAoh"]));
            }
            set {
                this["PlatesPerMeterAoh"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for PlatesPerMeterAoh, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int PlatesPerMeterAohDecimals {
            get {
                return ((int)(this["PlatesPerMeterAohDecimals"]));
            }
            set {
                this["PlatesPerMeterAohDecimals"] = value;
            }
        }
        
        /// <summary>
        /// PlatesPerMeterDab flag, default off.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PlatesPerMeterDab {
            get {
                return ((bool)(this["PlatesPerMeterDab"]));
            }
            set {
                this["PlatesPerMeterDab"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for PlatesPerMeterDab, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int PlatesPerMeterDabDecimals {
            get {
                return ((int)(this["PlatesPerMeterDabDecimals"]));
            }
            set {
                this["PlatesPerMeterDabDecimals"] = value;
            }
        }
        
        /// <summary>
        /// PlatesPerMeterEmg flag, default off.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PlatesPerMeterEmg {
            get {
                return ((bool)(this["PlatesPerMeterEmg"]));
            }
            set {
                this["PlatesPerMeterEmg"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for PlatesPerMeterEmg, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int PlatesPerMeterEmgDecimals {
            get {
                return ((int)(this["PlatesPerMeterEmgDecimals"]));
            }
            set {
                this["PlatesPerMeterEmgDecimals"] = value;
            }
        }
        
        /// <summary>
        /// PlatesPerMeterJp flag, default off.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PlatesPerMeterJp {
            get {
                return ((bool)(this["PlatesPerMeterJp"]));
            }
            set {
                this["PlatesPerMeterJp"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for PlatesPerMeterJp, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int PlatesPerMeterJpDecimals {
            get {
                return ((int)(this["PlatesPerMeterJpDecimals"]));
            }
            set {
                this["PlatesPerMeterJpDecimals"] = value;
            }
        }
        
        /// <summary>
        /// PlatesPerMeterUsp flag, default off.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PlatesPerMeterUsp {
            get {
                return ((bool)(this["PlatesPerMeterUsp"]));
            }
            set {
                this["PlatesPerMeterUsp"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for PlatesPerMeterUsp, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int PlatesPerMeterUspDecimals {
            get {
                return ((int)(this["PlatesPerMeterUspDecimals"]));
            }
            set {
                this["PlatesPerMeterUspDecimals"] = value;
            }
        }
        
        /// <summary>
        /// RelativeRt flag, default off; its places setting follows.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool RelativeRt {
            get {
                return ((bool)(this["RelativeRt"]));
            }
            set {
                this["RelativeRt"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int RelativeRtDecimals {
            get {
                return ((int)(this["RelativeRtDecimals"]));
            }
            set {
                this["RelativeRtDecimals"] = value;
            }
        }
        
        /// <summary>
        /// First of five Resolution flags, with the same suffixes as the PlatesPerMeter group. Each
        /// is off by default and followed by its own places setting.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ResolutionAoh {
            get {
                return ((bool)(this["ResolutionAoh"]));
            }
            set {
                this["ResolutionAoh"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for ResolutionAoh, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int ResolutionAohDecimals {
            get {
                return ((int)(this["ResolutionAohDecimals"]));
            }
            set {
                this["ResolutionAohDecimals"] = value;
            }
        }
        
        /// <summary>
        /// ResolutionDab flag, default off.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ResolutionDab {
            get {
                return ((bool)(this["ResolutionDab"]));
            }
            set {
                this["ResolutionDab"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for ResolutionDab, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int ResolutionDabDecimals {
            get {
                return ((int)(this["ResolutionDabDecimals"]));
            }
            set {
                this["ResolutionDabDecimals"] = value;
            }
        }
        
        /// <summary>
        /// ResolutionEmg flag, default off.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ResolutionEmg {
            get {
                return ((bool)(this["ResolutionEmg"]));
            }
            set {
                this["ResolutionEmg"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for ResolutionEmg, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int ResolutionEmgDecimals {
            get {
                return ((int)(this["ResolutionEmgDecimals"]));
            }
            set {
                this["ResolutionEmgDecimals"] = value;
            }
        }
        
        /// <summary>
        /// ResolutionJp flag, default off.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ResolutionJp {
            get {
                return ((bool)(this["ResolutionJp"]));
            }
            set {
                this["ResolutionJp"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for ResolutionJp, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int ResolutionJpDecimals {
            get {
                return ((int)(this["ResolutionJpDecimals"]));
            }
            set {
                this["ResolutionJpDecimals"] = value;
            }
        }
        
        /// <summary>
        /// ResolutionUsp flag, default off.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ResolutionUsp {
            get {
                return ((bool)(this["ResolutionUsp"]));
            }
            set {
                this["ResolutionUsp"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for ResolutionUsp, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int ResolutionUspDecimals {
            get {
                return ((int)(this["ResolutionUspDecimals"]));
            }
            set {
                this["ResolutionUspDecimals"] = value;
            }
        }
        
        /// <summary>
        /// RetentionTime flag, on by default, so a user with no saved value reads true.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool RetentionTime {
            get {
                return ((bool)(this["RetentionTime"]));
            }
            set {
                this["RetentionTime"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for RetentionTime, default 2. It applies independently of the ExpectedRt
        /// and RelativeRt places.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int RetentionTimeDecimals {
            get {
                return ((int)(this["RetentionTimeDecimals"]));
            }
            set {
                this["RetentionTimeDecimals"] = value;
            }
        }
        
        /// <summary>
        /// RtWindow flag, on by default, without a places setting.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool RtWindow {
            get {
                return ((bool)(this["RtWindow"]));
            }
            set {
                this["RtWindow"] = value;
            }
        }
        
        /// <summary>
        /// Sn6Sigma flag, default off. It sorts before SnAstm because '6' comes before 'A'.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Sn6Sigma {
            get {
                return ((bool)(this["Sn6Sigma"]));
            }
            set {
                this["Sn6Sigma"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for Sn6Sigma, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int Sn6SigmaDecimals {
            get {
                return ((int)(this["Sn6SigmaDecimals"]));
            }
            set {
                this["Sn6SigmaDecimals"] = value;
            }
        }
        
        /// <summary>
        /// SnAstm flag, default off; independent of Sn6Sigma.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SnAstm {
            get {
                return ((bool)(this["SnAstm"]));
            }
            set {
                this["SnAstm"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for SnAstm, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int SnAstmDecimals {
            get {
                return ((int)(this["SnAstmDecimals"]));
            }
            set {
                this["SnAstmDecimals"] = value;
            }
        }
        
        /// <summary>
        /// StartTime flag, default off. StopTime is separate, so either can be shown alone.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool StartTime {
            get {
                return ((bool)(this["StartTime"]));
            }
            set {
                this["StartTime"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for StartTime, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int StartTimeDecimals {
            get {
                return ((int)(this["StartTimeDecimals"]));
            }
            set {
                this["StartTimeDecimals"] = value;
            }
        }
        
        /// <summary>
        /// StopTime flag, default off.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool StopTime {
            get {
                return ((bool)(this["StopTime"]));
            }
            set {
                this["StopTime"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for StopTime, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int StopTimeDecimals {
            get {
                return ((int)(this["StopTimeDecimals"]));
            }
            set {
                this["StopTimeDecimals"] = value;
            }
        }
        
        /// <summary>
        /// First of five TheoreticalPlates flags, with the suffixes Aoh, Dab, Emg, Jp and Usp. Each
        /// is off by default and is followed by its own places setting.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool TheoreticalPlatesAoh {
            get {
                return ((bool)(this["TheoreticalPlatesAoh"]));
            }
            set {
                this["TheoreticalPlatesAoh"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for TheoreticalPlatesAoh, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int TheoreticalPlatesAohDecimals {
            get {
                return ((int)(this["TheoreticalPlatesAohDecimals"]));
            }
            set {
                this["TheoreticalPlatesAohDecimals"] = value;
            }
        }
        
        /// <summary>
        /// TheoreticalPlatesDab flag, default off.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool TheoreticalPlatesDab {
            get {
                return ((bool)(this["TheoreticalPlatesDab"]));
            }
            set {
                this["TheoreticalPlatesDab"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for TheoreticalPlatesDab, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int TheoreticalPlatesDabDecimals {
            get {
                return ((int)(this["TheoreticalPlatesDabDecimals"]));
            }
            set {
                this["TheoreticalPlatesDabDecimals"] = value;
            }
        }
        
        /// <summary>
        /// TheoreticalPlatesEmg flag, default off.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool TheoreticalPlatesEmg {
            get {
                return ((bool)(this["TheoreticalPlatesEmg"]));
            }
            set {
                this["TheoreticalPlatesEmg"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for TheoreticalPlatesEmg, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int TheoreticalPlatesEmgDecimals {
            get {
                return ((int)(this["TheoreticalPlatesEmgDecimals"]));
            }
            set {
                this["TheoreticalPlatesEmgDecimals"] = value;
            }
        }
        
        /// <summary>
        /// TheoreticalPlatesJp flag, default off.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool TheoreticalPlatesJp {
            get {
                return ((bool)(this["TheoreticalPlatesJp"]));
            }
            set {
                this["TheoreticalPlatesJp"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for TheoreticalPlatesJp, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int TheoreticalPlatesJpDecimals {
            get {
                return ((int)(this["TheoreticalPlatesJpDecimals"]));
            }
            set {
                this["TheoreticalPlatesJpDecimals"] = value;
            }
        }
        
        /// <summary>
        /// TheoreticalPlatesUsp flag, default off.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool TheoreticalPlatesUsp {
            get {
                return ((bool)(this["TheoreticalPlatesUsp"]));
            }
            set {
                this["TheoreticalPlatesUsp"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for TheoreticalPlatesUsp, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int TheoreticalPlatesUspDecimals {
            get {
                return ((int)(this["TheoreticalPlatesUspDecimals"]));
            }
            set {
                this["TheoreticalPlatesUspDecimals"] = value;
            }
        }
        
        /// <summary>
        /// UndetectedNamedPeaks flag, on by default, without a places setting.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UndetectedNamedPeaks {
            get {
                return ((bool)(this["UndetectedNamedPeaks"]));
            }
            set {
                this["UndetectedNamedPeaks"] = value;
            }
        }
        
        /// <summary>
        /// Units flag, default off, without a places setting; it is only turned on or off.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Units {
            get {
                return ((bool)(this["Units"]));
            }
            set {
                this["Units"] = value;
            }
        }
        
        /// <summary>
        /// Width flag, default off. Its places are kept in WidthDecimals, which sorts further down,
        /// after Width5Decimals.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Width {
            get {
                return ((bool)(this["Width"]));
            }
            set {
                this["Width"] = value;
            }
        }
        
        /// <summary>
        /// Width10 flag, default off; independent of Width and the other width flags.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Width10 {
            get {
                return ((bool)(this["Width10"]));
            }
            set {
                this["Width10"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for Width10, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int Width10Decimals {
            get {
                return ((int)(this["Width10Decimals"]));
            }
            set {
                this["Width10Decimals"] = value;
            }
        }
        
        /// <summary>
        /// Width5 flag, default off. Its places setting, Width5Decimals, comes after Width50 and
        /// Width50Decimals because of name order.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Width5 {
            get {
                return ((bool)(this["Width5"]));
            }
            set {
                this["Width5"] = value;
            }
        }
        
        /// <summary>
        /// Width50 flag, default off.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Width50 {
            get {
                return ((bool)(this["Width50"]));
            }
            set {
                this["Width50"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for Width50, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int Width50Decimals {
            get {
                return ((int)(this["Width50Decimals"]));
            }
            set {
                this["Width50Decimals"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for Width5, default 2, set apart from its flag by name order.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int Width5Decimals {
            get {
                return ((int)(this["Width5Decimals"]));
            }
            set {
                this["Width5Decimals"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for the plain Width flag, default 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int WidthDecimals {
            get {
                return ((int)(this["WidthDecimals"]));
            }
            set {
                this["WidthDecimals"] = value;
            }
        }
        
        /// <summary>
        /// WidthUsp flag, default off; the last flag in name order.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool WidthUsp {
            get {
                return ((bool)(this["WidthUsp"]));
            }
            set {
                this["WidthUsp"] = value;
            }
        }
        
        /// <summary>
        /// Decimal places for WidthUsp, default 2. Like the other int settings it has no range
        /// check, so any int written here is kept as given.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int WidthUspDecimals {
            get {
                return ((int)(this["WidthUspDecimals"]));
            }
            set {
                this["WidthUspDecimals"] = value;
            }
        }
    }
}
