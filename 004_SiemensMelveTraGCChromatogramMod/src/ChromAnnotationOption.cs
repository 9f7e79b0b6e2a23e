/*
 * Holds the chromatogram annotation choices. These are a list of per-peak annotation entries plus
 * three chart-wide flags for baseline, RT window and undetected named peaks; each entry has a
 * display name, a show flag and, for most, a decimal count. The default constructor loads all of
 * these from the shared Settings.Default store, and the copy constructor clones another instance.
 * Callers then edit the list and flags and call Save to write them back. Save and the default
 * constructor match entries to settings only by their display-name strings, so those strings act
 * as keys across the class. GetSelectionAnnotationNames reads the store directly rather than an
 * instance, so it reflects only values already saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.MelveTra.GC.ChromatogramModule.Properties;

namespace Siemens.MelveTra.GC.ChromatogramModule
{
    /// <summary>
    /// Instances are plain mutable holders. Nothing is persisted until Save runs, and the store is
    /// read only in the default constructor, so later changes to the store are not seen by an
    /// instance that already exists.
    /// </summary>
    public class ChromAnnotationOption 
    {
        /// <summary>
        /// Entries sit here in the order the default constructor adds them. Save finds entries by
        /// name, not by position, so reordering the list does not change what is saved.
        /// </summary>
        private List<PeakAnnotationOption> _peakAnnotationOptionList;
        /// <summary>
        /// Backing fields for the three chart-wide flags. Save reads these fields directly rather
        /// than going through the properties, which return the same values.
        /// </summary>
        private Boolean _baseline = true;
        private Boolean _rtWindow = true;
        private Boolean _undetectedNamedPeaks = true;


        /// <summary>
        /// Builds the 17 basic entries in a fixed order from the stored values. Entries built with
        /// a third argument carry a stored decimal count. Name, Units, Peak # and Integration Code
        /// are built without one, and Save never writes a decimal count for them. The extended
        /// names that Save also knows, such as the theoretical plate and resolution entries, are
        /// not added here.
        /// </summary>
        public ChromAnnotationOption()
        {
            // Settings.Default is one shared settings instance, so every ChromAnnotationOption
            // reads from and writes to the same values.
            var s = Settings.Default;

            // Each name string below must match, character for character, the string that Save and
            // GetSelectionAnnotationNames use for the same setting. Otherwise that entry's changes
            // are silently not saved.
            PeakAnnotationOptionList = new List<PeakAnnotationOption>();
            PeakAnnotationOptionList.Add(new PeakAnnotationOption("Name", s.Name));
            PeakAnnotationOptionList.Add(new PeakAnnotationOption("ESTD Concentration", s.EstdConcentration,
                s.EstdConcentrationDecimals));
            PeakAnnotationOptionList.Add(new PeakAnnotationOption("Units", s.Units));
            PeakAnnotationOptionList.Add(new PeakAnnotationOption("Peak #", s.PeakNumber));
            PeakAnnotationOptionList.Add(new PeakAnnotationOption("Retention Time", s.RetentionTime,
                s.RetentionTimeDecimals));
            PeakAnnotationOptionList.Add(new PeakAnnotationOption("Area", s.Area, s.AreaDecimals));
            PeakAnnotationOptionList.Add(new PeakAnnotationOption("Area Percent", s.AreaPercent,
                s.AreaPercentDecimals));
            PeakAnnotationOptionList.Add(new PeakAnnotationOption("Height", s.Height, s.HeightDecimals));
            PeakAnnotationOptionList.Add(new PeakAnnotationOption("Height Percent", s.HeightPercent,
                s.HeightPercentDecimals));
            PeakAnnotationOptionList.Add(new PeakAnnotationOption("ISTD Concentration", s.IstdConcentration,
                s.IstdConcentrationDecimals));
            PeakAnnotationOptionList.Add(new PeakAnnotationOption("NORM Concentration", s.NormConcentration,
                s.NormConcentrationDecimals));
            PeakAnnotationOptionList.Add(new PeakAnnotationOption("Width", s.Width, s.WidthDecimals));
            PeakAnnotationOptionList.Add(new PeakAnnotationOption("Start Time", s.StartTime, s.StartTimeDecimals));
            PeakAnnotationOptionList.Add(new PeakAnnotationOption("Stop Time", s.StopTime, s.StopTimeDecimals));
            PeakAnnotationOptionList.Add(new PeakAnnotationOption("Integration Code", s.IntegrationCode));
            PeakAnnotationOptionList.Add(new PeakAnnotationOption("Current RF", s.CurrentRf, s.CurrentRfDecimals));
            PeakAnnotationOptionList.Add(new PeakAnnotationOption("Relative RT", s.RelativeRt, s.RelativeRtDecimals));

            // These overwrite the true defaults of the backing fields with whatever the store
            // currently holds.
            Baseline = s.Baseline;
            RtWindow = s.RtWindow;
            UndetectedNamedPeaks = s.UndetectedNamedPeaks;
        }

        /// <summary>
        /// Copies another instance without touching the settings store. A new list is created, so
        /// adding, removing or reordering entries on the copy leaves the source's list unchanged. A
        /// null option throws NullReferenceException at the first access. An option whose list is
        /// null makes the List constructor throw ArgumentNullException.
        /// </summary>
        public ChromAnnotationOption(ChromAnnotationOption option)
        {
            PeakAnnotationOptionList = new List<PeakAnnotationOption>(option.PeakAnnotationOptionList);
            Baseline = option.Baseline;
            RtWindow = option.RtWindow;
            UndetectedNamedPeaks = option.UndetectedNamedPeaks;
        }

        /// <summary>
        /// The setter accepts any list, including one with extra, missing or duplicate names. Save
        /// skips missing names and uses only the first entry of a duplicated name. A null list
        /// makes FirstOrDefault in Save throw ArgumentNullException.
        /// </summary>
        public List<PeakAnnotationOption> PeakAnnotationOptionList
        {
            get { return _peakAnnotationOptionList; }
            set { _peakAnnotationOptionList = value; }
        }

        /// <summary>
        /// Like RtWindow and UndetectedNamedPeaks, this is read from the store once in the default
        /// constructor and written back only by Save.
        /// </summary>
        public Boolean Baseline
        {
            get { return _baseline; }
            set { _baseline = value; }
        }

        public Boolean RtWindow
        {
            get { return _rtWindow; }
            set { _rtWindow = value; }
        }

        public Boolean UndetectedNamedPeaks
        {
            get { return _undetectedNamedPeaks; }
            set { _undetectedNamedPeaks = value; }
        }

        /// <summary>
        /// Writes the current list and flags back into Settings.Default and persists them. For each
        /// setting name it knows, it finds the first entry whose Name equals that string exactly
        /// (ordinal, case-sensitive ==). It then copies Show and, where the setting has one,
        /// Decimals. Names with no entry are skipped, leaving the stored value as it was, and
        /// entries whose names it does not know are ignored. Each value is assigned only when it
        /// differs from the stored one, so settings that already match are not written again.
        /// </summary>
        internal void Save()
        {
            // This is the same shared store the constructor read. If two instances are saved one
            // after another, the store ends up with the later one's values for every key present
            // in its list.
            var s = Settings.Default;

            // Example: if the list holds a Name entry with Show false while the store holds true,
            // the store becomes false. If there is no Name entry at all, the stored value is kept.
            var peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Name");
            if (peakAnnotation != null && s.Name != peakAnnotation.Show)
            {
                s.Name = peakAnnotation.Show;
            }

            // From here most settings come in pairs, a show flag and a decimal count. The two are
            // compared and written independently, so one can change while the other stays as
            // stored.
            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "ESTD Concentration");
            if (peakAnnotation != null)
            {
                if (s.EstdConcentration != peakAnnotation.Show)
                {
                    s.EstdConcentration = peakAnnotation.Show;
                }
                if (s.EstdConcentrationDecimals != peakAnnotation.Decimals)
                {
                    s.EstdConcentrationDecimals = peakAnnotation.Decimals;
                }
            }

            // Units, like Name, Peak # and Integration Code, has no stored decimal count. Only
            // Show is copied, and the entry's Decimals value is not saved.
            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Units");
            if (peakAnnotation != null && s.Units != peakAnnotation.Show)
            {
                s.Units = peakAnnotation.Show;
            }
            // The lookup key is Peak # while the setting is PeakNumber. The key must stay
            // identical to the string used in the constructor and in GetSelectionAnnotationNames.
            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Peak #");
            if (peakAnnotation != null && s.PeakNumber != peakAnnotation.Show)
            {
                s.PeakNumber = peakAnnotation.Show;
            }

            // Example: take an entry Retention Time with Show true and Decimals 3, against stored
            // values true and 2. RetentionTime is left alone and RetentionTimeDecimals is set to
            // 3.
            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Retention Time");
            if (peakAnnotation != null)
            {
                if (s.RetentionTime != peakAnnotation.Show)
                {
                    s.RetentionTime = peakAnnotation.Show;
                }
                if (s.RetentionTimeDecimals != peakAnnotation.Decimals)
                {
                    s.RetentionTimeDecimals = peakAnnotation.Decimals;
                }
            }
            // Area and Area Percent are separate keys. The lookup compares whole strings, so the
            // Area key never picks up the Area Percent entry.
            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Area");
            if (peakAnnotation != null)
            {
                if (s.Area != peakAnnotation.Show)
                {
                    s.Area = peakAnnotation.Show;
                }
                if (s.AreaDecimals != peakAnnotation.Decimals)
                {
                    s.AreaDecimals = peakAnnotation.Decimals;
                }
            }
            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Area Percent");
            if (peakAnnotation != null)
            {
                if (s.AreaPercent != peakAnnotation.Show)
                {
                    s.AreaPercent = peakAnnotation.Show;
                }
                if (s.AreaPercentDecimals != peakAnnotation.Decimals)
                {
                    s.AreaPercentDecimals = peakAnnotation.Decimals;
                }
            }
            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Height");
            if (peakAnnotation != null)
            {
                if (s.Height != peakAnnotation.Show)
                {
                    s.Height = peakAnnotation.Show;
                }
                if (s.HeightDecimals != peakAnnotation.Decimals)
                {
                    s.HeightDecimals = peakAnnotation.Decimals;
                }
            }
            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Height Percent");
            if (peakAnnotation != null)
            {
                if (s.HeightPercent != peakAnnotation.Show)
                {
                    s.HeightPercent = peakAnnotation.Show;
                }
                if (s.HeightPercentDecimals != peakAnnotation.Decimals)
                {
                    s.HeightPercentDecimals = peakAnnotation.Decimals;
                }
            }
            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "ISTD Concentration");
            if (peakAnnotation != null)
            {
                if (s.IstdConcentration != peakAnnotation.Show)
                {
                    s.IstdConcentration = peakAnnotation.Show;
                }
                if (s.IstdConcentrationDecimals != peakAnnotation.Decimals)
                {
                    s.IstdConcentrationDecimals = peakAnnotation.Decimals;
                }
            }
            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "NORM Concentration");
            if (peakAnnotation != null)
            {
                if (s.NormConcentration != peakAnnotation.Show)
                {
                    s.NormConcentration = peakAnnotation.Show;
                }
                if (s.NormConcentrationDecimals != peakAnnotation.Decimals)
                {
                    s.NormConcentrationDecimals = peakAnnotation.Decimals;
                }
            }
            // The key Width matches only an entry named exactly Width. USP Width and the Width at
            // ... height entries further down are separate keys mapped to separate settings.
            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Width");
            if (peakAnnotation != null)
            {
                if (s.Width != peakAnnotation.Show)
                {
                    s.Width = peakAnnotation.Show;
                }
                if (s.WidthDecimals != peakAnnotation.Decimals)
                {
                    s.WidthDecimals = peakAnnotation.Decimals;
                }
            }
            
            // Start Time and Stop Time are saved as two independent pairs. Nothing here checks how
            // their values relate to each other.
            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Start Time");
            if (peakAnnotation != null)
            {
                if (s.StartTime != peakAnnotation.Show)
                {
                    s.StartTime = peakAnnotation.Show;
                }
                if (s.StartTimeDecimals != peakAnnotation.Decimals)
                {
                    s.StartTimeDecimals = peakAnnotation.Decimals;
                }
            }

            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Stop Time");
            if (peakAnnotation != null)
            {
                if (s.StopTime != peakAnnotation.Show)
                {
                    s.StopTime = peakAnnotation.Show;
                }
                if (s.StopTimeDecimals != peakAnnotation.Decimals)
                {
                    s.StopTimeDecimals = peakAnnotation.Decimals;
                }
            }

            // Integration Code is the last show-only setting. Every block after it also saves a
            // decimal count.
            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Integration Code");
            if (peakAnnotation != null && s.IntegrationCode != peakAnnotation.Show)
            {
                s.IntegrationCode = peakAnnotation.Show;
            }
            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Current RF");
            if (peakAnnotation != null)
            {
                if (s.CurrentRf != peakAnnotation.Show)
                {
                    s.CurrentRf = peakAnnotation.Show;
                }
                if (s.CurrentRfDecimals != peakAnnotation.Decimals)
                {
                    s.CurrentRfDecimals = peakAnnotation.Decimals;
                }
            }

            // Relative RT is the last of the 17 entries the default constructor builds. From here
            // on, the keys are ones it does not add.
            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Relative RT");
            if (peakAnnotation != null)
            {
                if (s.RelativeRt != peakAnnotation.Show)
                {
                    s.RelativeRt = peakAnnotation.Show;
                }
                if (s.RelativeRtDecimals != peakAnnotation.Decimals)
                {
                    s.RelativeRtDecimals = peakAnnotation.Decimals;
                }
            }

            // The default constructor does not add the theoretical plate, capacity factor,
            // resolution, asymmetry, plates per meter, width, expected RT, ASTM and S/N keys
            // below. They are saved only when a caller has put entries with these exact names into
            // the list. Otherwise each block is skipped and the stored values stay as they were.
            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Theoretical Plates (USP)");
            if (peakAnnotation != null)
            {
                if (s.TheoreticalPlatesUsp != peakAnnotation.Show)
                {
                    s.TheoreticalPlatesUsp = peakAnnotation.Show;
                }
                if (s.TheoreticalPlatesUspDecimals != peakAnnotation.Decimals)
                {
                    s.TheoreticalPlatesUspDecimals = peakAnnotation.Decimals;
                }
            }

            // Each plate-count variant (USP, EMG, DAB, AOH, JP) is its own key with its own show
            // flag and decimal count. The parenthesised suffix is part of the key string.
            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Theoretical Plates (EMG)");
            if (peakAnnotation != null)
            {
                if (s.TheoreticalPlatesEmg != peakAnnotation.Show)
                {
                    s.TheoreticalPlatesEmg = peakAnnotation.Show;
                }
                if (s.TheoreticalPlatesEmgDecimals != peakAnnotation.Decimals)
                {
                    s.TheoreticalPlatesEmgDecimals = peakAnnotation.Decimals;
                }
            }

            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Theoretical Plates (DAB)");
            if (peakAnnotation != null)
            {
                if (s.TheoreticalPlatesDab != peakAnnotation.Show)
                {
                    s.TheoreticalPlatesDab = peakAnnotation.Show;
                }
                if (s.TheoreticalPlatesDabDecimals != peakAnnotation.Decimals)
                {
                    s.TheoreticalPlatesDabDecimals = peakAnnotation.Decimals;
                }
            }

            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Theoretical Plates (AOH)");
            if (peakAnnotation != null)
            {
                if (s.TheoreticalPlatesAoh != peakAnnotation.Show)
                {
                    s.TheoreticalPlatesAoh = peakAnnotation.Show;
                }
                if (s.TheoreticalPlatesAohDecimals != peakAnnotation.Decimals)
                {
                    s.TheoreticalPlatesAohDecimals = peakAnnotation.Decimals;
                }
            }

            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Theoretical Plates (JP)");
            if (peakAnnotation != null)
            {
                if (s.TheoreticalPlatesJp != peakAnnotation.Show)
                {
                    s.TheoreticalPlatesJp = peakAnnotation.Show;
                }
                if (s.TheoreticalPlatesJpDecimals != peakAnnotation.Decimals)
                {
                    s.TheoreticalPlatesJpDecimals = peakAnnotation.Decimals;
                }
            }

            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Capacity Factor");
            if (peakAnnotation != null)
            {
                if (s.CapacityFactor != peakAnnotation.Show)
                {
                    s.CapacityFactor = peakAnnotation.Show;
                }
                if (s.CapacityFactorDecimals != peakAnnotation.Decimals)
                {
                    s.CapacityFactorDecimals = peakAnnotation.Decimals;
                }
            }

            // The resolution variants use the same five suffixes as the plate counts, and each
            // maps to its own pair of settings.
            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Resolution (USP)");
            if (peakAnnotation != null)
            {
                if (s.ResolutionUsp != peakAnnotation.Show)
                {
                    s.ResolutionUsp = peakAnnotation.Show;
                }
                if (s.ResolutionUspDecimals != peakAnnotation.Decimals)
                {
                    s.ResolutionUspDecimals = peakAnnotation.Decimals;
                }
            }

            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Resolution (EMG)");
            if (peakAnnotation != null)
            {
                if (s.ResolutionEmg != peakAnnotation.Show)
                {
                    s.ResolutionEmg = peakAnnotation.Show;
                }
                if (s.ResolutionEmgDecimals != peakAnnotation.Decimals)
                {
                    s.ResolutionEmgDecimals = peakAnnotation.Decimals;
                }
            }

            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Resolution (DAB)");
            if (peakAnnotation != null)
            {
                if (s.ResolutionDab != peakAnnotation.Show)
                {
                    s.ResolutionDab = peakAnnotation.Show;
                }
                if (s.ResolutionDabDecimals != peakAnnotation.Decimals)
                {
                    s.ResolutionDabDecimals = peakAnnotation.Decimals;
                }
            }

            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Resolution (AOH)");
            if (peakAnnotation != null)
            {
                if (s.ResolutionAoh != peakAnnotation.Show)
                {
                    s.ResolutionAoh = peakAnnotation.Show;
                }
                if (s.ResolutionAohDecimals != peakAnnotation.Decimals)
                {
                    s.ResolutionAohDecimals = peakAnnotation.Decimals;
                }
            }

            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Resolution (JP)");
            if (peakAnnotation != null)
            {
                if (s.ResolutionJp != peakAnnotation.Show)
                {
                    s.ResolutionJp = peakAnnotation.Show;
                }
                if (s.ResolutionJpDecimals != peakAnnotation.Decimals)
                {
                    s.ResolutionJpDecimals = peakAnnotation.Decimals;
                }
            }

            // Asymmetry and Asymmetry (10%) are distinct keys, and the exact-string match keeps an
            // edit to one from updating the other.
            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Asymmetry");
            if (peakAnnotation != null)
            {
                if (s.Asymmetry != peakAnnotation.Show)
                {
                    s.Asymmetry = peakAnnotation.Show;
                }
                if (s.AsymmetryDecimals != peakAnnotation.Decimals)
                {
                    s.AsymmetryDecimals = peakAnnotation.Decimals;
                }
            }

            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Asymmetry (10%)");
            if (peakAnnotation != null)
            {
                if (s.Asymmetry10 != peakAnnotation.Show)
                {
                    s.Asymmetry10 = peakAnnotation.Show;
                }
                if (s.Asymmetry10Decimals != peakAnnotation.Decimals)
                {
                    s.Asymmetry10Decimals = peakAnnotation.Decimals;
                }
            }

            // The plates per meter keys are spelled with spaces around the slash. An entry named
            // without those spaces finds no match, and the block is skipped.
            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Plates / meter (USP)");
            if (peakAnnotation != null)
            {
                if (s.PlatesPerMeterUsp != peakAnnotation.Show)
                {
                    s.PlatesPerMeterUsp = peakAnnotation.Show;
                }
                if (s.PlatesPerMeterUspDecimals != peakAnnotation.Decimals)
                {
                    s.PlatesPerMeterUspDecimals = peakAnnotation.Decimals;
                }
            }

            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Plates / meter (EMG)");
            if (peakAnnotation != null)
            {
                if (s.PlatesPerMeterEmg != peakAnnotation.Show)
                {
                    s.PlatesPerMeterEmg = peakAnnotation.Show;
                }
                if (s.PlatesPerMeterEmgDecimals != peakAnnotation.Decimals)
                {
                    s.PlatesPerMeterEmgDecimals = peakAnnotation.Decimals;
                }
            }

            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Plates / meter (DAB)");
            if (peakAnnotation != null)
            {
                if (s.PlatesPerMeterDab != peakAnnotation.Show)
                {
                    s.PlatesPerMeterDab = peakAnnotation.Show;
                }
                if (s.PlatesPerMeterDabDecimals != peakAnnotation.Decimals)
                {
                    s.PlatesPerMeterDabDecimals = peakAnnotation.Decimals;
                }
            }

            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Plates / meter (AOH)");
            if (peakAnnotation != null)
            {
                if (s.PlatesPerMeterAoh != peakAnnotation.Show)
                {
                    s.PlatesPerMeterAoh = peakAnnotation.Show;
                }
                if (s.PlatesPerMeterAohDecimals != peakAnnotation.Decimals)
                {
                    s.PlatesPerMeterAohDecimals = peakAnnotation.Decimals;
                }
            }

            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Plates / meter (JP)");
            if (peakAnnotation != null)
            {
                if (s.PlatesPerMeterJp != peakAnnotation.Show)
                {
                    s.PlatesPerMeterJp = peakAnnotation.Show;
                }
                if (s.PlatesPerMeterJpDecimals != peakAnnotation.Decimals)
                {
                    s.PlatesPerMeterJpDecimals = peakAnnotation.Decimals;
                }
            }

            // USP Width saves to WidthUsp, which is a different setting from the plain Width
            // handled earlier.
            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "USP Width");
            if (peakAnnotation != null)
            {
                if (s.WidthUsp != peakAnnotation.Show)
                {
                    s.WidthUsp = peakAnnotation.Show;
                }
                if (s.WidthUspDecimals != peakAnnotation.Decimals)
                {
                    s.WidthUspDecimals = peakAnnotation.Decimals;
                }
            }

            // The three width-at-height keys differ only in the percentage and map to Width5,
            // Width10 and Width50 in turn.
            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Width at 5% height");
            if (peakAnnotation != null)
            {
                if (s.Width5 != peakAnnotation.Show)
                {
                    s.Width5 = peakAnnotation.Show;
                }
                if (s.Width5Decimals != peakAnnotation.Decimals)
                {
                    s.Width5Decimals = peakAnnotation.Decimals;
                }
            }

            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Width at 10% height");
            if (peakAnnotation != null)
            {
                if (s.Width10 != peakAnnotation.Show)
                {
                    s.Width10 = peakAnnotation.Show;
                }
                if (s.Width10Decimals != peakAnnotation.Decimals)
                {
                    s.Width10Decimals = peakAnnotation.Decimals;
                }
            }

            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Width at 50% height");
            if (peakAnnotation != null)
            {
                if (s.Width50 != peakAnnotation.Show)
                {
                    s.Width50 = peakAnnotation.Show;
                }
                if (s.Width50Decimals != peakAnnotation.Decimals)
                {
                    s.Width50Decimals = peakAnnotation.Decimals;
                }
            }

            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "Expected RT");
            if (peakAnnotation != null)
            {
                if (s.ExpectedRt != peakAnnotation.Show)
                {
                    s.ExpectedRt = peakAnnotation.Show;
                }
                if (s.ExpectedRtDecimals != peakAnnotation.Decimals)
                {
                    s.ExpectedRtDecimals = peakAnnotation.Decimals;
                }
            }

            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "ASTM LOD");
            if (peakAnnotation != null)
            {
                if (s.AstmLod != peakAnnotation.Show)
                {
                    s.AstmLod = peakAnnotation.Show;
                }
                if (s.AstmLodDecimals != peakAnnotation.Decimals)
                {
                    s.AstmLodDecimals = peakAnnotation.Decimals;
                }
            }

            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "ASTM LOQ");
            if (peakAnnotation != null)
            {
                if (s.AstmLoq != peakAnnotation.Show)
                {
                    s.AstmLoq = peakAnnotation.Show;
                }
                if (s.AstmLoqDecimals != peakAnnotation.Decimals)
                {
                    s.AstmLoqDecimals = peakAnnotation.Decimals;
                }
            }

            // The two S/N keys end the per-entry section. Their parentheses, spaces and slash are
            // all part of the exact string being matched.
            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "S/N (6 sigma)");
            if (peakAnnotation != null)
            {
                if (s.Sn6Sigma != peakAnnotation.Show)
                {
                    s.Sn6Sigma = peakAnnotation.Show;
                }
                if (s.Sn6SigmaDecimals != peakAnnotation.Decimals)
                {
                    s.Sn6SigmaDecimals = peakAnnotation.Decimals;
                }
            }

            peakAnnotation = PeakAnnotationOptionList.FirstOrDefault(p => p.Name == "S/N (ASTM)");
            if (peakAnnotation != null)
            {
                if (s.SnAstm != peakAnnotation.Show)
                {
                    s.SnAstm = peakAnnotation.Show;
                }
                if (s.SnAstmDecimals != peakAnnotation.Decimals)
                {
                    s.SnAstmDecimals = peakAnnotation.Decimals;
                }
            }

            // The chart-wide flags follow the same compare-before-assign rule as the entries
            // above.
            if (s.Baseline != _baseline)
            {
                s.Baseline = _baseline;
            }
            if (s.RtWindow != _rtWindow)
            {
                s.RtWindow = _rtWindow;
            }
            if (s.UndetectedNamedPeaks != _undetectedNamedPeaks)
            {
                s.UndetectedNamedPeaks = _undetectedNamedPeaks;
            }
            // Persists the store after all assignments, whether or not any value changed. The
            // values assigned above are written out only if this call completes.
            s.Save();
        }

        /// <summary>
        /// Returns the names of the basic annotations whose stored show flag is true, in the same
        /// order as the default constructor's list. It reads Settings.Default directly, so edits
        /// held in an instance count only after that instance's Save. Decimal counts, the three
        /// chart-wide flags and the extended keys that Save also handles are not considered. When
        /// every flag is off, the result is an empty list rather than null.
        /// </summary>
        internal static List<string> GetSelectionAnnotationNames()
        {
            // Example: with only Name, Area and Relative RT switched on in the store, the result
            // is Name, Area, Relative RT, in that order.
            List<string> strList = new List<string>();
            Settings s = Settings.Default;
            if (s.Name)
                strList.Add("Name");

            if (s.EstdConcentration)
                strList.Add("ESTD Concentration");

            if (s.Units)
                strList.Add("Units");

            if (s.PeakNumber)
                strList.Add("Peak #");

            if (s.RetentionTime)
                strList.Add("Retention Time");

            if (s.Area)
                strList.Add("Area");

            if (s.AreaPercent)
                strList.Add("Area Percent");

            if (s.Height)
                strList.Add("Height");

            if (s.HeightPercent)
                strList.Add("Height Percent");

            if (s.IstdConcentration)
                strList.Add("ISTD Concentration");

            if (s.NormConcentration)
                strList.Add("NORM Concentration");

            if (s.Width)
                strList.Add("Width");

            if (s.StartTime)
                strList.Add("Start Time");

            if (s.StopTime)
                strList.Add("Stop Time");

            if (s.IntegrationCode)
                strList.Add("Integration Code");

            if (s.CurrentRf)
                strList.Add("Current RF");

            if (s.RelativeRt)
                strList.Add("Relative RT");
            // A fresh list is built on every call, so a caller changing it affects neither the
            // store nor later results.
            return strList;
        }
    }
}
