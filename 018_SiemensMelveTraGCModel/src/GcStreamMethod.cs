/*
 * A business object that links one stream to one method inside an application of an analyzer, and
 * holds per-link options: flags for moving, logging and transmitting results, a run limit and a
 * host reference. Instances come from CreateGcStreamMethod, which sets new defaults, or from
 * BuildGcStreamMethod, which loads from a DTO. Both paths set ParentAnalyzer and mark the object
 * as a child. The name and info properties resolve the ids through the analyzer on every read.
 * Insert, update and delete each build an accessor for the analyzer's implementation, give it the
 * analyzer's connection and pass this object as the DTO.
 */
using System;
using Csla;
using System.Reflection;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using System.Linq;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public class GcStreamMethod : GcBusinessBase<GcStreamMethod>, IDtoGcStreamMethod, IHasIdentificationTag
    {
        #region Properties
        
        /// <summary>
        /// Built from the parent application's tag, the fixed type name, the stream id and the
        /// method id. For example, an application tag "A", stream 3 and method 7 give
        /// "A:GcStreamMethod-3-7".
        /// </summary>
        public string IdentificationTag
        {
            get
            {
                return this.ParentApplication.IdentificationTag + ":" + "GcStreamMethod" + "-" + this.StreamId + "-" + this.MethodId;
            }
        }

        private static PropertyInfo<int> applicationIdProperty = RegisterProperty<int>(o => o.ApplicationId);
        public int ApplicationId
        {
            get { return GetProperty<int>(applicationIdProperty); }
            set { SetProperty(applicationIdProperty, value); }
        }
        private static PropertyInfo<int> streamIdProperty = RegisterProperty<int>(o => o.StreamId);
        public int StreamId
        {
            get { return GetProperty<int>(streamIdProperty); }
            set { SetProperty(streamIdProperty, value); }
        }
        private static PropertyInfo<int> methodIdProperty = RegisterProperty<int>(o => o.MethodId);
        public int MethodId
        {
            get { return GetProperty<int>(methodIdProperty); }
            set { SetProperty(methodIdProperty, value); }
        }


        private static PropertyInfo<Nullable<bool>> autoMoveResultProperty = RegisterProperty<Nullable<bool>>(o => o.AutoMoveResult);
        [GcTestProp("0.000", "9.000")]
        public Nullable<bool> AutoMoveResult
        {
            get { return GetProperty<Nullable<bool>>(autoMoveResultProperty); }
            set { SetProperty(autoMoveResultProperty, value); }
        }

        private static PropertyInfo<Nullable<bool>> autoLogResultProperty = RegisterProperty<Nullable<bool>>(o => o.AutoLogResult);
        [GcTestProp("0.000", "9.000")]
        public Nullable<bool> AutoLogResult
        {
            get { return GetProperty<Nullable<bool>>(autoLogResultProperty); }
            set { SetProperty(autoLogResultProperty, value); }
        }

        private static PropertyInfo<Nullable<int>> runMaxBasicProgramProperty = RegisterProperty<Nullable<int>>(o => o.RunMaxBasicProgram);
        public Nullable<int> RunMaxBasicProgram
        {
            get { return GetProperty<Nullable<int>>(runMaxBasicProgramProperty); }
            set { SetProperty(runMaxBasicProgramProperty, value); }
        }

        private static PropertyInfo<Nullable<bool>> autoTransmitResultProperty = RegisterProperty<Nullable<bool>>(o => o.AutoTransmitResult);
        [GcTestProp("0.000", "9.000")]
        public Nullable<bool> AutoTransmitResult
        {
            get { return GetProperty<Nullable<bool>>(autoTransmitResultProperty); }
            set { SetProperty(autoTransmitResultProperty, value); }
        }

        private static PropertyInfo<Nullable<int>> hostReferenceProperty = RegisterProperty<Nullable<int>>(o => o.HostReference);
        public Nullable<int> HostReference
        {
            get { return GetProperty<Nullable<int>>(hostReferenceProperty); }
            set { SetProperty(hostReferenceProperty, value); }
        }
        
        /// <summary>
        /// The state is not stored here; each read asks the analyzer for the state of this
        /// application, stream and method triple.
        /// </summary>
        public GcStreamMethodState State
        {
		    get { return ParentAnalyzer.GetStreamMethodState(this.ApplicationId, this.StreamId, this.MethodId); }
	    }
        
        /// <summary>
        /// True when any sequence of the parent application has an entry with the same stream id
        /// and method id. It stops at the first match and returns false when there is no parent
        /// application.
        /// </summary>
        public bool IsReferenced()
        {
            if (ParentApplication==null)
                return false;

            GcSequenceList sequenceList = ParentApplication.SequenceList;
            foreach (GcSequence seq in sequenceList)
	        {
                GcSequenceEntry entry = seq.SequenceEntryList.FirstOrDefault( p => p.StreamId == this.StreamId && p.MethodId == this.MethodId);
		        if (entry != null)
                    return true;
	        }

            return false;
        }
      
        /// <summary>
        /// Resolves the application from ApplicationId through ParentAnalyzer rather than through
        /// ParentApplication, so the display properties below depend only on the stored id and the
        /// analyzer.
        /// </summary>
        private GcApplication getApplication()
        {
            GcApplication application = this.ParentAnalyzer.GetApplicationById(ApplicationId);
            return application;
        }

        /// <summary>
        /// Formats the name with its id, so an application named "Main" with id 4 gives "Main (4)".
        /// It is empty when the analyzer has no application with this id.
        /// </summary>
        public string ApplicationName
        {
            get 
            {
                GcApplication application = getApplication();

                if (application!=null)
                    return application.Name + " (" + application.Id + ")";

                return string.Empty;
            }
        }

        /// <summary>
        /// Has three outcomes: a known stream gives "Name (5)", an unknown stream in a known
        /// application gives "--- (5)", and an unknown application gives an empty string.
        /// </summary>
        public string StreamName
        {
            get 
            {
                GcApplication application = getApplication();

                if (application != null)
                {
                    GcStream stream = application.StreamList.GetStreamById(StreamId);
                    if (stream != null)
                        return stream.Name + " (" + StreamId + ")";
                    else
                        return "--- (" + StreamId + ")";
                }
                
                return string.Empty;
            }
        }


        public string MethodName
        {
            get
            {
                GcApplication application = getApplication();
                if (application != null)
                    return application.MethodList.GetMethodById(MethodId).Name + " (" + MethodId + ")";
                
                return string.Empty;
            }
        }

        /// <summary>
        /// The getter is null when the application is not found. The setter stores only the
        /// method's Id, so a later read looks the method up again by that id.
        /// </summary>
        public GcMethodInfo MethodInfo
        {
            get
            {
                GcMethodInfo mi = null;
                GcApplication application = getApplication();
                if (application!=null)                
                    mi = application.MethodList.GetMethodById(MethodId);

                return mi;
            }
            set
            {
                this.MethodId = value.Id;
            }
        }

        #endregion;

        #region Factory Methods

        /// <summary>
        /// Routes through the data portal to Child_Fetch, which matches the analyzer and DTO
        /// arguments.
        /// </summary>
        internal static GcStreamMethod BuildGcStreamMethod(GcAnalyzer analyzer, GcStreamMethodList gcStreamMethod, IDtoGcStreamMethod dto)
        {
            return DataPortal.FetchChild<GcStreamMethod>(analyzer, dto);
        }

        /// <summary>
        /// Routes through the data portal to Child_Create, which matches these four arguments.
        /// </summary>
        public static GcStreamMethod CreateGcStreamMethod(GcAnalyzer analyzer, GcStream stream, GcMethodInfo method, GcApplication application)
        {
            return DataPortal.CreateChild<GcStreamMethod>(analyzer, stream, method, application);
        }

        #endregion Factory Methods

        #region Data Access

        /// <summary>
        /// LoadProperty fills values without running the SetProperty path used by the public
        /// setters. Only AutoMoveResult starts as true; the other options start as null.
        /// </summary>
        protected void Child_Create(GcAnalyzer analyzer, GcStream stream, GcMethodInfo method, GcApplication application)
        {
            CS3Trace trc = OBJECT.CS3Trace(this);
            trc.Debug(msg => "Begin");

            this.ParentAnalyzer = analyzer;

            this.MarkAsChild();

            this.LoadProperty(applicationIdProperty, application.Id);
            this.LoadProperty(streamIdProperty, stream.Id);
            this.LoadProperty(methodIdProperty, method.Id);
            this.LoadProperty(autoMoveResultProperty, true);
            this.LoadProperty(autoLogResultProperty, default(Nullable<bool>));
            this.LoadProperty(runMaxBasicProgramProperty, default(Nullable<int>));
            this.LoadProperty(autoTransmitResultProperty, default(Nullable<bool>));
            this.LoadProperty(hostReferenceProperty, default(Nullable<int>));
            
            trc.Debug(msg => "End");
        }

        /// <summary>
        /// Copies every persisted field from the DTO, including the nullable options exactly as
        /// given. ParentAnalyzer must be set here because the data access methods and the lookups
        /// use it later.
        /// </summary>
        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcStreamMethod dto)
        {
            CS3Trace trc = OBJECT.CS3Trace(this);
            trc.Debug(msg => "Begin");

            this.ParentAnalyzer = analyzer;
            this.MarkAsChild();

            this.LoadProperty(applicationIdProperty, dto.ApplicationId);
            this.LoadProperty(streamIdProperty, dto.StreamId);
            this.LoadProperty(methodIdProperty, dto.MethodId);
            this.LoadProperty(autoMoveResultProperty, dto.AutoMoveResult);
            this.LoadProperty(autoLogResultProperty, dto.AutoLogResult);
            this.LoadProperty(runMaxBasicProgramProperty, dto.RunMaxBasicProgram);
            this.LoadProperty(autoTransmitResultProperty, dto.AutoTransmitResult);
            this.LoadProperty(hostReferenceProperty, dto.HostReference);

            trc.Debug(msg => "End");
        }

        /// <summary>
        /// Called for a child that already exists in storage. The accessor implementation is chosen
        /// by the analyzer's Implementation value, and it works on the analyzer's connection.
        /// </summary>
        protected void Child_Update()
        {
            Logging m_log = Logging.GetInstance();
            EH h = new EH(m_log);

            IDtoGcStreamMethodAccessor da = (IDtoGcStreamMethodAccessor)Lookup.CreateObject(typeof(IDtoGcStreamMethodAccessor), this.ParentAnalyzer.Implementation);
            da.SetConnection(this.ParentAnalyzer.GetConnection());
            da.UpdateObject(this);       

            h.Exit();
        }

        /// <summary>
        /// Uses the same accessor and connection setup as Child_Update, but inserts this object as
        /// a new row.
        /// </summary>
        protected void Child_Insert()
        {
            Logging m_log = Logging.GetInstance();
            EH h = new EH(m_log);

            IDtoGcStreamMethodAccessor da = (IDtoGcStreamMethodAccessor)Lookup.CreateObject(typeof(IDtoGcStreamMethodAccessor), this.ParentAnalyzer.Implementation);
            da.SetConnection(this.ParentAnalyzer.GetConnection());
            da.InsertObject(this);

            h.Exit();
        }

        /// <summary>
        /// Uses the same accessor and connection setup, then deletes this object through the
        /// accessor.
        /// </summary>
        protected void Child_DeleteSelf()
        {
            Logging m_log = Logging.GetInstance();
            EH h = new EH(m_log);

            IDtoGcStreamMethodAccessor da = (IDtoGcStreamMethodAccessor)Lookup.CreateObject(typeof(IDtoGcStreamMethodAccessor), this.ParentAnalyzer.Implementation);
            da.SetConnection(this.ParentAnalyzer.GetConnection());
            da.DeleteObject(this);
            
            h.Exit(); 
        }
        
        #endregion  Data Access
    }
}
