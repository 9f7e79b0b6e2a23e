using System;
using System.Collections.Generic;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// The limit object oriented class for the GC
    /// application.
    /// Behaviour is inherited from GcBusinessBase which builds on the CSLA framework
    /// dtoGcLimit is an intermediate object which is used when accessing the  database
    /// </summary>
    [Serializable]
    public class GcLimit : GcBusinessBase<GcLimit>, IGcLimitBase, IDtoGcLimit, IDeferredDeletion
    {


        #region private data

        /// <summary>
        /// backing data for limit name property
        /// </summary>
        private static PropertyInfo<String> nameProperty = RegisterProperty<String>(typeof(GcLimit), new PropertyInfo<String>("Name", "Name"));

        /// <summary>
        /// backing data for limit id property
        /// </summary>
        private static PropertyInfo<int> limitIdProperty = RegisterProperty<int>(typeof(GcLimit), new PropertyInfo<int>("LimitId", "LimitId"));

        /// <summary>
        /// backing data for limit type property
        /// </summary>
        private static PropertyInfo<LimitType> typeProperty = RegisterProperty<LimitType>(typeof(GcLimit), new PropertyInfo<LimitType>("Type", "Type"));

        /// <summary>
        /// backing data for highHigh alarm handler property
        /// </summary>
        private static PropertyInfo<int?> highHighAlarmHandlerIdProperty = RegisterProperty<int?>(typeof(GcLimit), new PropertyInfo<int?>("HighHighAlarmHandlerId", "HighHighAlarmHandlerId"));

        /// <summary>
        /// backing data for highHigh use limit property
        /// </summary>
        private static PropertyInfo<bool?> useHighHighLimitProperty = RegisterProperty<bool?>(typeof(GcLimit), new PropertyInfo<bool?>("UseHighHighLimit", "UseHighHighLimit"));


        /// <summary>
        /// backing data for high alarm handler property
        /// </summary>
        private static PropertyInfo<int?> highAlarmHandlerIdProperty = RegisterProperty<int?>(typeof(GcLimit), new PropertyInfo<int?>("HighAlarmHandlerId", "HighAlarmHandlerId"));

        /// <summary>
        /// backing data for use high limit property
        /// </summary>
        private static PropertyInfo<bool?> useHighLimitProperty = RegisterProperty<bool?>(typeof(GcLimit), new PropertyInfo<bool?>("UseHighLimit", "UseHighLimit"));


        /// <summary>
        /// backing data for low alarm handler property
        /// </summary>
        private static PropertyInfo<int?> lowAlarmHandlerIdProperty = RegisterProperty<int?>(typeof(GcLimit), new PropertyInfo<int?>("LowAlarmHandlerId", "LowAlarmHandlerId"));

        /// <summary>
        /// backing data for use low limit property
        /// </summary>
        private static PropertyInfo<bool?> useLowLimitProperty = RegisterProperty<bool?>(typeof(GcLimit), new PropertyInfo<bool?>("UseLowLimit", "UseLowLimit"));

        /// <summary>
        /// backing data for lowLow alarm handler property
        /// </summary>
        private static PropertyInfo<int?> lowLowAlarmHandlerIdProperty = RegisterProperty<int?>(typeof(GcLimit), new PropertyInfo<int?>("LowLowAlarmHandlerId", "LowLowAlarmHandlerId"));

        /// <summary>
        /// backing data for use lowLow limit property
        /// </summary>
        private static PropertyInfo<bool?> useLowLowLimitProperty = RegisterProperty<bool?>(typeof(GcLimit), new PropertyInfo<bool?>("UseLowLowLimit", "UseLowLowLimit"));

        /// <summary>
        /// backing data for highHigh limit property
        /// </summary>
        private static PropertyInfo<double?> highHighLimitProperty = RegisterProperty<double?>(typeof(GcLimit), new PropertyInfo<double?>("HighHighLimit", "HighHighLimit"));

        /// <summary>
        /// backing data for high limit property
        /// </summary>
        private static PropertyInfo<double?> highLimitProperty = RegisterProperty<double?>(typeof(GcLimit), new PropertyInfo<double?>("HighLimit", "HighLimit"));

        /// <summary>
        /// backing data for low limit property
        /// </summary>
        private static PropertyInfo<double?> lowLimitProperty = RegisterProperty<double?>(typeof(GcLimit), new PropertyInfo<double?>("LowLimit", "LowLimit"));

        /// <summary>
        /// backing data for lowLow limit property
        /// </summary>
        private static PropertyInfo<double?> lowLowLimitProperty = RegisterProperty<double?>(typeof(GcLimit), new PropertyInfo<double?>("LowLowLimit", "LowLowLimit"));

        /// <summary>
        /// reference counter
        /// </summary>
        private int _numberOfReferences;

        #endregion

        
        #region public properties

        /// <summary>
        /// Returns a string key that can be used to identify an object in the database.
        /// The usage is in support of the transcation framwork described in the 
        /// GcNet.DataLogger.TransactionFramework.Doc.pdf
        /// </summary>
        public string IdentificationTag
        {
            get
            {
                // Requires a parent application. For example, a parent tag "A1" and Id 5 give
                // "A1:GcLimit-5".
                return string.Format("{0}:GcLimit-{1}", ParentApplication.IdentificationTag, Id);
            }
        }

        /// <summary>
        /// The application Id.
        /// </summary>
        public int ApplicationId
        {
            get
            {
                // Taken from the parent application, so it needs ParentApplication to be set.
                return ParentApplication.Id;
            }
        }

        /// <summary>
        /// A string to be used in list boxes
        /// Concatinates the Name and the ID (if the name is not empty or whitespace)
        /// </summary>
        public string LimitNameForDisplay
        {
            get
            {
                // The id always follows in parentheses. A null or whitespace name gives just "
                // (5)" with a leading space, otherwise "Pump (5)".
                string nameid = " ({0})";
                if (Name == null || Name.Trim() == string.Empty)
                    return String.Format(nameid, Id);
                else
                    return Name + String.Format(nameid, Id);
            }
        }

        /// <summary>
        /// limit name string property
        /// </summary>
        [GcTestProp("0.000", "9.000")]
        public String Name
        {
            get
            {
                return GetProperty<String>(nameProperty);
            }
            set
            {
                SetProperty<String>(nameProperty, value);
            }
        }

        /// <summary>
        /// identification of the GcLimit
        /// </summary>
        public int Id
        {
            get
            {
                return GetProperty<int>(limitIdProperty);
            }
            set
            {
                SetProperty<int>(limitIdProperty, value);
            }
        }


        /// <summary>
        /// limit type selector
        /// </summary>
        public LimitType Type
        {
            get
            {
                // Always reports TwoSided. The registered typeProperty value does not affect what
                // this returns.
                return LimitType.AnalogLimit;
            }
        }


        /// <summary>
        /// highHigh alarm handler id
        /// </summary>
        public int? HighHighAlarmHandlerId
        {
            get
            {
                return GetProperty<int?>(highHighAlarmHandlerIdProperty);
            }
            set
            {
                // Changing the id also raises a change for HighHighAlarmHandler, so anything bound
                // to the handler object refreshes.
                SetProperty(highHighAlarmHandlerIdProperty, value);
                OnPropertyChanged("HighHighAlarmHandler");
            }
        }

        /// <summary>
        /// highHigh alarm handler presentation property based on the alarm ID.
        /// </summary>
        public GcAlarmHandler HighHighAlarmHandler
        {
            get
            {
                // The handler is looked up in the parent application's list on every read. A null
                // id gives a null handler without touching the parent.
                if (HighHighAlarmHandlerId != null)
                    return ParentApplication.AlarmHandlerList.GetById(HighHighAlarmHandlerId.Value);
                else
                    return null;
            }
            set
            {
                // The handler is stored through its AlarmCode, so the id held here is the alarm
                // code, not a list position.
                if (value != null)
                    HighHighAlarmHandlerId = value.AlarmCode;
                else
                    HighHighAlarmHandlerId = null;

                OnPropertyChanged("HighHighAlarmHandler");
            }
        }


        /// <summary>
        /// use highHigh limit flag
        /// </summary>
        [GcTestProp("0.000", "9.000")]
        public bool? UseHighHighLimit
        {
            get
            {
                return GetProperty<bool?>(useHighHighLimitProperty);
            }
            set
            {
                SetProperty<bool?>(useHighHighLimitProperty, value);
            }
        }

        /// <summary>
        /// high alarm handler id
        /// </summary>
        public int? HighAlarmHandlerId
        {
            get
            {
                return GetProperty<int?>(highAlarmHandlerIdProperty);
            }
            set
            {
                // Raises a change for HighAlarmHandler as well, so bindings to the handler object
                // refresh.
                SetProperty(highAlarmHandlerIdProperty, value);
                OnPropertyChanged("HighAlarmHandler");
            }
        }

        /// <summary>
        /// high alarm handler presentation property based on the alarm ID.
        /// </summary>
        public GcAlarmHandler HighAlarmHandler
        {
            get
            {
                // A null id gives a null handler. Otherwise the handler is read from the parent
                // application's list on each access.
                if (HighAlarmHandlerId != null)
                    return ParentApplication.AlarmHandlerList.GetById(HighAlarmHandlerId.Value);
                else
                    return null;
            }
            set
            {
                if (value != null)
                    HighAlarmHandlerId = value.AlarmCode;
                else
                    HighAlarmHandlerId = null;

                OnPropertyChanged("HighAlarmHandler");
            }
        }


        /// <summary>
        /// use high limit flag
        /// </summary>
        [GcTestProp("0.000", "9.000")]
        public bool? UseHighLimit
        {
            get
            {
                return GetProperty<bool?>(useHighLimitProperty);
            }
            set
            {
                SetProperty<bool?>(useHighLimitProperty, value);
            }
        }

        /// <summary>
        /// low alarm handler id
        /// </summary>
        public int? LowAlarmHandlerId
        {
            get
            {
                return GetProperty<int?>(lowAlarmHandlerIdProperty);
            }
            set
            {
                // Raises a change for LowAlarmHandler as well, so bindings to the handler object
                // refresh.
                SetProperty(lowAlarmHandlerIdProperty, value);
                OnPropertyChanged("LowAlarmHandler");
            }
        }

        /// <summary>
        /// low alarm handler presentation property based on the alarm ID.
        /// </summary>
        public GcAlarmHandler LowAlarmHandler
        {
            get
            {
                // A null id gives a null handler. Otherwise the handler is read from the parent
                // application's list on each access.
                if (LowAlarmHandlerId != null)
                    return ParentApplication.AlarmHandlerList.GetById(LowAlarmHandlerId.Value);
                else
                    return null;
            }
            set
            {
                if (value != null)
                    LowAlarmHandlerId = value.AlarmCode;
                else
                    LowAlarmHandlerId = null;

                OnPropertyChanged("LowAlarmHandler");
            }
        }

        /// <summary>
        /// use low limit flag
        /// </summary>
        [GcTestProp("0.000", "9.000")]
        public bool? UseLowLimit
        {
            get
            {
                return GetProperty<bool?>(useLowLimitProperty);
            }
            set
            {
                SetProperty<bool?>(useLowLimitProperty, value);
            }
        }

        /// <summary>
        /// lowLow alarm handler id
        /// </summary>
        public int? LowLowAlarmHandlerId
        {
            get
            {
                return GetProperty<int?>(lowLowAlarmHandlerIdProperty);
            }
            set
            {
                // Raises a change for LowLowAlarmHandler as well, so bindings to the handler
                // object refresh.
                SetProperty(lowLowAlarmHandlerIdProperty, value);
                OnPropertyChanged("LowLowAlarmHandler");
            }
        }

        /// <summary>
        /// lowLow alarm handler presentation property based on the alarm ID.
        /// </summary>
        public GcAlarmHandler LowLowAlarmHandler
        {
            get
            {
                // A null id gives a null handler. Otherwise the handler is read from the parent
                // application's list on each access.
                if (LowLowAlarmHandlerId != null)
                    return ParentApplication.AlarmHandlerList.GetById(LowLowAlarmHandlerId.Value);
                else
                    return null;
            }
            set
            {
                if (value != null)
                    LowLowAlarmHandlerId = value.AlarmCode;
                else
                    LowLowAlarmHandlerId = null;

                OnPropertyChanged("LowLowAlarmHandler");
            }
        }

        /// <summary>
        /// use lowLow limit flag
        /// </summary>
        [GcTestProp("0.000", "9.000")]
        public bool? UseLowLowLimit
        {
            get
            {
                return GetProperty<bool?>(useLowLowLimitProperty);
            }
            set
            {
                SetProperty<bool?>(useLowLowLimitProperty, value);
            }
        }


        /// <summary>
        /// highHigh limit property
        /// </summary>
        [GcTestProp("0.000", "9.000")]
        public double? HighHighLimit
        {
            get
            {
                return GetProperty<double?>(highHighLimitProperty);
            }
            set
            {
                SetProperty<double?>(highHighLimitProperty, value);
            }
        }

        /// <summary>
        /// High threshold, nullable. A newly created limit starts it at 0.
        /// </summary>
        [GcTestProp("0.000", "9.000")]
        public double? HighLimit
        {
            get
            {
                return GetProperty<double?>(highLimitProperty);
            }
            set
            {
                SetProperty<double?>(highLimitProperty, value);
            }
        }

        /// <summary>
        /// Low threshold, nullable. A newly created limit starts it at 0.
        /// </summary>
        [GcTestProp("0.000", "9.000")]
        public double? LowLimit
        {
            get
            {
                return GetProperty<double?>(lowLimitProperty);
            }
            set
            {
                SetProperty<double?>(lowLimitProperty, value);
            }
        }


        /// <summary>
        /// LowLow threshold, nullable. A newly created limit starts it at 0.
        /// </summary>
        [GcTestProp("0.000", "9.000")]
        public double? LowLowLimit
        {
            get
            {
                return GetProperty<double?>(lowLowLimitProperty);
            }
            set
            {
                SetProperty<double?>(lowLowLimitProperty, value);
            }
        }

        #endregion

        #region data utility behaviors
        /// <summary>
        /// behavior for finding an alarm handler via a parent application.
        /// </summary>
        public GcAlarmHandler FindAlarmHandler(int? id)
        {
            // Unlike the handler properties, this returns null instead of requiring a parent
            // application.
            if (id == null)
                return null;

            if (ParentApplication == null)
                return null;

            return ParentApplication.AlarmHandlerList.GetById(id);

        }

        /// <summary>
        /// returns the alarm handler list of the parent application
        /// </summary>
        /// <returns></returns>
        public GcAlarmHandlerList GetAlarmHandlerList()
        {
            // Null when the limit has no parent application.
            if (ParentApplication == null)
                return null;

            return ParentApplication.AlarmHandlerList;

        }

        ///<summary>
        ///Returns a list of all items that reference this limit.
        ///</summary>
        ///<returns></returns>
        public List<GcLimitedItem> UsedBy
        {
            get
            {
                // Items are matched by Limit.Id against this limit's Id. When the application has
                // no limited item list, an empty list is returned, never null.
                GcLimitedItemList list = ParentApplication.LimitedItemList;
                if (list != null)
                {
                    return (from p in list
                            where p.Limit.Id == Id
                            select p).ToList();
                }
                else
                {
                    return new List<GcLimitedItem>();
                }
            }
        }

        #endregion

        
        #region constructors

        /// <summary>
        /// calls the child create that takes an analyzer, an id and a name to populate the GcLimit with.
        /// </summary>
        /// <param name="analyzer"></param>
        /// <returns></returns>
        public static GcLimit CreateLimit(GcAnalyzer analyzer, int id, String name)
        {
            // CreateChild routes to Child_Create(analyzer, id, name).
            return DataPortal.CreateChild<GcLimit>(analyzer, id, name);
        }

        /// <summary>
        /// calls the child fetch that takes a data transfer object as its argument
        /// GcLimit is populated from the values in the data transfer object
        /// </summary>
        /// <param name="gcLimitBaseList"></param> 
        /// <param name="analyzer"></param>
        /// <returns></returns>
        internal static GcLimit BuildGcLimit(GcAnalyzer analyzer, GcLimitList gcLimitBaseList, IDtoGcLimit data)
        {
            // FetchChild routes to Child_Fetch(analyzer, data). The list argument is not passed
            // on.
            return DataPortal.FetchChild<GcLimit>(analyzer, data);
        }

        /// <summary>
        /// this constructor is only here to prohibit the use of it by consumers
        /// we want to use our own constructors, which follow
        /// </summary>
        private GcLimit()
            : base()
        {
        }

        #endregion 

        #region CHILD data access

        /// <summary>
        /// This method is marked as a Child_Fetch in order to satisfy the CSLA framework requirements for processing.
        /// </summary>
        /// <param name="analyzer">The parent analyzer</param>
        /// <param name="dto">the data transfer object</param>
        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcLimit dto)
        {
            Logging log = Logging.GetInstance();
            EH eh = new EH(log);
            // The dto must be present, since every property below is loaded from it.
            eh.Check_NotNull(dto, "dto was null");


            // Set first, because update, insert and delete later take the accessor Implementation
            // and the connection from this analyzer.
            ParentAnalyzer = analyzer;

            // Marked as a child, so CSLA saves it through its parent list rather than on its own.
            MarkAsChild();

            // LoadProperty sets values without running rules or marking the object dirty, so a
            // freshly fetched limit starts unchanged.
            LoadProperty<String>(nameProperty, dto.Name);
            LoadProperty<int>(limitIdProperty, dto.Id);
            LoadProperty<bool?>(useLowLowLimitProperty, dto.UseLowLowLimit);
            LoadProperty<bool?>(useLowLimitProperty, dto.UseLowLimit);
            LoadProperty<bool?>(useHighLimitProperty, dto.UseHighLimit);
            LoadProperty<bool?>(useHighHighLimitProperty, dto.UseHighHighLimit);
            LoadProperty<double?>(lowLowLimitProperty, dto.LowLowLimit);
            LoadProperty<double?>(lowLimitProperty, dto.LowLimit);
            LoadProperty<double?>(highLimitProperty, dto.HighLimit);
            LoadProperty<double?>(highHighLimitProperty, dto.HighHighLimit);
            LoadProperty<int?>(lowLowAlarmHandlerIdProperty, dto.LowLowAlarmHandlerId);
            LoadProperty<int?>(lowAlarmHandlerIdProperty, dto.LowAlarmHandlerId);
            LoadProperty<int?>(highAlarmHandlerIdProperty, dto.HighAlarmHandlerId);
            LoadProperty<int?>(highHighAlarmHandlerIdProperty, dto.HighHighAlarmHandlerId);

            eh.Exit();
        }

        /// <summary>
        /// initializes the dependancies for a new instance of the GcLimit
        /// </summary>
        /// <param name="analyzer"></param>
        protected void Child_Create(GcAnalyzer analyzer, int id, String name)
        {
            Logging log = Logging.GetInstance();
            EH eh = new EH(log);

            // Set first, because later data access takes the accessor Implementation and the
            // connection from this analyzer.
            ParentAnalyzer = analyzer;

            // Marked as a child, so CSLA saves it through its parent list rather than on its own.
            MarkAsChild();

            LoadProperty<String>(nameProperty, name);
            LoadProperty<int>(limitIdProperty, id);
            // A new limit starts with all four thresholds at 0. The use flags and alarm handler
            // ids are left null.
            LoadProperty<double?>(lowLowLimitProperty, 0);
            LoadProperty<double?>(lowLimitProperty, 0);
            LoadProperty<double?>(highLimitProperty, 0);
            LoadProperty<double?>(highHighLimitProperty, 0);

            eh.Exit();
        }

        /// <summary>
        /// Called by the CSLA framework when an instance of this class is updated.
        /// </summary>
        protected void Child_Update()
        {
            Logging log = Logging.GetInstance();
            EH eh = new EH(log);

                // The accessor is resolved per call by the analyzer's Implementation and bound to
                // that analyzer's connection before writing.
                IDtoGcLimitAccessor svc = (IDtoGcLimitAccessor)Lookup.CreateObject(typeof(IDtoGcLimitAccessor), ParentAnalyzer.Implementation);
                svc.SetConnection(ParentAnalyzer.GetConnection());
                svc.UpdateObject(this);

            eh.Exit();
        }

        /// <summary>
        /// Called by the CSLA framework when an instance of this class is inserted.
        /// </summary>
        protected void Child_Insert()
        {
            Logging log = Logging.GetInstance();
            EH eh = new EH(log);


                // Same accessor resolution as update. The object itself is passed as the
                // IDtoGcLimit to insert.
                IDtoGcLimitAccessor svc = (IDtoGcLimitAccessor)Lookup.CreateObject(typeof(IDtoGcLimitAccessor), ParentAnalyzer.Implementation);
                svc.SetConnection(ParentAnalyzer.GetConnection());
                svc.InsertObject(this);

            eh.Exit();
        }



        /// <summary>
        /// Called by the CSLA framework when an instance of this class is deleted.
        /// </summary>
        protected void Child_DeleteSelf()
        {
            // Deletion is deferred. The limit is registered with the analyzer, and its row is only
            // removed later in DoDelete.
            ParentAnalyzer.AddForDeferredDeletion(this);

            // The four handler ids are cleared through the setters before the write below. This
            // means the stored row no longer refers to any alarm handler while it waits for
            // deletion.
            HighHighAlarmHandlerId = null;
            HighAlarmHandlerId = null;
            LowAlarmHandlerId = null;
            LowLowAlarmHandlerId = null;

            // This writes the cleared handler ids with an update, not a delete.
            IDtoGcLimitAccessor svc = (IDtoGcLimitAccessor)Lookup.CreateObject(typeof(IDtoGcLimitAccessor), ParentAnalyzer.Implementation);
            svc.SetConnection(ParentAnalyzer.GetConnection());
            svc.UpdateObject(this);

        }

        /// <summary>
        /// Called during the deferred deletion procedure
        /// </summary>
        public void DoDelete()
        {
            Logging log = Logging.GetInstance();
            EH eh = new EH(log);

                // Runs in the deferred deletion step and removes the stored row through the
                // analyzer's accessor and connection.
                IDtoGcLimitAccessor svc = (IDtoGcLimitAccessor)Lookup.CreateObject(typeof(IDtoGcLimitAccessor), ParentAnalyzer.Implementation);
                svc.SetConnection(ParentAnalyzer.GetConnection());
                svc.DeleteObject(this);

            eh.Exit();
        }

        #endregion


		#region IReleasableObject
		public int DeleteOrder
		{
			// Constant for every limit. The value does not depend on the instance.
			get { return 40; }
		}
		#endregion


        public int NumberOfReferences
        {
            get { return 0; }
        }

        public void AddReference()
        {
            _numberOfReferences++;
        }

        public void RemoveReference()
        {
            _numberOfReferences--;
        }
    }
}
