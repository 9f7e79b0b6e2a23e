/*
 * Represents a program entry of an application as a CSLA object loaded from the connection's
 * program table, keyed by appcontext, id and instance. Instances come from a table row, from an
 * empty child factory, from a public factory taking id and name, or from ReadConfig, which parses
 * the binary record that WriteConfig produces. Bin2Xml turns the same record into a ConfigEvent
 * element instead. Each instance subscribes to the program table's ColumnChanged event and mirrors
 * name changes for its own three-part key until Dispose detaches it.
 */
using System;
using System.Data;
using System.IO;

using Csla;
using Csla.Validation;

using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using System.Xml.Linq;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Application Program Class
    /// </summary>
    [Serializable]
    public class AppProgram : GcBusinessBase<AppProgram>
    {
        private static PropertyInfo<int> ApplicationIdProperty = RegisterProperty<int>(new PropertyInfo<int>("ApplicationId"));
        public int ApplicationId
        {
            get { return GetProperty(ApplicationIdProperty); }
            private set { SetProperty(ApplicationIdProperty, value); }
        }

        private static PropertyInfo<int> IdProperty = RegisterProperty<int>(new PropertyInfo<int>("Id"));
        public int Id
        {
            get { return GetProperty(IdProperty); }
            private set { SetProperty(IdProperty, value); }
        }

        /// <summary>
        /// Instance is the third part of the key. The column handler ignores a row unless its
        /// instance also matches.
        /// </summary>
        private static PropertyInfo<int> InstanceProperty = RegisterProperty<int>(new PropertyInfo<int>("Instance"));
        public int Instance
        {
            get { return GetProperty(InstanceProperty); }
            private set { SetProperty(InstanceProperty, value); }
        }

        private static PropertyInfo<string> NameProperty = RegisterProperty<string>(new PropertyInfo<string>("Name"));
        public string Name
        {
            get { return GetProperty(NameProperty); }
            private set { SetProperty(NameProperty, value); }
        }

        /// <summary>
        /// Record layout: int type, header, uint version 1, then Name and Id as strings. ReadConfig
        /// and Bin2Xml both read everything after the type integer in this order.
        /// </summary>
        internal void WriteConfig(BinaryWriter bw)
        {
            // ---------------------
            // 3	Event
            // ---------------------

            // write object type
            bw.Write((int)Common.MethodDataType.Program);

            // write object header
            EZChromBinaryUtilities.WriteString(bw, "[CConfigEvent]");

            // write object version
            uint ver = 0x00000001;
            bw.Write(ver);

            // Write object data
            EZChromBinaryUtilities.WriteString(bw, Name);
            EZChromBinaryUtilities.WriteString(bw, Id.ToString());

        }

        /// <summary>
        /// Expects the type integer to have been consumed already. The header is skipped, any
        /// version other than 1 throws, and the Id string goes through int.Parse, so non-numeric
        /// text throws. The result comes from NewApplicationProgram, so ApplicationId and Instance
        /// stay 0, and Name and Id are set through SetProperty.
        /// </summary>
        internal static AppProgram ReadConfig(BinaryReader br)
        {
            AppProgram config = NewApplicationProgram();

            // read object header
            EZChromBinaryUtilities.ReadString(br);

            // read object version, only accept 0x00000001
            uint ver = br.ReadUInt32();
            if (ver != 0x00000001)
                throw new Exception("Invalid ConfigEvent object version.");

            // read object data
            config.Name = EZChromBinaryUtilities.ReadString(br);
            config.Id = int.Parse(EZChromBinaryUtilities.ReadString(br));

            return config;
        }

        /// <summary>
        /// Unlike ReadConfig, this method does not check the version. It copies the version into
        /// the element and stores the Id string as HardwareID.
        /// </summary>
        internal static void Bin2Xml(BinaryReader br, XElement parent)
        {
            EZChromBinaryUtilities.ReadString(br);
            uint objectVersion = br.ReadUInt32();

            XElement cfgValve = new XElement(
                "ConfigEvent",
                new XAttribute("ObjectVersion", objectVersion),
                new XAttribute("Name", EZChromBinaryUtilities.ReadString(br)),
                new XAttribute("HardwareID", EZChromBinaryUtilities.ReadString(br)));

            parent.Add(cfgValve);
        }

        /// <summary>
        /// Sets CSLA's DisableIEditableObject, so data-binding calls made through IEditableObject
        /// no longer open or undo edit levels on this object.
        /// </summary>
        public void DisableUndo()
        {
            DisableIEditableObject = true;
        }


        internal static AppProgram GetApplicationProgram(DataRow dr)
        {
            return new AppProgram(dr);
        }

        /// <summary>
        /// Constructor for copy an existed object
        /// </summary>
        /// <param name="dr"></param>
        private AppProgram(DataRow dr)
        {
            // show this object as child in UI, so can disable some action in UI
            MarkAsChild();

            // ApplicationId comes from the appcontext column here, not application_id. A missing
            // or unparseable value gives -1, and the same applies to id and instance below.
            int appId = -1;
            try
            {
                appId = int.Parse(dr["appcontext"].ToString());
            }
            catch { }
            LoadProperty<int>(ApplicationIdProperty, appId);

            int id = -1;
            try 
            { 
                id = int.Parse(dr["id"].ToString()); 
            }
            catch { }
            LoadProperty<int>(IdProperty, id);

            int instance = -1;
            try
            {
                instance = int.Parse(dr["instance"].ToString());
            }
            catch { }
            LoadProperty<int>(InstanceProperty, instance);

            LoadProperty<string>(NameProperty, dr["name"].ToString());

            // Marks the loaded object as existing and unchanged, so it is not treated as a pending
            // insert.
            this.MarkOld();

            SubscribeActiveQueryEvent();
        }

        /// <summary>
        /// Constructor for create a new object
        /// </summary>
        internal static AppProgram NewApplicationProgram()
        {
            return new AppProgram();
        }

        private AppProgram()
        {
            MarkAsChild();

            // Subscribe change event when create new object first
            SubscribeActiveQueryEvent();
        }

        /// <summary>
        /// Unlike the other constructors, this one does not call MarkAsChild. ApplicationId and
        /// Instance stay 0, and LoadProperty sets Id and Name without marking them as changed.
        /// </summary>
        private AppProgram(int id, string name)
        {
            LoadProperty<int>(IdProperty, id);
            LoadProperty<string>(NameProperty, name);
            SubscribeActiveQueryEvent();
        }

        public static AppProgram NewApplicationProgram(int id, string name)
        {
            return new AppProgram(id, name);
        }

        protected override void Dispose(bool disposing)
        {
            UnsubscribeActiveQueryEvent();

            base.Dispose(disposing);
        }


        private DataTable _program;

        private void SubscribeActiveQueryEvent()
        {
            if (AnalyzerContext.Analyzer != null && AnalyzerContext.Analyzer.Connection != null)
            {
                _program = AnalyzerContext.Analyzer.Connection.program;
                _program.ColumnChanged += new DataColumnChangeEventHandler(program_ColumnChanged);
            }
        }
        private void UnsubscribeActiveQueryEvent()
        {
            if (_program != null)
            {
                _program.ColumnChanged -= new DataColumnChangeEventHandler(program_ColumnChanged);
                _program = null;
            }
        }

        /// <summary>
        /// Rows with any null key part are ignored. Only a row matching all three parts is handled,
        /// and only its name column is mirrored. For example, a name set to "Inject" on row (2, 5,
        /// 1) updates the object keyed (2, 5, 1) but not the one keyed (2, 5, 0). DBNull becomes
        /// "Unnamed".
        /// </summary>
        private void program_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Row.IsNull("appcontext") || e.Row.IsNull("id") || e.Row.IsNull("instance"))
                return;

            if ((int)e.Row["appcontext"] != this.ApplicationId || (int)e.Row["id"] != this.Id || (int)e.Row["instance"] != this.Instance)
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
