/*
 * Represents one pressure controller of an application, built on AppTempPressControllerBase, which
 * loads the hardware fields, the ramp and wait flags and the device range from an app_pressctl
 * row. This class adds the epctype code and maps it to model text that depends on the analyzer
 * database version. It writes the controller as a tagged binary record, which Bin2Xml converts
 * into a ConfigPressure element. It also listens to the shared app_pressctl table for name changes
 * to its own key and detaches in Dispose.
 */
using System;
using System.Data;
using System.IO;

using Csla;
using Csla.Validation;

using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.CommonUtilities;
using System.Xml.Linq;
using MathEx = Siemens.MelveTra.GC.CommonUtilities.MathEx;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Application Pressure Controller Class
    /// </summary>
    [Serializable]
    public
    class AppPressController : AppTempPressControllerBase<AppPressController>
    {
        /// <summary>
        /// Raw epctype code from the row. It stays 0 when the column is null, and its meaning
        /// depends on the database version.
        /// </summary>
        private int EpcType;
        /// <summary>
        /// Versions above 1.03 use codes 1 and 2, older ones use 0 and 1, and any other code gives
        /// "Unknown". For example, EpcType 1 reads "EPC" at version 1.04 but "Carrier" at 1.03, and
        /// EpcType 0 at 1.04 gives "Unknown". Reading this property needs AnalyzerContext.Analyzer
        /// to be set.
        /// </summary>
        public string EpcTypeText
        {
            get
            {
                string epcTypeText = "Unknown";

                if (MathEx.FloatCompare(AnalyzerContext.Analyzer.DbVersion, 1.03f) > 0)
                {
                    switch (EpcType)
                    {
                        case 1: epcTypeText = "EPC"; break;
                        case 2: epcTypeText = "MicroSAM EPC"; break;
                    } 
                }
                else
                {
                    switch (this.EpcType)
                    {
                        case 0: epcTypeText = "Column"; break;
                        case 1: epcTypeText = "Carrier"; break;
                    }
                }

                return epcTypeText;
            }
        }

        /// <summary>
        /// After type, header and version 1 come Name, the model text, Id as a string, DeviceMin
        /// and DeviceMax as doubles, the ramp and wait flags as ints 1 or 0, and EzId as an int.
        /// Bin2Xml reads them back in this order as Model, HardwareID, MinPress, MaxPress, Ramp,
        /// Start and EZChromID.
        /// </summary>
        internal void WriteConfig(BinaryWriter bw)
        {
            // ---------------------
            // 6 Press
            // ---------------------

            // write object type
            bw.Write((int)Common.MethodDataType.Pressure);

            // write object header
            EZChromBinaryUtilities.WriteString(bw, "[CConfigPressure]");

            // write object version
            uint ver = 0x00000001;
            bw.Write(ver);

            // Write object data
            EZChromBinaryUtilities.WriteString(bw, Name);
            EZChromBinaryUtilities.WriteString(bw, EpcTypeText);
            EZChromBinaryUtilities.WriteString(bw, Id.ToString());
            bw.Write(DeviceMin);
            bw.Write(DeviceMax);
            int right = CanRamp ? 1 : 0;
            bw.Write(right);
            int wait = CanWait ? 1 : 0;
            bw.Write(wait);
            bw.Write(this.EzId);

        }

        /// <summary>
        /// The reader must be positioned after the type integer. The header is discarded and the
        /// version is not checked. Each flag integer becomes true only when it is greater than 0.
        /// </summary>
        internal static void Bin2Xml(BinaryReader br, XElement parent)
        {
            EZChromBinaryUtilities.ReadString(br);
            uint objectVersion = br.ReadUInt32();

            XElement cfgPress = new XElement(
                "ConfigPressure",
                new XAttribute("ObjectVersion", objectVersion),
                new XAttribute("Name", EZChromBinaryUtilities.ReadString(br)),
                new XAttribute("Model", EZChromBinaryUtilities.ReadString(br)),
                new XAttribute("HardwareID", EZChromBinaryUtilities.ReadString(br)),
                new XAttribute("MinPress", br.ReadDouble()),
                new XAttribute("MaxPress", br.ReadDouble()),
                new XAttribute("Ramp", (br.ReadInt32() > 0)),
                new XAttribute("Start", (br.ReadInt32() > 0)),
                new XAttribute("EZChromID", br.ReadInt32()));

            parent.Add(cfgPress);
        }


        /// <summary>
        /// Inverse of EpcTypeText under the same version split. "MicroSAM EPC" gives 2 above
        /// version 1.03, and "Carrier" gives 1 at or below it. Any unmatched text, including
        /// "Unknown", gives -1.
        /// </summary>
        private static int TextToPressureTypeNumber(string text)
        {
            int pressureType = -1;

            if (MathEx.FloatCompare(AnalyzerContext.Analyzer.DbVersion, 1.03f) > 0)
            {
                switch (text)
                {
                    case "EPC": pressureType = 1; break;
                    case "MicroSAM EPC": pressureType = 2; break;
                }
            }
            else
            {
                switch (text)
                {
                    case "Column": pressureType = 0; break;
                    case "Carrier": pressureType = 1; break;
                }
            }

            return pressureType;
        }

        internal static AppPressController GetApplicationPressureController(System.Data.DataRow dr)
        {
            return new AppPressController(dr);
        }

        /// <summary>
        /// Constructor for copy an existed object
        /// </summary>
        /// <param name="dr"></param>
        private AppPressController(System.Data.DataRow dr)
        {
            // show this object as child in UI, so can disable some action in UI
            MarkAsChild();

            // Loads the key, name and other base fields first, then epctype, so a null epctype
            // leaves EpcType at 0.
            LoadApplicationTPController(dr);

            if (!dr.IsNull("epctype"))
                EpcType = (int)dr["epctype"];

            // Marks the loaded object as existing and unchanged before it starts listening to the
            // table.
            this.MarkOld();

            SubscribeActiveQueryEvent();

        }



        /// <summary>
        /// Constructor for create a new object
        /// </summary>
        internal static AppPressController NewApplicationPressureController()
        {
            return new AppPressController();
        }

        /// <summary>
        /// A new controller keeps the defaults, including CanWait and CanRamp set to true and
        /// EpcType 0.
        /// </summary>
        private AppPressController()
        {
            MarkAsChild();

            // Subscribe change event when create new object first
            SubscribeActiveQueryEvent();
        }

        protected override void Dispose(bool disposing)
        {
            UnsubscribeActiveQueryEvent();

            base.Dispose(disposing);
        }


        private DataTable _app_pressctl;

        private void SubscribeActiveQueryEvent()
        {
            if (AnalyzerContext.Analyzer != null && AnalyzerContext.Analyzer.Connection != null)
            {
                _app_pressctl = AnalyzerContext.Analyzer.Connection.app_pressctl;
                _app_pressctl.ColumnChanged += new DataColumnChangeEventHandler(app_pressctl_ColumnChanged);
            }
        }
        private void UnsubscribeActiveQueryEvent()
        {
            if (_app_pressctl != null)
            {
                _app_pressctl.ColumnChanged -= new DataColumnChangeEventHandler(app_pressctl_ColumnChanged);
                _app_pressctl = null;
            }
        }

        /// <summary>
        /// Filters the same way as the other application objects: rows with a null key are ignored,
        /// only the row with this ApplicationId and Id counts, and only a name change is mirrored,
        /// with DBNull becoming "Unnamed".
        /// </summary>
        private void app_pressctl_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Row.IsNull("application_id") || e.Row.IsNull("id"))
                return;

            if ((int)e.Row["application_id"] != this.ApplicationId || (int)e.Row["id"] != this.Id)
                return;

            bool bNewValueIsNull = e.ProposedValue.GetType() == typeof(DBNull);

            switch (e.Column.ColumnName)
            {
                case "name":
                    this.Name = bNewValueIsNull ? "Unnamed" : (string)e.ProposedValue;
                    break;

                default:
                    break;
            }

        }
    }
}
