/*
 * Models an analyzer reached over an RtrdbConnection and offers static lookups on it. The Analyzer
 * constructor reads identity fields from the first row of the connection's system_control table.
 * It then subscribes to that table's column changes, so Id, Name, Time and the alarm status follow
 * later updates. Alarm status is derived from the errors, warnings and notes counts in the same
 * row. AnalyzerContext keeps one static Analyzer, which its helpers search by id or reach by
 * walking an object's parent chain. Dispose removes the subscription and disposes the application
 * list if it was loaded.
 */
using System;
using System.Data;
using System.Linq;

using Csla;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    public static class AnalyzerContext
    {
        /// <summary>
        /// Shared static state: every lookup by id returns null until this is assigned.
        /// </summary>
        public static Analyzer Analyzer;
        public static float DefaultDatabaseVesrion = 5.2f;
        public static Common.ObjectSaveInfo ObjectSaveInfo = null;

        /// <summary>
        /// Returns the application with a matching Id, or null if Analyzer is unset or nothing
        /// matches. With duplicate ids the first match in list order wins, and reading
        /// GcApplicationList may load the list on first use.
        /// </summary>
        public static GcApplication GetApplication(int appId)
        {
            GcApplication application = null;
            if (Analyzer != null)
            {
                if (Analyzer.GcApplicationList.Any(p => p.Id == appId))
                {
                    application = Analyzer.GcApplicationList.FirstOrDefault(p => p.Id == appId);
                }
            }
            return application;
        }

        /// <summary>
        /// Walks obj's parent chain for an object whose runtime type is exactly GcApplication.
        /// Returns null when obj is not an IChild or no such parent exists.
        /// </summary>
        public static GcApplication GetParentApplication(object obj)
        {
            GcApplication application = null;
            IChild iChild = obj as IChild;
            if (iChild != null)
            {
                application = iChild.GetAncestor(typeof(GcApplication)) as GcApplication;
            }
            return application;
        }

        /// <summary>
        /// Resolves the application first, so a missing application and a missing method both yield
        /// null.
        /// </summary>
        public static Method GetMethod(int appId, int metId)
        {
            Method method = null;
            GcApplication application = GetApplication(appId);
            if (application != null)
            {
                if (application.MethodList.Any(p => p.Id == metId))
                {
                    method = application.MethodList.FirstOrDefault(p => p.Id == metId);
                }
            }
            return method;
        }

        public static Method GetParentMethod(object obj)
        {
            Method method = null;
            IChild iChild = obj as IChild;
            if (iChild != null)
            {
                method = iChild.GetAncestor(typeof(Method)) as Method;
            }
            return method;
        }

        public static Sequence GetSequence(int appId, int seqId)
        {
            Sequence sequence = null;
            GcApplication application = GetApplication(appId);
            if (application != null)
            {
                if (application.SequenceList.Any(p => p.Id == seqId))
                {
                    sequence = application.SequenceList.FirstOrDefault(p => p.Id == seqId);
                }
            }
            return sequence;
        }

        public static Sequence GetParentSequence(object obj)
        {
            Sequence sequence = null;
            IChild iChild = obj as IChild;
            if (iChild != null)
            {
                sequence = iChild.GetAncestor(typeof(Sequence)) as Sequence;
            }
            return sequence;
        }
    }

    [Serializable]
    public class Analyzer : GcBusinessBase<Analyzer>, CommonUtilities.IAnalyzerRegisterObject
    {
        #region Attributes
        /// <summary>
        /// This backing field is not a registered CSLA property, so its setter raises the change
        /// notification itself.
        /// </summary>
        GcApplication _defaultApplication;

        private static PropertyInfo<int> IdProperty = RegisterProperty(new PropertyInfo<int>("Id"));
        public int Id
        {
            get { return GetProperty(IdProperty); }
            set { SetProperty(IdProperty, value); }
        }

        private static PropertyInfo<string> NameProperty = RegisterProperty(new PropertyInfo<string>("Name", "Name", "Unnamed"));
        public string Name
        {
            get { return GetProperty(NameProperty); }
            set { SetProperty(NameProperty, value); }
        }

        private static PropertyInfo<string> VersionProperty = RegisterProperty(new PropertyInfo<string>("Version"));
        public string Version
        {
            get { return GetProperty(VersionProperty); }
        }

        public float DbVersion { get { return MathEx.RoundToFloat(Version); } }

        private static PropertyInfo<string> RevisionProperty = RegisterProperty(new PropertyInfo<string>("Revision"));
        public string Revision
        {
            get { return GetProperty(RevisionProperty); }
        }

        private static PropertyInfo<string> SerialNumberProperty = RegisterProperty(new PropertyInfo<string>("SerialNumber"));
        public string SerialNumber
        {
            get { return GetProperty(SerialNumberProperty); }
        }

        private static PropertyInfo<DateTime> TimeProperty = RegisterProperty(new PropertyInfo<DateTime>("Time"));
        /// <summary>
        /// UTC time
        /// </summary>
        public DateTime Time
        {
            get { return GetProperty(TimeProperty); }
            set { SetProperty(TimeProperty, value); }
        }

        private static PropertyInfo<Common.AlarmType> AlarmStatusProperty = RegisterProperty(new PropertyInfo<Common.AlarmType>("AlarmStatus"));
        public Common.AlarmType AlarmStatus
        {
            get { return GetProperty(AlarmStatusProperty); }
        }

        private static PropertyInfo<GcApplicationList> GcApplicationListProperty = RegisterProperty(new PropertyInfo<GcApplicationList>("GcApplicationList"));
        /// <summary>
        /// Loaded from this analyzer on the first read, and whenever the field is missing or null.
        /// Later reads return the stored instance.
        /// </summary>
        public GcApplicationList GcApplicationList
        {
            get
            {
                if (!FieldExistsAndIsNotNull(GcApplicationListProperty))
                {
                    LoadProperty<GcApplicationList>(GcApplicationListProperty, GcApplicationList.GetGcApplications(this));
                }
                return GetProperty(GcApplicationListProperty);
            }
        }

        public GcApplication DefaultApplication
        {
            get
            {
                return _defaultApplication;
            }
            set
            {
                // The notification fires only when a different value is assigned; assigning the
                // same one again raises nothing.
                if (_defaultApplication != value)
                {
                    _defaultApplication = value;
                    OnPropertyChanged("DefaultApplication");
                }
            }
        }

        #endregion

        /// <summary>
        /// Turns off IEditableObject on this object and on each application. Reading
        /// GcApplicationList here loads the list if it was not loaded yet.
        /// </summary>
        public void DisableUndo()
        {
            DisableIEditableObject = true;
            foreach (GcApplication app in GcApplicationList)
            {
                app.DisableUndo();
            }
        }

        #region Factory
        /// <summary>
        /// A connection of any other type becomes null through the as cast, and the constructor
        /// then loads no properties.
        /// </summary>
        public static Analyzer GetAnalyzer(object connection)
        {
            RtrdbConnection c = connection as RtrdbConnection;
            return GetAnalyzer(c);
        }

        public int? AnalyzerKey { get; set; }

        void CommonUtilities.IAnalyzerRegisterObject.RemovedFromAnalyzerRegistry()
        {
        }

        [Serializable]
        class IpDbPortPbCriteria
        {
            string _ip;
            int _dbPort;
            bool? _pb;

            public string IP { get { return _ip; } }
            public int DbPort { get { return _dbPort; } }
            public bool? PB{ get { return _pb; } }

            public IpDbPortPbCriteria(string ip, int dbPort, bool? pb)
            {
                _ip = ip;
                _dbPort = dbPort;
                _pb = pb;
            }
        }

        /// <summary>
        /// Connects before constructing, because the constructor loads properties only from a
        /// connected connection. Reconnection dialogs are turned off for this connection.
        /// </summary>
        public static Analyzer GetAnalyzer(string ip, int dbPort,bool? isPbRequired)
        {
            RtrdbConnection conn = new RtrdbConnection(ip, dbPort,isPbRequired);
            conn.ConnectionDlgOnReconnect = false;
            conn.ReconnectionDlgOnReconnect = false;

            conn.Connect();
            return GetAnalyzer(conn);
        }

        public static Analyzer GetAnalyzer(RtrdbConnection connection)
        {
            Analyzer result = new Analyzer(connection);

            return result;
        }

        /// <summary>
        /// Only a connected connection loads properties and subscribes to the table. Otherwise
        /// registered defaults remain, such as Name "Unnamed", and the alarm status stays unset.
        /// </summary>
        Analyzer(RtrdbConnection connection)
        {
            _connection = connection;
            if (_connection != null && _connection.IsConnected)
            {
                System.Data.DataTable t = _connection.system_control;
                // Expects system_control to have at least one row; an empty table throws here.
                DataRow row = t.Rows[0];
                int id = 0;
                // A lid value that does not parse leaves Id at 0 rather than failing construction.
                try
                {
                    id = int.Parse(row["lid"].ToString());
                }
                catch { }
   
                LoadProperty<int>(IdProperty, id);
                LoadProperty<string>(NameProperty, row["name"].ToString());
                LoadProperty<string>(VersionProperty, row["version"].ToString());
                LoadProperty<string>(RevisionProperty, row["revision"].ToString());
                LoadProperty<string>(SerialNumberProperty, row["serial_number"].ToString());
                // down_date must hold a DateTime, or the cast throws.
                LoadProperty<DateTime>(TimeProperty, (DateTime)row["down_date"]);

                // Must run before GetAlarmType, which reads _system_control. Only this
                // subscription sets that field, so in the other order the status would always be
                // None.
                SubscribeActiveQueryEvent();
                LoadProperty<Common.AlarmType>(AlarmStatusProperty, GetAlarmType());
            }
        }
        #endregion

        #region Server Code
        DataTable _system_control;
        RtrdbConnection _connection;
        public RtrdbConnection Connection
        {
            get { return _connection; }
        }
        /// <summary>
        /// Cleanup runs only while a connection is still held, so a second Dispose skips it. The
        /// FieldExistsAndIsNotNull check avoids loading the application list just to dispose it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_connection != null)
            {
                UnsubscribeActiveQueryEvent();
                if (FieldExistsAndIsNotNull(GcApplicationListProperty))
                {
                    GcApplicationList.Dispose();
                }
                _connection = null;
            }

            base.Dispose(disposing);
        }

        private void SubscribeActiveQueryEvent()
        { 
            if (Connection != null)
            {
                // Keeps the table reference so that unsubscribing detaches from the same instance
                // even after the connection is cleared.
                _system_control = Connection.system_control;
                _system_control.ColumnChanged += new DataColumnChangeEventHandler(system_control_ColumnChanged);
            }
        }

        private void UnsubscribeActiveQueryEvent()
        {
            if (_system_control != null)
            {
                // A new delegate instance still removes the handler, because delegates compare
                // equal by target and method.
                _system_control.ColumnChanged -= new DataColumnChangeEventHandler(system_control_ColumnChanged);
                _system_control = null;
            }
        }

        /// <summary>
        /// Updates go through the property setters, so change notifications fire as for any edit.
        /// The proposed lid is cast straight to int here, unlike the parse in the constructor.
        /// </summary>
        void system_control_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            switch (e.Column.ColumnName)
            {
                case "lid":
                    Id = (int)e.ProposedValue;
                    break;
                case "name":
                    Name = (string)e.ProposedValue;
                    break;
                case "down_date":
                    Time = (DateTime)e.ProposedValue;
                    break;
                case "notes":
                case "errors":
                case "warnings":
                    // A change to any of the three counts re-derives the status from all three.
                    SetProperty<Common.AlarmType>(AlarmStatusProperty, GetAlarmType());
                    break;
            }
        }

        /// <summary>
        /// Checks errors first, then warnings, then notes. For example, errors 0, warnings 3 and
        /// notes 5 give Warning; without a subscribed table the result is None. Each column must
        /// hold an int for the casts to succeed.
        /// </summary>
        Common.AlarmType GetAlarmType()
        {
            Common.AlarmType alarmType = Common.AlarmType.None;
            if (_system_control != null)
            {
                if ((int)_system_control.Rows[0]["errors"] > 0)
                {
                    alarmType = Common.AlarmType.Error;
                }
                else if ((int)_system_control.Rows[0]["warnings"] > 0)
                {
                    alarmType = Common.AlarmType.Warning;
                }
                else if ((int)_system_control.Rows[0]["notes"] > 0)
                {
                    alarmType = Common.AlarmType.Notes; 
                }
            }
            return alarmType;
        }

        #endregion

    }

}
