/* This is a method file.  It knows how to export and import itself. */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// This class is the container that holds eocerything dealing
    /// with the setup of an analysis run.  
    /// </summary>
    public partial class Method : GcBusinessBase<Method>
    {

        #region Export

        /// <summary>
        /// Get a MethodExport structure containing this Method's binary
        /// information, including child objects.  This structure
        /// also holds metadata useful for updating a method in the
        /// database.
        /// </summary>
        /// <param name="metId">The method ID to export as.</param>
        /// <param name="metName">The method name to export as.</param>
        /// <param name="deleteStreamChromatograms">Indicates if this export
        /// should delete existing database stream chromatograms.</param>
        /// <param name="deleteReportedResults">Indicates if this export
        /// should delete existing database reported results.</param>
        /// <param name="createStreamChromatograms">Indicates if this export operation
        /// will create database stream chromatograms.</param>
        /// <param name="resultType">Specifies the export result type.</param>
        /// <param name="runAfterExport">Indicates if the process is requested to
        /// run after export.</param>
        public MethodExport GetMethodExport(int metId, string metName, bool deleteStreamChromatograms, bool deleteReportedResults,
            bool createStreamChromatograms, ResultsType resultType, bool runAfterExport)
        {
            // The application is looked up by this method's own ApplicationId, so an orphan method
            // with no application fails here on the first use of app.
            GcApplication app = AnalyzerContext.GetApplication(this.ApplicationId);

            bool existsInDb = false;

            // only forces load of fields
            if ((this.Source & ObjectSource.Database) == ObjectSource.Database)
            {
                // Only a method that came from the database needs its parts pulled in before
                // export; touching each lazy property loads it, so nothing exported below is left
                // unloaded.
                this.ForceLoadOnDemand();
            }

            // see if method exists in database already
            if (app.MethodList.GetMethod(metId) != null)
            {
                // Whether the method already exists is decided by metId, the id being exported as,
                // not by this object's own Id, so exporting under a new id counts as a new method.
                existsInDb = true;
            }

            // get an exporter
            Analyzer analyzer = AnalyzerContext.Analyzer;
            // The current method id of the application is passed separately from metId so the
            // exporter can tell an overwrite of the running method from a write to another slot.
            MethodExport exporter = new MethodExport(analyzer.Connection, app.Id,
                app.CurrentMethodId, metId, metName, existsInDb, deleteStreamChromatograms,
                deleteReportedResults, createStreamChromatograms, resultType, runAfterExport);

            // get the binaries
            float dbVers = Siemens.MelveTra.GC.CommonUtilities.MathEx.RoundToFloat(analyzer.Version);
            // The analyzer version is rounded to a float once and every versioned page below is
            // written with that same value, so all pages of one export share one layout.
            exporter.bin_cyc = this.Cycle.ToByteArray(dbVers);
            exporter.bin_run = this.RunRecord.ToByteArray(dbVers);

            // leaving this null because not used in the current naming and numbering system.
            exporter.bin_blh = null;

            // leaving this null because not used in the current naming and numbering system.
            exporter.bin_blf = null;

            // Pages are keyed by the detectors of the application, not by the detectors the method
            // holds, so a table for a detector the application lacks is never exported.
            foreach (AppDetector detector in app.DetectorList)
            {
                int detectorId = detector.Id;

                // named peak list by detector - it's not directly indexed by detector id, so access it by the DetectorId property to get proper one
                byte[] pageToConvert = null;
                // The named peak lists are not indexed by detector id, so the lookup goes through
                // the DetectorId property; a detector with no list gets a null page.
                NamedPeakArray namedPeakArray = this.NamedPeakArrayList.GetNamedPeakArray(detectorId);
                if (namedPeakArray != null)
                {
                    pageToConvert = namedPeakArray.ToByteArray(dbVers);
                }
                exporter.bin_npk_list[detectorId] = pageToConvert;

                // group list - get the proper one by detector id
                pageToConvert = null;
                GroupArray groupArray = this.GroupArrayList.GetGroupArray(detectorId);
                if (groupArray != null) 
                {
                    pageToConvert = groupArray.ToByteArray(dbVers);
                }
                exporter.bin_grp_list[detectorId] = pageToConvert;

                // integration list - get the proper one by detector id
                pageToConvert = null;
                IntEventTable ievList = this.IntEventTableList.GetIntEventTable(detectorId);
                if (ievList != null)
                {
                    // Duplicated integration events are removed from the live table before it is
                    // serialized, so exporting also changes the table held in memory.
                    ievList.RemoveDuplicatedIntegrationEvents(true);
                    pageToConvert = ievList.ToByteArray();
                }
                exporter.bin_int_list[detectorId] = pageToConvert;

                // manual fix ievent list - get the proper one by detector id
                pageToConvert = null;
                IntEventTable mievList = this.ManualIntFixTableList.GetIntEventTable(detectorId);
                // An empty manual fix table exports as a null page, the same as a missing one.
                if (mievList != null && mievList.IntEventList.Count > 0)
                {
                    pageToConvert = mievList.ToByteArray();
                }
                exporter.bin_mif_list[detectorId] = pageToConvert;

                // parameters - get the propert one by detector id
                pageToConvert = null;
                PerformanceParams aPps = this.PerformanceParamsList.GetPerformanceParams(detectorId);
                if (aPps != null)
                {
                    pageToConvert = aPps.ToByteArray(dbVers);
                }
                exporter.bin_prf_list[detectorId] = pageToConvert;

                // result map list - get the proper one by detector id
                pageToConvert = null;
                ResultMap aRsm = this.ResultMapList.GetResultMap(detectorId);
                if (aRsm != null)
                {
                    pageToConvert = aRsm.ToByteArray();
                }
                exporter.bin_map_list[detectorId] = pageToConvert;

                // baseline list
                pageToConvert = null;
                // The baseline page is always null for every detector.
                exporter.bin_bln_list[detectorId] = pageToConvert;

                // smoothing list
                pageToConvert = null;
                if (this.SmoothArrayList != null)
                {
                    SmoothArray smoArr = this.SmoothArrayList.GetSmoothArray(detectorId);
                    // A smoothing table that still equals its empty default is not exported, and
                    // in that case no entry is written for the detector at all rather than a null
                    // one.
                    if (smoArr != null && !smoArr.IsAsEmptyDefault())
                    {
                        pageToConvert = smoArr.ToByteArray(dbVers);
                        exporter.bin_smo_list[detectorId] = pageToConvert;
                    }
                }

                // SimDis setup
                pageToConvert = null;
                if (this.SimDisSetup != null)
                {
                    // The SimDis setup is exported when it has content or unsaved changes, and
                    // only under the one detector its setup method names.
                    if (!this.SimDisSetup.IsEmpty || this.SimDisSetup.IsDirty)
                    {
                        if (detectorId == this.SimDisSetup.SetupMethod.DetID)
                        {
                            pageToConvert = this.SimDisSetup.ToByteArray();
                            exporter.bin_sds_list[detectorId] = pageToConvert;
                        }
                    }
                }
            }

            // this object is what was just exported.
            if (this.Id == metId)
            {
                // mark this object as stored in the database
                if ((this.Source & ObjectSource.Database) == 0)
                {
                    // The Database flag is added only when it is missing, so other source flags
                    // are kept.
                    this.Source |= ObjectSource.Database;
                }

                // ensure this object is not dirty so it won't get double saved
                // to the database
                this.MarkAllClean();
            }

            // Marking clean happens only when the export targets this object's own id; exporting
            // as another id leaves this object dirty and its source unchanged.
            return exporter;
        }

        /// <summary>
        /// Forces the on demand loading of the method parts.
        /// </summary>
        private void ForceLoadOnDemand()
        {
            // Each read is kept only for its side effect of running the lazy getter; the value
            // itself is thrown away. SmoothArrayList and SimDisSetup are not loaded here.
            object loaded = this.Cycle;
            loaded = this.RunRecord;
            loaded = this.BaselineFile;
            loaded = this.NamedPeakArrayList;
            loaded = this.GroupArrayList;
            loaded = this.IntEventTableList;
            loaded = this.ManualIntFixTableList;
            loaded = this.PerformanceParamsList;
            loaded = this.ResultMapList;
        }

        #endregion // Export

        #region MethodOpen

        /// <summary>
        /// Opens a .sbk file in the context of this object.
        /// </summary>
        /// <param name="filePath">The .sbk file to read into this object</param>
        public void OpenMbmFile(string filePath)
        {
            // read contents of file
            MaxumBin maxumBin = new MaxumBin();
            // On a failed read nothing is changed, and the method keeps its previous contents,
            // name and path.
            bool success = maxumBin.ReadFile(filePath);

            if (success == true)
            {
                // The database column change handler is detached first, because a method read from
                // a file must no longer follow renames of a database row.
                this.UnsubscribeActiveQueryEvent();

                // populate this object
                this.ReadBinary(maxumBin);

                this.Source |= ObjectSource.File;
                this.Name = Path.GetFileNameWithoutExtension(filePath);
                this.FilePath = filePath;

                // all clean since values were just read
                this.MarkAllClean();
            }
        }

        /// <summary>
        /// Read the data from the given MaxumBin into this object
        /// </summary>
        /// <param name="maxumBin">The MaxumBin to read data from</param>
        public void ReadBinary(MaxumBin maxumBin)
        {
            // Minus one stands for no application and is passed on to the parts that need an
            // application id.
            int appId = -1;
            GcApplication app = AnalyzerContext.GetParentApplication(this);
            MaxumBinItem bin = null;
            List<int> metDetIdList = null;

            if (app != null)
            {
                appId = app.Id;
                metDetIdList = app.GetDetectorIdList();
            }
            else // this is an orphan method, in that it has no application
            {
                // An orphan method takes its detector ids from the file itself, since there is no
                // application to ask.
                metDetIdList = maxumBin.GetDetectorIdList();
            }

            // configuration - only for orphan methods
            this.Config = null;
            // Config is reset before the lookup, so a file without a CFG item leaves it null
            // rather than keeping an older value.
            bin = maxumBin.FirstOrDefault(p => p.Name == "CFG");
            if (bin != null)
            {
                this.Config = bin.Bin;
            }

            // cycle
            this.LoadProperty(CycleProperty, (Cycle)null);
            // Each part is first set to null and then loaded only if its item is present, so a
            // missing item clears the part instead of keeping stale data; the lazy getter then
            // rebuilds it on the next read.
            int index = maxumBin.FindIndex(0, p => p.Name == "CYC");
            if (index >= 0)
            {
                bin = maxumBin[index];
                this.LoadProperty(CycleProperty, Cycle.GetCycle(bin.Bin, appId, Id));
            }
            
            // run record
            this.LoadProperty(RunRecordProperty, (RunRecord)null);
            index = maxumBin.FindIndex(0, p => p.Name == "RUN");
            if (index >= 0)
            {
                bin = maxumBin[index];
                this.LoadProperty(RunRecordProperty, RunRecord.GetRunRecord(bin.Bin));
            }
            
            // baseline file
            this.LoadProperty(BaselineFileProperty, (BaselineFile)null);
            index = maxumBin.FindIndex(0, p => p.Name == "BLF");
            if (index >= 0)
            {
                bin = maxumBin[index];
                this.LoadProperty(BaselineFileProperty, BaselineFile.GetBaselineFile(bin.Bin, appId, Id));
            }

            // detector specific values

            // clear lists
            this.IntEventTableList.ClearWithoutUndo();
            // The lists are cleared without undo so the reload is not recorded as an edit that
            // could be undone.
            this.ManualIntFixTableList.ClearWithoutUndo();
            this.NamedPeakArrayList.ClearWithoutUndo();
            this.GroupArrayList.ClearWithoutUndo();
            this.PerformanceParamsList.ClearWithoutUndo();
            this.ResultMapList.ClearWithoutUndo();
            this.SmoothArrayList.ClearWithoutUndo();

            // read file items for this object's application
            foreach (int detId in metDetIdList)
            {
                // integration
                bin = maxumBin.FirstOrDefault(p => p.Name == "INT" && p.DetId == detId);
                // Every detector always gets one entry in each list: the stored table when the
                // file has one, otherwise a fresh empty one, so lookups by detector id never miss.
                if (bin != null) 
                {
                    this.IntEventTableList.Add(IntEventTable.GetIntEventTable(bin.Bin));
                }
                else
                {
                    this.IntEventTableList.Add(IntEventTable.NewIntEventTable(detId));
                }

                // manual integration fix
                bin = maxumBin.FirstOrDefault(p => p.Name == "MIF" && p.DetId == detId);
                if (bin != null) 
                {
                    this.ManualIntFixTableList.Add(IntEventTable.GetIntEventTable(bin.Bin));
                }
                else
                {
                    this.ManualIntFixTableList.Add(IntEventTable.NewIntEventTable(detId));
                }

                // named peak
                bin = maxumBin.FirstOrDefault(p => p.Name == "NPK" && p.DetId == detId);
                if (bin != null) 
                {
                    this.NamedPeakArrayList.Add(NamedPeakArray.GetNamedPeakArray(bin.Bin));
                }
                else
                {
                    this.NamedPeakArrayList.Add(NamedPeakArray.NewNamedPeakArray(detId));
                }

                // group
                bin = maxumBin.FirstOrDefault(p => p.Name == "GRP" && p.DetId == detId);
                if (bin != null) 
                {
                    this.GroupArrayList.Add(GroupArray.GetGroupArray(bin.Bin));
                }
                else
                {
                    this.GroupArrayList.Add(GroupArray.NewGroupArray(detId));
                }

                // performance
                bin = maxumBin.FirstOrDefault(p => p.Name == "PRF" && p.DetId == detId);
                if (bin != null) 
                {
                    this.PerformanceParamsList.Add(PerformanceParams.GetPerformanceParams(bin.Bin));
                }
                else
                {
                    this.PerformanceParamsList.Add(PerformanceParams.NewPerformanceParams(detId));
                }

                // results mapping
                bin = maxumBin.FirstOrDefault(p => p.Name == "MAP" && p.DetId == detId);
                if (bin != null) 
                {
                    this.ResultMapList.Add(ResultMap.GetResultMap(bin.Bin, bin.DetId));
                }
                else
                {
                    this.ResultMapList.Add(ResultMap.NewResultMap(detId));
                }

                // smoothing
                bin = maxumBin.FirstOrDefault(p => p.Name == "SMO" && p.DetId == detId);
                // An SMO item with no bytes is treated as absent and gets a default table.
                if (bin != null && bin.Bin != null && bin.Bin.Length > 0) 
                {
                    this.SmoothArrayList.Add(SmoothArray.GetSmoothArray(bin.Bin));
                }
                else
                {
                    this.SmoothArrayList.Add(SmoothArray.NewSmoothArray(detId));
                }
            }

            // simDis settings
            this.LoadProperty(SimDisSetupProperty, (SimDisSetup)null);
            // The SDS item is found by name alone, whatever detector it is stored under.
            bin = maxumBin.FirstOrDefault(p => p.Name == "SDS");
            if (bin != null && bin.Bin != null && bin.Bin.Length > 0)
            {
                this.LoadProperty(SimDisSetupProperty, SimDisSetup.GetSimDisSetup(bin.Bin));
            }
        }

        /// <summary>
        /// Create a MaxumBin from the data in this object
        /// </summary>
        /// <returns>A MaxumBin containing the data from this object</returns>
        public MaxumBin WriteBinary()
        {
            MaxumBin maxumBin = new MaxumBin();
            // The file is written with the analyzer database version, which is not the rounded
            // version used by GetMethodExport.
            float dbVers = AnalyzerContext.Analyzer.DbVersion;
            GcApplication app = AnalyzerContext.GetApplication(this.ApplicationId);

            // configuration - an orphan method has no application and writes its own configuration
            byte[] pageToConvert = (app != null) ? app.ToByteArray() : this.Config;
            if (pageToConvert != null)
            {
                // Items that are not tied to a detector are stored under detector id minus one.
                maxumBin.Add("CFG", -1, pageToConvert);
            }

            // cycle
            pageToConvert = this.Cycle.ToByteArray(dbVers);
            if (pageToConvert != null)
            {
                maxumBin.Add("CYC", -1, pageToConvert);
            }

            // run
            pageToConvert = this.RunRecord.ToByteArray(dbVers);
            if (pageToConvert != null)
            {
                maxumBin.Add("RUN", -1, pageToConvert);
            }

            // baseline table file
            pageToConvert = this.BaselineFile.ToByteArray();
            if (pageToConvert != null)
            {
                maxumBin.Add("BLF", -1, pageToConvert);
            }

            // detector specific objects - some db fields depend on detector id
            // an orphan method takes its detector ids from its own tables, since there is no application to ask
            List<int> detIds = (app != null) ? app.GetDetectorIdList() : this.IntEventTableList.Select(o => o.DetectorId).Distinct().ToList();
            foreach (var appDet in detIds.Select(id => new { Id = id }))
            {
                // integration
                IntEventTable intEventTableList = this.IntEventTableList.FirstOrDefault(o => o.DetectorId == appDet.Id);
                if (intEventTableList != null)
                {
                    pageToConvert = intEventTableList.ToByteArray();
                    if (pageToConvert != null)
                    {
                        maxumBin.Add("INT", appDet.Id, pageToConvert);
                    }
                }

                // manual integration fix
                IntEventTable manualIntegrationTableList = this.ManualIntFixTableList.FirstOrDefault(o => o.DetectorId == appDet.Id);
                if (manualIntegrationTableList != null)
                {
                    pageToConvert = manualIntegrationTableList.ToByteArray();
                    if (pageToConvert != null)
                    {
                        maxumBin.Add("MIF", appDet.Id, pageToConvert);
                    }
                }

                // named peak lists
                NamedPeakArray namedPeakArray = this.NamedPeakArrayList.FirstOrDefault(o => o.DetectorId == appDet.Id);
                if (namedPeakArray != null)
                {
                    pageToConvert = namedPeakArray.ToByteArray(dbVers);
                    if (pageToConvert != null)
                    {
                        maxumBin.Add("NPK", appDet.Id, pageToConvert);
                    }
                }

                // group lists
                GroupArray groupArray = this.GroupArrayList.FirstOrDefault(o => o.DetectorId == appDet.Id);
                if (groupArray != null)
                {
                    pageToConvert = groupArray.ToByteArray(dbVers);
                    if (pageToConvert != null)
                    {
                        maxumBin.Add("GRP", appDet.Id, pageToConvert);
                    }
                }

                // performance parameters
                PerformanceParams performanceParams = this.PerformanceParamsList.FirstOrDefault(o => o.DetectorId == appDet.Id);
                if (performanceParams != null)
                {
                    pageToConvert = performanceParams.ToByteArray(dbVers);
                    if (pageToConvert != null)
                    {
                        maxumBin.Add("PRF", appDet.Id, pageToConvert);
                    }
                }

                // result mapping
                ResultMap rsm = this.ResultMapList.FirstOrDefault(o => o.DetectorId == appDet.Id);
                if (rsm != null)
                {
                    pageToConvert = rsm.ToByteArray();
                    if (pageToConvert != null)
                    {
                        maxumBin.Add("MAP", appDet.Id, pageToConvert);
                    }
                }

                // smoothing
                if (this.SmoothArrayList != null)
                {
                    SmoothArray smoArray = this.SmoothArrayList.FirstOrDefault(o => o.DetectorId == appDet.Id);
                    if (smoArray != null)
                    {
                        // A smoothing table still equal to its empty default is left out, matching
                        // the database export.
                        if (smoArray.IsAsEmptyDefault() == false)
                        {
                            pageToConvert = smoArray.ToByteArray(dbVers);
                            if (pageToConvert != null)
                            {
                                maxumBin.Add("SMO", appDet.Id, pageToConvert);
                            }
                        }
                    }
                }
            }

            // simdis setup
            if (FieldExistsAndIsNotNull(SimDisSetupProperty) == false)
            {
                // If the setup was never loaded it is looked up in the database first; only when a
                // stored setup exists is it loaded, so a method without one writes no SDS item.
                SimDisSetup setup = SimDisSetup.GetSimDisSetupFromDatabase(this);
                if (setup != null) // since field doesn't exist the setup is db source unloaded
                {
                    this.LoadProperty(SimDisSetupProperty, SimDisSetup.GetSimDisSetup(this));
                }
            }
            // now handle exporting
            if (FieldExistsAndIsNotNull(SimDisSetupProperty))
            {
                if (!this.SimDisSetup.IsEmpty || this.SimDisSetup.IsDirty)
                {
                    pageToConvert = this.SimDisSetup.ToByteArray();
                    if (pageToConvert != null)
                    {
                        // The SDS item carries the detector id of the SimDis setup method so the
                        // reader can tell which detector it belongs to.
                        maxumBin.Add("SDS", this.SimDisSetup.SetupMethod.DetID, pageToConvert);
                    }
                }
            }

            return maxumBin;
        }

        /// <summary>
        /// Create a MaxumBin out of this object and write it out to an .sbk file
        /// </summary>
        public void SaveMbmFile(string filePath)
        {
            // The source flag, path and clean state change only after the file write returns, so a
            // failed write leaves them as they were.
            MaxumBin maxumBin = this.WriteBinary();

            maxumBin.WriteFile(filePath);

            this.Source |= ObjectSource.File;
            this.FilePath = filePath;
            this.MarkAllClean();
        }

        #endregion // MethodOpen

        #region Xml

        /// <summary>
        /// Save this object to an xml file
        /// </summary>
        public void SaveXmlFile(string filePath, float dbVersion)
        {
            GcApplication app = AnalyzerContext.GetParentApplication(this);
            System.Xml.Linq.XElement root = new System.Xml.Linq.XElement("MaxumXmlMethod");

            // file path
            if (!string.IsNullOrEmpty(this.FilePath))
            {
                root.Add(new System.Xml.Linq.XAttribute("MethodFilePath", this.FilePath));
            }

            // configuration
            byte[] pageToConvert = this.Config;
            
            // get config from application if it's an orphan method
            if (pageToConvert == null && app != null)
            {
                // A stored Config takes priority; the application configuration is used only when
                // none was read from a file.
                pageToConvert = app.ToByteArray();
            }

            GcApplication.AppConfig2Xml(pageToConvert, root);

            // these always exist
            this.Cycle.WriteXml(root, dbVersion);
            this.RunRecord.WriteXml(root, dbVersion);
            // Reading these three properties creates them on demand, which is why they can be
            // written without a null check.
            this.BaselineFile.WriteXml(root);

            // write the detector specific N tables
            this.IntEventTableList.WriteXml(root, false);
            // The second argument tells the two integration tables apart, false for the
            // integration events and true for the manual fixes.
            this.ManualIntFixTableList.WriteXml(root, true);
            this.NamedPeakArrayList.WriteXml(root, dbVersion);
            this.GroupArrayList.WriteXml(root, dbVersion);
            this.PerformanceParamsList.WriteXml(root, dbVersion);
            this.ResultMapList.WriteXml(root, dbVersion);

            // An empty smoothing list writes no element at all.
            if (this.SmoothArrayList != null && this.SmoothArrayList.Count > 0)
            {
                this.SmoothArrayList.WriteXml(root, dbVersion);
            }

            // simdis setup
            if (FieldExistsAndIsNotNull(SimDisSetupProperty) == false)
            {
                // As with the binary file, the SimDis setup is loaded from the database only when
                // one is stored there.
                SimDisSetup setup = SimDisSetup.GetSimDisSetupFromDatabase(this);
                if (setup != null) // since field doesn't exist the setup is db source unloaded
                {
                    this.LoadProperty(SimDisSetupProperty, SimDisSetup.GetSimDisSetup(this));
                }
            }
            // now handle exporting
            if (FieldExistsAndIsNotNull(SimDisSetupProperty))
            {
                if (!this.SimDisSetup.IsEmpty || this.SimDisSetup.IsDirty)
                {
                    this.SimDisSetup.WriteXml(root);
                }
            }

            // Save overwrites an existing file at the path.
            root.Save(filePath);
        }
        #endregion // Xml
    }
}
