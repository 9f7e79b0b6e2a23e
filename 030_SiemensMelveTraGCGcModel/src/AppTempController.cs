namespace Siemens.MelveTra.GC.GcModel
{
    using Csla;
    using Csla.Core;
    using Siemens.MelveTra.GC.CommonUtilities;
    using System;
    using System.Data;
    using System.IO;
    using System.Xml.Linq;
#if (!SILVERLIGHT)
	using System.Data.SqlClient;
#else
#endif

    /// <summary>
    /// Represents a temperature controller used in an application
    /// </summary>
    [Serializable()]
    public class AppTempController : AppTempPressControllerBase<AppTempController>
    {
        private DataTable _app_tempctl;

        #region Property Definitions

        protected static PropertyInfo<int> TempTypeProperty = RegisterProperty<int>(new PropertyInfo<int>("TempType", "Temperature controller type", 0));
        public int TempType
        {
            get { return GetProperty(TempTypeProperty); }
            set { SetProperty(TempTypeProperty, value); }
        }

        public string TempTypeText
        {
            get
            {
               
                string ret="Unknown";
                if(MathEx.FloatCompare(AnalyzerContext.Analyzer.DbVersion, 1.03f)>0)
                {
                    switch (TempType)
                    {
                        case 1:
                            ret = "Oven";
                            break;
                        case 2:
                        case 8:
                            ret = "Methanator";
                            break;
                        case 3:
                            ret = "FID Block";
                            break;
                        case 4:
                            ret = "Dual Oven";
                            break;
                        case 5:
                            ret = "PTGC";
                            break;
                        case 6:
                            ret = "SLIV";
                            break;
                        case 7:
                            ret = "Generic";
                            break;
                        case 9:
                            ret = "Airless Oven";
                            break;
                        case 10:
                            ret = "Maxum II Methanator";
                            break;
                        case 11:
                            ret = "MicroSAM Oven";
                            break;
                        case 33:
                            ret = "Advance+";
                            break;
                        case 99:
                            ret = "Custom";
                            break;
                        case 155:
                            ret = "Advance+ TC3";
                            break;
                        case 156:
                            ret = "Advance+ TC4";
                            break;
                    }
                }
                else
                {
                    switch (TempType)
                    {
                        case 0:
                            ret = "Oven";
                            break;
                        case 1:
                            ret = "PTGC";
                            break;
                        case 2:
                            ret = "Trap Concentrator";
                            break;
                        case 3:
                            ret = "HPTCD Heater";
                            break;
                        case 4:
                            ret = "FID Heater";
                            break;
                        case 5:
                            ret = "FPD Heater";
                            break;
                    }
                }
                return ret;
            }
        }
        #endregion

        #region Xml Creation
        internal void WriteConfig(System.IO.BinaryWriter bw)
        {
            bw.Write(5);
            EZChromBinaryUtilities.WriteString(bw, "[CConfigTemperature]");
            uint version = 1;
            bw.Write(version);
            EZChromBinaryUtilities.WriteString(bw, Name);
            EZChromBinaryUtilities.WriteString(bw, this.TempTypeText);
            EZChromBinaryUtilities.WriteString(bw, Id.ToString());
            bw.Write(DeviceMin);
            bw.Write(DeviceMax);
            int ar = (CanRamp == true) ? 1 : 0;
            bw.Write(ar);
            int aw = (CanWait == true) ? 1 : 0;
            bw.Write(aw);
            bw.Write(EzId);
        }

        internal static void Bin2Xml(BinaryReader br, XElement parent)
        {
            string s = EZChromBinaryUtilities.ReadString(br);
            uint version = br.ReadUInt32();
            XElement temperature = new XElement("ConfigTemperature",
                new XAttribute("ObjectVersion", version),
                new XAttribute("Name", EZChromBinaryUtilities.ReadString(br)),
                new XAttribute("Model", EZChromBinaryUtilities.ReadString(br)),
                new XAttribute("HardwareID", EZChromBinaryUtilities.ReadString(br)),
                new XAttribute("MinTemp", br.ReadDouble()),
                new XAttribute("MaxTemp", br.ReadDouble()),
                new XAttribute("Ramp", ((br.ReadInt32() > 0)?true:false)),
                new XAttribute("Start", ((br.ReadInt32() > 0)?true:false)),
                new XAttribute("EZChromID", br.ReadInt32())
                );
            parent.Add(temperature);
        }

        #endregion

        private static int TextToTemperatureTypeNumber(string text)
        {
            int ret = -1;
            if (MathEx.FloatCompare(AnalyzerContext.Analyzer.DbVersion, 1.03f) > 0)// new type version
            {
                switch (text)
                {
                    case "Oven":
                        ret = 1;
                        break;
                    case "Methanator":
                        ret = 8;
                        break;
                    case "FID Block":
                        ret = 3;
                        break;
                    case "Dual Oven":
                        ret = 4;
                        break;
                    case "PTGC":
                        ret = 5;
                        break;
                    case "SLIV":
                        ret = 6;
                        break;
                    case "Generic":
                        ret = 7;
                        break;
                    case "Airless Oven":
                        ret = 9;
                        break;
                    case "Maxum II Methanator":
                        ret = 10;
                        break;
                    case "MicroSAM Oven":
                        ret = 11;
                        break;
                    case "Advance+":
                        ret = 33;
                        break;
                    case "Custom":
                        ret = 99;
                        break;
                    case "Advance+ TC3":
                        ret = 155;
                        break;
                    case "Advance+ TC4":
                        ret = 156;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (text)
                {
                    case "Oven":
                        ret = 0;
                        break;
                    case "PTGC":
                        ret = 1;
                        break;
                    case "Trap Concentrator":
                        ret = 2;
                        break;
                    case "HPTCD Heater":
                        ret = 3;
                        break;
                    case "FID Heater":
                        ret = 4;
                        break;
                    case "FPD Heater":
                        ret = 5;
                        break;
                    default:
                        break;
                }
            }
            return ret;
        }




        #region Factory

        internal static AppTempController GetApplicationTemperatureController(DataRow dr)
        {
            return new AppTempController(dr);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AppTempController"/> class.
        /// </summary>
        /// <param name="dr"></param>
        private AppTempController(DataRow dr) : base()
        {
            MarkAsChild();
            LoadApplicationTPController(dr);
            LoadProperty(TempTypeProperty, (dr.IsNull("temptype") == false) ? ((int)dr["temptype"]) : 0);
            MarkOld();
                                   
            SubscribeActiveQueryEvent();
        }

        internal static AppTempController NewApplicationTemperatureController()
        {
            return new AppTempController();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AppTempController"/> class.
        /// </summary>
        private AppTempController() : base()
        {
            MarkAsChild();
            SubscribeActiveQueryEvent();
        }
        
        protected override void Dispose(bool disposing)
        {
            UnsubscribeActiveQueryEvent();
            base.Dispose(disposing);
        }

        private void SubscribeActiveQueryEvent()
        {
            if(( AnalyzerContext.Analyzer != null) && ( AnalyzerContext.Analyzer.Connection!=null))
            {
                _app_tempctl = AnalyzerContext.Analyzer.Connection.app_tempctl;
                _app_tempctl.ColumnChanged += new DataColumnChangeEventHandler(app_tempctl_ColumnChanged);
            }
        }

        private void UnsubscribeActiveQueryEvent()
        {
            if(_app_tempctl !=null)
            {
                _app_tempctl.ColumnChanged -= new DataColumnChangeEventHandler(app_tempctl_ColumnChanged);
                _app_tempctl = null;
            }
        }

        private void app_tempctl_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if((e.Row.IsNull("application_id")==false) && (e.Row.IsNull("id")==false))
            {
                if( ((int)e.Row["application_id"] == ApplicationId) && ((int)e.Row["id"] == Id) )
                {
                    bool nullValue = e.ProposedValue.GetType() == typeof(DBNull);
                    switch(e.Column.ColumnName)
                    {
                        case "name":
                            Name = (nullValue==false)?(string)e.ProposedValue:"Unnamed";
                            break;
                        case "rampable":
                            CanRamp = (nullValue==false)? (bool)e.ProposedValue:false;
                            break;
                        case "temptype":
                            TempType = (nullValue == false) ? (int)e.ProposedValue : 0;
                            break;
                        default:
                            break;
                    }
                }
            }

        }

        #endregion
    }
}
