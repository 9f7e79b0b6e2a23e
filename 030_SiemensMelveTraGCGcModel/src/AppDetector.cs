/*
 * Models a detector, loading it from a row of the connected database's app_detector table or from
 * an EZChrom binary config record, and writing it back to that binary form or to XML. WriteConfig,
 * ReadConfig and Bin2Xml share one field order. DetType and DetectorTypeText are tied together by
 * two lookup tables whose codes change with the analyzer's DbVersion. A detector built while an
 * analyzer is loaded listens to the shared app_detector table and copies renames of its own row
 * into Name until Dispose detaches it. IsFpd combines the type code with a channel number parsed
 * from the row's hardware id.
 */
using System;
using System.Data;
using System.IO;
using System.Xml.Linq;
using Csla;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Represents a detector unit for an instrument control system.
    /// </summary>
    [Serializable()]
    public class AppDetector : AppHardware<AppDetector>
    {
        #region static Properties

        /// <summary>
        /// Registered with a default of 0, so a detector whose row has a null dettype reads as type
        /// 0, which DetTypeNumberToText reports as "TCD".
        /// </summary>
        private static PropertyInfo<int> DetTypeProperty = RegisterProperty(new PropertyInfo<int>("DetType", "DetType", 0));

        #endregion

        #region Private Fields

        /// <summary>
        /// Holds text read from a config record; while it stays empty, DetectorTypeText falls back
        /// to the name derived from DetType.
        /// </summary>
        private string _detectorTypeText = string.Empty;
        /// <summary>
        /// MinSamp, MaxSamp, YUnits and YMult are set only by ReadConfig or the row constructor,
        /// and WriteConfig writes them back in the order ReadConfig reads them.
        /// </summary>
        private double MinSamp;
        private double MaxSamp;
        private string YUnits = string.Empty;
        private double YMult;
        /// <summary>
        /// Channel taken from the digits after the last dot of hrdwr_id; -1 means no channel could
        /// be parsed, which IsFpd treats as a cue to check the name instead.
        /// </summary>
        private int _channel = -1;

        #endregion

        #region Public Properties

        public int DetType { get { return this.GetProperty(DetTypeProperty); } private set { this.SetProperty(DetTypeProperty, value); } }

        public string DetectorTypeText
        {
            get
            {
                // Stored text wins, so a detector read from a config record reports the text it
                // was saved with even if DetType would map to another name.
                string returnText = _detectorTypeText;
                if (string.IsNullOrEmpty(returnText))
                {
                    returnText = DetTypeNumberToText(DetType);
                }
                return returnText;
            }
            private set
            {
                _detectorTypeText = value;
            }
        }

        #endregion

        #region EzChrom Config File

        /// <summary>
        /// Writes one record: a leading int 4, the class-name string, version 1, then the fields in
        /// the order ReadConfig and Bin2Xml expect. Strings are null-terminated through
        /// EZChromBinaryUtilities and numbers use BinaryWriter's little-endian layout.
        /// </summary>
        internal void WriteConfig(System.IO.BinaryWriter bw)
        {
            bw.Write(4);
            EZChromBinaryUtilities.WriteString(bw, "[CConfigDetector]");
            uint wversion = 1;
            bw.Write(wversion);
            EZChromBinaryUtilities.WriteString(bw, Name);
            EZChromBinaryUtilities.WriteString(bw, Id.ToString());
            bw.Write(MinSamp);
            bw.Write(MaxSamp);
            EZChromBinaryUtilities.WriteString(bw, EzName);
            bw.Write(EzId);
            EZChromBinaryUtilities.WriteString(bw, YUnits);
            bw.Write(YMult);
            EZChromBinaryUtilities.WriteString(bw, DetectorTypeText);
        }

        /// <summary>
        /// Like Bin2Xml, this starts reading at the class-name string, so the caller must already
        /// have consumed the leading int that WriteConfig emits.
        /// </summary>
        internal static AppDetector ReadConfig(BinaryReader br)
        {
            AppDetector appDetector = NewApplicationDetector();

            // The class name is read and discarded; only the version is checked, and any value
            // other than 1 aborts the read with an exception.
            EZChromBinaryUtilities.ReadString(br);
            uint version = br.ReadUInt32();
            if (version != 1)
            {
                throw new Exception("Invalid ConfigDetector object version.");
            }
            appDetector.Name = EZChromBinaryUtilities.ReadString(br);
            string strId = EZChromBinaryUtilities.ReadString(br);
            // An id string that doesn't parse as an int leaves Id at its default rather than
            // failing the read.
            try
            {
                appDetector.Id = int.Parse(strId);
            }
            catch { }

            appDetector.MinSamp = br.ReadDouble();
            appDetector.MaxSamp = br.ReadDouble();
            appDetector.EzName = EZChromBinaryUtilities.ReadString(br);
            appDetector.EzId = br.ReadInt32();
            appDetector.YUnits = EZChromBinaryUtilities.ReadString(br);
            appDetector.YMult = br.ReadDouble();
            appDetector.DetectorTypeText = EZChromBinaryUtilities.ReadString(br);
            // The numeric type is derived from the saved text under the DbVersion in effect now;
            // for example "FPD" becomes 10 when DbVersion compares above 1.03 and 3 otherwise.
            appDetector.DetType = TextToDetTypeNumber(appDetector.DetectorTypeText);

            return appDetector;
        }

        #endregion

        #region Write Config File

        /// <summary>
        /// Converts one detector record straight to XML without building an object. C# evaluates
        /// the XAttribute arguments left to right, so each read lands in its attribute; reordering
        /// them would mismatch fields. The version is stored but not checked, and attribute names
        /// differ from the properties: Name becomes Model, Id becomes HardwareID and EzName becomes
        /// Name.
        /// </summary>
        internal static void Bin2Xml(BinaryReader br, XElement parent)
        {
            EZChromBinaryUtilities.ReadString(br);
            uint version = br.ReadUInt32();
            XElement confDetector = new XElement("ConfigDetector",
                new XAttribute("ObjectVersion", version),
                new XAttribute("Model", EZChromBinaryUtilities.ReadString(br)),
                new XAttribute("HardwareID", EZChromBinaryUtilities.ReadString(br)),
                new XAttribute("MinRate", br.ReadDouble()),
                new XAttribute("MaxRate", br.ReadDouble()),
                new XAttribute("Name", EZChromBinaryUtilities.ReadString(br)),
                new XAttribute("EZChromID", br.ReadInt32()),
                new XAttribute("YUnits", EZChromBinaryUtilities.ReadString(br)),
                new XAttribute("YMult", br.ReadDouble()),
                new XAttribute("DetType", EZChromBinaryUtilities.ReadString(br)));
            parent.Add(confDetector);
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Codes 0, 1, 255 and 256 mean the same at every DbVersion; other codes use the first
        /// table when no analyzer is loaded or its DbVersion compares above 1.03, else the second.
        /// Example: 5 gives "FID" with the first table and "PID" with the second; a code in neither
        /// gives "Unknown".
        /// </summary>
        private static string DetTypeNumberToText(int number)
        {
            string returnText = "Unknown";
            switch (number)
            {
                case 0:
                    returnText = "TCD";
                    break;
                case 1:
                    returnText = "FID";
                    break;
                case 255:
                    returnText = "TCD/ITC";
                    break;
                case 256:
                    returnText = "FID/FPD";
                    break;
                default:
                    if (AnalyzerContext.Analyzer == null || MathEx.FloatCompare(AnalyzerContext.Analyzer.DbVersion, 1.03f) > 0)
                    {
                        switch (number)
                        {
                            case 6:
                                returnText = "TCD";
                                break;
                            case 5:
                                returnText = "FID";
                                break;
                            case 9:
                                returnText = "Filament";
                                break;
                            case 10:
                                returnText = "FPD";
                                break;
                            case 11:
                                returnText = "Universal";
                                break;
                            case 65:
                                returnText = "TCD";
                                break;
                        }
                    }
                    else
                    {
                        switch (number)
                        {
                            case 2:
                                returnText = "HPTCD";
                                break;
                            case 3:
                                returnText = "FPD";
                                break;
                            case 4:
                                returnText = "SCD";
                                break;
                            case 5:
                                returnText = "PID";
                                break;
                            case 6:
                                returnText = "PDHID";
                                break;
                            case 7:
                                returnText = "PDECD";
                                break;
                            case 8:
                                returnText = "PDPID";
                                break;
                        }
                    }
                    break;
            }
            return returnText;
        }

        /// <summary>
        /// Inverse lookup that returns -1 for text found in no table. "TCD" and "FID" match the
        /// fixed cases first and give 0 and 1; other names use the same DbVersion test, so "SCD"
        /// gives 4 only when the older table applies and -1 otherwise.
        /// </summary>
        private static int TextToDetTypeNumber(string text)
        {
            int returnNumber = -1;
            switch (text)
            {
                case "TCD":
                    returnNumber = 0;
                    break;
                case "FID":
                    returnNumber = 1;
                    break;
                case "TCD/ITC":
                    returnNumber = 255;
                    break;
                case "FID/FPD":
                    returnNumber = 256;
                    break;
                default:
                    if (AnalyzerContext.Analyzer == null || MathEx.FloatCompare(AnalyzerContext.Analyzer.DbVersion, 1.03f) > 0)
                    {
                        switch (text)
                        {
                            case "TCD":
                                returnNumber = 6;
                                break;
                            case "FID":
                                returnNumber = 5;
                                break;
                            case "Filament":
                                returnNumber = 9;
                                break;
                            case "FPD":
                                returnNumber = 10;
                                break;
                            case "Universal":
                                returnNumber = 11;
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        switch (text)
                        {
                            case "HPTCD":
                                returnNumber = 2;
                                break;
                            case "FPD":
                                returnNumber = 3;
                                break;
                            case "SCD":
                                returnNumber = 4;
                                break;
                            case "PID":
                                returnNumber = 5;
                                break;
                            case "PDHID":
                                returnNumber = 6;
                                break;
                            case "PDECD":
                                returnNumber = 7;
                                break;
                            case "PDPID":
                                returnNumber = 8;
                                break;
                        }
                    }
                    break;
            }
            return returnNumber;
        }

        #endregion

        #region Factory Methods

        /// <summary>
        /// Builds a detector from an existing database row; AppDetectorList uses it both for the
        /// initial load and for rows added later.
        /// </summary>
        internal static AppDetector GetApplicationDetector(DataRow dr)
        {
            return new AppDetector(dr);
        }

        private AppDetector(DataRow dr)
        {
            // Marked as a child so its list owns it; MarkOld at the end flags it as an existing,
            // unchanged object rather than a new one.
            this.MarkAsChild();

            this.LoadApplicationHardware(dr);

            // Each optional column is read only when not null, so a null leaves the field at its
            // initial value; the casts expect double, int and double column types.
            if (!dr.IsNull("minsamp"))
                this.MinSamp = (double)dr["minsamp"];
            if (!dr.IsNull("maxsamp"))
                this.MaxSamp = (double)dr["maxsamp"];
            if (!dr.IsNull("dettype"))
                this.LoadProperty(DetTypeProperty, (int)dr["dettype"]);
            if (!dr.IsNull("yunits"))
                this.YUnits = dr["yunits"].ToString();
            // Rounded to 7 decimal places, e.g. 0.123456789 is kept as 0.1234568.
            if (!dr.IsNull("ymult"))
                this.YMult = System.Math.Round((double)dr["ymult"], 7);

            string hardwareId = string.Empty;
            if (!dr.IsNull("hrdwr_id"))
                hardwareId = (string)dr["hrdwr_id"];

            // Example: hrdwr_id "abc.2" gives channel 2; an id with no dot, with its only dot
            // first, or with a non-numeric suffix such as "abc.x" leaves the channel at -1.
            if (!string.IsNullOrEmpty(hardwareId))
            {
                int dotPos = hardwareId.LastIndexOf('.');
                if (dotPos > 0)
                {
                    string strIndex = hardwareId.Substring(dotPos + 1);

                    try
                    {
                        this._channel = int.Parse(strIndex);
                    }
                    catch { }
                }
            }

            this.MarkOld();

            // Subscribes only when an analyzer is loaded, because the event source is that
            // analyzer's connection table.
            if (AnalyzerContext.Analyzer != null)
            {
                SubscribeActiveQueryEvent();
            }
        }

        /// <summary>
        /// Creates an empty detector for ReadConfig; it is not marked old, so it counts as new.
        /// </summary>
        internal static AppDetector NewApplicationDetector()
        {
            return new AppDetector();
        }
        private AppDetector()
        {
            this.MarkAsChild();
            if (AnalyzerContext.Analyzer != null)
            {
                SubscribeActiveQueryEvent();
            }
        }

        #endregion

        #region event Subscription

        /// <summary>
        /// Detaching first matters: the shared table's event holds a reference to this detector, so
        /// without it a disposed detector would stay reachable and keep applying renames.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            UnsubscribeActiveQueryEvent();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The table this detector subscribed to, kept so unsubscribing uses the same instance even
        /// if the analyzer's connection changes later; null when not subscribed.
        /// </summary>
        private DataTable _app_detector = null;

        /// <summary>
        /// Subscribe the change event.
        /// </summary>
        private void SubscribeActiveQueryEvent()
        {
            if (AnalyzerContext.Analyzer != null && AnalyzerContext.Analyzer.Connection != null)
            {
                _app_detector = AnalyzerContext.Analyzer.Connection.app_detector;
                _app_detector.ColumnChanged += new DataColumnChangeEventHandler(app_detector_ColumnChanged);
            }
        }

        /// <summary>
        /// Unsubscribe the change event.
        /// </summary>
        private void UnsubscribeActiveQueryEvent()
        {
            if (_app_detector != null)
            {
                _app_detector.ColumnChanged -= new DataColumnChangeEventHandler(app_detector_ColumnChanged);
                _app_detector = null;
            }
        }

        /// <summary>
        /// Runs for every column change in the shared table, so it first keeps only rows whose
        /// application_id and id match this detector, skipping rows with nulls in either. Only the
        /// name column is mirrored, from the proposed value, and a null name becomes "Unnamed" as
        /// in LoadApplicationHardware.
        /// </summary>
        private void app_detector_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (!e.Row.IsNull("application_id") && !e.Row.IsNull("id") &&
                (int)e.Row["application_id"] == this.ApplicationId && (int)e.Row["id"] == this.Id)
            {
                var isColumnNull = e.ProposedValue.GetType() == typeof(DBNull);

                if (e.Column.ColumnName == "name")
                {
                    this.Name = isColumnNull ? "Unnamed" : (string)e.ProposedValue;
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// True only for type code 10 with channel 1, or with an unknown channel and a Name ending
        /// in "FPD". Example: channel 2 gives false even for code 10, and code 1 always gives
        /// false.
        /// </summary>
        public bool IsFpd
        {
            get
            {
                bool bIsFpd = false;

                if (DetType == 10)
                {
                    bIsFpd = (_channel == 1) ||
                        (_channel == -1 && this.Name.EndsWith("FPD"));
                }

                return bIsFpd;
            }
        }

        #endregion
    }
}
