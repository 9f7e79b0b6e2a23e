/*
 * Holds one set of per-detector chromatograms with a shared header and an optional configuration
 * blob, and moves that set between MaxumBin section files, XML files and the analyzer database
 * tables for latest, archived and simulation chromatograms. Each load method first checks that
 * matching data exists and returns false with nothing changed if not. Otherwise it clears
 * ChromatogramList, rebuilds one Chromatogram per detector from binary sections or table columns,
 * and sets Source, SourceName, StreamId and sometimes CycleTime, which ChromatogramsLoaded later
 * compares against a request. Save methods serialize each part with a database version, delete
 * rows for the same key and then insert.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Csla;
using Csla.Validation;
using Siemens.MelveTra.GC.DbAccess;
using Common;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// A CSLA child business object; the constructor calls MarkAsChild. Source, SourceName,
    /// SourceFilePath, ChromDataHeader and ChromatogramList are registered CSLA properties, while
    /// StreamId, CycleTime and Config are plain members kept outside CSLA property handling.
    /// </summary>
    [Serializable]
    public class ChromatogramArray : GcBusinessBase<ChromatogramArray>
    {
        #region Business Methods
        /// <summary>
        /// Defaults to ChromatogramSource.Unknown. OpenMbdFile sets it to File and the analyzer
        /// loaders set SysconLatest, SysconArchived or SysconSimulation.
        /// </summary>
        private static PropertyInfo<ChromatogramSource> SourceProperty =
             RegisterProperty<ChromatogramSource>(new PropertyInfo<ChromatogramSource>("Source", "Source", ChromatogramSource.Unknown));
        public ChromatogramSource Source
        {
            get { return GetProperty(SourceProperty); }
            set { SetProperty(SourceProperty, value); }
        }

        /// <summary>
        /// A display label: the bare file name for files, "name(id)" for latest loads, with " -
        /// Archive" or " - Simulation" appended for the other analyzer sources.
        /// </summary>
        private static PropertyInfo<string> SourceNameProperty = RegisterProperty<string>(new PropertyInfo<string>("SourceName", "SourceName"));
        public string SourceName
        {
            get { return GetProperty(SourceNameProperty); }
            set { SetProperty(SourceNameProperty, value); }
        }

        /// <summary>
        /// Only OpenMbdFile assigns this, so after an analyzer load it still holds whatever path
        /// was there before.
        /// </summary>
        private static PropertyInfo<string> SourceFilePathProperty = RegisterProperty<string>(new PropertyInfo<string>("SourceFilePath", "SourceFilePath"));
        public string SourceFilePath
        {
            get { return GetProperty(SourceFilePathProperty); }
            set { SetProperty(SourceFilePathProperty, value); }
        }

        /// <summary>
        /// -1 until an analyzer load sets it. ChromatogramsLoaded treats a negative requested
        /// stream id as "any stream"; this field's own value does not do that.
        /// </summary>
        private int _streamId = -1;
        public int StreamId
        {
            get { return _streamId; }
            set { _streamId = value; }
        }

        /// <summary>
        /// Stays DateTime.MinValue until LoadChromatogramsFromAnalyzer stores the requested cycle
        /// time. A "latest" request stores DateTime.MaxValue here, not the time of the rows it
        /// read.
        /// </summary>
        private DateTime _cycleTime = DateTime.MinValue;
        public DateTime CycleTime
        {
            get { return _cycleTime; }
            set { _cycleTime = value; }
        }

        /// <summary>
        /// Raw bytes of the "CFG" section from the last ReadBinary call, or null when that binary
        /// had none. WriteBinary and SaveXmlFile fall back to it only when there is no parent
        /// application.
        /// </summary>
        public byte[] Config { get; private set; }

        /// <summary>
        /// Default is null. File loads set it only when a "HDR" section exists. Analyzer loads
        /// always leave a header in place, creating a fresh one when none is stored.
        /// </summary>
        private static PropertyInfo<ChromDataHeader> ChromDataHeaderProperty = RegisterProperty<ChromDataHeader>(new PropertyInfo<ChromDataHeader>("ChromDataHeader", "ChromDataHeader", null));
        public ChromDataHeader ChromDataHeader
        {
            get { return GetProperty(ChromDataHeaderProperty); }
            set { SetProperty(ChromDataHeaderProperty, value); }
        }

        /// <summary>
        /// Has no setter; the getter below is the only place the list is created.
        /// </summary>
        private static PropertyInfo<ChromatogramList> ChromatogramListProperty =
            RegisterProperty<ChromatogramList>(new PropertyInfo<ChromatogramList>("ChromatogramList", "ChromatogramList", null));
        public ChromatogramList ChromatogramList
        {
            get
            {
                // Created on first access through LoadProperty instead of SetProperty, so reading
                // the property never returns null and does not go through SetProperty's change
                // handling.
                if (FieldExistsAndIsNotNull(ChromatogramListProperty) == false)
                {
                    LoadProperty(ChromatogramListProperty, ChromatogramList.NewChromatogramList());
                }

                return GetProperty(ChromatogramListProperty);
            }
        }

        /// <summary>
        /// Returns false when the file yields no sections, leaving the current chromatograms and
        /// source fields untouched. Otherwise it records the file as the source and rebuilds
        /// everything from the sections.
        /// </summary>
        public bool OpenMbdFile(string filePath)
        {
            var maxumBin = new MaxumBin();
            maxumBin.ReadFile(filePath);

            if (maxumBin.Count > 0)
            {
                Source = ChromatogramSource.File;
                SourceName = System.IO.Path.GetFileName(filePath);
                SourceFilePath = filePath;

                // The source fields are set here rather than in ReadBinary, so a caller passing a
                // MaxumBin straight to ReadBinary keeps the previous Source, SourceName and
                // SourceFilePath.
                ReadBinary(maxumBin);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Clears the list and Config first so the result holds only this binary's content.
        /// ChromDataHeader is replaced only when a "HDR" section exists; otherwise the previous
        /// header stays. Lookups take the first section matching name and detector id, so duplicate
        /// sections after the first are ignored.
        /// </summary>
        public void ReadBinary(MaxumBin maxumBin)
        {
            this.ChromatogramList.ClearWithoutUndo();
            Config = null;

            // "CFG" is a global section, which WriteBinary stores with detector id -1. Its
            // detector list is needed before the per-detector loop to fill in DetType.
            var binItem = maxumBin.FirstOrDefault((p) => p.Name == "CFG");
            AppDetectorList appDetectorList = null;
            if (binItem != null)
            {
                Config = binItem.Bin;
                // Returns null when the bytes do not start with the expected identity string. In
                // that case every chromatogram below keeps its default DetType.
                appDetectorList = GetAppDetectorList(Config);
            }
            binItem = maxumBin.FirstOrDefault((p) => p.Name == "HDR");
            if (binItem != null)
            {
                // Parsed once and shared by all chromatograms in the set.
                this.ChromDataHeader = ChromDataHeader.GetChromDataHeader(binItem.Bin);
            }
            // Only detectors with a "TRC" section get a Chromatogram. A detector with peak or
            // group sections but no trace section is skipped entirely. Chromatograms are added in
            // the order GetDetectorIdList returns.
            foreach (var detId in maxumBin.GetDetectorIdList())
            {
                binItem = maxumBin.FirstOrDefault(p => p.Name == "TRC" && p.DetId == detId);
                if (binItem != null)
                {
                    var chromatogram = Chromatogram.NewChromatogram();
                    chromatogram.DetectorId = detId;
                    chromatogram.DetTraceInfo = DetTraceInfo.GetDetTraceInfo(binItem.Bin);
                    if (appDetectorList != null)
                    {
                        // A detector missing from the config list keeps the default DetType
                        // instead of causing an error.
                        if (appDetectorList.Any(p => p.Id == detId))
                        {
                            chromatogram.DetType = appDetectorList.FirstOrDefault(p => p.Id == detId).DetType;
                        }
                    }
                    // Each optional part is looked up independently. A missing section leaves that
                    // property at its default, which WriteBinary later treats as "do not write".
                    binItem = maxumBin.FirstOrDefault(p => p.Name == "PKR" && p.DetId == detId);
                    if (binItem != null)
                    {
                        chromatogram.ChromPeakArray = ChromPeakArray.GetChromPeakArray(binItem.Bin);
                    }
                    binItem = maxumBin.FirstOrDefault(p => p.Name == "GRR" && p.DetId == detId);
                    if (binItem != null)
                    {
                        chromatogram.GroupResultArray = GroupResultArray.GetGroupResultArray(binItem.Bin);
                    }
                    binItem = maxumBin.FirstOrDefault(p => p.Name == "NPK" && p.DetId == detId);
                    if (binItem != null)
                    {
                        chromatogram.NamedPeakArray = NamedPeakArray.GetNamedPeakArray(binItem.Bin);
                    }
                    binItem = maxumBin.FirstOrDefault(p => p.Name == "GRP" && p.DetId == detId);
                    if (binItem != null)
                    {
                        chromatogram.GroupArray = GroupArray.GetGroupArray(binItem.Bin);
                    }
                    binItem = maxumBin.FirstOrDefault(p => p.Name == "USM" && p.DetId == detId);
                    // "USM" and "SDR" are parsed only when non-empty. The other sections are
                    // handed to their parsers even when zero-length.
                    if (binItem != null && binItem.Bin.Length > 0)
                    {
                        chromatogram.UnsmoothArray = UnsmoothArray.GetUnsmoothArray(binItem.Bin);
                    }
                    binItem = maxumBin.FirstOrDefault(p => p.Name == "SDR" && p.DetId == detId);
                    if (binItem != null && binItem.Bin.Length > 0)
                    {
                        chromatogram.SimDisResult = SimDisResult.GetSimDisResult(binItem.Bin);
                    }
                    binItem = maxumBin.FirstOrDefault(p => p.Name == "TXT" && p.DetId == detId);
                    if (binItem != null)
                    {
                        chromatogram.ChromAnnotationArray = ChromAnnotationArray.GetChromAnnotationArray(binItem.Bin);
                    }
                    this.ChromatogramList.Add(chromatogram);
                }
            }
        }

        /// <summary>
        /// Writes the inverse of ReadBinary: global "CFG" and "HDR" sections with detector id -1,
        /// then up to eight sections per chromatogram keyed by DetectorId. The header, NPK, GRP and
        /// USM serializers take dbVersion: the connected analyzer's DbVersion, or AnalyzerContext's
        /// default when no analyzer is set.
        /// </summary>
        public MaxumBin WriteBinary()
        {
            var result = new MaxumBin();
            //Version
            float dbVersion = AnalyzerContext.DefaultDatabaseVesrion;
            if (AnalyzerContext.Analyzer != null)
            {
                dbVersion = AnalyzerContext.Analyzer.DbVersion;
            }
            //Config
            byte[] byteArray = null;
            // The parent application's current serialization wins over the stored Config, so an
            // attached object writes the configuration as it is now rather than the bytes read in.
            // A detached object writes back what it read.
            var app = AnalyzerContext.GetParentApplication(this);
            if (app != null)
            {
                byteArray = app.ToByteArray();
            }
            else
            {
                byteArray = Config;
            }
            if (byteArray != null)
            {
                result.Add("CFG", -1, byteArray);
            }
            if (this.ChromDataHeader != null)
            {
                byteArray = this.ChromDataHeader.ToByteArray(dbVersion);
                result.Add("HDR", -1, byteArray);
            }
            // A part is written only when the object exists and its ToByteArray returns non-null.
            // Because ReadBinary creates chromatograms only from "TRC" sections, a chromatogram
            // whose DetTraceInfo is null here will not come back when the file is read again.
            foreach (var chromatogram in this.ChromatogramList)
            {
                //TRC
                byteArray = chromatogram.DetTraceInfo == null ? null : chromatogram.DetTraceInfo.ToByteArray();
                if (byteArray != null)
                {
                    result.Add("TRC", chromatogram.DetectorId, byteArray);
                }
                //PKR
                byteArray = chromatogram.ChromPeakArray == null ? null : chromatogram.ChromPeakArray.ToByteArray();
                if (byteArray != null)
                {
                    result.Add("PKR", chromatogram.DetectorId, byteArray);
                }
                //GRR
                byteArray = chromatogram.GroupResultArray == null ? null : chromatogram.GroupResultArray.ToByteArray();
                if (byteArray != null)
                {
                    result.Add("GRR", chromatogram.DetectorId, byteArray);
                }
                //NPK
                byteArray = chromatogram.NamedPeakArray == null ? null : chromatogram.NamedPeakArray.ToByteArray(dbVersion);
                if (byteArray != null)
                {
                    result.Add("NPK", chromatogram.DetectorId, byteArray);
                }
                //GRP
                byteArray = chromatogram.GroupArray == null ? null : chromatogram.GroupArray.ToByteArray(dbVersion);
                if (byteArray != null)
                {
                    result.Add("GRP", chromatogram.DetectorId, byteArray);
                }
                //USM
                byteArray = chromatogram.UnsmoothArray == null ? null : chromatogram.UnsmoothArray.ToByteArray(dbVersion);
                if (byteArray != null)
                {
                    result.Add("USM", chromatogram.DetectorId, byteArray);
                }
                //SDR
                byteArray = chromatogram.SimDisResult == null ? null : chromatogram.SimDisResult.ToByteArray();
                if (byteArray != null)
                {
                    result.Add("SDR", chromatogram.DetectorId, byteArray);
                }
                //TXT
                byteArray = chromatogram.ChromAnnotationArray == null ? null : chromatogram.ChromAnnotationArray.ToByteArray();
                if (byteArray != null)
                {
                    result.Add("TXT", chromatogram.DetectorId, byteArray);
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the full section set in memory first, then writes it to the file in one call.
        /// </summary>
        public void SaveMbdFile(string filePath)
        {
            MaxumBin maxumBin = WriteBinary();
            maxumBin.WriteFile(filePath);
        }

        /// <summary>
        /// The version comes from the caller instead of AnalyzerContext, unlike WriteBinary. The
        /// attribute names are written exactly as shown, including "Sourcename", and a reader must
        /// match them letter for letter.
        /// </summary>
        public void SaveXmlFile(string filePath, float dbVersion)
        {
            var xmlData = new XElement("MaxumXmlData",
                new XAttribute("Source", Source),
                new XAttribute("Sourcename", SourceName),
                new XAttribute("SourceFilePath", SourceFilePath));

            // Uses the same precedence as WriteBinary: the parent application's configuration if
            // attached, otherwise the stored Config bytes.
            var app = AnalyzerContext.GetParentApplication(this);
            byte[] byteArray = null;
            if (app != null)
            {
                byteArray = app.ToByteArray();
            }
            else
            {
                byteArray = Config;
            }

            GcApplication.AppConfig2Xml(byteArray, xmlData);

            if (this.ChromDataHeader != null)
            {
                this.ChromDataHeader.WriteXml(xmlData, dbVersion);
            }

            // The list is accessed through the lazy getter, so an empty list is still written and
            // the file always contains the list's XML.
            this.ChromatogramList.WriteXml(xmlData, dbVersion);

            xmlData.Save(filePath);
        }

        /// <summary>
        /// Passing -1, -1 and DateTime.MaxValue switches off the stream, detector and time checks.
        /// The result is therefore true exactly when the list holds at least one chromatogram.
        /// </summary>
        public bool HasChromatograms
        {
            get
            {
                return this.ChromatogramsLoaded(-1, -1, DateTime.MaxValue);
            }
        }

        /// <summary>
        /// Negative strId or detId means "any", and a cycleTime of MinValue or MaxValue means "any
        /// time". Example: with StreamId 3, detectors 1 and 2 loaded, and CycleTime 10:00:00.400, a
        /// request of (3, 2, 10:00:00.900) returns true because both times format to the same
        /// second. (3, 5, …) and (4, …) both return false.
        /// </summary>
        public bool ChromatogramsLoaded(int strId, int detId, DateTime cycleTime)
        {
            bool result;

            result = false;
            if (this.ChromatogramList.Count > 0)
            {
                result = true;
                // The detector check runs first. The time is compared only when the detector is
                // present or unrestricted.
                if (strId < 0 || strId == this.StreamId)
                {
                    if (detId >= 0 && this.ChromatogramList.FirstOrDefault(p => p.DetectorId == detId) == null)
                    {
                        result = false;
                    }
                    else if (cycleTime > DateTime.MinValue && cycleTime < DateTime.MaxValue)
                    {
                        // The comparison uses the text formatted to whole seconds, so sub-second
                        // differences are ignored. After a "latest" load CycleTime is MaxValue, so
                        // any request with a specific time fails here.
                        if (cycleTime.ToString("yyyy-MM-dd HH:mm:ss") != this.CycleTime.ToString("yyyy-MM-dd HH:mm:ss"))
                        {
                            result = false;
                        }
                    }
                }
                else
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Only peak and group result arrays count as results. A chromatogram that has just named
        /// peaks, groups or a trace does not make this true.
        /// </summary>
        public bool HasResults
        {
            get
            {
                bool result = false;
                foreach (var chromatogram in this.ChromatogramList)
                {
                    if (chromatogram.ChromPeakArray != null || chromatogram.GroupResultArray != null)
                    {
                        result = true;

                        break;
                    }
                }

                return result;
            }
        }
        #endregion

        #region Analyzer
        /// <summary>
        /// DateTime.MinValue turns off the cycle-time check, so only the existence of the row
        /// matters.
        /// </summary>
        public bool ChromatogramsAvailableOnAnalyzer(int strId, int detId)
        {
            return this.ChromatogramsAvailableOnAnalyzer(strId, detId, DateTime.MinValue);
        }

        /// <summary>
        /// Returns false when the object has no parent application, without consulting the
        /// database.
        /// </summary>
        public bool ChromatogramsAvailableOnAnalyzer(int strId, int detId, DateTime cycleTime)
        {
            bool result = false;
            var app = AnalyzerContext.GetParentApplication(this);
            if (app != null)
            {
                result = LatestChromAvailableOnAnalyzer(app.Id, strId, detId, cycleTime);
            }

            return result;
        }

        /// <summary>
        /// Checks existence only, with no time restriction.
        /// </summary>
        public static bool LatestChromAvailableOnAnalyzer(int appId, int strId, int detId)
        {
            return LatestChromAvailableOnAnalyzer(appId, strId, detId, DateTime.MinValue);
        }

        /// <summary>
        /// Looks the row up in the chromatogram table already held by the connection, not with a
        /// fresh query. Rows.Find needs a primary key, and the key order here is application,
        /// stream, channel. When a time is given, a null cycle_runtime or a different second both
        /// give false.
        /// </summary>
        public static bool LatestChromAvailableOnAnalyzer(int appId, int strId, int detId, DateTime cycleTime)
        {
            bool result = false;
            var keys = new object[] { appId, strId, detId };
            var dataRow = AnalyzerContext.Analyzer.DbConnection.chromatogram.Rows.Find(keys);
            if (dataRow != null)
            {
                result = true;
                if (cycleTime > DateTime.MinValue && cycleTime < DateTime.MaxValue)
                {
                    if (dataRow.IsNull("cycle_runtime") || ((DateTime)dataRow["cycle_runtime"]).ToString("yyyy-MM-dd HH:mm:ss") != cycleTime.ToString("yyyy-MM-dd HH:mm:ss"))
                    {
                        result = false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Priority runs incomplete, then error, then warning. A null or false complete_flag gives
        /// "Incomplete" whatever the counters say, and null counters count as 0. Example:
        /// complete_flag true, curr_error 0 and curr_warning 7 give "Warning: 7". A complete row
        /// with both counters 0 gives an empty string, so no alarm line is shown.
        /// </summary>
        private string GetStreamAlarm(DataRow drStream)
        {
            string result = string.Empty;

            bool complete_flag = !drStream.IsNull("complete_flag") && (bool)drStream["complete_flag"];

            if (complete_flag == false)
            {
                result = "Incomplete";
            }
            else
            {
                int curr_error = drStream.IsNull("curr_error") ? 0 : (int)drStream["curr_error"];
                if (curr_error > 0)
                {
                    result = string.Format("Alarm: {0}", curr_error);
                }
                else
                {
                    int curr_warning = drStream.IsNull("curr_warning") ? 0 : (int)drStream["curr_warning"];
                    if (curr_warning > 0)
                    {
                        result = string.Format("Warning: {0}", curr_warning);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// All three label parts (stream name, cycle time, alarm) are enabled for the sample ID.
        /// </summary>
        public bool LoadLatestChromatogramsFromAnalyzer(int streamId)
        {
            //use MaxValue to always grab the latest acquired
            return LoadChromatogramsFromAnalyzer(streamId, DateTime.MaxValue, true, true, true);
        }

        /// <summary>
        /// Same as above, but the application is chosen by id instead of by this object's parent.
        /// </summary>
        public bool LoadLatestChromatogramsFromAnalyzer(int appId, int streamId)
        {
            //use MaxValue to always grab the latest acquired
            return LoadChromatogramsFromAnalyzer(appId, streamId, DateTime.MaxValue, true, true, true);
        }

        /// <summary>
        /// Loads a specific cycle with all three label parts enabled. DateTime.MinValue also skips
        /// the time check, but unlike MaxValue it can still take the already-loaded short-circuit
        /// when CycleTime is MinValue.
        /// </summary>
        public bool LoadChromatogramsFromAnalyzer(int streamId, DateTime cycleTime)
        {
            return LoadChromatogramsFromAnalyzer(streamId, cycleTime, true, true, true);
        }

        /// <summary>
        /// Returns false when there is no parent application. Otherwise it delegates with the
        /// parent's id.
        /// </summary>
        public bool LoadChromatogramsFromAnalyzer(int streamId, DateTime cycleTime, bool showStreamName, bool showCycleTime, bool showAlarm)
        {
            bool result = false;
            var app = AnalyzerContext.GetParentApplication(this);
            if (app != null)
            {
                result = LoadChromatogramsFromAnalyzer(app.Id, streamId, cycleTime, showStreamName, showCycleTime, showAlarm);
            }
            return result;
        }

        public bool LoadChromatogramsFromAnalyzer(int appId, int streamId, DateTime cycleTime, bool showStreamName, bool showCycleTime, bool showAlarm)
        {
            bool result = false;
            // Returns true without touching the database when chromatograms are already loaded for
            // this stream and the same cycle time, compared to the second. With DateTime.MaxValue,
            // the "latest" request, this short-circuit never hits and the database is always
            // read.
            if (this.ChromatogramList.Count > 0 && streamId == this.StreamId && cycleTime < DateTime.MaxValue && cycleTime.ToString("yyyy-MM-dd HH:mm:ss") == this.CycleTime.ToString("yyyy-MM-dd HH:mm:ss"))
            {
                result = true;
            }
            else
            {
                // The application is looked up by id, so it may differ from this object's parent.
                // An unknown id returns false and leaves the object unchanged.
                var app = AnalyzerContext.GetApplication(appId);
                if (app != null)
                {
                    // Sorting the cached table by cycle_runtime DESC makes row 0 the newest
                    // chromatogram row that matches each filter below.
                    var table = AnalyzerContext.Analyzer.DbConnection.chromatogram.AsDataView();
                    table.Sort = "cycle_runtime DESC, application_id ASC, stream_id ASC, channel ASC";
                    // A negative streamId means "whichever stream ran last". Example: the cached
                    // rows for app 2 have stream 1 at 10:05 and stream 4 at 10:07, so streamId
                    // becomes 4 and the filter narrows to stream 4. If row 0's stream_id is null,
                    // the app-only filter stays.
                    if (streamId >= 0)
                    {
                        table.RowFilter = "application_id = '" + app.Id.ToString() + "' and stream_id = '" + streamId.ToString() + "'";
                    }
                    else
                    {
                        table.RowFilter = "application_id = '" + app.Id.ToString() + "'";
                        if (table.Count > 0 && table[0].Row.IsNull("stream_id") == false)
                        {
                            streamId = (int)table[0]["stream_id"];
                            table.RowFilter = "application_id = '" + app.Id.ToString() + "' and stream_id = '" + streamId.ToString() + "'";
                        }
                    }
                    // Returns false with nothing changed when no cached row matches.
                    if (table.Count > 0)
                    {
                        bool test = false;
                        // Only row 0, the newest row for this stream, is compared. A requested
                        // time that matches an older row still fails. With MinValue or MaxValue,
                        // whatever row is there is accepted.
                        if (cycleTime > DateTime.MinValue && cycleTime < DateTime.MaxValue)
                        {
                            if (table[0].Row.IsNull("cycle_runtime") == false)
                            {
                                var itemTime = (DateTime)table[0]["cycle_runtime"];
                                if (cycleTime.ToString("yyyy-MM-dd HH:mm:ss") == itemTime.ToString("yyyy-MM-dd HH:mm:ss"))
                                {
                                    test = true;
                                }
                            }
                        }
                        else
                        {
                           test = true;
                        }
                        if (test == false)
                        {
                            // Returning here before clearing keeps the previously loaded
                            // chromatograms intact on a mismatch.
                            return false;
                        }
                        result = true;
                        // The requested values are stored, not values read from the rows. A
                        // "latest" request therefore leaves CycleTime at MaxValue, and a negative
                        // request stores the resolved stream id.
                        this.StreamId = streamId;
                        this.CycleTime = cycleTime;
                        string streamName = string.Empty;
                        var stream = app.StreamList.GetStream(streamId);
                        if (stream != null)
                        {
                            streamName = stream.Name;
                        }
                        // Cleared only after all checks pass, so a failed load never leaves a
                        // half-empty list.
                        this.ChromatogramList.ClearWithoutUndo();
                        this.Source = ChromatogramSource.SysconLatest;
                        // Example: stream "Feed" with id 4 gives "Feed(4)". A stream missing from
                        // the application gives "(4)".
                        this.SourceName = string.Format("{0}({1})", streamName, streamId);
                        // The header bytes and alarm counters come from a fresh query on the
                        // stream table rather than the cached data.
                        string sqlquery = string.Format("select application_id,stream_id,curr_error,curr_warning,bin_hdr,complete_flag from stream where application_id={0} and stream_id={1}", app.Id, streamId);
                        var dtStream = AnalyzerContext.Analyzer.DbConnection.CreateStaticTable(sqlquery);
                        // A missing or unparsable bin_hdr gives a null header. A new header is
                        // then built from the requested cycle time, and the alarm text stays
                        // empty, so alarms appear only when a stored header exists.
                        this.ChromDataHeader = ChromDataHeader.GetChromDataHeader(dtStream.Rows[0]["bin_hdr"] as byte[]);
                        string streamAlarm = string.Empty;
                        if (this.ChromDataHeader == null)
                        {
                            this.ChromDataHeader = ChromDataHeader.NewChromDataHeader(cycleTime);
                        }
                        else
                        {
                            streamAlarm = GetStreamAlarm(dtStream.Rows[0]);
                        }

                        // The bin_txt column is selected only from database version 5.1 on. The
                        // loop below checks for the column, not the version.
                        if (AnalyzerContext.Analyzer.DbVersion.FloatCompare(5.1f) >= 0)
                        {
                            sqlquery = string.Format("select application_id,stream_id,channel,cycle_runtime,method_id,bin_pkr,bin_grr,bin_npk,bin_grp,bin_trc,bin_sdr,bin_txt from chromatogram where application_id={0} and stream_id={1}", app.Id, streamId);
                        }
                        else
                        {
                            sqlquery = string.Format("select application_id,stream_id,channel,cycle_runtime,method_id,bin_pkr,bin_grr,bin_npk,bin_grp,bin_trc,bin_sdr from chromatogram where application_id={0} and stream_id={1}", app.Id, streamId);
                        }
                        // Runs a fresh query for every channel of the stream, sorted by channel so
                        // chromatograms are added in channel order.
                        var dt = AnalyzerContext.Analyzer.DbConnection.CreateStaticTable(sqlquery);
                        table = dt.AsDataView();
                        table.Sort = "channel ASC";
                        // The header's acquisition time is overwritten with the stored
                        // cycle_runtime of the first channel. For a "latest" load this is the only
                        // place the real time is recorded, because CycleTime holds MaxValue.
                        if (table[0].Row.IsNull("cycle_runtime") == false)
                        {
                            this.ChromDataHeader.DataAcquisitionTime = (DateTime)table[0]["cycle_runtime"];
                        }
                        // Example: with all flags on, name "Feed" and alarm "Alarm: 12", the
                        // result is "Feed (local time)" then a newline and "Alarm: 12". With the
                        // name off it becomes "local time", newline, "Alarm: 12". With only the
                        // alarm flag on it is just "Alarm: 12".
                        string sampleID = string.Empty;
                        if (showStreamName)
                        {
                            sampleID = streamName;
                        }
                        if (showCycleTime)
                        {
                            //treat the DataAcquisitionTime as UTC Time since the dataTime for chromatogram in analyzer is UTC time
                            var localTime = this.ChromDataHeader.DataAcquisitionTime.ToLocalTime();
                            if (showStreamName)
                            {
                                sampleID += string.Format(" ({0})", localTime);
                            }
                            else
                            {
                                sampleID += string.Format("{0}", localTime);
                            }
                        }
                        // The newline is added only when something precedes the alarm, so an
                        // alarm-only label has no leading blank line.
                        if (showAlarm && string.IsNullOrEmpty(streamAlarm) == false)
                        {
                            if (showStreamName || showCycleTime)
                            {
                                sampleID += string.Format("\n{0}", streamAlarm);
                            }
                            else
                            {
                                sampleID += string.Format("{0}", streamAlarm);
                            }
                        }
                        this.ChromDataHeader.SampleID = sampleID;
                        // A DBNull column becomes null through "as byte[]", so each parser
                        // receives null for a missing part.
                        foreach (DataRowView dataRow in table)
                        {
                            var chromatogram = Chromatogram.NewChromatogram();
                            chromatogram.DetectorId = (int)dataRow["channel"];
                            chromatogram.ChromPeakArray = ChromPeakArray.GetChromPeakArray(dataRow["bin_pkr"] as byte[]);
                            chromatogram.GroupResultArray = GroupResultArray.GetGroupResultArray(dataRow["bin_grr"] as byte[]);
                            chromatogram.NamedPeakArray = NamedPeakArray.GetNamedPeakArray(dataRow["bin_npk"] as byte[]);
                            chromatogram.GroupArray = GroupArray.GetGroupArray(dataRow["bin_grp"] as byte[]);
                            chromatogram.DetTraceInfo = DetTraceInfo.GetDetTraceInfo(dataRow["bin_trc"] as byte[]);
                            chromatogram.SimDisResult = SimDisResult.GetSimDisResult(dataRow["bin_sdr"] as byte[]);
                            if (table.Table.Columns.Contains("bin_txt"))
                            {
                                chromatogram.ChromAnnotationArray = ChromAnnotationArray.GetChromAnnotationArray(dataRow["bin_txt"] as byte[]);
                            }
                            
                            this.ChromatogramList.Add(chromatogram);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Matches archive rows within one second of cycleTime. Unlike the latest loader, it never
        /// updates CycleTime. It also always builds a new header from cycleTime instead of reading
        /// a stored one. Returns false with nothing changed when there is no parent application or
        /// no matching row.
        /// </summary>
        public bool LoadArchivedChromatogramsFromAnalyzer(DateTime cycleTime, int streamId)
        {
            bool result = false;
            var app = AnalyzerContext.GetParentApplication(this);
            if (app != null)
            {
                var table = AnalyzerContext.Analyzer.DbConnection.chromatogram_storage.AsDataView();
                table.Sort = "cycle_runtime DESC, application_id ASC, stream_id ASC, channel ASC";
                //check if time is not within 1 second then this is unique chromatogram
                var fromTime = cycleTime.AddSeconds(-1);
                // The window is open at both ends. Example: cycleTime 10:00:00 accepts rows
                // strictly after 09:59:59 and before 10:00:01. Dates use the invariant
                // "dd-MMM-yyyy HH:mm:ss" form in both the DataView filter and the SQL below.
                var toTime = cycleTime.AddSeconds(1);
                table.RowFilter = "application_id = '" + app.Id.ToString() 
                    + "' and cycle_runtime > '" + fromTime.ToString("dd-MMM-yyyy HH:mm:ss", CultureInfo.InvariantCulture) 
                    + "' and cycle_runtime < '" + toTime.ToString("dd-MMM-yyyy HH:mm:ss", CultureInfo.InvariantCulture) 
                    + "' and stream_id = '" + streamId.ToString() + "'";
                if (table.Count > 0)
                {
                    result = true;
                    this.ChromatogramList.ClearWithoutUndo();
                    this.StreamId = streamId;
                    this.Source = ChromatogramSource.SysconArchived;
                    var stream = app.StreamList.GetStream(streamId);
                    // A stream that is not in the application's list gives the plain label
                    // "Archived" instead of "name(id) - Archive".
                    if (stream == null)
                    {
                        this.SourceName = "Archived";
                    }
                    else
                    {
                        this.SourceName = string.Format("{0}({1}) - Archive", stream.Name, streamId);
                    }
                    this.ChromDataHeader = ChromDataHeader.NewChromDataHeader(cycleTime);
                    string sqlquery = string.Empty;   
                    // The same one-second window is repeated in SQL. bin_txt is selected only from
                    // version 5.1 on, matching the column check in the loop.
                    if(AnalyzerContext.Analyzer.DbVersion.FloatCompare(5.1f) >= 0)
                    {
                        sqlquery = string.Format("select application_id,cycle_runtime,channel,bin_pkr,bin_grr,bin_npk,bin_grp,bin_trc, bin_sdr,bin_txt from chromatogram_storage where application_id={0} and cycle_runtime>'{1}' and cycle_runtime<'{2}' and stream_id={3}", app.Id, fromTime.ToString("dd-MMM-yyyy HH:mm:ss", CultureInfo.InvariantCulture), toTime.ToString("dd-MMM-yyyy HH:mm:ss", CultureInfo.InvariantCulture), streamId);
                    }
                    else
                    {
                        sqlquery = string.Format("select application_id,cycle_runtime,channel,bin_pkr,bin_grr,bin_npk,bin_grp,bin_trc, bin_sdr from chromatogram_storage where application_id={0} and cycle_runtime>'{1}' and cycle_runtime<'{2}' and stream_id={3}", app.Id, fromTime.ToString("dd-MMM-yyyy HH:mm:ss", CultureInfo.InvariantCulture), toTime.ToString("dd-MMM-yyyy HH:mm:ss", CultureInfo.InvariantCulture), streamId);
                    }
                    var dt = AnalyzerContext.Analyzer.DbConnection.CreateStaticTable(sqlquery);
                    table = dt.AsDataView();
                    // Chromatograms are added in channel order, whatever order the query returns.
                    table.Sort = "channel ASC";
                    foreach (DataRowView dataRow in table)
                    {
                        var chromatogram = Chromatogram.NewChromatogram();
                        chromatogram.DetectorId = (int)dataRow["channel"];
                        chromatogram.ChromPeakArray = ChromPeakArray.GetChromPeakArray(dataRow["bin_pkr"] as byte[]);
                        chromatogram.GroupResultArray = GroupResultArray.GetGroupResultArray(dataRow["bin_grr"] as byte[]);
                        chromatogram.NamedPeakArray = NamedPeakArray.GetNamedPeakArray(dataRow["bin_npk"] as byte[]);
                        chromatogram.GroupArray = GroupArray.GetGroupArray(dataRow["bin_grp"] as byte[]);
                        chromatogram.DetTraceInfo = DetTraceInfo.GetDetTraceInfo(dataRow["bin_trc"] as byte[]);
                        chromatogram.SimDisResult = SimDisResult.GetSimDisResult(dataRow["bin_sdr"] as byte[]);
                        if (table.Table.Columns.Contains("bin_txt"))
                        {
                            chromatogram.ChromAnnotationArray = ChromAnnotationArray.GetChromAnnotationArray(dataRow["bin_txt"] as byte[]);
                        }
                        this.ChromatogramList.Add(chromatogram);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Loads only trace data. Peaks, groups and results are never set, because
        /// SaveToAnalyzerSimulation stores nothing but bin_trc. Existence is checked against the
        /// cached sim_chrom table, and the trace bytes come from one extra query per channel.
        /// </summary>
        public bool LoadSimulationChromatogramsFromAnalyzer(int streamId)
        {
            bool result = false;
            var app = AnalyzerContext.GetParentApplication(this);
            if (app != null)
            {
                var table = AnalyzerContext.Analyzer.DbConnection.sim_chrom.AsDataView();
                table.RowFilter = "application_id = '" + app.Id.ToString() + "' and stream_id = '" + streamId.ToString() + "'";
                if (table.Count > 0)
                {
                    result = true;

                    //DataAcquisitionTime should not be used by simulation in any way
                    this.ChromDataHeader = ChromDataHeader.NewChromDataHeader(DateTime.UtcNow);
                    this.ChromatogramList.ClearWithoutUndo();
                    this.StreamId = streamId;
                    this.Source = ChromatogramSource.SysconSimulation;
                    // The label has the form "name(id) - Simulation". The stream is looked up in
                    // the parent application's list by the same id as the filter.
                    this.SourceName = string.Format("{0}({1}) - Simulation", app.StreamList.GetStream(streamId).Name, streamId);
                    foreach (DataRowView item in table)
                    {
                        var dataRow = item.Row;
                        var chromatogram = Chromatogram.NewChromatogram();
                        chromatogram.DetectorId = (int)dataRow["channel"];
                        string sqlquery = string.Format("select application_id,stream_id,channel,bin_trc from sim_chrom where application_id={0} and stream_id={1} and channel={2}", app.Id, streamId, chromatogram.DetectorId);
                        var dt = AnalyzerContext.Analyzer.DbConnection.CreateStaticTable(sqlquery);
                        // Takes the first row for the channel. The cached row supplied the channel
                        // number, so that channel's row is expected to exist in the fresh query
                        // too.
                        chromatogram.DetTraceInfo = DetTraceInfo.GetDetTraceInfo(dt.Rows[0]["bin_trc"] as byte[]);
                        this.ChromatogramList.Add(chromatogram);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Writes the full result set, not just traces, for the parent application. Does nothing
        /// without a parent.
        /// </summary>
        public void SaveToAnalyzerLatest(int streamId)
        {
            var app = AnalyzerContext.GetParentApplication(this);
            if (app != null)
            {
                this.SaveToAnalyzerLatest(app.Id, streamId, false);
            }
        }

        /// <summary>
        /// Does nothing when the list is empty. Otherwise it deletes the stream's existing latest
        /// rows, inserts one chromatogram row per detector, and then updates the stream row.
        /// ChromDataHeader and each chromatogram's DetTraceInfo are dereferenced unconditionally,
        /// so both must be set before calling.
        /// </summary>
        public void SaveToAnalyzerLatest(int appId, int streamId, bool traceOnly)
        {
            if (this.HasChromatograms == true)
            {
                this.DeleteAnalyzerLatestChromatograms(appId, streamId);

                float dbVersion = AnalyzerContext.Analyzer.DbVersion;
                SqlUpdateBuilder update = null;
                foreach (var item in this.ChromatogramList)
                {
                    var sqlString = new SqlInsertBuilder("chromatogram");
                    sqlString.AddValueField("application_id", appId);
                    sqlString.AddValueField("stream_id", streamId);
                    sqlString.AddValueField("channel", item.DetectorId);
                    sqlString.AddValueField("method_id", -1);
                    // Every channel row gets the header's acquisition time, so all channels of one
                    // save share one cycle_runtime.
                    sqlString.AddValueField("cycle_runtime", ChromDataHeader.DataAcquisitionTime);
                    sqlString.AddValueField("point_count", item.DetTraceInfo.ChromStgChan.PointCount);
                    sqlString.AddValueField("bin_trc", item.DetTraceInfo.ToByteArray());
                    // With traceOnly, the result columns are left out entirely. Otherwise each
                    // missing part is replaced by an empty blob built for that detector, so these
                    // four columns are always filled.
                    if (traceOnly == false)
                    {
                        sqlString.AddValueField("bin_pkr", item.ChromPeakArray == null ? ChromPeakArray.CreateEmptyBinPkr(item.DetectorId) : item.ChromPeakArray.ToByteArray());
                        sqlString.AddValueField("bin_grr", item.GroupResultArray == null ? GroupResultArray.CreateEmptyBinGrr(item.DetectorId) : item.GroupResultArray.ToByteArray());
                        sqlString.AddValueField("bin_npk", item.NamedPeakArray == null ? NamedPeakArray.CreateEmptyBinNpk(item.DetectorId) : item.NamedPeakArray.ToByteArray(dbVersion));
                        sqlString.AddValueField("bin_grp", item.GroupArray == null ? GroupArray.CreateEmptyBinGrp(item.DetectorId) : item.GroupArray.ToByteArray(dbVersion));

                        if (item.SimDisResult != null)
                        {
                            sqlString.AddValueField("bin_sdr", item.SimDisResult.ToByteArray());
                        }
                        // Annotations are written only when at least one exists and the database
                        // is version 5.1 or later. That is the same threshold the loaders use to
                        // select bin_txt.
                        if (item.ChromAnnotationArray != null && item.ChromAnnotationArray.ChromAnnotationList.Count > 0 && AnalyzerContext.Analyzer.DbVersion.FloatCompare(5.1f) >= 0)
                        {
                            sqlString.AddValueField("bin_txt", item.ChromAnnotationArray.ToByteArray());
                        }
                        
                    }

                    AnalyzerContext.Analyzer.Connection.ExecuteNonQuery(sqlString);
                }
                // The stream row update is gated by version. Example: version 1.02 writes bin_hdr
                // and recent_cyctime; 2.25 adds endofcycle_flag; 2.26 writes bin_hdr,
                // complete_flag, complete_time, previous_cyctime and current_cyctime.
                update = new SqlUpdateBuilder("stream");
                update.AddValueField("application_id", appId, true);
                update.AddValueField("stream_id", streamId, true);
                if (dbVersion.FloatCompare(1.01f) > 0)
                {
                    update.AddValueField("bin_hdr", ChromDataHeader.ToByteArray(dbVersion), false);
                }
                if (dbVersion.FloatCompare(1.03f) > 0)
                {
                    update.AddValueField(dbVersion.FloatCompare(2.25f) <= 0 ? "endofcycle_flag" : "complete_flag", true, false);
                }

                update.AddValueField(dbVersion.FloatCompare(2.26f) < 0 ? "recent_cyctime" : "complete_time", ChromDataHeader.DataAcquisitionTime, false);  //Treat DataAcquisitionTime as UTC time
                if (dbVersion.FloatCompare(2.26f) >= 0)
                {
                    update.AddValueField("previous_cyctime", ChromDataHeader.DataAcquisitionTime, false); //Treat DataAcquisitionTime as UTC time
                    update.AddValueField("current_cyctime", ChromDataHeader.DataAcquisitionTime, false); //Treat DataAcquisitionTime as UTC time
                }
                AnalyzerContext.Analyzer.DbConnection.ExecuteNonQuery(update);
            }
        }

        /// <summary>
        /// The guard checks the parent application's ChromatogramArray, not necessarily this
        /// instance. Rows for this exact time are removed first, then one archive row carrying the
        /// header is inserted, followed by one chromatogram_storage row per chromatogram. Rows are
        /// keyed by this object's StreamId and the given time.
        /// </summary>
        public void SaveToAnalyzerArchive(DateTime dateTimeUtc)
        {
            var app = AnalyzerContext.GetParentApplication(this);
            if (app != null && app.ChromatogramArray.HasChromatograms == true)
            {
                this.DeleteAnalyzerArchiveChromatograms(dateTimeUtc);

                float dbVersion = AnalyzerContext.Analyzer.DbVersion;
                var sqlString = new SqlInsertBuilder("archive");
                sqlString.AddValueField("application_id", app.Id);
                sqlString.AddValueField("cycle_runtime", dateTimeUtc);
                sqlString.AddValueField("stream_id", StreamId);
                sqlString.AddValueField("method_id", -1);
                sqlString.AddValueField("bin_hdr", ChromDataHeader.ToByteArray(dbVersion));
                AnalyzerContext.Analyzer.Connection.ExecuteNonQuery(sqlString);
                foreach (var item in this.ChromatogramList)
                {
                    sqlString = new SqlInsertBuilder("chromatogram_storage");
                    sqlString.AddValueField("application_id", app.Id);
                    sqlString.AddValueField("cycle_runtime", dateTimeUtc);
                    sqlString.AddValueField("channel", item.DetectorId);
                    sqlString.AddValueField("stream_id", StreamId);
                    sqlString.AddValueField("method_id", -1);
                    // Unlike the latest save there is no trace-only mode. Every result column gets
                    // either the serialized part or an empty blob for the detector.
                    sqlString.AddValueField("point_count", item.DetTraceInfo.ChromStgChan.PointCount);
                    sqlString.AddValueField("bin_trc", item.DetTraceInfo.ToByteArray());
                    sqlString.AddValueField("bin_pkr", item.ChromPeakArray == null ? ChromPeakArray.CreateEmptyBinPkr(item.DetectorId) : item.ChromPeakArray.ToByteArray());
                    sqlString.AddValueField("bin_grr", item.GroupResultArray == null ? GroupResultArray.CreateEmptyBinGrr(item.DetectorId) : item.GroupResultArray.ToByteArray());
                    sqlString.AddValueField("bin_npk", item.NamedPeakArray == null ? NamedPeakArray.CreateEmptyBinNpk(item.DetectorId) : item.NamedPeakArray.ToByteArray(dbVersion));
                    sqlString.AddValueField("bin_grp", item.GroupArray == null ? GroupArray.CreateEmptyBinGrp(item.DetectorId) : item.GroupArray.ToByteArray(dbVersion));

                    if (item.SimDisResult != null)
                    {
                        sqlString.AddValueField("bin_sdr", item.SimDisResult.ToByteArray());
                    }
                    if (item.ChromAnnotationArray != null && item.ChromAnnotationArray.ChromAnnotationList.Count > 0 && AnalyzerContext.Analyzer.DbVersion.FloatCompare(5.1f) >= 0)
                    {
                        sqlString.AddValueField("bin_txt", item.ChromAnnotationArray.ToByteArray());
                    }

                    AnalyzerContext.Analyzer.Connection.ExecuteNonQuery(sqlString);
                }
            }
        }

        /// <summary>
        /// Stores only the trace of each chromatogram, which is all
        /// LoadSimulationChromatogramsFromAnalyzer reads back. Old rows are deleted only when the
        /// cached sim_chrom table shows some for this application and stream. Like the archive
        /// save, the guard checks the parent application's array.
        /// </summary>
        public void SaveToAnalyzerSimulation(int streamId)
        {
            var app = AnalyzerContext.GetParentApplication(this);
            if (app != null && app.ChromatogramArray.HasChromatograms == true)
            {
                if(AnalyzerContext.Analyzer.DbConnection.sim_chrom.AsEnumerable().Any(p=> (int)p["application_id"] == app.Id && (int)p["stream_id"] == streamId))
                {
                    this.DeleteFromAnalyzerChromTable(streamId, "sim_chrom");
                }
                foreach (var item in this.ChromatogramList)
                {
                    int detId = item.DetectorId;
                    byte[] binTRC = item.DetTraceInfo.ToByteArray();

                    var sqlString = new SqlInsertBuilder("sim_chrom");
                    sqlString.AddValueField("application_id", app.Id);
                    sqlString.AddValueField("stream_id", streamId);
                    sqlString.AddValueField("channel", detId);
                    sqlString.AddValueField("bin_trc", binTRC);

                    AnalyzerContext.Analyzer.Connection.ExecuteNonQuery(sqlString);
                }
            }
        }

        /// <summary>
        /// Does nothing when there is no parent application.
        /// </summary>
        public void DeleteAnalyzerLatestChromatograms(int streamId)
        {
            var app = AnalyzerContext.GetParentApplication(this);
            if (app != null)
            {
                this.DeleteAnalyzerLatestChromatograms(app.Id, streamId);
            }
        }
        
        /// <summary>
        /// A fresh query decides whether anything exists. With no rows, the stream row is left
        /// untouched. Otherwise the rows are deleted, bin_hdr is cleared above version 1.01, and
        /// the completion flag is set false above 1.03. These version thresholds are the ones
        /// SaveToAnalyzerLatest uses when setting the same columns.
        /// </summary>
        public void DeleteAnalyzerLatestChromatograms(int appId, int streamId)
        {
            string sqlquery =  string.Format("select channel from chromatogram where application_id={0} and stream_id={1}", appId, streamId);
            var tableChrom = AnalyzerContext.Analyzer.DbConnection.CreateStaticTable(sqlquery);
            if (tableChrom.Rows.Count > 0)
            {
                this.DeleteFromAnalyzerChromTable(appId, streamId, "chromatogram");

                float dbVersion = AnalyzerContext.Analyzer.DbVersion;
                if (dbVersion.FloatCompare(1.01f) > 0)
                {
                    var update = new SqlUpdateBuilder("stream");
                    update.AddValueField("application_id", appId, true);
                    update.AddValueField("stream_id", streamId, true);   
                    update.AddValueField("bin_hdr", (byte[])null, false);
                    AnalyzerContext.Analyzer.DbConnection.ExecuteNonQuery(update);
                }
                if (dbVersion.FloatCompare(1.03f) > 0)
                {
                    var update = new SqlUpdateBuilder("stream");
                    update.AddValueField("application_id", appId, true);
                    update.AddValueField("stream_id", streamId, true);
                    update.AddValueField(dbVersion.FloatCompare(2.25f) <= 0 ? "endofcycle_flag" : "complete_flag", false, false);
                    AnalyzerContext.Analyzer.DbConnection.ExecuteNonQuery(update);
                }
            }
        }

        /// <summary>
        /// Deletes by application and exact cycle_runtime, not by the one-second window used for
        /// loading. The stream is not part of the match, so rows for every stream at that time are
        /// removed.
        /// </summary>
        public void DeleteAnalyzerArchiveChromatograms(DateTime dateTimeUtc)
        {
            var app = AnalyzerContext.GetParentApplication(this);
            if (app != null)
            {
                var sqlString = new SqlDeleteBuilder("archive");
                sqlString.AddValueArgument("application_id", app.Id);
                sqlString.AddValueArgument("cycle_runtime", dateTimeUtc);
                AnalyzerContext.Analyzer.Connection.ExecuteNonQuery(sqlString);
                sqlString = new SqlDeleteBuilder("chromatogram_storage");
                sqlString.AddValueArgument("application_id", app.Id);
                sqlString.AddValueArgument("cycle_runtime", dateTimeUtc);
                AnalyzerContext.Analyzer.Connection.ExecuteNonQuery(sqlString);
            }
        }

        /// <summary>
        /// Removes every simulation row for the stream in the parent application.
        /// </summary>
        public void DeleteAnalyzerSimulationChromatograms(int streamId)
        {
            this.DeleteFromAnalyzerChromTable(streamId, "sim_chrom");
        }

        /// <summary>
        /// Resolves the parent application's id. Without a parent it does nothing.
        /// </summary>
        private void DeleteFromAnalyzerChromTable(int streamId, string chromTableName)
        {
            var app = AnalyzerContext.GetParentApplication(this);
            if (app != null)
            {
                this.DeleteFromAnalyzerChromTable(app.Id, streamId, chromTableName);
            }
        }

        /// <summary>
        /// Only "chromatogram" and "sim_chrom" are accepted. Any other name is ignored without an
        /// error, so this helper cannot touch the archive tables.
        /// </summary>
        private void DeleteFromAnalyzerChromTable(int appId, int streamId, string chromTableName)
        {
            if (chromTableName == "chromatogram" || chromTableName == "sim_chrom")
            {
                var sqlString = new SqlDeleteBuilder(chromTableName);
                sqlString.AddValueArgument("application_id", appId);
                sqlString.AddValueArgument("stream_id", streamId);
                AnalyzerContext.Analyzer.Connection.ExecuteNonQuery(sqlString);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns null for null bytes or when the leading string is not "[CConfig]". Otherwise it
        /// skips one UInt32, reads an entry count, and for each entry reads a type code, passing
        /// only DataAcquisition entries to AppDetector.ReadConfig. For any other type, only the
        /// four bytes of its code are consumed before the next iteration.
        /// </summary>
        private AppDetectorList GetAppDetectorList(byte[] config)
        {
            AppDetectorList result = null;

            if (config != null)
            {
                // Both the stream and the reader are disposed even if a read throws partway
                // through the config.
                using (var memoryStreamConfig = new System.IO.MemoryStream(config))
                {
                    using (var reader = new BinaryReader(memoryStreamConfig))
                    {
                        string identity = EZChromBinaryUtilities.ReadString(reader);
                        if (identity == "[CConfig]")
                        {
                            reader.ReadUInt32();
                            int applicationCount = reader.ReadInt32();
                            result = AppDetectorList.NewAppDetectorList();
                            for (int i = 0; i < applicationCount; i++)
                            {
                                MethodDataType enumType = (MethodDataType)reader.ReadInt32();
                                if (enumType == MethodDataType.DataAcquisition)
                                {
                                    result.Add(AppDetector.ReadConfig(reader));
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        #endregion

        #region Factory Methods

        /// <summary>
        /// The only way to create an instance, because the constructor is private.
        /// </summary>
        public static ChromatogramArray NewChromatogramArray()
        {
            return new ChromatogramArray();
        }

        #endregion

        #region Contructor(s)

        /// <summary>
        /// Marked as a CSLA child, so the object is expected to live inside a parent instead of
        /// being saved as a root.
        /// </summary>
        private ChromatogramArray()
        { MarkAsChild(); }

        #endregion

        #region Cleanup Methods
        /// <summary>
        /// FieldExistsAndIsNotNull is used instead of the property getters so that disposing never
        /// creates an empty list through the lazy getter just to dispose it. The header and list
        /// are disposed before the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (FieldExistsAndIsNotNull(ChromDataHeaderProperty) == true)
            {
                this.ChromDataHeader.Dispose();
            }

            if (FieldExistsAndIsNotNull(ChromatogramListProperty) == true)
            {
                this.ChromatogramList.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
