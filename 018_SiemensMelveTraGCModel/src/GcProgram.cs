using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Csla;
using Csla.Validation;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;


namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// Encapsulate the Program 
    /// - A program is a unit or block of GenieGC code executed by an instance of an analytic application that accomplishes a defined task associated with a Stream. 
    /// - Multiple programs can be assigned to an application. Each program has unique program ID and gets executed independently.
    /// </summary>
    [Serializable]
    public class GcProgram : GcBusinessBase<GcProgram>, IDtoGcProgram, IHasIdentificationTag
    {
        #region Business Methods

        #region TriggerSchedules

        private static readonly PropertyInfo<List<GcProgramSchedule>> triggerSchedules = RegisterProperty<List<GcProgramSchedule>>(o => o.TriggerSchedules);
        /// <summary>
        /// TriggerSchedules of this program
        /// This property is a no-data-store property and a way for a program instance (this) to relate to FutureExecutionSchedules in the list defined in the analyzer class (ParentAnalyzer). 
        /// They are matched by the Program Id and the Application Id (the program instance is not included for the matching)
        /// </summary>
        public List<GcProgramSchedule> TriggerSchedules
        {
            get
            {
                // Null, not an empty list, signals that the program is not attached to an
                // analyzer; callers must check for it.
                if (this.ParentAnalyzer == null)
                {
                    return null;
                }
                else
                {
                    // list filtered to only the ones relating to the program with the same program id and application id, (ignore instances) 
                    // NOTE that this gives a VERY END RESULT so no programs in the schedules returned will ever be added to an unknown list afterwards.
                    var result = this.ParentAnalyzer.ProgramScheduleList.Where(schedule => schedule.ApplicationId == this.ApplicationId && schedule.ProgramId == this.Id);
                    // ToList makes a snapshot, so schedules added to the analyzer later do not
                    // show up in a list already returned, and changes to the returned list do not
                    // reach the analyzer.
                    return result.ToList();
                }
            }

            // The setter is empty on purpose so the property can be bound or serialized without
            // writing anything; values assigned here are discarded.
            set
            {
                // No store for this property, so do not use LoadProperty or SetProperty (-> error)
            }
        }

        #endregion triggerSchedules

        #region triggerAlarmHandler

        private static readonly PropertyInfo<List<GcAlarmHandler>> triggerAlarmHandler = RegisterProperty<List<GcAlarmHandler>>(o => o.TriggerAlarmHandler);
        /// <summary>
        /// AlarmHandlers of this program
        /// This property is a no-data-store property and a way for a program instance (this) to relate to AlarmHandlers in the applications of the analyzer (ParentAnalyzer). 
        /// They are matched by the Program Id (the program instance is not included for the matching)
        /// </summary>
        public List<GcAlarmHandler> TriggerAlarmHandler
        {
            get
            {
                // Null means no parent analyzer; an attached program with no matching handlers
                // gets an empty list instead.
                if (this.ParentAnalyzer == null)
                {
                    return null;
                }
                else
                {
                    // list filtered to only the ones relating to the program with the same program id, (ignore instances) 
                    List<GcAlarmHandler> result = new List<GcAlarmHandler>();
                    // Handlers are gathered from every application of the analyzer and matched on
                    // program id alone, so handlers from other applications with the same program
                    // id are included too.
                    foreach (GcApplicationInfo appInfo in this.ParentAnalyzer.ApplicationInfoList)
                    {
                       // This assumes each application info has a loaded Application; a null
                       // Application throws here.
                       var appResult = appInfo.Application.AlarmHandlerList.Where(alarmhandler => alarmhandler.ProgramId == this.Id);
                        result.AddRange(appResult);
                    }
                    return result;
                }
            }

            // The setter is empty on purpose; the list is always recomputed from the analyzer's
            // applications.
            set
            {
                // No store for this property, so do not use LoadProperty or SetProperty (-> error)
            }
        }

        #endregion TriggerAlarmHandler

        #region ApplicationId

        private static readonly PropertyInfo<int> applicationIdProperty = RegisterProperty<int>(p => p.ApplicationId);
        /// <summary>
        /// Application ID of this application
        /// </summary>
        public int ApplicationId
        {
            get { return this.GetProperty<int>(GcProgram.applicationIdProperty); }
            set { SetProperty<int>(GcProgram.applicationIdProperty, value); }
        }

        #endregion ApplicationId

        #region ID

        private static readonly PropertyInfo<int> idProperty = RegisterProperty<int>(p => p.Id);
        /// <summary>
        /// ID of Program
        /// </summary>
        public int Id
        {
            get { return this.GetProperty<int>(GcProgram.idProperty); }
            set { SetProperty<int>(GcProgram.idProperty, value); }
        }

        #endregion ID

        #region Instance

        private static readonly PropertyInfo<int> instanceProperty = RegisterProperty<int>(p => p.Instance);
        /// <summary>
        /// Program Instance
        /// </summary>
        public int Instance
        {
            get { return this.GetProperty<int>(GcProgram.instanceProperty); }
            set { SetProperty<int>(GcProgram.instanceProperty, value); }
        }

        #endregion

        #region StreamId

        private static readonly PropertyInfo<string> streamIdProperty = RegisterProperty<string>(p => p.StreamId);
        /// <summary>
        /// Stream ID of Program
        /// </summary>
        public string StreamId
        {
            get { return this.GetProperty<string>(GcProgram.streamIdProperty); }
            set { this.SetProperty<string>(GcProgram.streamIdProperty, value); }
        }

        #endregion StreamId

        #region Name

        private static readonly PropertyInfo<string> nameProperty = RegisterProperty<string>(p => p.Name);
        /// <summary>
        /// Program Name
        /// </summary>
        [GcTestProp("0.000", "9.000")]
        public string Name
        {
            get { return this.GetProperty<string>(GcProgram.nameProperty); }
            set { this.SetProperty<string>(GcProgram.nameProperty, value); }
        }

        #endregion Name

        #region IArgumentList

        private static readonly PropertyInfo<string> iArgumentListProperty = RegisterProperty<string>(p => p.IArgumentList);
        /// <summary>
        /// Input argument list contains the tags that need to be passed as input arguments to the program
        /// </summary>
        public string IArgumentList
        {
            get { return this.GetProperty<string>(GcProgram.iArgumentListProperty); }
            set { this.SetProperty<string>(GcProgram.iArgumentListProperty, value); }
        }

        #endregion IArgumentList

        #region RArgumentList

        private static readonly PropertyInfo<string> rArgumentListProperty = RegisterProperty<string>(p => p.RArgumentList);
        /// <summary>
        /// RArgumentList
        /// </summary>
        public string RArgumentList
        {
            get { return this.GetProperty<string>(GcProgram.rArgumentListProperty); }
            set { this.SetProperty<string>(GcProgram.rArgumentListProperty, value); }
        }

        #endregion RArgumentList

        #region MaxExecutionTime

        private static readonly PropertyInfo<int?> maxExecutionTimeProperty = RegisterProperty<int?>(p => p.MaxExecutionTime);
        /// <summary>
        /// Maximum time for execution of program
        /// </summary>
        [GcTestProp("0.000", "9.000")]
        public int? MaxExecutionTime
        {
            get { return this.GetProperty<int?>(GcProgram.maxExecutionTimeProperty); }
            set { this.SetProperty<int?>(GcProgram.maxExecutionTimeProperty, value); }
        }

        #endregion MaxExecutionTime

        #region Enable

        private static readonly PropertyInfo<bool?> enableProperty = RegisterProperty<bool?>(p => p.Enable);
        /// <summary>
        /// Enable
        /// </summary>
        [GcTestProp("0.000", "9.000")]
        public bool? Enable
        {
            get { return this.GetProperty<bool?>(GcProgram.enableProperty); }
            set { this.SetProperty<bool?>(GcProgram.enableProperty, value); }
        }

        #endregion Enable

        #region ProgramFunction

        private static readonly PropertyInfo<string> programFunctionProperty = RegisterProperty<string>(p => p.ProgramFunction);
        /// <summary>
        /// ProgramFunction
        /// </summary>
        public string ProgramFunction
        {
            get { return this.GetProperty<string>(GcProgram.programFunctionProperty); }
            set { this.SetProperty<string>(GcProgram.programFunctionProperty, value); }
        }

        #endregion ProgramFunction

        #region DbFunction

        private static readonly PropertyInfo<ProgramDbFunctionType> dbFunctionProperty = RegisterProperty<ProgramDbFunctionType>(p => p.DbFunction);
        /// <summary>
        /// DbFunction
        /// </summary>
        public ProgramDbFunctionType DbFunction
        {
            get { return this.GetProperty<ProgramDbFunctionType>(GcProgram.dbFunctionProperty); }
            set { this.SetProperty<ProgramDbFunctionType>(GcProgram.dbFunctionProperty, value); }
        }

        #endregion DbFunction

        #region ExecutionType

        private static readonly PropertyInfo<ProgramExecutionType> executionTypeProperty = RegisterProperty<ProgramExecutionType>(p => p.ExecutionType);
        /// <summary>
        /// ExecutionType
        /// </summary>
        public ProgramExecutionType ExecutionType
        {
            get { return this.GetProperty<ProgramExecutionType>(GcProgram.executionTypeProperty); }
            set { this.SetProperty<ProgramExecutionType>(GcProgram.executionTypeProperty, value); }
        }

        #endregion ExecutionType

        #region ProgramCode

        private static readonly PropertyInfo<byte[]> programCodeProperty = RegisterProperty<byte[]>(p => p.ProgramCode);
        /// <summary>
        /// ProgramCode
        /// </summary>
        public byte[] ProgramCode
        {
            get
            {
                return this.GetProperty<byte[]>(GcProgram.programCodeProperty);
            }
            set
            {
                this.SetProperty(GcProgram.programCodeProperty, value);
                // HasProgramCode has no store of its own, so listeners are told here that it may
                // have changed along with ProgramCode.
                base.OnPropertyChanged("HasProgramCode");
            }
        }

        /// <summary>
        /// Returns true, if the program has already compiled code
        /// </summary>
        public bool HasProgramCode
        {
            get
            {
                // Null and an empty array are treated alike, so a zero-length code counts as no
                // compiled code.
                if (this.ProgramCode == null || this.ProgramCode.Length == 0)
                {
                    return false;
                }

                return true;
            }
        }

        #endregion ProgramCode

        #region ProgramCodeLength

        private static readonly PropertyInfo<long> programCodeLengthProperty = RegisterProperty<long>(p => p.ProgramCodeLength);
        /// <summary>
        /// Length of the compiled code
        /// </summary>
        public long ProgramCodeLength
        {
            get
            {
                return this.GetProperty<long>(GcProgram.programCodeLengthProperty);
            }
            set
            {
                this.SetProperty(GcProgram.programCodeLengthProperty, value);
            }
        }

        #endregion ProgramCodeLength

        #region SourceCode

        private static readonly PropertyInfo<byte[]> sourceCodeProperty = RegisterProperty<byte[]>(p => p.SourceCode);
        /// <summary>
        /// SourceCode
        /// </summary>
        public byte[] SourceCode
        {
            get
            {
                return this.GetProperty<byte[]>(GcProgram.sourceCodeProperty);
            }
            set
            {
                this.SetProperty(GcProgram.sourceCodeProperty, value);
                // Same reason as for ProgramCode: HasSourceCode is derived and must be announced
                // whenever SourceCode is set.
                base.OnPropertyChanged("HasSourceCode");
            }
        }

        /// <summary>
        /// Returns true, if the program has source code
        /// </summary>
        public bool HasSourceCode
        {
            get
            {
                // Null and an empty array both count as no source code.
                if (this.SourceCode == null || this.SourceCode.Length == 0)
                {
                    return false;
                }

                return true;
            }

        }

        #endregion SourceCode

        #region OverrunOption

        private static readonly PropertyInfo<ProgramOverrunOptionType> overrunOptionProperty = RegisterProperty<ProgramOverrunOptionType>(p => p.OverrunOption);
        /// <summary>
        /// OverrunOption
        /// </summary>
        public ProgramOverrunOptionType OverrunOption
        {
            get { return this.GetProperty<ProgramOverrunOptionType>(GcProgram.overrunOptionProperty); }
            set { this.SetProperty<ProgramOverrunOptionType>(GcProgram.overrunOptionProperty, value); }
        }

        #endregion OverrunOption

        #region DebugOption

        private static readonly PropertyInfo<int?> debugOptionProperty = RegisterProperty<int?>(p => p.DebugOption);
        /// <summary>
        /// 0-No debug messages
        /// 1-Debug messages for program
        /// 2-Debug message for both program and its DB functions
        /// </summary>
        public int? DebugOption
        {
            get { return this.GetProperty<int?>(GcProgram.debugOptionProperty); }
            set { this.SetProperty<int?>(GcProgram.debugOptionProperty, value); }
        }

        #endregion DebugOption

        #region ProgramDelay

        private static readonly PropertyInfo<int?> programDelayProperty = RegisterProperty<int?>(p => p.ProgramDelay);
        /// <summary>
        /// ProgramDelay
        /// </summary>
        public int? ProgramDelay
        {
            get { return this.GetProperty<int?>(GcProgram.programDelayProperty); }
            set { this.SetProperty<int?>(GcProgram.programDelayProperty, value); }
        }

        #endregion ProgramDelay

        #region Formula

        private static readonly PropertyInfo<string> formulaProperty = RegisterProperty<string>(p => p.Formula);
        /// <summary>
        /// Formula
        /// </summary>
        public string Formula
        {
            get { return this.GetProperty<string>(GcProgram.formulaProperty); }
            set { this.SetProperty<string>(GcProgram.formulaProperty, value); }
        }

        #endregion Formula

        #region Calculated properties

        /// <summary>
        /// Calculated Property the current state of the program
        /// </summary>
        public GcProgramState State
        {
            get
            {
                if (this.ParentAnalyzer != null)
                {
                    // list filtered to only the ones relating to the program with the same program id and instance and application id.
                    return this.ParentAnalyzer.ProgramStateList.FirstOrDefault(p => p.ApplicationId == this.ApplicationId && p.Id == this.Id && p.Instance == this.Instance);
                }

                return null;
            }
        }

        /// <summary>
        /// Indicate that the profile supports the timestamp gui feature for programs
        /// </summary>
        public bool SupportsTimestamp
        {
            get
            {
                // These capability flags read ParentAnalyzer without a null check, so they throw
                // on a detached program.
                return ParentAnalyzer.Capabilities.Capabilities.SupportsTimestamp;
            }
        }

        /// <summary>
        /// Indicate that the profile supports the formula changes
        /// </summary>
        public bool SupportsFormula
        {
            get
            {
                return ParentAnalyzer.Capabilities.Capabilities.SupportsFormula;
            }
        }

        /// <summary>
        /// Indicate that the profile supports the db function changes
        /// </summary>
        public bool SupportsDbFunction
        {
            get
            {
                return ParentAnalyzer.Capabilities.Capabilities.SupportsDbFunction;
            }
        }

        /// <summary>
        /// Indicate that the profile supports the program execution type changes
        /// </summary>
        public bool SupportsExecType
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Indicate that the profile supports the program delay changes
        /// </summary>
        public bool SupportsProgramDelay
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Creates a unique id for the program (unique for this analyser when used with the applicationid)
        /// </summary>
        /// <returns>Id for this program</returns>
        public string IdentificationTag
        {
            get
            {
                // The tag nests under the analyzer's tag, e.g. "<analyzer tag>:GcProgram-2-5-1"
                // for application 2, program 5, instance 1, and so it needs a parent analyzer.
                return string.Format("{0}:GcProgram-{1}-{2}-{3}", ParentAnalyzer.IdentificationTag, ApplicationId, Id, Instance);
            }
        }
        public override string ToString()
        {
            // A null name is printed as "(null)" so the output always has the same shape.
            return String.Format("{0} {1} ({2})", this.Id, (this.Name != null ? this.Name : "(null)"), base.ToString());
        }

        #endregion Calculated properties
        #endregion

        #region Validation implementation

        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            this.ValidationRules.AddRule<GcProgram>(CheckApplicationId, new RuleArgs(GcProgram.applicationIdProperty)
            {
                Description = MessageBuilder.BuildMessage("steValidation_InvalidApplicationId", "Invalid Application Id")
            });
            // Uniqueness is over the triple (ApplicationId, Id, Instance), matching the key in the
            // PK message below.
            this.ValidationRules.AddRule<GcProgram>(PrimaryKeyCheck<GcProgram>, new RuleArgs(GcProgram.instanceProperty));
            // The key check is registered on Instance only; these two lines re-run it when
            // ApplicationId or Id changes, so editing any part of the key re-validates uniqueness.
            this.ValidationRules.AddDependentProperty(GcProgram.applicationIdProperty, GcProgram.instanceProperty, false);
            this.ValidationRules.AddDependentProperty(GcProgram.idProperty, GcProgram.instanceProperty, false);
        }

        /// <summary>
        /// Is the app id valid or not
        /// </summary>
        private static bool CheckApplicationId(GcProgram obj, RuleArgs args)
        {
            // Application id 0 passes without a lookup, while any other value, including the -1
            // set at creation, must match an entry in ParentAnalyzer.ApplicationInfoList.
            if (obj.ApplicationId != 0)
            {
                // This reads ParentAnalyzer directly, so the rule throws if it runs on a program
                // with a non-zero application id and no parent analyzer.
                return obj.ParentAnalyzer.ApplicationInfoList.Any(ai => ai.Id == obj.ApplicationId);
            }
            return true;
        }

        private static bool PrimaryKeyCheck<T>(T target, RuleArgs e) where T : GcProgram
        {
            bool valid = true;

            int id = target.Id;
            int appId = target.ApplicationId;
            int instance = target.Instance;

            // A program without a parent list, for example before it is added, is always reported
            // as valid.
            if (target.ParentObject != null)
            {
                // A parent that is not a GcProgramList makes the cast yield null and the Count
                // call throws, so this rule assumes the program always sits directly in a
                // GcProgramList.
                GcProgramList parent = target.ParentObject as GcProgramList;
                // The count includes this object itself, so one match is normal and only two or
                // more means a duplicate key; an empty list cannot occur because the program is in
                // it.
                int count = parent.Count(p => p.Id == id && p.ApplicationId == appId && p.Instance == instance);
                if (count > 1)
                {
                    valid = false;
                }
            }

            if (!valid)
            {
                // The description is set only on failure so the rule's message shows the
                // conflicting key, e.g. "Application Id 2, Program Id 5, Instance 1".
                e.Description = MessageBuilder.BuildMessage("steValidation_GcProgram_PrimaryKeyCheck", "PK not unique. (Application Id {0}, Program Id {1}, Instance {2})", appId, id, instance);
            }

            return valid;
        }

        #endregion Validation implementation

        #region Factory Methods

        /// <summary>
        /// Private so that instances are only made through the data portal factories below, which
        /// set the parent analyzer and child status.
        /// </summary>
        private GcProgram()
        { }

        internal static GcProgram BuildProgram(GcAnalyzer analyzer, IDtoGcProgram elem)
        {
            // The analyzer is passed along so that Child_Fetch can set ParentAnalyzer before the
            // validation rules that depend on it run.
            return DataPortal.FetchChild<GcProgram>(analyzer, elem);
        }

        internal static GcProgram CreateProgram(GcAnalyzer analyzer, GcApplication application, int nextId)
        {
            return DataPortal.CreateChild<GcProgram>(analyzer, application, nextId);
        }


        #region Data Access
        protected void Child_Create(GcAnalyzer analyzer, GcApplication application, Int32 id)
        {
            // trace
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => "Begin");

            // Set the parent analyzer
            ParentAnalyzer = analyzer;

            // The program is marked as a child so it is saved through its parent list and not on
            // its own.
            MarkAsChild();

            // Create a unused App ID to avoid defaulting to the wrong app id
            int appId = -1;
            if (application != null)
            {
                appId = application.Id;
            }
            LoadProperty<int>(GcProgram.applicationIdProperty, appId);
            // Fill the key, and the default data
            LoadProperty<int>(GcProgram.idProperty, id);
            // New programs start at instance 1, so a program created with the next free id is
            // unique in the list unless another entry already has that id and application id at
            // instance 1.
            LoadProperty<int>(GcProgram.instanceProperty, 1);
            LoadProperty<string>(GcProgram.streamIdProperty, "-1");
 
            LoadProperty<string>(GcProgram.nameProperty, string.Empty);
            LoadProperty<string>(GcProgram.iArgumentListProperty, string.Empty);
            LoadProperty<string>(GcProgram.rArgumentListProperty, string.Empty);
            // New programs default to a maximum execution time of 120; enable, debug option and
            // delay start as null, meaning unset.
            LoadProperty<int?>(GcProgram.maxExecutionTimeProperty, 120);
            LoadProperty<bool?>(GcProgram.enableProperty, null);
            LoadProperty<string>(GcProgram.programFunctionProperty, string.Empty);
            LoadProperty<ProgramDbFunctionType>(GcProgram.dbFunctionProperty, ProgramDbFunctionType.NULL);
            LoadProperty<ProgramExecutionType>(GcProgram.executionTypeProperty, ProgramExecutionType.Item1);
            LoadProperty<byte[]>(GcProgram.programCodeProperty, null);
            LoadProperty<long>(GcProgram.programCodeLengthProperty, 0);
            LoadProperty<byte[]>(GcProgram.sourceCodeProperty, null);
            LoadProperty<ProgramOverrunOptionType>(GcProgram.overrunOptionProperty, ProgramOverrunOptionType.WarningAlarmAndRunAnyway);
            LoadProperty<int?>(GcProgram.debugOptionProperty, null);
            LoadProperty<int?>(GcProgram.programDelayProperty, null);
            LoadProperty<string>(GcProgram.formulaProperty, string.Empty);

            // Rules run once all fields are loaded, so a new program shows a duplicate key or
            // unknown application at once.
            this.ValidationRules.CheckRules();

            trace.Debug(msg => "End");
        }

        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcProgram dto)
        {
            // trace
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => "Begin");

            // Set the parent analyzer
            ParentAnalyzer = analyzer;

            MarkAsChild();

            LoadProperty<int>(GcProgram.applicationIdProperty, dto.ApplicationId);
            LoadProperty<int>(GcProgram.idProperty, dto.Id);
            LoadProperty<int>(GcProgram.instanceProperty, dto.Instance);
            LoadProperty<string>(GcProgram.streamIdProperty, dto.StreamId);
            LoadProperty<string>(GcProgram.nameProperty, dto.Name);
            LoadProperty<string>(GcProgram.iArgumentListProperty, dto.IArgumentList);
            LoadProperty<string>(GcProgram.rArgumentListProperty, dto.RArgumentList);
            LoadProperty<int?>(GcProgram.maxExecutionTimeProperty, dto.MaxExecutionTime);
            LoadProperty<bool?>(GcProgram.enableProperty, dto.Enable);
            LoadProperty<string>(GcProgram.programFunctionProperty, dto.ProgramFunction);
            LoadProperty<ProgramDbFunctionType>(GcProgram.dbFunctionProperty, dto.DbFunction);
            LoadProperty<ProgramExecutionType>(GcProgram.executionTypeProperty, dto.ExecutionType);
            LoadProperty<byte[]>(GcProgram.programCodeProperty, dto.ProgramCode);
            // The stored length is derived from the fetched code rather than read from the dto: a
            // null code gives 0 and a 1024-byte code gives 1024.
            long programCodeLength = 0;
            if (dto.ProgramCode != null)
            {
                programCodeLength = dto.ProgramCode.LongLength;
            }
            LoadProperty<long>(GcProgram.programCodeLengthProperty, programCodeLength);
            LoadProperty<byte[]>(GcProgram.sourceCodeProperty, dto.SourceCode);
            LoadProperty<ProgramOverrunOptionType>(GcProgram.overrunOptionProperty, dto.OverrunOption);
            LoadProperty<int?>(GcProgram.debugOptionProperty, dto.DebugOption);
            LoadProperty<int?>(GcProgram.programDelayProperty, dto.ProgramDelay);
            LoadProperty<string>(GcProgram.formulaProperty, dto.Formula);

            // Rules are checked after loading so that bad data from the store, such as a duplicate
            // key, is flagged right away.
            this.ValidationRules.CheckRules();

            trace.Debug(msg => "End");

        }

        protected void Child_Update()
        {
            // trace
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => "Begin");

            // A fresh accessor and connection are taken from the parent analyzer for each save, so
            // Update, Insert and Delete all need ParentAnalyzer set.
            IDtoGcProgramAccessor accessor = this.GetAccessor();
            accessor.UpdateObject(this);

            trace.Debug(msg => "End");
        }

        protected void Child_Insert()
        {
            // trace
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => "Begin");

            IDtoGcProgramAccessor accessor = this.GetAccessor();
            accessor.InsertObject(this);

            trace.Debug(msg => "End");
        }

        protected void Child_DeleteSelf()
        {
            // trace
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => "Begin");

            IDtoGcProgramAccessor accessor = this.GetAccessor();
            accessor.DeleteObject(this);
            
            trace.Debug(msg => "End");
        }

        /// <summary>
        /// Get the DAO
        /// </summary>
        private IDtoGcProgramAccessor GetAccessor()
        {
            IDtoGcProgramAccessor accessor;

            // The accessor type is looked up by the analyzer's Implementation, so each analyzer
            // kind can supply its own data access.
            accessor = (IDtoGcProgramAccessor)Lookup.CreateObject(typeof(IDtoGcProgramAccessor), this.ParentAnalyzer.Implementation);
            accessor.SetConnection(ParentAnalyzer.GetConnection());

            return accessor;
        }
        #endregion Data Access

        /// <summary>
        /// Loads and runs or cancels a program run within the runtime of the analyser. 
        /// The program does NOT include argument lists from the program, BUT DOES include the formula from the database. SO: teh formula must be saved to database before.
        /// (IArgument formula can then be read in program, using program specific argument loaders for the specific engine)
        /// </summary>
        /// <param name="analyzer">Analyzer that this is attached to</param>
        /// <param name="applicationId">App id of program to run. This is optional for C3Run commands since the program gets a unique program id but no checks are done for app ids - only the program id counts. This must match the applicationid for this to run</param>
        /// <param name="programId">PID for the program to run</param>
        /// <param name="programInstance">instance for the program to run (this is not used anywhere. Program id is the unique value for runtime of analyzers)</param>
        /// <param name="run">run / true or cancel / false</param>
        public void RunCancelProgram(GcAnalyzer analyzer, int applicationId, int programId, int programInstance, bool run)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.InfoHigh(buttonPressed => "[ProgramRunCancelCommand] in BO: Run=" + run);

            // The arguments are passed through as given; this object's own Id, ApplicationId and
            // Instance are not used, so the caller has to supply the right program key.
            GcProgramRunCancelCommand.Execute(analyzer, applicationId, programId, programInstance, run);
        }
        #endregion
    }
}
