/*
 * Models one sequence of an application as a CSLA child business object. It holds the sequence's
 * keys, name, type and flags, plus an entry list that is loaded when the object is created or
 * fetched. Its read-only State is worked out from the parent application's current and next
 * sequence ids, and it stays current by listening to that application state. The object can be
 * read from an XML file, which is first validated against an embedded schema, and written back to
 * XML. Insert and update write the sequence row first and then its entries, while delete goes
 * through the analyzer's deferred deletion.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ComponentModel;
using System.Windows;
using System.Resources;
using System.IO;
using System.Reflection;

using Csla;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
  [Serializable()]
  public class GcSequence : GcBusinessBase<GcSequence>, IDtoGcSequence, IDeferredDeletion, IHasIdentificationTag
  {
    #region Identifier

    /// <summary>
    /// Builds on the parent's tag, so a parent tag "A" and Id 3 give "A:GcSequence-3";
    /// ParentApplication must be set.
    /// </summary>
    public string IdentificationTag => $"{ParentApplication.IdentificationTag}:GcSequence-{Id}";

    public override string ToString()
    {
      return Id.ToString();
    }

    #endregion Identifier
    //-------------------------------------------------------------------------

    #region Business Properties

    #region Application_id - key, required
    private static PropertyInfo<int> Application_idProperty
        = RegisterProperty<int>(new PropertyInfo<int>("Application_id", "Application_id"));
    public int Application_id
    {
      get { return GetProperty(Application_idProperty); }
      set { SetProperty(Application_idProperty, value); }
    }
    #endregion

    #region Id - key, required
    private static PropertyInfo<int> IdProperty
        = RegisterProperty<int>(new PropertyInfo<int>("Id", "Id"));
    public int Id
    {
      get { return GetProperty<int>(IdProperty); }
      // The setter walks SequenceEntryList, so the entry list must already be loaded; Child_Create
      // loads it before assigning Id for this reason.
      set
      {
        SetProperty<int>(IdProperty, value);

        // Update child object's properties.
        foreach (GcSequenceEntry entry in SequenceEntryList)
        {
          // Keeps each entry keyed to this sequence after a renumbering, such as the collision
          // handling in ReadGcSequence. Child_Fetch uses LoadProperty and bypasses this loop.
          entry.SequenceId = value;
        }
      }
    }
    #endregion

    #region Name - required, StringLength = 9
    private static PropertyInfo<string> NameProperty
        = RegisterProperty<string>(new PropertyInfo<string>("Name", "Name"));
    [GcTestProp("0.000", "9.000")]
    public string Name
    {
      get { return GetProperty<string>(NameProperty); }
      set { SetProperty<string>(NameProperty, value); }
    }
    #endregion

    #region Type - nullable
    private static PropertyInfo<SequenceType> TypeProperty
      = RegisterProperty<SequenceType>(new PropertyInfo<SequenceType>("Type", "Type"));
    public SequenceType Type
    {
      get { return this.GetProperty(TypeProperty); }
      set { SetProperty(TypeProperty, value); }
    }

    public static SequenceType[] ValidSequenceTypes
    {
      get
      {
        // Returns every enum value, NULL and Unknown included; the cast succeeds because
        // Enum.GetValues builds an array of the enum type itself.
        return Enum.GetValues(typeof(SequenceType)) as SequenceType[];
      }
    }
    #endregion

    #region State

    /// <remarks>calculated property, only property to get an event</remarks>
    private static readonly PropertyInfo<SequenceState> stateProperty = RegisterProperty<SequenceState>(o => o.State);

    public SequenceState State
    {
      get
      {
        CS3Trace trace = OBJECT.CS3Trace(this);

        // The field does not exist until the first read, so the subscription and the first
        // evaluation happen once; later reads go straight to the stored value.
        if (!FieldManager.FieldExists(GcSequence.stateProperty))
        {
          trace.Info(msg => "LoadProperty<GcMethodList>() - Lazy Load");

          // The application info is found through ParentAnalyzer by ParentApplication.Id, so both
          // parents must be set before State is first read.
          GcApplicationInfo appInfo = this.ParentAnalyzer.ApplicationInfoList.GetApplicationInfoById(this.ParentApplication.Id);

          ((INotifyPropertyChanged)appInfo.State).PropertyChanged += new PropertyChangedEventHandler(this.State_PropertyChanged);

          LoadProperty(GcSequence.stateProperty, this.EvalSequenceState(appInfo.State));
        }

        return GetProperty(GcSequence.stateProperty);
      }
    }

    /// <summary>
    /// Runs for each change on the application state. The getter has already loaded the field,
    /// because the handler is only attached there.
    /// </summary>
    private void State_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      var appState = sender as GcApplicationState;

      if (appState != null)
      {
        SequenceState newState = this.EvalSequenceState(appState);

        // Events are raised only on a real change. They are raised by hand because State has no
        // setter and LoadProperty stores the value silently.
        if (this.State != newState)
        {
          OnPropertyChanging(GcSequence.stateProperty.Name);
          LoadProperty(GcSequence.stateProperty, newState);
          OnPropertyChanged(GcSequence.stateProperty.Name);
        }
      }
    }

    /// <summary>
    /// Current takes precedence over next. With CurrentSequenceId 4 and NextSequenceId 5, Id 4
    /// gives Active, Id 5 gives Scheduled and any other Id gives Inactive.
    /// </summary>
    private SequenceState EvalSequenceState(GcApplicationState appState)
    {
      SequenceState result = SequenceState.Inactive;

      if (appState.CurrentSequenceId == this.Id)
      {
        result = SequenceState.Active;
      }
      else
      if (appState.NextSequenceId == this.Id)
      {
        result = SequenceState.Scheduled;
      }

      return result;
    }

    /// <summary>
    /// Marks a sequence to be the next and active.
    /// </summary>
    public void SetActive()
    {
      // Does nothing for a new sequence or one whose Type is NULL or Unknown.
      if (this.IsActivatable)
      {
        GcSequenceActionCommand.ExecuteSetActive(this);
      }
    }

    public enum SequenceState
    {
      /// <summary>
      /// The sequence is currently not active
      /// </summary>
      Inactive,

      /// <summary>
      /// The sequence is currently active
      /// </summary>
      Active,

      /// <summary>
      /// The sequence is currently scheduled (inactive)
      /// </summary>
      Scheduled
    }

    #endregion State

    #region IsActivatable
    /// <remarks>calculated property, only property to get an event</remarks>
    private static readonly PropertyInfo<bool> IsActivatableProperty = RegisterProperty<bool>(o => o.IsActivatable);
    /// <summary>
    /// True only for a saved sequence with a usable type; for example a fetched MixedSequence
    /// returns true, and the same object while IsNew returns false.
    /// </summary>
    public bool IsActivatable
    {
      get
      {
        if (IsNew)
        {
          return false;
        }

        return Type != SequenceType.NULL && Type != SequenceType.Unknown;
      }
    }

    /// <summary>
    /// IsActivatable is calculated and has no setter to raise its own event, so it is re-announced
    /// whenever Type or IsNew changes.
    /// </summary>
    protected override void OnPropertyChanged(string propertyName)
    {
      base.OnPropertyChanged(propertyName);

      if (propertyName == TypeProperty.Name || propertyName == "IsNew")
      {
        OnPropertyChanged(IsActivatableProperty.Name);
      }
    }
    #endregion

    #region StopAtEnd - nullable
    private static PropertyInfo<bool?> stopAtEndProperty
       = RegisterProperty<bool?>(new PropertyInfo<bool?>("StopAtEnd", "StopAtEnd"));
    [GcTestProp("0.000", "9.000")]
    public bool? StopAtEnd
    {
      get { return GetProperty<bool?>(stopAtEndProperty); }
      set { SetProperty<bool?>(stopAtEndProperty, value); }
    }
    #endregion

    #region Return_app - nullable
    private static PropertyInfo<int?> Return_appProperty
        = RegisterProperty<int?>(new PropertyInfo<int?>("Return_app", "Return_app"));
    public int? Return_app
    {
      get { return GetProperty<int?>(Return_appProperty); }
      set { SetProperty<int?>(Return_appProperty, value); }
    }
    #endregion

    #region Return_sequence - nullable
    private static PropertyInfo<int?> Return_sequenceProperty
        = RegisterProperty<int?>(new PropertyInfo<int?>("Return_sequence", "Return_sequence"));
    public int? Return_sequence
    {
      get { return GetProperty<int?>(Return_sequenceProperty); }
      set { SetProperty<int?>(Return_sequenceProperty, value); }
    }
    #endregion

    #region Default_flag - nullable
    private static PropertyInfo<int?> Default_flagProperty
        = RegisterProperty<int?>(new PropertyInfo<int?>("Default_flag", "Default_flag"));
    public int? Default_flag
    {
      get { return GetProperty<int?>(Default_flagProperty); }
      set { SetProperty<int?>(Default_flagProperty, value); }
    }
    #endregion

    #region SequenceEntryList
    static PropertyInfo<GcSequenceEntryList> sequenceEntryListProperty =
        RegisterProperty<GcSequenceEntryList>(new PropertyInfo<GcSequenceEntryList>("SequenceEntryList"));
    /// <summary>
    /// Returns whatever Child_Create or Child_Fetch loaded into the field; EH brackets the call for
    /// logging.
    /// </summary>
    public GcSequenceEntryList GetSequenceEntryList()
    {
      Logging logger = Logging.GetInstance();
      EH eh = new EH(logger);

      GcSequenceEntryList ret = GetProperty<GcSequenceEntryList>(sequenceEntryListProperty);

      eh.Exit();

      return ret;
    }

    public GcSequenceEntryList SequenceEntryList
    {
      get { return GetSequenceEntryList(); }
    }

    /// <summary>
    /// Matches on the entry's Index rather than any entry id, and returns null when there is no
    /// list or no match.
    /// </summary>
    public GcSequenceEntry GetSequenceEntryById(int id)
    {
      GcSequenceEntry ret = null;
      GcSequenceEntryList appList = this.GetSequenceEntryList();
      if (appList != null)
      {
        ret = appList.FirstOrDefault(entry => entry.Index == id);
      }
      return ret;
    }

    #endregion SequenceEntryList

    #endregion
    //-------------------------------------------------------------------------

    #region Externalization

    internal static GcSequence BuildGcSequence(GcAnalyzer analyzer, GcApplication application,
                               IDtoGcSequence dto)
    {
      // DataPortal.FetchChild routes these three arguments to Child_Fetch.
      GcSequence item = DataPortal.FetchChild<GcSequence>(analyzer, application, dto);
      return item;
    }

    /// <summary>
    /// Read a sequence file
    /// </summary>
    /// <param name="application">Parent application</param>
    /// <param name="filename">File to read</param>
    public static GcSequence ReadGcSequence(GcApplication application, string filename)
    {
      // The file is validated, then parsed into a new child of the application. Its Id is made
      // unique within the application, and the sequence is added to the application's SequenceList
      // before it is returned.
      CS3Trace trace = new CS3Trace(null);

      string fileSchemaSequenceMaxum = "Siemens.MelveTra.GC.Model.Sequence.MaxumSequence.xsd";

      Assembly assembly = Assembly.GetAssembly(typeof(GcSequence));

      assembly.GetManifestResourceNames();

      // load xml schema for validation
      XmlSchemaSet schemas = new XmlSchemaSet();
      // The resource name must match the embedded schema exactly, including its namespace prefix.
      using (Stream stream = assembly.GetManifestResourceStream(fileSchemaSequenceMaxum))
      {
        ValidationEventHandler eventHandler = new ValidationEventHandler(schemaValidationEventHandler);

        XmlSchema xmlSchema = XmlSchema.Read(stream, eventHandler);
        if (xmlSchema != null)
        {
          schemas.Add(xmlSchema);
        }
      }

        schemas.Compile();

      bool errors = false;
      string messageDetails = String.Empty;
      XDocument sequenceXElement = XDocument.Load(filename);
      // Each validation problem sets errors, and messageDetails keeps the most recent message,
      // which becomes the exception detail.
      sequenceXElement.Validate(schemas,
              (o, e) =>
              {
                messageDetails = e.Message;
                trace.InfoHigh(msg => messageDetails);
                errors = true;
              }
              );
      if (errors)
      {
        throw new UserMessageException(MessageBuilder.BuildMessage("steMessage_SequenceFile_CouldNotValidate", "Couldn't validate content."),
                                       messageDetails);
      }

      // The file is loaded a second time as an XElement, because FromXml reads attributes and
      // descendants from the root element.
      XElement sequenceElement = XElement.Load(filename);
      // CreateChild runs Child_Create, which assigns a provisional Id and the MixedSequence type;
      // FromXml then overwrites both from the file.
      GcSequence sequence = DataPortal.CreateChild<GcSequence>(application.ParentAnalyzer, application);
      sequence.FromXml(application, sequenceElement);

      // Get Unused ID for the new Sequence
      if (application.SequenceList.Count > 0)
      {
        // On a clash the Id becomes max+1. With existing Ids 1, 2 and 5 and a file Id of 2, the
        // new Id is 6, and the Id setter renumbers the entries. A file Id with no clash is kept as
        // is.
        if (application.SequenceList.Where(p => p.Id == sequence.Id).FirstOrDefault() != null)
        {
          sequence.Id = application.SequenceList.Max(p => p.Id) + 1;
        }
      }

      application.SequenceList.Add(sequence);

      return sequence;
    }

    //-------------------------------------------------------------------------
    static void schemaValidationEventHandler(Object sender, ValidationEventArgs e)
    {
    }

 
    public static GcSequence CreateGcSequence(GcAnalyzer analyzer, GcApplication application)
    {
      // Runs Child_Create, which gives the new sequence the next free Id; the sequence is not
      // added to the application's list here.
      GcSequence item = DataPortal.CreateChild<GcSequence>(analyzer, application);
      return item;
    }

    #endregion

    //------------------------------------------------------
    //------------------------------------------------------
    #region Sequence Externalitzation

    /// <summary>
    /// Writes xml to file path
    /// </summary>
    /// <param name="path">Path of the file we want to store the Sequence object in.</param>
    public void WriteXml(string path)
    {
      XElement sequenceElement = ToXmlElement();

      sequenceElement.Save(path);
    }

    /// <summary>
    /// Formats the Sequence object to a xml format
    /// </summary>
    public XElement ToXmlElement()
    {
      // Writes Version, ID, Name and Type, adds StopAtEnd only when it has a value, and adds one
      // child element per entry. Return_app, Return_sequence and Default_flag are not written.
      // Name must be non-null, because XAttribute rejects a null value.
      XElement sequenceElement = new XElement("Sequence");

      // Version
      sequenceElement.Add(new XAttribute("Version", "1.0"));

      // ID
      sequenceElement.Add(new XAttribute("ID", Id));

      // Name
      sequenceElement.Add(new XAttribute("Name", Name));

      // Type
      sequenceElement.Add(new XAttribute("Type", Type.ToString()));

      // Stop at end
      if (StopAtEnd.HasValue == true)
      {
        sequenceElement.Add(new XAttribute("StopAtEnd", StopAtEnd));
      }

      // Entries
      foreach (GcSequenceEntry entry in this.SequenceEntryList)
      {
        sequenceElement.Add(entry.ToXmlElement());
      }

      return sequenceElement;
    }

    /// <summary>
    /// Assigns the Sequence object properties values from a xml element.
    /// </summary>
    /// <param name="element">Element with the core information of the Sequence</param>
    private void FromXml(GcApplication application, XElement element)
    {
      // The int cast throws when ID is missing, and Enum.Parse throws on a missing or unknown Type
      // name. StopAtEnd becomes null when its attribute is absent.
      Id = (int)element.Attribute("ID");
      Name = (string)element.Attribute("Name");
      Type = (SequenceType)Enum.Parse(typeof(SequenceType), (string)element.Attribute("Type"));
      StopAtEnd = (bool?)element.Attribute("StopAtEnd");

      // Descendants() yields every nested element at any depth, not only direct children, and each
      // one is handed to GcSequenceEntry.ReadXml.
      foreach (XElement methodElement in element.Descendants())
      {
        GcSequenceEntry sequenceEntry = GcSequenceEntry.ReadXml(application, this, methodElement);
        this.SequenceEntryList.Add(sequenceEntry);
      }
    }

    #endregion Configuration Externalitzation


    //-------------------------------------------------------------------------

    #region Data Access

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="GcSequence"/> class.
    /// </summary>
    public GcSequence() { }
    #endregion

    #region Child Fetch

    /// <summary>
    /// The entry list is loaded before Id is set, because the Id setter walks it. The Id is one
    /// more than the largest existing one, so Ids 3 and 7 give 8, or 1 when the application has no
    /// sequences.
    /// </summary>
    protected void Child_Create(GcAnalyzer analyzer, GcApplication application)
    {
      Logging logger = Logging.GetInstance();
      EH eh = new EH(logger);

      this.ParentAnalyzer = analyzer;
      this.MarkAsChild();

      LoadProperty(Application_idProperty, application.Id);
      LoadProperty(sequenceEntryListProperty, GcSequenceEntryList.GetGcSequenceEntryListBySequence(analyzer, this));

      GcSequenceList sequenceList = application.GetSequenceList();

      this.Id = sequenceList.Any() ? sequenceList.Max(seq => seq.Id) + 1 : 1;

      LoadProperty(TypeProperty, SequenceType.MixedSequence);

      eh.Exit();
    }

    protected void Child_Fetch(GcAnalyzer analyzer, GcApplication application,
                               IDtoGcSequence dto)
    {
      Logging logger = Logging.GetInstance();
      EH eh = new EH(logger);

      // Stops on a null dto before any state is set.
      eh.Check_NotNull(dto, "dto was null");

      this.ParentAnalyzer = analyzer;
      this.MarkAsChild();

      // LoadProperty fills the fields without running rules, setters or change events, so a
      // freshly fetched object is not marked as changed.
      LoadProperty(Application_idProperty, dto.Application_id);
      LoadProperty(IdProperty, dto.Id);
      LoadProperty(NameProperty, dto.Name);
      LoadProperty(TypeProperty, dto.Type);
      LoadProperty(stopAtEndProperty, dto.StopAtEnd);
      LoadProperty(Return_appProperty, dto.Return_app);
      LoadProperty(Return_sequenceProperty, dto.Return_sequence);
      LoadProperty(Default_flagProperty, dto.Default_flag);
      LoadProperty(sequenceEntryListProperty, GcSequenceEntryList.GetGcSequenceEntryListBySequence(analyzer, this));

      eh.Exit();
    }

    #endregion

    #region Child Methods

    /// <summary>
    /// Child update
    /// </summary>
    protected void Child_Update()
    {
      // A new accessor is made per call. The sequence row is written first, then the entry order
      // is checked, and then the entries are saved through the data portal.
      IDtoGcSequenceAccessor da = GetAccessor();
      da.UpdateObject(this);

      SequenceEntryList.VerifyContinuousSequence();

      DataPortal.UpdateChild(ReadProperty(sequenceEntryListProperty));
    }

    /// <summary>
    /// Child insert
    /// </summary>
    protected void Child_Insert()
    {
      IDtoGcSequenceAccessor da = GetAccessor();
      da.InsertObject(this);

      SequenceEntryList.VerifyContinuousSequence();

      DataPortal.UpdateChild(ReadProperty(sequenceEntryListProperty));
    }

    /// <summary>
    /// Child deleteSelf
    /// </summary>
    protected void Child_DeleteSelf()
    {
      // The row itself is removed later through DoDelete; here the entries are cleared and the
      // list is saved so that each entry's deletion is processed.
      this.ParentAnalyzer.AddForDeferredDeletion(this);

      // force all child data to delete
      SequenceEntryList.Clear();
      DataPortal.UpdateChild(ReadProperty(sequenceEntryListProperty));
    }

    public void DoDelete()
    {
      CS3Trace trace = OBJECT.CS3Trace(this);

      trace.Debug(msg => "Begin");

      IDtoGcSequenceAccessor da = GetAccessor();
      // Performs the actual row deletion that the analyzer carries out for an object registered by
      // Child_DeleteSelf.
      da.DeleteObject(this);

      trace.Debug(msg => "End");
    }

    public int DeleteOrder
    {
      // A fixed value that this sequence reports through IDeferredDeletion.
      get { return 90; }
    }

    /// <summary>
    /// Helper method to retrieve data accessor object
    /// </summary>
    private IDtoGcSequenceAccessor GetAccessor()
    {
      // The accessor implementation is resolved from the analyzer's Implementation and bound to
      // its connection, so ParentAnalyzer must have been set by Child_Create or Child_Fetch.
      IDtoGcSequenceAccessor da = (IDtoGcSequenceAccessor)Lookup.CreateObject(typeof(IDtoGcSequenceAccessor), this.ParentAnalyzer.Implementation);

      da.SetConnection(this.ParentAnalyzer.GetConnection());

      return da;
    }
    #endregion
    #endregion
  }
}
