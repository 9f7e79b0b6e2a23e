/*
 * Alarm handler child object that belongs to one application of an analyzer and stores its values
 * in registered CSLA properties. Instances come only through the factory methods:
 * BuildGcAlarmHandler reaches Child_Fetch, which loads from a DTO, and CreateAlarmHandler reaches
 * Child_Create, which sets defaults. Program and DigitalOutput are not stored; each read resolves
 * them from the stored ids through the parent analyzer or application. Inserts, updates and
 * deletes use an accessor chosen by the analyzer's Implementation and bound to its connection.
 * Deletion is split: Child_DeleteSelf queues the object with the analyzer and clears its output
 * link, and DoDelete removes the row.
 */
using System;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{

    [Serializable()]
    public class GcAlarmHandler : GcBusinessBase<GcAlarmHandler>, IDtoGcAlarmHandler, IDeferredDeletion, IHasIdentificationTag
    {
        #region Business Methods
        public string IdentificationTag
        {
            get
            {
                // With an application tag "A" and alarm code 7 this yields "A:GcAlarmHandler-7";
                // it reads ParentApplication directly, so it needs a parent application.
                return string.Format("{0}:GcAlarmHandler-{1}", ParentApplication.IdentificationTag, AlarmCode);
            }
        }
        
        public int ApplicationId
        {
            get
            {
                // The id is not stored on the handler but read from the parent application each
                // time.
                return ParentApplication.Id;
            }
        }

        public int AlarmCode
        {
            get
            {
                return GetProperty(alarmCodeProperty);
            }
            set
            {
                SetProperty(alarmCodeProperty, value);
            }
        }

        [GcTestProp("0.000", "9.000")]
        public bool? IsEnabled
        {
            get { return GetProperty(isEnabledProperty); }
            set { SetProperty(isEnabledProperty, value); }
        }

        [GcTestProp("0.000", "9.000")]
        public string Text
        {
            get { return GetProperty(textProperty); }
            set { SetProperty(textProperty, value); }
        }

        public int? ProgramId
        {
            get { return GetProperty(programIdProperty); }
            // Program is derived from ProgramId, so a change notification is raised for it as
            // well, letting bindings on Program refresh.
            set { SetProperty(programIdProperty, value); OnPropertyChanged("Program"); }
        }

        public GcProgram Program
        {
            get 
            { 
                // Evaluated on every read; it is null when ProgramId is null, when there is no
                // parent application, or when nothing matches.
                return FindProgram(ProgramId); 
            }
        }

        public AlarmHandlerDigitalOutputMode DigitalOutputMode
        {
            get { return GetProperty(digitalOutputModeProperty); }
            set { SetProperty(digitalOutputModeProperty, value); }
        }

        public int? DigitalOutputId
        {
            get { return GetProperty(digitalOutputIdProperty); }
            // DigitalOutput is derived from this id, so its change notification is raised here
            // too.
            set { SetProperty(digitalOutputIdProperty, value); OnPropertyChanged("DigitalOutput"); }
        }

        public GcDigitalOutput DigitalOutput
        {
            get 
            {
                return FindDigitalOutput(DigitalOutputId);
            }
        }

        public StreamConnectionMode ConnectedWithStream
        {
            get { return GetProperty(connectedWithStreamProperty); }
            set { SetProperty(connectedWithStreamProperty, value); }
        }

        #endregion  //Business Methods

        #region Object Factory Methods

        internal static GcAlarmHandler BuildGcAlarmHandler(GcAnalyzer analyzer, GcApplication application, IDtoGcAlarmHandler data)
        {
            // DataPortal.FetchChild routes these three arguments to Child_Fetch.
            return DataPortal.FetchChild<GcAlarmHandler>(analyzer, application, data);
        }

        internal static GcAlarmHandler CreateAlarmHandler(GcAnalyzer analyzer, GcApplication application)
        {
            // DataPortal.CreateChild routes these arguments to Child_Create.
            return DataPortal.CreateChild<GcAlarmHandler>(analyzer, application);
        }

        #endregion  //Object Factory Methods

        #region Database Interaction

        /// <summary>
        /// Private so that instances are made only by DataPortal through reflection.
        /// </summary>
        private GcAlarmHandler() 
        { /* require use of factory methods, used reflection */ }

        protected void Child_Fetch(GcAnalyzer analyzer, GcApplication application, IDtoGcAlarmHandler dto)
        {
            var log = Logging.GetInstance();
            EH eh = new EH(log);

            // A null DTO is rejected here before any property is loaded.
            eh.Check_NotNull(dto, "dto was null");

            ParentAnalyzer = analyzer;

            // Marks the object as a child, so CSLA saves it through its parent rather than on its
            // own.
            MarkAsChild();

            // LoadProperty sets values without running business rules or marking the object dirty,
            // so a freshly fetched handler starts clean.
            LoadProperty(alarmCodeProperty, dto.AlarmCode);
            LoadProperty(textProperty, dto.Text);
            LoadProperty(digitalOutputModeProperty, dto.DigitalOutputMode);
            LoadProperty(isEnabledProperty, dto.IsEnabled);
            LoadProperty(digitalOutputIdProperty, dto.DigitalOutputId);
            LoadProperty(programIdProperty, dto.ProgramId);
            LoadProperty(connectedWithStreamProperty, dto.ConnectedWithStream);

            eh.Exit();
        }

        GcProgram FindProgram(int? progId)
        {
            if(!progId.HasValue)
            {
                return null;
            }
            GcProgram retVal = null;
            if (ParentApplication != null)
            {
                var list = ParentAnalyzer.ProgramList;
                // The program list is searched by both application id and program id, so only a
                // program of this handler's application matches.
                retVal = list.FirstOrDefault(p => p.ApplicationId == this.ParentApplication.Id && p.Id == progId);
            }

            return retVal;
        }

        private GcDigitalOutput FindDigitalOutput(int? id)
        {
            if (!id.HasValue)
            {
                return null;
            }
            if (ParentApplication == null)
            {
                return null;
            }
            // Looks the output up in the parent application's hardware, not the analyzer-wide
            // hardware.
            return ParentApplication.ApplicationHardware.DigitalOutputList.GetById(id.Value);
        }

        protected void Child_Create(GcAnalyzer analyzer, GcApplication application)
        {
            var log = Logging.GetInstance();
            EH eh = new EH(log);

            ParentAnalyzer = analyzer;
            // Unlike Child_Fetch, this path assigns both parents.
            ParentApplication = application;

            // New handlers start with alarm code 0, so two unsaved new handlers in one application
            // fail the duplicate-code rule until one is changed.
            LoadProperty(alarmCodeProperty, 0);
            LoadProperty(textProperty, String.Empty);
            LoadProperty(digitalOutputModeProperty, AlarmHandlerDigitalOutputMode.Default);
            LoadProperty(isEnabledProperty, false);

            eh.Exit();

        }

        protected void Child_Insert()
        {
            var log = Logging.GetInstance();
            EH eh = new EH(log);

            // The handler itself is passed as the DTO, which works because it implements
            // IDtoGcAlarmHandler; the connection must be set before the insert.
            IDtoGcAlarmHandlerAccessor accessor = (IDtoGcAlarmHandlerAccessor)Lookup.CreateObject(typeof(IDtoGcAlarmHandlerAccessor), ParentAnalyzer.Implementation);
            accessor.SetConnection(ParentAnalyzer.GetConnection());

            accessor.InsertObject(this);

            eh.Exit();
        }

        protected void Child_Update()
        {
            var log = Logging.GetInstance();
            EH eh = new EH(log);

            {
                IDtoGcAlarmHandlerAccessor accessor = (IDtoGcAlarmHandlerAccessor)Lookup.CreateObject(typeof(IDtoGcAlarmHandlerAccessor), ParentAnalyzer.Implementation);
                accessor.SetConnection(ParentAnalyzer.GetConnection());

                accessor.UpdateObject(this);
            }

            eh.Exit();
        }

        protected void Child_DeleteSelf()
        {
            // The row is not removed here: the object is queued with the analyzer for deferred
            // deletion.
            ParentAnalyzer.AddForDeferredDeletion(this);

            //Set the digital output id to null ! This will trigger a notification event that the dependend digital output user must refresh as well
            DigitalOutputId = null;
            
            IDtoGcAlarmHandlerAccessor accessor = (IDtoGcAlarmHandlerAccessor)Lookup.CreateObject(typeof(IDtoGcAlarmHandlerAccessor), ParentAnalyzer.Implementation);
            accessor.SetConnection(ParentAnalyzer.GetConnection());
            // Writes the cleared DigitalOutputId to storage so the stored row no longer points at
            // the output before the deferred delete runs.
            accessor.UpdateObject(this);
        }

        public void DoDelete()
        {
            var log = Logging.GetInstance();
            EH eh = new EH(log);

            IDtoGcAlarmHandlerAccessor accessor = (IDtoGcAlarmHandlerAccessor)Lookup.CreateObject(typeof(IDtoGcAlarmHandlerAccessor), ParentAnalyzer.Implementation);
            accessor.SetConnection(ParentAnalyzer.GetConnection());
            // Performs the actual row removal that Child_DeleteSelf put off.
            accessor.DeleteObject(this);
            eh.Exit();
        }

        public int DeleteOrder
        {
            // The same value, 50, is returned for every instance.
            get { return 50; }
        }

        #endregion  //Database Interaction

        #region Csla Business Rules

        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            // Tying the rule to alarmCodeProperty makes it run whenever AlarmCode changes.
            ValidationRules.AddRule<GcAlarmHandler>(CheckIdIsDistinct, new Csla.Validation.RuleArgs(alarmCodeProperty));
        }

        private static bool CheckIdIsDistinct(GcAlarmHandler obj, Csla.Validation.RuleArgs args)
        {
            if (obj.ParentAnalyzer != null)
            {
                if (obj.ParentApplication.AlarmHandlerList != null)
                {
                    args.Description = "Duplicate id error";
                    // The handler counts itself, so one match is valid; with codes 3, 5, 3 in the
                    // list each handler with code 3 counts 2 and fails with "Duplicate id error".
                    return obj.ParentApplication.AlarmHandlerList.Count(x => x.AlarmCode == obj.AlarmCode) <= 1;
                }
            }
            // Without a parent analyzer or a handler list the code is treated as valid.
            return true;
        }

        #endregion  //Csla Business Rules

        #region Properties And Members

        /// <summary>
        /// Static registrations that hold the backing fields for all stored properties; the
        /// GetProperty, SetProperty and LoadProperty calls above go through them.
        /// </summary>
        private static PropertyInfo<int> alarmCodeProperty = RegisterProperty<int>(typeof(GcAlarmHandler), new PropertyInfo<int>("AlarmCode", "AlarmCode"));
        private static PropertyInfo<System.Nullable<bool>> isEnabledProperty = RegisterProperty<System.Nullable<bool>>(typeof(GcAlarmHandler), new PropertyInfo<System.Nullable<bool>>("IsEnabled", "IsEnabled"));
        private static PropertyInfo<string> textProperty = RegisterProperty<string>(typeof(GcAlarmHandler), new PropertyInfo<string>("Text", "Text"));
        /// <summary>
        /// Registered through a lambda on the property instead of explicit name strings.
        /// </summary>
        private static PropertyInfo<System.Nullable<int>> programIdProperty = RegisterProperty<System.Nullable<int>>(p => (object)p.ProgramId);
        private static PropertyInfo<AlarmHandlerDigitalOutputMode> digitalOutputModeProperty = RegisterProperty<AlarmHandlerDigitalOutputMode>(typeof(GcAlarmHandler), new PropertyInfo<AlarmHandlerDigitalOutputMode>("DigitalOutputMode", "DigitalOutputMode"));
        private static PropertyInfo<System.Nullable<int>> digitalOutputIdProperty = RegisterProperty<System.Nullable<int>>(p => (object)p.DigitalOutputId);
        private static PropertyInfo<StreamConnectionMode> connectedWithStreamProperty = RegisterProperty<StreamConnectionMode>(typeof(GcAlarmHandler), new PropertyInfo<StreamConnectionMode>("ConnectedWithStream", "ConnectedWithStream"));


        #endregion  //Properties And Members
    }
}
