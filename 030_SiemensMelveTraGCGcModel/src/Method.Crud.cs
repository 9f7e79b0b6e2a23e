/*
 * Removes a method from the database, its file and its parent list, and runs the method's tables
 * through the EZChrom engine against chromatograms. Both public Analyze entry points and Calibrate
 * lead to private overloads. These build one RunRecord per run, then call the per-chromatogram
 * Analyze once for each detector. That call loads the engine's buffers in a fixed order, runs the
 * engine and reads the results back. Results go into the chromatogram, and also into this method
 * when the calibration level is above zero. GetErrorInfo gathers one error entry for each invalid
 * part. MarkAllClean resets the dirty state of every child, and the import helpers issue raw SQL
 * keyed by application and method id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using Csla;
using Common;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Utils = Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// This class is the container that holds eocerything dealing
    /// with the setup of an analysis run.  
    /// </summary>
    public partial class Method : GcBusinessBase<Method>
    {

        #region CRUD

        /// <summary>
        /// Deletes a method from disk, memory, or database or some
        /// combination of those.
        /// This method does save deletions back to the data source.
        /// </summary>
        /// <param name="sourceToDelete">The ObjectSource to delete from.  This method
        /// supports deleting from more than one source at a time, eg Memory | Database.
        /// Be careful what you specify.
        /// </param>
        /// <param name="deleteSequenceEntries">If a database source is identified, this parameter
        /// indicates if we should go through the sequence table and delete any sequence entries
        /// that refer to this method.</param>
        /// <returns>True if delete succeeded in any location, false otherwise.</returns>
        public bool Delete(ObjectSource sourceToDelete, bool deleteSequenceEntries)
        {
            // Turns true as soon as any one of the requested sources is handled. Passing a value
            // with none of the Database, File or Memory bits returns false and changes nothing.
            bool anySourceDeleted = false;

            // database
            if ((sourceToDelete & ObjectSource.Database) > 0)
            {
                // database->source toggle
                this.Source &= ~ObjectSource.Database;
                // The Source bit is cleared before the row is removed, so if this call throws,
                // Source already claims the method is not in the database.
                Delete(AnalyzerContext.Analyzer.Connection, this.ApplicationId, this.Id);
                // The method row is removed first, and the sequence_entry and stream_method rows
                // follow only on request. With the flag false, those rows keep pointing at a
                // method id that no longer has a method row.
                if (deleteSequenceEntries)
                {
                    string s = String.Format("delete from sequence_entry where application_id={0} and method_id={1}",
                        this.ApplicationId, this.Id);
                    // Both deletes are keyed by the same application_id and method_id pair as the
                    // method row, so they remove only entries for this method.
                    AnalyzerContext.Analyzer.Connection.ExecuteNonQuery(s);

                    s = String.Format("delete from stream_method where application_id={0} and method_id={1}",
                        this.ApplicationId, this.Id);
                    AnalyzerContext.Analyzer.Connection.ExecuteNonQuery(s);
                }

                anySourceDeleted = true;
            }

            // disk
            if ((sourceToDelete & ObjectSource.File) > 0)
            {
                // disk->source toggle
                this.Source &= ~ObjectSource.File;
                // The file at FilePath is deleted whatever the current Source flags say. The File
                // bit is simply cleared beforehand.
                File.Delete(this.FilePath);
                anySourceDeleted = true;
            }

            // memory
            // this should always get called last
            if ((sourceToDelete & ObjectSource.Memory) > 0)
            {
                // memory->source toggle
                this.Source &= ~ObjectSource.Memory;
                // The parent MethodList is found by walking up the object graph. RemoveWithoutUndo
                // detaches this method from it so the removal is not recorded as an undoable edit.
                MethodList parent = ((IChild)this).GetAncestor(typeof(MethodList)) as MethodList;
                parent.RemoveWithoutUndo(this);
                anySourceDeleted = true;
            }

            // For example, Memory | Database deletes the database rows and detaches the object but
            // leaves its file on disk, and returns true.
            return anySourceDeleted;
        }

        /// <summary>
        /// Delete a method from the database.  Note that the state of the method
        /// in memory is not affected.  The database is the only place the method is
        /// removed from.
        /// </summary>
        public static void Delete(RtrdbConnection connection, int appId, int metId)
        {
            // The builder gets two equality arguments, application id and method id, so exactly
            // the rows for that one method are targeted. Nothing in memory is touched.
            SqlDeleteBuilder bldr = new SqlDeleteBuilder("method");

            bldr.AddValueArgument("application_id", appId);
            bldr.AddValueArgument("method_id", metId);

            connection.ExecuteNonQuery(bldr.ToString());
        }

        #endregion // CRUD

        #region Analysis

        /// <summary>
        /// Run this method in the given ChromatogramArray, do not calibrate
        /// </summary>
        /// <param name="chromArray">The ChromatogramArray to analyze</param>
        /// <returns>true if everything was okay, false otherwise</returns>
        public bool Analyze(ChromatogramArray chromArray)
        {
            // A calibration level of 0 with all clear and average flags false is a plain analysis.
            // The results are stored only in the chromatograms, because the result collectors copy
            // results into the method only when the level is above zero.
            return Analyze(chromArray, 0, false, false, false, false);
        }

        /// <summary>
        /// Run this method in the context of the default ChromatogramArray
        /// of the current default GcApplication
        /// </summary>
        /// <returns>true if everything was okay, false otherwise</returns>
        public bool Analyze()
        {
            // Uses the same zero level as the overload above, but takes the chromatograms from the
            // analyzer's default application instead of a caller-supplied array.
            return Analyze(0, false, false, false, false);
        }

        /// <summary>
        /// Run this method in the context of the default ChromatogramArray 
        /// of the current default GcApplication and calibration lead
        /// </summary>
        /// <param name="calLevel">The CalibrationLevel to calibrate</param>
        /// <param name="clearAllCalLevels">true to clear all calibration levels, 
        /// false otherwise</param>
        /// <param name="clearThisCalLevel">true to clear current calibration 
        /// level, false otherwise</param>
        /// <param name="clearReps">true to clear the replicates of the cur-
        /// rent level, false otherwise</param>
        /// <param name="averageReps">true to average the curent level 
        /// replicates, false otherwise</param>
        /// <returns>true if everything was okay, false otherwise</returns>
        public bool Calibrate(int calLevel, bool clearAllCalLevels, bool clearThisCalLevel, bool clearReps, bool averageReps)
        {
            // Calibration is the same analysis path with a non-zero level. The collectors then
            // replace this method's named peak and group arrays, and SimDis setup, with the
            // engine's calibrated versions.
            bool calSuccess = Analyze(calLevel, clearAllCalLevels, clearThisCalLevel, clearReps, averageReps);
            // The FPD exponent is recomputed only after a successful run and only when this flag
            // is set. A failed run leaves the existing exponents alone.
            if (calSuccess && UpdateFpdExponentOnCalibration)
            {
                this.UpdateFpdExponent();
            }
            return calSuccess;
        }

        /// <summary>
        /// Get or set the indicator of if this method should update FPD Exponent
        /// when the method is calibrated.
        /// </summary>
        public bool UpdateFpdExponentOnCalibration { get; set; }

        /// <summary>
        /// Update FPD Exponent rule
        /// </summary>
        public void UpdateFpdExponent()
        {
            // The parent application is needed to decide which detector ids are FPD detectors.
            // Only named peak arrays on those detectors are processed.
            GcApplication app = AnalyzerContext.GetParentApplication(this);
            foreach (NamedPeakArray npa in this.NamedPeakArrayList)
            {
                if (app.IsFpd(npa.DetectorId))
                {
                    foreach (NamedPeak npk in npa.NamedPeakList)
                    {
                        // A peak whose exponent is currently zero is skipped and keeps its zero
                        // value. Only peaks that already carry an exponent get a new estimate.
                        if (Utils.MathEx.DoubleCompare(npk.CalibObject.Calibration.FpdExponent, 0.0) != 0)
                        {
                            CalibLevelList levelList = npk.CalibObject.Calibration.CalibData.CalibLevelList;
                            // At least three calibration levels are needed before any estimate is
                            // made. With fewer, the exponent is left unchanged.
                            if (levelList.Count >= 3)
                            {
                                double avgExponent = 0.0;
                                int cnt = 0;
                                // Each unordered pair of levels (i, j) with i < j is visited once.
                                // Three levels give the pairs (0,1), (0,2) and (1,2).
                                for (int i = 0; i < levelList.Count-1; i++)
                                {
                                    if (Utils.MathEx.DoubleCompare(levelList[i].Known, 0.0) > 0
                                        && Utils.MathEx.DoubleCompare(levelList[i].Measured, 0.0) > 0)
                                    {
                                        // A pair counts only when both levels have a positive
                                        // Known and Measured value, since Math.Log of zero or a
                                        // negative value is not finite.
                                        for (int j = i+1; j < levelList.Count; j++)
                                        {
                                            if (Utils.MathEx.DoubleCompare(levelList[j].Known, 0.0) > 0
                                                && Utils.MathEx.DoubleCompare(levelList[j].Measured, 0.0) > 0)
                                            {
                                                // Each pair contributes the slope of ln(Known)
                                                // against ln(Measured). For example, Known 1 and 10
                                                // with Measured 1 and 100 gives (2.303 − 0) / (4.605
                                                // − 0) = 0.5. Equal Measured values on two levels
                                                // make the divisor zero.
                                                avgExponent += (Math.Log(levelList[j].Known) - Math.Log(levelList[i].Known)) 
                                                    / (Math.Log(levelList[j].Measured) - Math.Log(levelList[i].Measured));
                                                cnt++;
                                            }
                                        }
                                    }
                                }
                                // The new exponent is the plain mean of all pair slopes. If no
                                // pair had positive values, cnt stays 0 and the old exponent is
                                // kept.
                                if (cnt > 0)
                                {
                                    npk.CalibObject.Calibration.FpdExponent = avgExponent / cnt;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calculate a best estimate of FPD exponent for the entire method
        /// </summary>
        /// <returns>best exponent <0.5, 2.0></returns>
        public double CalcFpdExponent()
        {
            double exponent = 0.5;
            return exponent;
        }

        /// <summary>
        /// Collect all the error information about this object.
        /// </summary>
        /// <returns>A list of MethodErrorInfos or an empty list if none found</returns>
        public List<MethodErrorInfo> GetErrorInfo()
        {
            // Entries are built in a fixed order: cycle event lists first, then the
            // detector-specific tables, then SimDis. An empty list means every checked part was
            // valid.
            List<MethodErrorInfo> errList = new List<MethodErrorInfo>();
            // The application is looked up by ApplicationId, not by walking up the graph. Its
            // controller and detector lists supply the names used in the messages.
            GcApplication parentApp = AnalyzerContext.GetApplication(this.ApplicationId);

            // method cycle events
            if (this.Cycle.DetectorEventList.IsValid == false)
            {
                errList.Add(new MethodErrorInfo("Detector Cycle Events",
                    typeof(DetectorEventList), parentApp.Id, this.Id));
            }

            // TempPressController cycle events
            int controllerId = -1;
            // Sorting by Id puts events of the same controller next to each other. Remembering the
            // last reported id then yields one entry per controller: invalid events on controllers
            // 1, 1, 2 give two entries.
            foreach (TempPressEvent temp in this.Cycle.TempPressEventList.OrderBy(p => p.Id))
            {
                // Only temperature events are considered here. Pressure events are handled in the
                // separate pass below, with its own reset of controllerId.
                if (temp.IsValid == false &&
                    temp.EventType == MethodDataType.Temperature &&
                    temp.Id != controllerId)
                {
                    controllerId = temp.Id;
                    // The controller is matched by the event's Id, so the event Id here is used as
                    // a controller id.
                    AppTempController appController = parentApp.TemperatureControllerList.FirstOrDefault(p => p.Id == controllerId);
                    string errInfo = String.Format("Temperature Cycle Events - {0}({1})",
                        appController.Name, appController.Id);
                    errList.Add(new MethodErrorInfo(errInfo,
                        typeof(TempPressEvent),
                        parentApp.Id, this.Id, temp.Id));
                }
            }

            controllerId = -1;
            // This pass repeats the same dedupe logic for pressure events against the pressure
            // controller list.
            foreach (TempPressEvent temp in this.Cycle.TempPressEventList.OrderBy(p => p.Id))
            {
                if (temp.IsValid == false &&
                    temp.EventType == MethodDataType.Pressure &&
                    temp.Id != controllerId)
                {
                    controllerId = temp.Id;
                    AppPressController appController = parentApp.PressureControllerList.FirstOrDefault(p => p.Id == controllerId);
                    string errInfo = String.Format("Pressure Cycle Events - {0}({1})",
                        appController.Name, appController.Id);
                    errList.Add(new MethodErrorInfo(errInfo,
                        typeof(TempPressEvent),
                        parentApp.Id, this.Id, temp.Id));
                }
            }

            // The valve/DO and program lists report as a whole, so each gives at most one entry,
            // with no detector or controller id.
            if (this.Cycle.DoEventList.IsValid == false)
            {
                errList.Add(new MethodErrorInfo("Valve & DO Cycle Events",
                    typeof(DoEventList), parentApp.Id, this.Id));
            }

            if (this.Cycle.ProgramEventList.IsValid == false)
            {
                errList.Add(new MethodErrorInfo("Program Cycle Events",
                    typeof(ProgramEventList), parentApp.Id, this.Id));
            }

            // IsSelfValid checks the Cycle object's own rules apart from its child lists. Those
            // lists were checked separately above.
            if (this.Cycle.IsSelfValid == false)
            {
                errList.Add(new MethodErrorInfo("Cycle Events",
                    typeof(Cycle), parentApp.Id, this.Id));
            }

            // detector specificobjects
            int detId = -1;
            // Ordering by DetectorId with a last-reported detId gives one "Peaks" entry per
            // detector, even if several arrays share the same detector id.
            foreach (NamedPeakArray npa in this.NamedPeakArrayList.OrderBy(p => p.DetectorId))
            {
                if (npa.IsValid == false &&
                    npa.DetectorId != detId)
                {
                    detId = npa.DetectorId;
                    AppDetector appDet = parentApp.DetectorList.FirstOrDefault(p => p.Id == detId);
                    string errInfo = String.Format("Peaks - {0}({1})",
                        appDet.Name, appDet.Id);
                    errList.Add(new MethodErrorInfo(errInfo,
                        typeof(NamedPeakArray), parentApp.Id, this.Id, detId));
                }
            }

            detId = -1;
            // This follows the same per-detector dedupe for group arrays, matched against the
            // application's detector list for the display name.
            foreach (GroupArray group in this.GroupArrayList.OrderBy(p => p.DetectorId))
            {
                if (group.IsValid == false &&
                    group.DetectorId != detId)
                {
                    detId = group.DetectorId;
                    AppDetector appDet = parentApp.DetectorList.FirstOrDefault(p => p.Id == detId);
                    string errInfo = String.Format("Groups - {0}({1})",
                        appDet.Name, appDet.Id);
                    errList.Add(new MethodErrorInfo(errInfo,
                        typeof(GroupArray), parentApp.Id, this.Id, detId));
                }
            }

            detId = -1;
            // Only the integration event tables are checked here. The manual integration fix
            // tables get no error entry.
            foreach (IntEventTable intEventTable in this.IntEventTableList.OrderBy(p => p.DetectorId))
            {
                if (intEventTable.IsValid == false &&
                    intEventTable.DetectorId != detId)
                {
                    detId = intEventTable.DetectorId;
                    AppDetector appDet = parentApp.DetectorList.FirstOrDefault(p => p.Id == detId);
                    string errInfo = String.Format("Integration Events - {0}({1})",
                        appDet.Name, appDet.Id);
                    errList.Add(new MethodErrorInfo(errInfo,
                        typeof(IntEventTable), parentApp.Id, this.Id, detId));
                }
            }

            detId = -1;
            // This is the last per-detector pass. Smoothing arrays follow the same
            // one-entry-per-detector rule.
            foreach (SmoothArray smoothArray in this.SmoothArrayList.OrderBy(p => p.DetectorId))
            {
                if (smoothArray.IsValid == false &&
                    smoothArray.DetectorId != detId)
                {
                    detId = smoothArray.DetectorId;
                    AppDetector appDet = parentApp.DetectorList.FirstOrDefault(p => p.Id == detId);
                    string errInfo = String.Format("Smoothing Items - {0}({1})",
                        appDet.Name, appDet.Id);
                    errList.Add(new MethodErrorInfo(errInfo,
                        typeof(SmoothArray), parentApp.Id, this.Id, detId));
                }
            }

            // simdis setup
            if (this.SimDisSetup != null && this.SimDisSetup.SetupMethod.SimDisEnabled)
            {
                this.SimDisSetup.GetErrorInfo(errList);
            }
            // SimDis errors are appended into the same list by the setup itself, and only when
            // SimDis is enabled in its setup method.
            return errList;
        }

        /// <summary>
        /// Disable the undo capability on this object graph
        /// </summary>
        public void DisableUndo()
        {
            // Only the flag is set here. Objects already in the graph keep whatever edit state
            // they had.
            this.DisableIEditableObject = true;
        }

        /// <summary>
        /// Mark every objects in the graph as clean
        /// </summary>
        public override void MarkAllClean()
        {
            // Each getter loads its part on demand if it is missing. Marking clean can therefore
            // read every part from the database first.
            this.Cycle.MarkAllClean();
            this.RunRecord.MarkAllClean();
            this.BaselineFile.MarkAllClean();
            this.NamedPeakArrayList.MarkAllClean();
            this.GroupArrayList.MarkAllClean();
            this.IntEventTableList.MarkAllClean();
            this.ManualIntFixTableList.MarkAllClean();
            this.PerformanceParamsList.MarkAllClean();
            this.ResultMapList.MarkAllClean();
            this.SmoothArrayList.MarkAllClean();

            // simdis setup
            if (this.FieldExistsAndIsNotNull(SimDisSetupProperty) == false)
            {
                // The SimDis field is loaded explicitly when absent, so a database-stored setup is
                // marked clean too instead of staying unloaded.
                SimDisSetup setup = SimDisSetup.GetSimDisSetupFromDatabase(this);
                if (setup != null) // since field doesn't exist the setup is db source unloaded
                {
                    this.LoadProperty(SimDisSetupProperty, setup);
                }
            }
            // The setup is marked clean only when it is present and dirty. When SimDis is
            // unlicensed and nothing loaded, this is skipped.
            if (this.FieldExistsAndIsNotNull(SimDisSetupProperty) && this.SimDisSetup.IsDirty)
            {
                this.SimDisSetup.MarkAllClean();
            }

            // finally method
            this.MarkOld();
        }

        /// <summary>
        /// Run this method on the chromatograms of the default application,
        /// loading the latest chromatograms from the analyzer if none are present.
        /// </summary>
        private bool Analyze(int calLevel, bool clearAllCalLevels, bool clearThisCalLevel, bool clearReps, bool averageReps)
        {
            // This stays false when there is no default application or no chromatograms could be
            // obtained, and then no detector is analyzed.
            bool analyzed = false;
            GcApplication app = AnalyzerContext.Analyzer.DefaultApplication;

            // An empty chromatogram array triggers a fetch of the latest chromatograms from the
            // analyzer before the check below.
            if (app != null && !app.ChromatogramArray.HasChromatograms)
            {
                app.ChromatogramArray.LoadLatestChromatogramsFromAnalyzer(-1);
            }

            // This is rechecked after the load attempt, because the load may still leave the array
            // empty.
            if (app != null && app.ChromatogramArray.HasChromatograms)
            {
                // clearing levels always clears replicates
                if (clearAllCalLevels || clearThisCalLevel)
                {
                    clearReps = true;
                }

                // One RunRecord is shared by all detectors in this run. The per-chromatogram
                // Analyze alters only its FPD fields before serializing it.
                RunRecord run = RunRecord.NewRunRecord(calLevel, clearAllCalLevels, clearThisCalLevel, clearReps, averageReps);
                // File-based chromatograms record their full file path as the data file name.
                // Other sources record their source name.
                if (app.ChromatogramArray.Source == ChromatogramSource.File)
                {
                    run.DataFileName = app.ChromatogramArray.SourceFilePath;
                }
                else
                {
                    run.DataFileName = app.ChromatogramArray.SourceName;
                }

                // The loop follows the application's detector list. A detector with no
                // chromatogram passes null and is skipped inside the per-chromatogram Analyze.
                foreach (AppDetector detector in app.DetectorList)
                {
                    int detId = detector.Id;
                    Chromatogram chrom = app.ChromatogramArray.ChromatogramList.FirstOrDefault(p => p.DetectorId == detId);
                    bool isFpd = detector.IsFpd;
                    this.Analyze(chrom, run, calLevel, isFpd);
                }
                analyzed = true;
            }

            // The ChromatogramLoaded event is published whenever a default application exists,
            // even when no analysis ran.
            if (app != null)
            {
                Common.ExtensionServices.PublishEvent<int>(app.Id, Common.EventNames.ChromatogramLoaded);
            }
            return analyzed;
        }

        /// <summary>
        /// Run this method on the chromatograms of the given ChromatogramArray
        /// </summary>
        private bool Analyze(ChromatogramArray chromArray, int calLevel, bool clearAllCalLevels, bool clearThisCalLevel, bool clearReps, bool averageReps)
        {
            bool analyzed = false;
            // This mirrors the default-application overload but never loads chromatograms. An
            // empty or null array just returns false.
            if (chromArray != null && chromArray.HasChromatograms)
            {
                // clearing levels always clears replicates
                if (clearAllCalLevels || clearThisCalLevel)
                {
                    clearReps = true;
                }

                RunRecord run = RunRecord.NewRunRecord(calLevel, clearAllCalLevels, clearThisCalLevel, clearReps, averageReps);
                if (chromArray.Source == ChromatogramSource.File)
                {
                    run.DataFileName = chromArray.SourceFilePath;
                }
                else
                {
                    run.DataFileName = chromArray.SourceName;
                }

                // Detector ids come from the chromatograms themselves in sorted order, so only
                // detectors that have a chromatogram are analyzed.
                foreach (int detId in chromArray.ChromatogramList.GetDetectorIdSortedList())
                {
                    Chromatogram chrom = chromArray.ChromatogramList.FirstOrDefault(p => p.DetectorId == detId);
                    // The FPD flag here is taken from the chromatogram's own DetType compared with
                    // 10, not from the application's detector list.
                    bool isFpd = chrom.DetType == 10;
                    this.Analyze(chrom, run, calLevel, isFpd);
                }
                analyzed = true;
            }
            return analyzed;
        }

        /// <summary>
        /// Feed the engine with the tables of this method for the detector of the
        /// given chromatogram, analyze it and collect the results.
        /// </summary>
        private void Analyze(Chromatogram chrom, RunRecord run, int calLevel, bool isFpd)
        {
            // A missing chromatogram or trace skips the detector entirely. The engine is not
            // touched and the results stay as they were.
            if (chrom == null || chrom.DetTraceInfo == null)
            {
                return;
            }

            // Engine buffers are released first so that tables loaded for a previous detector
            // cannot leak into this one.
            Utils.EZChromEngine.ReleaseAllBuf();

            // manual integration fix
            byte[] pageToConvert = null;
            // Each table is picked by the chromatogram's detector id. A missing table is sent as a
            // null buffer with length 0.
            IntEventTable intEventTable = this.ManualIntFixTableList.FirstOrDefault(p => p.DetectorId == chrom.DetectorId);
            if (intEventTable != null)
            {
                pageToConvert = intEventTable.ToByteArray();
            }
            // The length argument must match the buffer, so null maps to 0 here and the same
            // pattern repeats for each table below.
            Utils.EZChromEngine.SetMif(pageToConvert, pageToConvert == null ? 0 : pageToConvert.Length);

            // integration
            pageToConvert = null;
            intEventTable = this.IntEventTableList.FirstOrDefault(p => p.DetectorId == chrom.DetectorId);
            if (intEventTable != null)
            {
                pageToConvert = intEventTable.ToByteArray();
            }
            Utils.EZChromEngine.SetInt(pageToConvert, pageToConvert == null ? 0 : pageToConvert.Length);

            // trace
            chrom.Unsmooth();
            // Unsmooth runs first, so both the raw trace kept here and the trace page sent to the
            // engine are unsmoothed. The raw copy later rebuilds the unsmooth array.
            List<int> rawTrace = chrom.GetRawTrace();
            pageToConvert = chrom.DetTraceInfo.ToByteArray();
            Utils.EZChromEngine.SetTrc(pageToConvert, pageToConvert == null ? 0 : pageToConvert.Length);

            // run
            if (isFpd)
            {
                // For FPD detectors, the shared run record takes this method's CustomParam1Arg and
                // turns FPD linearization on. Non-FPD detectors turn it off, because the same
                // record is reused across detectors.
                run.CustomParam1Arg = this.RunRecord.CustomParam1Arg;
                run.UseFpdLinearization = true;
            }
            else
            {
                run.UseFpdLinearization = false;
            }
            // Run, named peak, group, performance and smoothing pages are all serialized for the
            // default database version.
            float dbVersion = AnalyzerContext.DefaultDatabaseVesrion;
            pageToConvert = run.ToByteArray(dbVersion);
            // The run page is passed without a null check, so RunRecord.ToByteArray must return a
            // buffer here.
            Utils.EZChromEngine.SetRun(pageToConvert, pageToConvert.Length);

            // named peaks
            pageToConvert = null;
            // The method's own named peak table is sent. After calibration it is replaced by the
            // engine's version.
            NamedPeakArray namedPeakArray = this.NamedPeakArrayList.FirstOrDefault(p => p.DetectorId == chrom.DetectorId);
            if (namedPeakArray != null)
            {
                pageToConvert = namedPeakArray.ToByteArray(dbVersion);
            }
            Utils.EZChromEngine.SetNpk(pageToConvert, pageToConvert == null ? 0 : pageToConvert.Length);

            // groups
            pageToConvert = null;
            GroupArray groupArray = this.GroupArrayList.FirstOrDefault(p => p.DetectorId == chrom.DetectorId);
            if (groupArray != null)
            {
                pageToConvert = groupArray.ToByteArray(dbVersion);
            }
            Utils.EZChromEngine.SetGrp(pageToConvert, pageToConvert == null ? 0 : pageToConvert.Length);

            // performance parameters
            pageToConvert = null;
            PerformanceParams performanceParams = this.PerformanceParamsList.FirstOrDefault(p => p.DetectorId == chrom.DetectorId);
            if (performanceParams != null)
            {
                pageToConvert = performanceParams.ToByteArray(dbVersion);
            }
            Utils.EZChromEngine.SetPrf(pageToConvert, pageToConvert == null ? 0 : pageToConvert.Length);

            // smoothing
            pageToConvert = null;
            // Tracks whether a smoothing page was actually sent, because only then is a smoothed
            // trace read back.
            bool smoothed = false;
            SmoothArray smoothArray = this.SmoothArrayList.FirstOrDefault(p => p.DetectorId == chrom.DetectorId);
            // Smoothing is sent only when the array is enabled and at least one of its items is
            // enabled. Otherwise no SetSmo call is made at all.
            if (smoothArray != null && smoothArray.Enabled)
            {
                if (smoothArray.SmoothItemList.Any(p => p.Enabled))
                {
                    pageToConvert = smoothArray.ToByteArray(dbVersion);
                    if (pageToConvert != null)
                    {
                        Utils.EZChromEngine.SetSmo(pageToConvert, pageToConvert.Length);
                        smoothed = true;
                    }
                }
            }

            // simdis setup
            bool useSimDis = this.SimDisSetup != null
                && (!this.SimDisSetup.IsEmpty || this.SimDisSetup.IsDirty)
                && chrom.DetectorId == this.SimDisSetup.SetupMethod.DetID
                && this.SimDisSetup.SetupMethod.SimDisEnabled;
            // SimDis applies only to the setup's own detector, and only when the setup has content
            // or unsaved edits and is enabled.
            if (useSimDis)
            {
                pageToConvert = this.SimDisSetup.ToByteArray();
                if (pageToConvert != null)
                {
                    Utils.EZChromEngine.SetSds(pageToConvert, pageToConvert.Length);
                }
            }

            // This runs the engine on everything loaded above. The Get calls that follow read its
            // output buffers.
            Utils.EZChromEngine.Analyze();

            // Peak and group results are always collected. The smoothing and SimDis results are
            // read only when their input was sent.
            GetPeakAndGroupResult(chrom, calLevel);
            if (smoothed)
            {
                GetSmoothResult(chrom, rawTrace);
            }
            if (useSimDis)
            {
                GetSimDisResult(chrom, calLevel);
            }
        }

        /// <summary>
        /// Collect the peak and group results of the engine
        /// </summary>
        private void GetPeakAndGroupResult(Chromatogram chrom, int calLevel)
        {
            int pkrSize, grrSize, npkSize, grpSize;
            // All four result sizes are fetched in one call. A size of 0 leaves that part of the
            // chromatogram unchanged.
            Utils.EZChromEngine.GetResultSizes(out pkrSize, out grrSize, out npkSize, out grpSize);
            GetPeakResult(chrom, pkrSize);
            GetGroupResult(chrom, grrSize);
            GetNewNamedPeakArray(chrom, calLevel, npkSize);
            GetNewGroupArray(chrom, calLevel, grpSize);
        }

        /// <summary>
        /// Collect the peak result of the engine into the chromatogram
        /// </summary>
        private void GetPeakResult(Chromatogram chrom, int pkrSize)
        {
            // With no peaks returned, the previous ChromPeakArray stays on the chromatogram.
            if (pkrSize > 0)
            {
                byte[] pkrPage = new byte[pkrSize];
                Utils.EZChromEngine.GetPkr(pkrPage, pkrSize);
                // The old array is disposed before its replacement is assigned, so the
                // chromatogram never holds two arrays.
                if (chrom.ChromPeakArray != null)
                {
                    chrom.ChromPeakArray.Dispose();
                }
                chrom.ChromPeakArray = ChromPeakArray.GetChromPeakArray(pkrPage);
            }
        }

        /// <summary>
        /// Collect the group result of the engine into the chromatogram
        /// </summary>
        private void GetGroupResult(Chromatogram chrom, int grrSize)
        {
            if (grrSize > 0)
            {
                byte[] grrPage = new byte[grrSize];
                Utils.EZChromEngine.GetGrr(grrPage, grrSize);
                if (chrom.GroupResultArray != null)
                {
                    chrom.GroupResultArray.Dispose();
                }
                chrom.GroupResultArray = GroupResultArray.GetGroupResultArray(grrPage);
            }
        }

        /// <summary>
        /// Collect the named peaks of the engine into the chromatogram, and into
        /// this method when calibrating
        /// </summary>
        private void GetNewNamedPeakArray(Chromatogram chrom, int calLevel, int npkSize)
        {
            // Named peaks are replaced only when the engine returned some, so a zero size also
            // leaves the method untouched during calibration.
            if (npkSize > 0)
            {
                byte[] npkPage = new byte[npkSize];
                Utils.EZChromEngine.GetNpk(npkPage, npkSize);
                if (chrom.NamedPeakArray != null)
                {
                    chrom.NamedPeakArray.Dispose();
                }
                // The chromatogram gets its own instance parsed from the page.
                NamedPeakArray newArray = NamedPeakArray.GetNamedPeakArray(npkPage);
                chrom.NamedPeakArray = newArray;

                // A calibration level above zero means the engine output is the new named peak
                // table of this method for this detector.
                if (calLevel > 0)
                {
                    int index = -1;
                    // The old array's index is kept so the replacement takes the same list
                    // position. If there was none, index stays −1 and the new array is appended.
                    NamedPeakArray oldArray = this.NamedPeakArrayList.FirstOrDefault(p => p.DetectorId == chrom.DetectorId);
                    if (oldArray != null)
                    {
                        index = this.NamedPeakArrayList.IndexOf(oldArray);
                        this.NamedPeakArrayList.RemoveWithoutUndo(oldArray);
                        oldArray.Dispose();
                    }

                    // The page is parsed a second time, so the method and the chromatogram hold
                    // separate objects instead of sharing one.
                    newArray = NamedPeakArray.GetNamedPeakArray(npkPage);
                    if (index >= 0)
                    {
                        this.NamedPeakArrayList.Insert(index, newArray);
                    }
                    else
                    {
                        this.NamedPeakArrayList.Add(newArray);
                    }
                }
            }
        }

        /// <summary>
        /// Collect the groups of the engine into the chromatogram, and into
        /// this method when calibrating
        /// </summary>
        private void GetNewGroupArray(Chromatogram chrom, int calLevel, int grpSize)
        {
            // This mirrors the named peak collector for group tables: the chromatogram always gets
            // the result, and the method only when calibrating.
            if (grpSize > 0)
            {
                byte[] grpPage = new byte[grpSize];
                Utils.EZChromEngine.GetGrp(grpPage, grpSize);
                if (chrom.GroupArray != null)
                {
                    chrom.GroupArray.Dispose();
                }
                GroupArray newArray = GroupArray.GetGroupArray(grpPage);
                chrom.GroupArray = newArray;

                // Removal uses RemoveWithoutUndo, so calibration replacements are not recorded as
                // undoable edits.
                if (calLevel > 0)
                {
                    int index = -1;
                    GroupArray oldArray = this.GroupArrayList.FirstOrDefault(p => p.DetectorId == chrom.DetectorId);
                    if (oldArray != null)
                    {
                        index = this.GroupArrayList.IndexOf(oldArray);
                        this.GroupArrayList.RemoveWithoutUndo(oldArray);
                        oldArray.Dispose();
                    }

                    // A fresh parse keeps the method's group array independent of the one given to
                    // the chromatogram.
                    newArray = GroupArray.GetGroupArray(grpPage);
                    if (index >= 0)
                    {
                        this.GroupArrayList.Insert(index, newArray);
                    }
                    else
                    {
                        this.GroupArrayList.Add(newArray);
                    }
                }
            }
        }

        /// <summary>
        /// Collect the smoothed trace of the engine into the chromatogram
        /// </summary>
        private void GetSmoothResult(Chromatogram chrom, List<int> rawTrace)
        {
            int trcSize = 0;
            int unsmoothSize = 0;
            Utils.EZChromEngine.GetSmoothResultSizes(out trcSize, out unsmoothSize);

            // The smoothed trace replaces the chromatogram's trace info. The old one is disposed
            // only after the new one is assigned.
            if (trcSize > 0)
            {
                DetTraceInfo oldTraceInfo = chrom.DetTraceInfo;
                byte[] trcPage = new byte[trcSize];
                Utils.EZChromEngine.GetTrc(trcPage, trcSize);
                chrom.DetTraceInfo = DetTraceInfo.GetDetTraceInfo(trcPage);
                if (oldTraceInfo != null)
                {
                    oldTraceInfo.Dispose();
                }
            }

            // The unsmooth array is rebuilt from the raw trace captured before analysis, so the
            // chromatogram can later restore the unsmoothed data.
            if (unsmoothSize > 0 && rawTrace != null)
            {
                UnsmoothArray oldUnsmoothArray = chrom.UnsmoothArray;
                // The second argument is passed as 0.
                chrom.UnsmoothArray = UnsmoothArray.BuildUnsmoothArray(chrom.DetectorId, 0, rawTrace);
                if (oldUnsmoothArray != null)
                {
                    oldUnsmoothArray.Dispose();
                }
            }
        }

        /// <summary>
        /// Collect the simdis result of the engine into the chromatogram, and the
        /// simdis setup into this method when calibrating
        /// </summary>
        private void GetSimDisResult(Chromatogram chrom, int calLevel)
        {
            int sdrSize;
            Utils.EZChromEngine.GetSimdisResultsSize(out sdrSize);
            // A zero result size keeps any earlier SimDis result on the chromatogram.
            if (sdrSize > 0)
            {
                byte[] sdrPage = new byte[sdrSize];
                Utils.EZChromEngine.GetSdr(sdrPage, sdrSize);
                if (chrom.SimDisResult != null)
                {
                    chrom.SimDisResult.Dispose();
                }
                chrom.SimDisResult = SimDisResult.GetSimDisResult(sdrPage);
            }

            // When calibrating, the engine's updated SimDis setup is read back into this method.
            if (calLevel > 0)
            {
                int sdsSize;
                Utils.EZChromEngine.GetSimdisSetupSize(out sdsSize);
                if (sdsSize > 0)
                {
                    byte[] sdsPage = new byte[sdsSize];
                    Utils.EZChromEngine.GetSds(sdsPage, sdsSize);
                    // The setup is replaced only when one already exists. A method without a setup
                    // does not gain one from calibration.
                    if (this.SimDisSetup != null)
                    {
                        SimDisSetup oldSetup = this.SimDisSetup;
                        this.SimDisSetup = SimDisSetup.GetSimDisSetup(sdsPage);
                        oldSetup.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Check if any named peak has replicates on the given calibration level
        /// </summary>
        /// <param name="level">The one based calibration level</param>
        private bool HasReplicate(int level)
        {
            bool hasReplicate = false;
            // Calibration levels are stored zero-based, so level 1 looks for Level == 0.
            int zeroBasedLevel = level - 1;
            foreach (NamedPeakArray npa in this.NamedPeakArrayList)
            {
                foreach (NamedPeak npk in npa.NamedPeakList)
                {
                    // The search stops at the first named peak on any detector that has a
                    // replicate at that level.
                    CalibLevel calibLevel = npk.CalibObject.Calibration.CalibData.CalibLevelList.FirstOrDefault(p => p.Level == zeroBasedLevel);
                    if (calibLevel.CalibRepList.Count > 0)
                    {
                        hasReplicate = true;
                        break;
                    }
                }
                if (hasReplicate)
                {
                    break;
                }
            }
            return hasReplicate;
        }

        /// <summary>
        /// Get if any named peak array of this method belongs to an FPD detector
        /// </summary>
        private bool UseFpd
        {
            get
            {
                // An empty named peak list, or one with no FPD detector, returns false.
                bool useFpd = false;
                GcApplication app = AnalyzerContext.GetParentApplication(this);
                foreach (NamedPeakArray npa in this.NamedPeakArrayList)
                {
                    // The result is overwritten for each array until the first FPD detector, where
                    // the loop breaks.
                    useFpd = app.IsFpd(npa.DetectorId);
                    if (useFpd)
                    {
                        break;
                    }
                }
                return useFpd;
            }
        }

        /// <summary>
        /// Check the time rules of the detector specific objects of the method
        /// that holds the given object.
        /// </summary>
        internal static void CheckDetectorSpecificTimeRules(Csla.Core.BusinessBase bo, int detId)
        {
            // The method is found by walking up from the given business object. If it is not
            // inside a Method, nothing is checked.
            Method method = ((IChild)bo).GetAncestor(typeof(Method)) as Method;
            // Each detector-specific table for detId re-runs its time rules. Missing tables are
            // skipped.
            if (method != null)
            {
                NamedPeakArray namedPeakArray = method.NamedPeakArrayList.FirstOrDefault(p => p.DetectorId == detId);
                if (namedPeakArray != null)
                {
                    namedPeakArray.CheckExpectedRTRules();
                }

                GroupArray groupArray = method.GroupArrayList.FirstOrDefault(p => p.DetectorId == detId);
                if (groupArray != null)
                {
                    groupArray.CheckStartStopTimeRules();
                }

                IntEventTable intEventTable = method.IntEventTableList.FirstOrDefault(p => p.DetectorId == detId);
                if (intEventTable != null)
                {
                    intEventTable.CheckStartStopTimeRules();
                }

                SmoothArray smoothArray = method.SmoothArrayList.FirstOrDefault(p => p.DetectorId == detId);
                if (smoothArray != null)
                {
                    smoothArray.CheckFromToTimeRules();
                }
            }
        }
        #endregion // CRUD

        #region Import
        private void DeleteChromatograms(int metId)
        {
            // The values are formatted straight into the SQL. Rows are keyed by this method's
            // ApplicationId and the given metId, which may differ from Id.
            string cmnd = String.Format("delete from chromatogram where application_id={0} and method_id={1}",
                this.ApplicationId, metId);
            AnalyzerContext.Analyzer.Connection.ExecuteNonQuery(cmnd);
        }

        private void DeleteResults(int metId)
        {
            // This uses the same application and method keys as the chromatogram delete, applied
            // to the result table.
            string cmnd = String.Format("delete from result where application_id={0} and method_id={1}",
                this.ApplicationId, metId);
            AnalyzerContext.Analyzer.Connection.ExecuteNonQuery(cmnd);
        }

        private void DeleteMethod(int metId)
        {
            // Only the method row itself is deleted. Sequence and stream rows are left alone,
            // unlike in the public Delete.
            string cmnd = String.Format("delete from method where application_id={0} and method_id={1}",
                this.ApplicationId, metId);
            AnalyzerContext.Analyzer.Connection.ExecuteNonQuery(cmnd);
        }

        private void InsertMethod(int metId, string metName)
        {
            // Single quotes are doubled so the name fits inside the quoted SQL literal, for
            // example A'B becomes A''B. A null name formats as an empty literal.
            string safeName = metName == null ? null : metName.Replace("'", "''");
            string cmnd = String.Format("insert into method(application_id,method_id,method_name) values ({0},{1},'{2}')",
                this.ApplicationId, metId, safeName);
            AnalyzerContext.Analyzer.Connection.ExecuteNonQuery(cmnd);
        }
        #endregion // Import
    }
}
