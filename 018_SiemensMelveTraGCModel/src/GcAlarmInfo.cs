/*
 * Holds one analyzer alarm as a CSLA read-only child object. Its values are loaded from an
 * IDtoGcAlarmInfo in Child_Fetch and are later overwritten by RefreshData, which switches to the
 * analyzer's UI dispatcher when one exists. ApplicationName, StreamName and AlarmDescription are
 * computed on every read from the application, stream, alarm handler and alarm text tables reached
 * through ParentAnalyzer, so they follow changes in those tables. Acknowledging and clearing go
 * through GcAlarmInfoAcknowledgeCommand. Insert, update and delete go through an accessor created
 * for the analyzer's implementation and bound to its connection.
 */
using Csla;
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using System.Windows.Threading;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// The class implements IDtoGcAlarmInfo itself, so an instance can be passed straight to the
    /// accessors and to the acknowledge command as its own data object.
    /// </summary>
    [Serializable]
    public class GcAlarmInfo : GcBindableReadOnlyBase<GcAlarmInfo>, IDtoGcAlarmInfo, IHasIdentificationTag
    {
        /// <summary>
        /// Joins the parent analyzer's tag with the application id, stream context, alarm code and
        /// post time. For example, analyzer tag "X", ApplicationId 3, StreamContext 2 and AlarmCode
        /// 105 give "X:GcAlarmInfo-3-2-105-" followed by PostTime in the current culture's default
        /// DateTime format.
        /// </summary>
        public string IdentificationTag
        {
            get
            {
                return string.Format("{0}:GcAlarmInfo-{1}-{2}-{3}-{4}", ParentAnalyzer.IdentificationTag, ApplicationId, StreamContext, AlarmCode, PostTime);
            }
        }

        /// <summary>
        /// Looks the name up in the analyzer's application list on each read. Returns an empty
        /// string when there is no parent analyzer or no application has ApplicationId.
        /// </summary>
        public string ApplicationName
        {
            get
            {
                if (ParentAnalyzer == null)
                {
                    return string.Empty;
                }

                string applicationName = string.Empty;

                GcApplicationInfo info = ParentAnalyzer.ApplicationInfoList.GetApplicationInfoById(ApplicationId);
                if (info != null)
                {
                    applicationName = info.Name;
                }

                return applicationName;
            }
        }

        /// <summary>
        /// Without a parent analyzer, returns the raw stream number as text, so StreamContext 2
        /// gives "2". With an analyzer, it searches only the streams of the alarm's own application
        /// for an Id equal to StreamContext. It returns an empty string if the application or the
        /// stream is not found.
        /// </summary>
        public string StreamName
        {
            get
            {
                string streamName = string.Empty;

                if (ParentAnalyzer == null)
                {
                    return StreamContext.ToString();
                }

                GcApplicationInfo information = ParentAnalyzer.ApplicationInfoList.GetApplicationInfoById(ApplicationId);

                if (information != null)
                {
                    GcStreamList streamList = information.Application.StreamList;

                    // If several streams share the id, FirstOrDefault takes the first one.
                    GcStream stream = streamList.FirstOrDefault(p => p.Id == this.StreamContext);

                    if (stream != null)
                    {
                        streamName = stream.Name;
                    }
                }

                return streamName;
            }
        }

        #region Properties

        /// <summary>
        /// CSLA registered property. Values are read with GetProperty and written either by
        /// SetProperty, which raises change notifications, or by LoadProperty, which raises none.
        /// </summary>
        private static PropertyInfo<int> applicationIdProperty = RegisterProperty<int>(typeof(GcAlarmInfo),
                                                                 new PropertyInfo<int>("ApplicationId",
                                                                 "ApplicationId"));
        /// <summary>
        /// Keys every lookup into the analyzer's application list. A value of 0 also skips the
        /// alarm handler lookup in AlarmDescription.
        /// </summary>
        public int ApplicationId
        {
            get { return GetProperty(applicationIdProperty); }
            set { SetProperty(applicationIdProperty, value); }
        }

        private static PropertyInfo<int> streamContextProperty = RegisterProperty<int>(typeof(GcAlarmInfo),
                                                                 new PropertyInfo<int>("StreamContext",
                                                                 "StreamcCntext"));
        /// <summary>
        /// The stream id matched against GcStream.Id in StreamName; it is also the second
        /// CompleteText argument.
        /// </summary>
        public int StreamContext
        {
            get { return GetProperty(streamContextProperty); }
            set { SetProperty(streamContextProperty, value); }
        }

        private static PropertyInfo<int> alarmCodeProperty = RegisterProperty<int>(typeof(GcAlarmInfo),
                                                             new PropertyInfo<int>("AlarmCode",
                                                             "AlarmCode"));
        public int AlarmCode
        {
            get { return GetProperty(alarmCodeProperty); }
            set { SetProperty(alarmCodeProperty, value); }
        }

        /// <summary>
        /// Takes the base text from the application's alarm handler for AlarmCode when one is
        /// found, otherwise from the analyzer's alarm text list. It then passes that text through
        /// CompleteText with nine arguments. Without a parent analyzer it returns just the code as
        /// digits, for example "105".
        /// </summary>
        public string AlarmDescription
        {
            get
            {
                string description = string.Empty;

                int alarmCode = GetProperty(alarmCodeProperty);

                GcAlarmHandler handler = null;

                // Alarms with ApplicationId 0 never reach the handler lookup, so they always use
                // the analyzer-wide text list.
                if (ParentAnalyzer != null && ApplicationId != 0)
                {
                    GcApplicationInfo information = ParentAnalyzer.ApplicationInfoList.GetApplicationInfoById(ApplicationId);
                    if (information != null)
                    {
                        handler = information.Application.AlarmHandlerList.GetById(this.AlarmCode);
                    }
                }

                GcTextAlarmValueList alarmTexts = null;
                if (ParentAnalyzer != null)
                {
                    alarmTexts = ParentAnalyzer.AlarmText;
                    if (handler != null)
                    {
                        description = handler.Text;
                    }
                    else
                    {
                        description = alarmTexts.GetText(alarmCode);
                    }
                    // The argument order is fixed: position 0 is the application id, 1 is the
                    // stream context, and 2 through 8 are Param3 to Param9, any of which may be
                    // null after GetParam.
                    description = alarmTexts.CompleteText(description, new string[] { ApplicationId.ToString(), StreamContext.ToString(), GetProperty(param3Property), GetProperty(param4Property), GetProperty(param5Property), GetProperty(param6Property), GetProperty(param7Property), GetProperty(param8Property), GetProperty(param9Property) });
                }
                else
                {
                    description = alarmCode.ToString();
                }

                return description;
            }
        }

        /// <summary>
        /// This property and RecommendedAction look up by AlarmCode alone in the analyzer's text
        /// list and ignore the application. Both return an empty string when there is no parent
        /// analyzer.
        /// </summary>
        public string AlarmDescriptionEx
        {
            get
            {
                if (ParentAnalyzer == null)
                {
                    return string.Empty;
                }

                GcTextAlarmValueList alarmTexts = ParentAnalyzer.AlarmText;
                return alarmTexts.GetDescription(AlarmCode);
            }
        }

        public string RecommendedAction
        {
            get
            {
                if (ParentAnalyzer == null)
                {
                    return string.Empty;
                }

                GcTextAlarmValueList alarmTexts = ParentAnalyzer.AlarmText;
                return alarmTexts.GetRecommendedAction(AlarmCode);
            }
        }

        /// <summary>
        /// PostTime, LatestPostTime and CheckTime have no public setters. Within this class they
        /// change only in Child_Fetch and RefreshDataImpl.
        /// </summary>
        private static PropertyInfo<DateTime> postTimeProperty = RegisterProperty<DateTime>(typeof(GcAlarmInfo),
                                                                 new PropertyInfo<DateTime>("PostTime",
                                                                 "PostTime"));
        public DateTime PostTime
        {
            get { return GetProperty(postTimeProperty); }
        }

        private static PropertyInfo<DateTime?> latestPostTimeProperty = RegisterProperty<DateTime?>(typeof(GcAlarmInfo),
                                                                 new PropertyInfo<DateTime?>("LatestPostTime",
                                                                 "LatestPostTime"));
        public DateTime? LatestPostTime
        {
            get { return GetProperty(latestPostTimeProperty); }
        }



        private static PropertyInfo<GcAlarmType> alarmTypeProperty = RegisterProperty<GcAlarmType>(typeof(GcAlarmInfo),
                                                                 new PropertyInfo<GcAlarmType>("AlarmType",
                                                                 "AlarmType"));
        public GcAlarmType AlarmType
        {
            get { return GetProperty(alarmTypeProperty); }
            set { SetProperty(alarmTypeProperty, value); }
        }

        private static PropertyInfo<String> userIdProperty = RegisterProperty<String>(typeof(GcAlarmInfo), new PropertyInfo<string>("UserId", "UserId"));
        public string UserId
        {
            get { return GetProperty(userIdProperty); }
            set { SetProperty(userIdProperty, value); }
        }

        private static PropertyInfo<double?> cycleTimeProperty = RegisterProperty<double?>(typeof(GcAlarmInfo), new PropertyInfo<double?>("CycleTime", "CycleTime"));
        public double? CycleTime
        {
            get { return GetProperty(cycleTimeProperty); }
            set { SetProperty(cycleTimeProperty, value); }
        }

        /// <summary>
        /// The setter discards its value. The flag shown here comes only from a data object copied
        /// in by Child_Fetch or RefreshDataImpl.
        /// </summary>
        private static PropertyInfo<bool> acknowledgedProperty = RegisterProperty<bool>(typeof(GcAlarmInfo), new PropertyInfo<bool>("Acknowledged", "Acknowledged"));
        public bool Acknowledged
        {
            get
            {
                return GetProperty(acknowledgedProperty);
            }
            set
            {
                //// never set
            }
        }

        /// <summary>
        /// Sends this alarm alone to the acknowledge command with clearAlarm and all both false.
        /// Nothing is sent when the local flag already reads acknowledged. The local flag is not
        /// changed here.
        /// </summary>
        public void AcknowledgeAlarm()
        {
            List<IDtoGcAlarmInfo> alarmInfolist = new List<IDtoGcAlarmInfo>();
            alarmInfolist.Add(this);
            if (Acknowledged == false)
                GcAlarmInfoAcknowledgeCommand.Execute(alarmInfolist, false, false);

        }

        /// <summary>
        /// Unlike AcknowledgeAlarm, this always sends the command, with clearAlarm true and all
        /// false, whatever Acknowledged currently holds.
        /// </summary>
        public void ClearAlarm()
        {
            GcAlarmInfoAcknowledgeCommand.Execute(new List<IDtoGcAlarmInfo>() { this }, true, false);
        }

        private static PropertyInfo<int?> statusProperty = RegisterProperty<int?>(typeof(GcAlarmInfo), new PropertyInfo<int?>("Status", "Status"));
        public int? Status
        {
            get { return GetProperty(statusProperty); }
            set { SetProperty(statusProperty, value); }
        }

        private static PropertyInfo<int?> alarmCountProperty = RegisterProperty<int?>(typeof(GcAlarmInfo), new PropertyInfo<int?>("AlarmCount", "AlarmCount"));
        public int? AlarmCount
        {
            get { return GetProperty(alarmCountProperty); }
            set { SetProperty(alarmCountProperty, value); }
        }

        private static PropertyInfo<int?> applicationReferenceProperty = RegisterProperty<int?>(typeof(GcAlarmInfo), new PropertyInfo<int?>("ApplicationReference", "ApplicationReference"));
        public int? ApplicationReference
        {
            get { return GetProperty(applicationReferenceProperty); }
            set { SetProperty(applicationReferenceProperty, value); }
        }

        private static PropertyInfo<int?> streamApplicationProperty = RegisterProperty<int?>(typeof(GcAlarmInfo), new PropertyInfo<int?>("StreamApplication", "StreamApplication"));
        public int? StreamApplication
        {
            get { return GetProperty(streamApplicationProperty); }
            set { SetProperty(streamApplicationProperty, value); }
        }

        private static PropertyInfo<int?> streamReferenceProperty = RegisterProperty<int?>(typeof(GcAlarmInfo), new PropertyInfo<int?>("StreamReference", "StreamReference"));
        public int? StreamReference
        {
            get { return GetProperty(streamReferenceProperty); }
            set { SetProperty(streamReferenceProperty, value); }
        }

        private static PropertyInfo<DateTime?> checkTimeProperty = RegisterProperty<DateTime?>(typeof(GcAlarmInfo), new PropertyInfo<DateTime?>("CheckTime", "CheckTime"));
        public DateTime? CheckTime
        {
            get { return GetProperty(checkTimeProperty); }
        }

        /// <summary>
        /// Param3 to Param9 are the optional texts passed to CompleteText. Empty strings from the
        /// data object are stored as null.
        /// </summary>
        private static PropertyInfo<string> param3Property = RegisterProperty<string>(typeof(GcAlarmInfo), new PropertyInfo<string>("Param3", "Param3"));
        public string Param3
        {
            get { return GetProperty(param3Property); }
            set { SetProperty(param3Property, value); }
        }

        private static PropertyInfo<string> param4Property = RegisterProperty<string>(typeof(GcAlarmInfo), new PropertyInfo<string>("Param4", "Param4"));
        public string Param4
        {
            get { return GetProperty(param4Property); }
            set { SetProperty(param4Property, value); }
        }

        private static PropertyInfo<string> param5Property = RegisterProperty<string>(typeof(GcAlarmInfo), new PropertyInfo<string>("Param5", "Param5"));
        public string Param5
        {
            get { return GetProperty(param5Property); }
            set { SetProperty(param5Property, value); }
        }

        private static PropertyInfo<string> param6Property = RegisterProperty<string>(typeof(GcAlarmInfo), new PropertyInfo<string>("Param6", "Param6"));
        public string Param6
        {
            get { return GetProperty(param6Property); }
            set { SetProperty(param6Property, value); }
        }

        private static PropertyInfo<string> param7Property = RegisterProperty<string>(typeof(GcAlarmInfo), new PropertyInfo<string>("Param7", "Param7"));
        public string Param7
        {
            get { return GetProperty(param7Property); }
            set { SetProperty(param7Property, value); }
        }

        private static PropertyInfo<string> param8Property = RegisterProperty<string>(typeof(GcAlarmInfo), new PropertyInfo<string>("Param8", "Param8"));
        public string Param8
        {
            get { return GetProperty(param8Property); }
            set { SetProperty(param8Property, value); }
        }

        private static PropertyInfo<string> param9Property = RegisterProperty<string>(typeof(GcAlarmInfo), new PropertyInfo<string>("Param9", "Param9"));
        public string Param9
        {
            get { return GetProperty(param9Property); }
            set { SetProperty(param9Property, value); }
        }

        #endregion

        public DtoGcAlarmInfoId GetId()
        {
            DtoGcAlarmInfoId id = new DtoGcAlarmInfoId(this);
            return id;
        }

        /// <summary>
        /// The private constructor forces creation through GetGcAlarmInfo and the CSLA data portal.
        /// </summary>
        private GcAlarmInfo()
        { }

        /// <summary>
        /// Runs Child_Fetch through the CSLA child data portal with the same three arguments.
        /// Child_Fetch does not store analyzer or parent, so ParentObject stays null until it is
        /// assigned. Until then the computed properties take their no-analyzer branches.
        /// </summary>
        public static GcAlarmInfo GetGcAlarmInfo(GcAnalyzer analyzer, GcAlarmInfoList parent, IDtoGcAlarmInfo data)
        {
            return DataPortal.FetchChild<GcAlarmInfo>(analyzer, parent, data);
        }

        /// <summary>
        /// Copies each field with LoadProperty, so fetching raises no change notifications; Param3
        /// to Param9 pass through GetParam first. ApplicationReference, StreamApplication and
        /// StreamReference are not among the copied fields.
        /// </summary>
        protected void Child_Fetch(GcAnalyzer analyzer, GcAlarmInfoList parent, IDtoGcAlarmInfo dto)
        {
            Logging log = Logging.GetInstance();
            EH eh = new EH(log);

            eh.Check_NotNull(dto, "dto was null");

            this.LoadProperty(applicationIdProperty, dto.ApplicationId);
            this.LoadProperty(streamContextProperty, dto.StreamContext);
            this.LoadProperty(alarmCodeProperty, dto.AlarmCode);
            this.LoadProperty(alarmTypeProperty, dto.AlarmType);
            this.LoadProperty(userIdProperty, dto.UserId);
            this.LoadProperty(cycleTimeProperty, dto.CycleTime);
            this.LoadProperty(acknowledgedProperty, dto.Acknowledged);
            this.LoadProperty(statusProperty, dto.Status);
            this.LoadProperty(alarmCountProperty, dto.AlarmCount);
            this.LoadProperty(param3Property, GetParam(dto.Param3));
            this.LoadProperty(param4Property, GetParam(dto.Param4));
            this.LoadProperty(param5Property, GetParam(dto.Param5));
            this.LoadProperty(param6Property, GetParam(dto.Param6));
            this.LoadProperty(param7Property, GetParam(dto.Param7));
            this.LoadProperty(param8Property, GetParam(dto.Param8));
            this.LoadProperty(param9Property, GetParam(dto.Param9));
            this.LoadProperty(postTimeProperty, dto.PostTime);
            this.LoadProperty(latestPostTimeProperty, dto.LatestPostTime);
            this.LoadProperty(checkTimeProperty, dto.CheckTime);

            eh.Exit();
        }

        /// <summary>
        /// Insert, update and delete each create a new accessor for the parent analyzer's
        /// Implementation and bind it to the analyzer's connection before passing this object. Each
        /// dereferences ParentAnalyzer directly, so all three rely on it being set.
        /// </summary>
        protected void Child_Insert()
        {
            IDtoGcAlarmInfoAccessor accessor = (IDtoGcAlarmInfoAccessor)Lookup.CreateObject(typeof(IDtoGcAlarmInfoAccessor), ParentAnalyzer.Implementation);
            accessor.SetConnection(ParentAnalyzer.GetConnection());
            accessor.InsertObject(this);
        }

        protected void Child_Update()
        {
            IDtoGcAlarmInfoAccessor accessor = (IDtoGcAlarmInfoAccessor)Lookup.CreateObject(typeof(IDtoGcAlarmInfoAccessor), ParentAnalyzer.Implementation);
            accessor.SetConnection(ParentAnalyzer.GetConnection());
            accessor.UpdateObject(this);
        }

        protected void Child_DeleteSelf()
        {
            IDtoGcAlarmInfoAccessor accessor = (IDtoGcAlarmInfoAccessor)Lookup.CreateObject(typeof(IDtoGcAlarmInfoAccessor), ParentAnalyzer.Implementation);
            accessor.SetConnection(ParentAnalyzer.GetConnection());
            accessor.DeleteObject(this);
        }

        delegate void RefreshDataDelegate(IDtoGcAlarmInfo dto);
        /// <summary>
        /// Applies a newer data object to this alarm. When the analyzer has a UI dispatcher, the
        /// update runs synchronously on it through Invoke, so change notifications reach bound
        /// views on their own thread. Otherwise the update runs on the calling thread.
        /// </summary>
        internal void RefreshData(IDtoGcAlarmInfo dto)
        {
            RefreshDataDelegate del = new RefreshDataDelegate(RefreshDataImpl);

            if (ParentAnalyzer != null && ParentAnalyzer.UiDispatcher != null)
            {
                ParentAnalyzer.UiDispatcher.Invoke(DispatcherPriority.Normal, del, dto);
            }
            else
            {
                this.RefreshDataImpl(dto);
            }
        }

        /// <summary>
        /// Uses SetProperty rather than LoadProperty, so only fields whose value actually differs
        /// raise PropertyChanging and PropertyChanged.
        /// </summary>
        private void RefreshDataImpl(IDtoGcAlarmInfo dto)
        {
            // This method may refresh data with no changes/modifications
            this.SetProperty(applicationIdProperty, dto.ApplicationId);
            this.SetProperty(streamContextProperty, dto.StreamContext);
            this.SetProperty(alarmCodeProperty, dto.AlarmCode);
            this.SetProperty(alarmTypeProperty, dto.AlarmType);
            this.SetProperty(userIdProperty, dto.UserId);
            this.SetProperty(cycleTimeProperty, dto.CycleTime);
            this.SetProperty(acknowledgedProperty, dto.Acknowledged);
            this.SetProperty(statusProperty, dto.Status);
            this.SetProperty(alarmCountProperty, dto.AlarmCount);
            this.SetProperty(param3Property, GetParam(dto.Param3));
            this.SetProperty(param4Property, GetParam(dto.Param4));
            this.SetProperty(param5Property, GetParam(dto.Param5));
            this.SetProperty(param6Property, GetParam(dto.Param6));
            this.SetProperty(param7Property, GetParam(dto.Param7));
            this.SetProperty(param8Property, GetParam(dto.Param8));
            this.SetProperty(param9Property, GetParam(dto.Param9));
            this.SetProperty(postTimeProperty, dto.PostTime);
            this.SetProperty(latestPostTimeProperty, dto.LatestPostTime);
            this.SetProperty(checkTimeProperty, dto.CheckTime);
        }

        /// <summary>
        /// Turns an empty string into null and returns null or any non-empty string unchanged. For
        /// example, "" gives null, "7" stays "7", and a single space is kept.
        /// </summary>
        private string GetParam(string param)
        {
            if (param != null)
            {
                if (param.Length == 0)
                    return null;
            }
            return param;
        }
    }
}
