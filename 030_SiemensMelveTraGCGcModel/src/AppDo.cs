/*
 * Represents one digital output of an application as a CSLA child object, built either empty or
 * from a row of the connection's appdo table. After loading, each instance subscribes to that
 * shared table's ColumnChanged event and copies name edits for its own application_id and id into
 * Name, so the subscription has to follow the key load. WriteConfig writes the object as a tagged
 * binary record, and Bin2Xml turns that record into a ConfigValve element. Dispose must run to
 * detach the handler from the shared table.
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
    /// Application Digital Out Class
    /// </summary>
    [Serializable]
    public class AppDo : GcBusinessBase<AppDo>
    {
        /// <summary>
        /// ApplicationId and Id are filled through LoadProperty in the row constructor. Together
        /// they form the key that the ColumnChanged handler matches rows against.
        /// </summary>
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
        /// Name has a private setter. Apart from the row load, it changes only when the shared
        /// table reports a name edit for this object's key, and that write goes through
        /// SetProperty.
        /// </summary>
        private static PropertyInfo<string> NameProperty = RegisterProperty<string>(new PropertyInfo<string>("Name"));
        public string Name
        {
            get { return GetProperty(NameProperty); }
            private set { SetProperty(NameProperty, value); }
        }

        /// <summary>
        /// Plain field, not a registered property. It is parsed from the ezid column, keeps 0 when
        /// that column is missing or not numeric, and WriteConfig writes it as text.
        /// </summary>
        private int EzId;

        /// <summary>
        /// Record layout: an int object type, the header string, a uint version of 1, then Name and
        /// EzId as strings. Bin2Xml reads everything after the type integer in the same order, so
        /// the two methods must change together.
        /// </summary>
        internal void WriteConfig(BinaryWriter bw)
        {
            // ---------------------
            // 1	San536 Valve
            // ---------------------

            // write object type
            bw.Write((int)Common.MethodDataType.DigitalOutputEvent);

            // write object header
            EZChromBinaryUtilities.WriteString(bw, "[CConfigValve]");

            // write object version
            uint ver = 0x00000001;
            bw.Write(ver);

            // Write object data
            EZChromBinaryUtilities.WriteString(bw, Name);
            EZChromBinaryUtilities.WriteString(bw, EzId.ToString());
        }

        /// <summary>
        /// Expects the reader to sit just after the type integer. The header is read and discarded,
        /// and the version is copied into the element without being checked. Attribute arguments
        /// are evaluated left to right, so Name is read before HardwareID.
        /// </summary>
        internal static void Bin2Xml(BinaryReader br, XElement parent)
        {
            EZChromBinaryUtilities.ReadString(br);
            uint objectVersion = br.ReadUInt32();

            XElement cfgValve = new XElement(
                "ConfigValve",
                new XAttribute("ObjectVersion", objectVersion),
                new XAttribute("Name", EZChromBinaryUtilities.ReadString(br)),
                new XAttribute("HardwareID", EZChromBinaryUtilities.ReadString(br)));

            parent.Add(cfgValve);
        }
        
        internal static AppDo GetApplicationDigitalOutput(System.Data.DataRow dr)
        {
            return new AppDo(dr);
        }

        /// <summary>
        /// Constructor for copy an existed object
        /// </summary>
        /// <param name="dr"></param>
        private AppDo(System.Data.DataRow dr)
        {
            // show this object as child in UI, so can disable some action in UI
            MarkAsChild();

            // Any parse failure, including a missing column or DBNull, is swallowed and leaves -1,
            // so a malformed row still yields an object, with key value -1.
            int appId = -1;
            try
            {
                appId = int.Parse(dr["application_id"].ToString());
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

            LoadProperty<string>(NameProperty, dr["name"].ToString());

            try
            {
                EzId = int.Parse(dr["ezid"].ToString());
            }
            catch { };


            // MarkOld clears the new and dirty state, so a loaded object is not treated as a
            // pending insert.
            this.MarkOld();

            // Subscribing last means the handler already sees the loaded key when the first event
            // arrives.
            SubscribeActiveQueryEvent();

        }

        /// <summary>
        /// Constructor for create a new object
        /// </summary>
        internal static AppDo NewApplicationDigitalOutput()
        {
            return new AppDo();
        }

        /// <summary>
        /// A new object keeps 0 for ApplicationId and Id, so its handler reacts only to a row whose
        /// application_id and id are both 0.
        /// </summary>
        private AppDo()
        {
            MarkAsChild();

            // Subscribe change event when create new object first
            SubscribeActiveQueryEvent();
        }

        /// <summary>
        /// Detaching here matters because the shared DataTable otherwise keeps a reference to this
        /// object through the delegate.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            UnsubscribeActiveQueryEvent();

            base.Dispose(disposing);
        }


        /// <summary>
        /// Remembers the exact table that was subscribed to, so unsubscribing detaches from that
        /// instance even if the connection later exposes another one.
        /// </summary>
        private DataTable _appdo;

        /// <summary>
        /// With no analyzer or no connection, nothing is subscribed and _appdo stays null, which
        /// makes UnsubscribeActiveQueryEvent do nothing.
        /// </summary>
        private void SubscribeActiveQueryEvent()
        {
            if (AnalyzerContext.Analyzer != null && AnalyzerContext.Analyzer.Connection != null)
            {
                _appdo = AnalyzerContext.Analyzer.Connection.appdo;
                _appdo.ColumnChanged += new DataColumnChangeEventHandler(appdo_ColumnChanged);
            }
        }
        private void UnsubscribeActiveQueryEvent()
        {
            if (_appdo != null)
            {
                _appdo.ColumnChanged -= new DataColumnChangeEventHandler(appdo_ColumnChanged);
                _appdo = null;
            }
        }

        /// <summary>
        /// Runs for a column change on any row of the shared table. Rows with a null key are
        /// ignored, only the row whose application_id and id equal this object's key is handled,
        /// and only the name column is mirrored. A DBNull value becomes "Unnamed": if row (3, 7)
        /// has its name set to DBNull, the object with key (3, 7) gets Name "Unnamed".
        /// </summary>
        private void appdo_ColumnChanged(object sender, DataColumnChangeEventArgs e)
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
