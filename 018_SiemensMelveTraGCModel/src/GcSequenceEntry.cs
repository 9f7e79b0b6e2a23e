/*
 * Models one entry of a sequence as a CSLA child object: which stream and method run, at which
 * position (Index), with which run type and calibration level. An entry is loaded from a DTO by
 * Child_Fetch, created with defaults by Child_Create, or read from an XML SequenceItem by ReadXml,
 * which first checks the stream and method ids against the application. Method, Stream, StreamName
 * and State are not stored but are looked up on each read through the parent analyzer or
 * application. A RunType change adjusts Curr_cal, and a validation rule rejects a nonzero
 * calibration level on process entries. On update, an index that moved since the last load or
 * insert is reported to GcSequenceActionCommand before the row is written.
 */
using System;
using Csla;
using System.ComponentModel;
using System.Linq;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using System.Xml.Linq;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable()]
    public class GcSequenceEntry : GcBusinessBase<GcSequenceEntry>, IDtoGcSequenceEntry, IDeferredDeletion, IHasIdentificationTag
    {
        #region Business Properties and Methods

        /// <summary>
        /// Built from the parent application's tag plus SequenceId and Index, so the tag changes
        /// when the entry is reordered; ToString returns the same text.
        /// </summary>
        public string IdentificationTag { get { return String.Format("{0}:GcSequenceEntry-{1}-{2}", this.ParentApplication.IdentificationTag, this.SequenceId, this.Index); } }

        public override string ToString()
        {
            return this.IdentificationTag;
        }

        #region Managed Properties

        /// <summary>
        /// Maintains metadata about <see cref="ApplicationId"/> property.
        /// </summary>
        private static PropertyInfo<int> applicationIdProperty = RegisterProperty<int>(typeof(GcSequenceEntry), new PropertyInfo<int>("ApplicationId", "ApplicationId"));

        public int ApplicationId
        {
            get { return GetProperty(applicationIdProperty); }
            set { SetProperty(applicationIdProperty, value); }
        }

        /// <summary>
        /// Maintains metadata about <see cref="SequenceId"/> property.
        /// </summary>
        private static PropertyInfo<int> sequenceIdProperty = RegisterProperty<int>(typeof(GcSequenceEntry), new PropertyInfo<int>("SequenceId", "SequenceId"));

        public int SequenceId
        {
            get { return GetProperty(sequenceIdProperty); }
            set { SetProperty(sequenceIdProperty, value); }
        }

        /// <summary>
        /// Maintains metadata about <see cref="Index"/> property.
        /// </summary>
        private static PropertyInfo<int> indexProperty = RegisterProperty<int>(typeof(GcSequenceEntry), new PropertyInfo<int>("Index", "Index"));

        public int Index
        {
            get
            {
                return GetProperty(indexProperty);
            }
            set
            {
                SetProperty(indexProperty, value);
                // State is looked up by Index, so raising its change event lets bindings re-read
                // State after the entry moves.
                this.OnPropertyChanged("State");
            }
        }

        // Management of index incrementation /decrementation
        Nullable<int> _origIndex = null;

        /// <summary>
        /// True only once a fetch or insert has set _origIndex and the current Index differs from
        /// it; a created but never inserted entry reports false.
        /// </summary>
        private bool HasIndexChanged { get { int newValue = this.Index; if ((_origIndex != null) && (newValue != _origIndex.Value)) { return true; } else { return false; } } }

        /// <summary>
        /// Takes the current Index as the new baseline; it is called after a move has been reported
        /// and after an insert.
        /// </summary>
        private void ResetIndex() { _origIndex = this.Index; }

        /// <summary>
        /// Maintains metadata about <see cref="MethodId"/> property.
        /// </summary>
        private static PropertyInfo<Nullable<int>> methodIdProperty = RegisterProperty<Nullable<int>>(typeof(GcSequenceEntry), new PropertyInfo<Nullable<int>>("MethodId", "MethodId"));

        public Nullable<int> MethodId
        {
            get { return GetProperty(methodIdProperty); }
            set { SetProperty(methodIdProperty, value); }
        }

        /// <summary>
        /// Resolved on each read, and null when MethodId is null or the analyzer has no application
        /// with ApplicationId.
        /// </summary>
        public GcMethodInfo Method
        {
            get
            {
                GcMethodInfo result = null;

                if (this.MethodId != null)
                {
                    GcApplication parentApp = this.ParentAnalyzer.GetApplicationById(this.ApplicationId);

                    if (parentApp != null)
                    {
                        result = parentApp.MethodList.GetMethodById(this.MethodId.Value);
                    }
                }

                return result;
            }

            set
            {
                // Stores only the id; the getter later resolves the method again from the
                // application's method list.
                this.MethodId = value.Id;
            }
        }

        /// <summary>
        /// Maintains metadata about <see cref="Interrupt"/> property.
        /// </summary>
        private static PropertyInfo<Nullable<int>> InterruptProperty = RegisterProperty<Nullable<int>>(typeof(GcSequenceEntry), new PropertyInfo<Nullable<int>>("Interrupt", "Interrupt"));

        public Nullable<int> Interrupt
        {
            get { return GetProperty(InterruptProperty); }
            set { SetProperty(InterruptProperty, value); }
        }

        /// <summary>
        /// Maintains metadata about <see cref="Curr_cal"/> property.
        /// </summary>
        private static PropertyInfo<Nullable<int>> Curr_calProperty = RegisterProperty<Nullable<int>>(typeof(GcSequenceEntry), new PropertyInfo<Nullable<int>>("Curr_cal", "Curr_cal"));

        [GcTestProp("0.000", "9.000")]
        public Nullable<int> Curr_cal
        {
            get { return GetProperty(Curr_calProperty); }
            set { SetProperty(Curr_calProperty, value); }
        }

        /// <summary>
        /// Maintains metadata about <see cref="RunType"/> property.
        /// </summary>
        private static PropertyInfo<SequenceEntryRunType> runTypeProperty = RegisterProperty<SequenceEntryRunType>(typeof(GcSequenceEntry), new PropertyInfo<SequenceEntryRunType>("Run_type", "Run_type"));

        public SequenceEntryRunType RunType
        {
            get { return GetProperty(runTypeProperty); }
            set
            {
                // Captured before SetProperty so that OnRunTypeChanged can tell whether the value
                // really changed.
                SequenceEntryRunType oldValue = this.RunType;
                SequenceEntryRunType newValue = value;

                SetProperty(runTypeProperty, value);

                OnRunTypeChanged(oldValue, newValue);
            }
        }

        public bool IsProcessType
        {
            get
            {
                SequenceEntryRunType value = this.RunType;
                // A bit test on RunType, so one entry can be a process type and a calibration type
                // at the same time.
                if ((value & SequenceEntryRunType.Process) != SequenceEntryRunType.Undefined)
                    return true;
                else
                    return false;
            }
        }

        public bool IsCalibrationType
        {
            get
            {
                SequenceEntryRunType value = this.RunType;
                if ((value & SequenceEntryRunType.Calibration) != SequenceEntryRunType.Undefined)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Acts only on a real change, and only for a pure process or pure calibration type. Pure
        /// process forces Curr_cal to 0 so that CheckNoCalLevelForProcess passes. Pure calibration
        /// lifts a level of 0 to 1 but keeps any other level, so 3 stays 3 and null stays null.
        /// Mixed or neither types leave Curr_cal unchanged.
        /// </summary>
        private void OnRunTypeChanged(SequenceEntryRunType oldValue, SequenceEntryRunType newValue)
        {
            if (oldValue != newValue)
            {
                if (this.IsProcessType && !this.IsCalibrationType)
                {
                    this.Curr_cal = 0;
                }
                else if (!this.IsProcessType && this.IsCalibrationType)
                {
                    if (this.Curr_cal == 0)
                    {
                        this.Curr_cal = 1;
                    }
                }
            }
        }

        /// <summary>
        /// Maintains metadata about <see cref="StreamId"/> property.
        /// </summary>
        private static PropertyInfo<Nullable<int>> streamIdProperty = RegisterProperty<Nullable<int>>(typeof(GcSequenceEntry), new PropertyInfo<Nullable<int>>("StreamId", "StreamId"));

        public Nullable<int> StreamId
        {
            get { return GetProperty(streamIdProperty); }
            set { SetProperty(streamIdProperty, value); }
        }

        /// <summary>
        /// Maintains metadata about <see cref="StreamName"/> property.
        /// </summary>
        public string StreamName
        {
            // Returns an empty string, not null, when the application or the stream cannot be
            // found.
            get
            {
                string result = string.Empty;
                GcApplication parentApp = this.ParentAnalyzer.GetApplicationById(this.ApplicationId);

                if (parentApp != null)
                {
                    // The nullable StreamId is passed as is, so an entry without a stream depends
                    // on how GetStreamById treats null.
                    GcStream stream = parentApp.StreamList.GetStreamById(this.StreamId);

                    if (stream != null)
                    {
                        result = stream.Name;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Maintains metadata about <see cref="Stream"/> property.
        /// </summary>
        private static PropertyInfo<GcStream> StreamProperty = RegisterProperty<GcStream>(typeof(GcSequenceEntry), new PropertyInfo<GcStream>("Stream", "Stream"));

        public GcStream Stream
        {
            // Like Method, resolved on each read; null when the application is missing, and the
            // setter stores only the id.
            get
            {
                GcStream result = null;
                GcApplication parentApp = this.ParentAnalyzer.GetApplicationById(this.ApplicationId);

                if (parentApp != null)
                {
                    result = parentApp.StreamList.GetStreamById(this.StreamId);
                }

                return result;
            }
            set { StreamId = value.Id; }
        }

        /// <summary>
        /// Maintains metadata about <see cref="EnableOnCreate"/> property.
        /// </summary>
        private static PropertyInfo<Nullable<bool>> enableOnCreateProperty = RegisterProperty<Nullable<bool>>(typeof(GcSequenceEntry), new PropertyInfo<Nullable<bool>>("EnableOnCreate", "EnableOnCreate"));

        public Nullable<bool> EnableOnCreate
        {
            get { return GetProperty(enableOnCreateProperty); }
            set { SetProperty(enableOnCreateProperty, value); }
        }

        public GcSequenceEntryState State
        {
            get
            {
                // Looked up in the parent application by application, sequence and index, then
                // given this entry as Parent before being returned; the result may be null.
                var result = this.ParentApplication.GetSequenceEntryState(this.ApplicationId, this.SequenceId, this.Index);

                if (result != null)
                {
                    result.Parent = this;
                }

                return result;
            }
        }

        #endregion

        #region Service command interface

        /// <summary>
        /// Each service action has a matching Can check, and both delegate to
        /// GcSequenceActionCommand with this entry.
        /// </summary>
        public void SetAlways()
        {
            GcSequenceActionCommand.ExecuteSetAlways(this);
        }

        public bool CanSetAlways()
        {
            return GcSequenceActionCommand.CanExecuteSetAlways(this);
        }

        public void ResumeSequentialProcessing()
        {
            GcSequenceActionCommand.ExecuteResume(this);
        }

        public bool CanResumeSequentialProcessing()
        {
            return GcSequenceActionCommand.CanExecuteResume(this);
        }

        #endregion

        #region Factory methods

        /// <summary>
        /// Goes through the data portal, which calls Child_Fetch with the analyzer and dto.
        /// </summary>
        internal static GcSequenceEntry BuildGcSequenceEntry(GcAnalyzer analyzer, GcSequenceEntryList gcSequenceEntry, IDtoGcSequenceEntry dto)
        {
            return DataPortal.FetchChild<GcSequenceEntry>(analyzer, dto);
        }

        /// <summary>
        /// si and mi arrive in Child_Create as streamId and methodId, in that order.
        /// </summary>
        internal static GcSequenceEntry CreateGcSequenceEntry(GcAnalyzer analyzer, GcApplication application, int si, int mi)
        {
            return DataPortal.CreateChild<GcSequenceEntry>(analyzer, application, si, mi);
        }

        #endregion

        #region Business rules and validation

        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            // Attaches the calibration check to RunType, so it runs whenever RunType changes.
            ValidationRules.AddRule<GcSequenceEntry>(CheckNoCalLevelForProcess, new Csla.Validation.RuleArgs(runTypeProperty));
            // With the bidirectional flag, a change to either Curr_cal or RunType reruns the rules
            // of the other, so editing the level alone also rechecks the process rule.
            ValidationRules.AddDependentProperty(Curr_calProperty, runTypeProperty, true);
        }

        /// <summary>
        /// Fails when the entry has the Process bit and Curr_cal is not 0. For example, Process
        /// with level 2 fails, and Calibration with level 2 passes. A null level also fails,
        /// because null != 0 is true for int?. ReadProperty reads the value without CSLA
        /// authorization checks.
        /// </summary>
        private static bool CheckNoCalLevelForProcess<T>(T target, Csla.Validation.RuleArgs e) where T : GcSequenceEntry
        {
            int? checkValue = target.ReadProperty<int?>(Curr_calProperty);
            bool isProcess = target.IsProcessType;

            if ((isProcess) && (checkValue != 0))
            {
                e.Description = MessageBuilder.BuildMessage("steValidation_GcSequenceEntry_CheckNoCalLevelForProcess", "The Calibration Level for a sequence entry with RunType == Process should always be 0.");
                return false;
            }

            return true;
        }

        #endregion

        #region Data Access

        /// <summary>
        /// Loads a <see cref="GcSequenceEntry"/> scalar object from the database.
        /// </summary>
        /// <param name="analyzer">The <see cref="GcAnalyzer"/> ParentAnalyzer</param>
        /// <param name="dto">The Data Transfer Object </param>
        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcSequenceEntry dto)
        {
            var thisLogger = Logging.GetInstance();
            EH eh = new EH(thisLogger);

            eh.Check_NotNull(dto, "dto was null");

            this.ParentAnalyzer = analyzer;

            MarkAsChild();

            LoadProperty(applicationIdProperty, dto.ApplicationId);
            LoadProperty(sequenceIdProperty, dto.SequenceId);
            LoadProperty(indexProperty, dto.Index);
            // Records the loaded index as the baseline that HasIndexChanged compares against in
            // Child_Update.
            _origIndex = dto.Index;
            LoadProperty(methodIdProperty, dto.MethodId);
            LoadProperty(Curr_calProperty, dto.Curr_cal);
            LoadProperty(runTypeProperty, dto.RunType);
            LoadProperty(streamIdProperty, dto.StreamId);
            // EnableOnCreate is not part of the DTO, so fetched entries start with null and
            // ToXmlElement falls back to State or to false.
            LoadProperty(enableOnCreateProperty, default(Nullable<bool>));

            eh.Exit();
        }

        /// <summary>
        /// Creates a new <see cref="GcSequenceEntry"/> scalar object.
        /// </summary>
        protected void Child_Create(GcAnalyzer analyzer, GcApplication application, int streamId, int methodId)
        {
            var thisLogger = Logging.GetInstance();
            EH eh = new EH(thisLogger);

            // _origIndex stays null here, so HasIndexChanged stays false until Child_Insert sets
            // the baseline.
            this.ParentAnalyzer = analyzer;
            LoadProperty(applicationIdProperty, application.Id);
            LoadProperty(sequenceIdProperty, 0);
            // Defaults of SequenceId 0 and Index 1. ReadXml replaces the sequence id, and replaces
            // the index when the sequence already has entries.
            LoadProperty(indexProperty, 1);
            LoadProperty(methodIdProperty, methodId);
            LoadProperty(streamIdProperty, streamId);
            LoadProperty(Curr_calProperty, 0);
            LoadProperty(runTypeProperty, SequenceEntryRunType.Undefined);
            LoadProperty(enableOnCreateProperty, false);

            eh.Exit();
        }

        /// <summary>
        /// Updates in the database all changes made to the <see cref="GcSequenceEntry"/> scalar object.
        /// </summary>
        protected void Child_Update()
        {
            var thisLogger = Logging.GetInstance();
            EH eh = new EH(thisLogger);

            // Reports the move from the old index to the new one before the row is written, then
            // resets the baseline so that a later save without a move reports nothing.
            if (HasIndexChanged)
            {
                GcSequenceActionCommand.ExecuteNewIndex(this, _origIndex.Value);
                this.ResetIndex();
            }

            IDtoGcSequenceEntryAccessor accessor =
                (IDtoGcSequenceEntryAccessor)Lookup.CreateObject(
                    typeof(IDtoGcSequenceEntryAccessor), this.ParentAnalyzer.Implementation);
            accessor.SetConnection(this.ParentAnalyzer.GetConnection());

            // The accessor receives the whole entry through its DTO interface and reads the
            // current property values from it.
            accessor.UpdateObject(this);

            eh.Exit();
        }

        /// <summary>
        /// Inserts a new <see cref="GcSequenceEntry"/> scalar object in the database.
        /// </summary>
        protected void Child_Insert()
        {
            var thisLogger = Logging.GetInstance();
            EH eh = new EH(thisLogger);

            IDtoGcSequenceEntryAccessor accessor =
                (IDtoGcSequenceEntryAccessor)Lookup.CreateObject(
                    typeof(IDtoGcSequenceEntryAccessor), this.ParentAnalyzer.Implementation);
            accessor.SetConnection(this.ParentAnalyzer.GetConnection());

            accessor.InsertObject(this);
            // Sets the index baseline after the first write, so that later moves are detected in
            // Child_Update.
            this.ResetIndex();

            eh.Exit();
        }

        /// <summary>
        /// Self deletes the <see cref="GcSequenceEntry"/> object from database.
        /// </summary>
        protected void Child_DeleteSelf()
        {
            DoDelete();
        }

        /// <summary>
        /// Public, so it can also be called outside the data portal; it opens its own accessor on
        /// the analyzer's connection.
        /// </summary>
        public void DoDelete()
        {
            var thisLogger = this.CS3Trace();

            thisLogger.Debug((msg) => "Begin");

            var accessor = this.GetAccessor();
            accessor.DeleteObject(this);

            thisLogger.Debug((msg) => "End");
        }

        /// <summary>
        /// Returns the constant 95, since default(int) is 0.
        /// </summary>
        public int DeleteOrder { get { return default(int) + 95; } }

        /// <summary>
        /// Same setup as in Child_Update and Child_Insert: the accessor is resolved by interface
        /// for the analyzer's Implementation and bound to its connection.
        /// </summary>
        private IDtoGcSequenceEntryAccessor GetAccessor()
        {
            var accessor =
                (IDtoGcSequenceEntryAccessor)Lookup.CreateObject(
                    typeof(IDtoGcSequenceEntryAccessor), this.ParentAnalyzer.Implementation);
            accessor.SetConnection(this.ParentAnalyzer.GetConnection());

            return accessor;
        }

        #endregion

        #region XML loading and saving

        /// <summary>
        /// Writes the stream, method, run type name and calibration level. Enabled comes from State
        /// when there is one, otherwise from EnableOnCreate, otherwise it is false.
        /// </summary>
        internal XElement ToXmlElement()
        {
            XElement result = new XElement("SequenceItem");

            result.Add(new XAttribute("StreamId", this.StreamId));
            result.Add(new XAttribute("MethodId", this.MethodId));
            // Written by name so that ReadXml can parse it back with Enum.Parse.
            result.Add(new XAttribute("RunType", this.RunType.ToString()));
            result.Add(new XAttribute("CalibrationLevel", this.Curr_cal));
            if (this.State != null)
            {
                result.Add(new XAttribute("Enabled", this.State.Enable));
            }
            else if (this.EnableOnCreate != null)
            {
                result.Add(new XAttribute("Enabled", this.EnableOnCreate.Value));
            }
            else
            {
                result.Add(new XAttribute("Enabled", false));
            }

            return result;
        }

        /// <summary>
        /// Throws a UserMessageException when the item's stream or method id is unknown in the
        /// application. The int casts also throw when the StreamId or MethodId attribute is
        /// missing.
        /// </summary>
        internal static GcSequenceEntry ReadXml(GcApplication application, GcSequence sequence, XElement item)
        {
            int streamId = (int)item.Attribute("StreamId");
            int methodId = (int)item.Attribute("MethodId");

            if (application.StreamList.GetStreamById(streamId) == null)
            {
                throw new CommonUtilities.UserMessageException(MessageBuilder.BuildMessage("steMessage_SequenceFile_StreamIdNotValid",
                    "Invalid data - Stream reference not valid (Stream ID = {0})", streamId));
            }

            if (application.MethodList.GetMethodById(methodId) == null)
            {
                throw new CommonUtilities.UserMessageException(MessageBuilder.BuildMessage("steMessage_SequenceFile_MethodIdNotValid",
                    "Invalid data - Method reference not valid (Method ID = {0})", methodId));
            }

            var newSequenceEntry = GcSequenceEntry.CreateGcSequenceEntry(application.ParentAnalyzer, application, streamId, methodId);

            newSequenceEntry.SequenceId = sequence.Id;

            // Appends after the highest existing index, so indexes 1, 2, 5 give 6; an empty
            // sequence keeps the default of 1.
            if (sequence.SequenceEntryList.Count > 0)
            {
                newSequenceEntry.Index = sequence.SequenceEntryList.Max(p => p.Index) + 1;
            }

            // Setting RunType runs OnRunTypeChanged, but CalibrationLevel is assigned afterwards
            // and overrides any level it set, and a null when the attribute is absent.
            newSequenceEntry.RunType = (SequenceEntryRunType)Enum.Parse(typeof(SequenceEntryRunType), (string)item.Attribute("RunType"));
            newSequenceEntry.Curr_cal = (int?)item.Attribute("CalibrationLevel");
            // The nullable cast gives null when Enabled is absent; the value is kept in
            // EnableOnCreate, which ToXmlElement uses when State is null.
            newSequenceEntry.EnableOnCreate = (bool?)item.Attribute("Enabled");

            return newSequenceEntry;
        }

        #endregion

        #endregion
    } // class
} // namespace
