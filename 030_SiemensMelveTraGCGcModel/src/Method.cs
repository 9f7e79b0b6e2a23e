/* This is a method file.  It knows how to export and import itself. */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using Csla;
using Common;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// This class is the container that holds eocerything dealing
    /// with the setup of an analysis run.  
    /// </summary>
    [Serializable]
    public partial class Method : GcBusinessBase<Method>
    {
        #region Business Methods

        /// <summary>
        /// Get or set the application ID.
        /// </summary>
        public int ApplicationId
        {
            get { return GetProperty<int>(ApplicationIdProperty); }
            set { SetProperty<int>(ApplicationIdProperty, value); }
        }

        /// <summary>
        /// Get or set the method ID.
        /// </summary>
        public int Id
        {
            get { return GetProperty<int>(IdProperty); }
            set { SetProperty<int>(IdProperty, value); }
        }

        /// <summary>
        /// Get or set the method name
        /// </summary>
        public string Name
        {
            get { return GetProperty<string>(NameProperty); }
            set { SetProperty<string>(NameProperty, value); }
        }

        /// <summary>
        /// Get the cycle object
        /// </summary>
        public Cycle Cycle
        {
            get
            {
                if (FieldExistsAndIsNotNull(CycleProperty) == false)
                {
                    if (this.IsNew)
                    {
                        // A new method gets a default part; an existing one loads from the
                        // database and checks its rules, so a database method loads lazily and
                        // only once.
                        this.LoadProperty(CycleProperty, Cycle.NewCycle(this.ApplicationId));
                    }
                    else 
                    {
                        this.LoadProperty(CycleProperty, Cycle.GetCycle(this));
                        this.Cycle.CheckRules();
                    }
                }
                return GetProperty<Cycle>(CycleProperty);
            }
        }

        /// <summary>
        /// Get the run record object.
        /// </summary>
        public RunRecord RunRecord
        {
            get
            {
                if (FieldExistsAndIsNotNull(RunRecordProperty) == false)
                {
                    if (this.IsNew)
                    {
                        this.LoadProperty(RunRecordProperty, RunRecord.NewRunRecord());
                        GcApplication appToCheck = AnalyzerContext.GetApplication(this.ApplicationId);
                        if (appToCheck != null)
                        {
                            // New methods in an application with an FPD detector get FPD run
                            // defaults: custom parameter 1, its library name, and argument 10.
                            if (appToCheck.DetectorList.HasFpd)
                            {
                                this.RunRecord.RunCustomParam = 1;
                                this.RunRecord.CustomParam1Name = "Fpd31.dll";
                                this.RunRecord.CustomParam1Arg = 10;
                            }
                        }
                    }
                    else
                    {
                        this.LoadProperty(RunRecordProperty, RunRecord.GetRunRecord(this));
                    }
                }
                return GetProperty<RunRecord>(RunRecordProperty);
            }
        }

        /// <summary>
        /// Get the baseline file object.
        /// </summary>
        public BaselineFile BaselineFile
        {
            get
            {
                if (FieldExistsAndIsNotNull(BaselineFileProperty) == false)
                {
                    if (this.IsNew)
                    {
                        this.LoadProperty(BaselineFileProperty, BaselineFile.NewBaselineFile(this.ApplicationId));
                    }
                    else 
                    {
                        this.LoadProperty(BaselineFileProperty, BaselineFile.GetBaselineFile(this)); 
                    }
                }
                return GetProperty<BaselineFile>(BaselineFileProperty);
            }
        }

        /// <summary>
        /// Get the NamedPeakArrayList List object.
        /// that appear as an array within a method.
        /// </summary>
        public NamedPeakArrayList NamedPeakArrayList
        {
            get
            {
                if (FieldExistsAndIsNotNull(NamedPeakArrayListProperty) == false)
                {
                    if (this.IsNew)
                    {
                        this.LoadProperty(NamedPeakArrayListProperty, NamedPeakArrayList.NewNamedPeakArrayList(this.ApplicationId));
                    }
                    else
                    {
                        this.LoadProperty(NamedPeakArrayListProperty, NamedPeakArrayList.GetNamedPeakArrayList(this));
                        this.NamedPeakArrayList.CheckRules();
                    }
                }
                return GetProperty<NamedPeakArrayList>(NamedPeakArrayListProperty);
            }
        }

        /// <summary>
        /// Get the GroupArrayList List object.
        /// that appear as an array within a method.
        /// </summary>
        public GroupArrayList GroupArrayList
        {
            get
            {
                if (FieldExistsAndIsNotNull(GroupArrayListProperty) == false)
                {
                    if (this.IsNew)
                    {
                        this.LoadProperty(GroupArrayListProperty, GroupArrayList.NewGroupArrays(this.ApplicationId));
                    }
                    else
                    {
                        this.LoadProperty(GroupArrayListProperty, GroupArrayList.GetGroupArrays(this));
                        this.GroupArrayList.CheckRules();
                    }
                }
                return GetProperty<GroupArrayList>(GroupArrayListProperty);
            }
        }

        /// <summary>
        /// Get the IntEventTableList List object
        /// that appear as an array within a method.
        /// </summary>
        public IntEventTableList IntEventTableList
        {
            get
            {
                if (FieldExistsAndIsNotNull(IntEventTableListProperty) == false)
                {
                    if (this.IsNew)
                    {
                        this.LoadProperty(IntEventTableListProperty, IntEventTableList.NewIntEventTableList(this.ApplicationId));
                    }
                    else
                    {
                        this.LoadProperty(IntEventTableListProperty, IntEventTableList.GetIntEventTableList(this, true));
                        this.IntEventTableList.CheckRules();
                    }
                }
                return GetProperty<IntEventTableList>(IntEventTableListProperty);
            }
        }

        /// <summary>
        /// Get the manual integration fix list.
        /// </summary>
        public IntEventTableList ManualIntFixTableList
        {
            get
            {
                if (FieldExistsAndIsNotNull(ManualIntFixTableListProperty) == false)
                {
                    if (this.IsNew)
                    {
                        this.LoadProperty(ManualIntFixTableListProperty, IntEventTableList.NewIntEventTableList(this.ApplicationId));
                    }
                    else
                    {
                        this.LoadProperty(ManualIntFixTableListProperty, IntEventTableList.GetIntEventTableList(this, false));
                    }
                }
                return GetProperty<IntEventTableList>(ManualIntFixTableListProperty);
            }
        }

        /// <summary>
        /// Get the PerformanceParamsList object.
        /// </summary>
        public PerformanceParamsList PerformanceParamsList
        {
            get
            {
                if (FieldExistsAndIsNotNull(PerformanceParamsListProperty) == false)
                {
                    if (this.IsNew)
                    {
                        this.LoadProperty(PerformanceParamsListProperty, PerformanceParamsList.NewPerformanceParamsList(this.ApplicationId));
                    }
                    else
                    {
                        this.LoadProperty(PerformanceParamsListProperty, PerformanceParamsList.GetPerformanceParamsList(this));
                    }
                }
                return GetProperty<PerformanceParamsList>(PerformanceParamsListProperty);
            }
        }

        /// <summary>
        /// Get the ResultMapList object.
        /// </summary>
        public ResultMapList ResultMapList
        {
            get
            {
                if (FieldExistsAndIsNotNull(ResultMapListProperty) == false)
                {
                    if (this.IsNew)
                    {
                        this.LoadProperty(ResultMapListProperty, ResultMapList.NewResultMapList(this.ApplicationId));
                    }
                    else
                    {
                        this.LoadProperty(ResultMapListProperty, ResultMapList.GetResultMapList(this));
                    }
                }
                return GetProperty<ResultMapList>(ResultMapListProperty);
            }
        }

        /// <summary>
        /// Get the SmootheningList.
        /// </summary>
        public SmoothArrayList SmoothArrayList
        {
            get
            {
                if (FieldExistsAndIsNotNull(SmoothArrayListProperty) == false)
                {
                    if (this.IsNew)
                    {
                        this.LoadProperty(SmoothArrayListProperty, SmoothArrayList.NewSmoothArrayList(this.ApplicationId));
                    }
                    else
                    {
                        this.LoadProperty(SmoothArrayListProperty, SmoothArrayList.GetSmoothArrayList(this));
                        this.SmoothArrayList.CheckRules();
                    }
                }
                return GetProperty<SmoothArrayList>(SmoothArrayListProperty);
            }
        }

        /// <summary>
        /// Get the SimDisSetup object
        /// </summary>
        public SimDisSetup SimDisSetup
        {
            get
            {
                if (FieldExistsAndIsNotNull(SimDisSetupProperty) == false)
                {
                    // check simdis licensed first
                    if (Common.ServiceManager.IsSimDisLicensed)
                    {
                        this.LoadProperty(SimDisSetupProperty, SimDisSetup.GetSimDisSetup(this));
                    }
                }
                return GetProperty<SimDisSetup>(SimDisSetupProperty);
            }
            set
            {
                SetProperty<SimDisSetup>(SimDisSetupProperty, value);
            }
        }

        /// <summary>
        /// Get the named peak array of the detector used by the simdis setup
        /// </summary>
        public NamedPeakArray SimDisNamedPeakArray
        {
            get
            {
                NamedPeakArray retval = null;
                if (this.SimDisSetup != null)
                {
                    // Null when there is no SimDis setup or no named peak array for its detector.
                    retval = this.NamedPeakArrayList.FirstOrDefault(p => p.DetectorId == this.SimDisSetup.SetupMethod.DetID);
                }
                return retval;
            }
        }

        /// <summary>
        /// Get or set the source.
        /// </summary>
        public ObjectSource Source
        {
            get { return GetProperty<ObjectSource>(SourceProperty); }
            set { SetProperty<ObjectSource>(SourceProperty, value); }
        }

        /// <summary>
        /// Get or set the file path this object is associated with
        /// </summary>
        public string FilePath
        {
            get { return GetProperty<string>(FilePathProperty); }
            set { SetProperty<string>(FilePathProperty, value); }
        }
        #endregion // Business Methods

        #region Data Field
        /// <summary>
        /// Weak internal reference to the method table in DataAccess,
        /// used to synchronize cached data with database
        /// </summary>
        [NonSerialized]
        private DataTable _method;

        /// <summary>
        /// Get or set the configuration.  This is a standalone
        /// field unage by MbmFile and databases.
        /// </summary>
        public byte[] Config { get; private set; }
        #endregion // Data Field

        #region Business Rules

        #endregion // Business Rules

        #region Factory Methods

        /// <summary>
        /// Create a new Method
        /// </summary>
        public static Method NewMethod()
        {
            // "-1" creates an orphan method
            return new Method(-1);
        }

        /// <summary>
        /// Create a new Method
        /// </summary>
        /// <param name="appId">The application Id</param>
        internal static Method NewMethod(int appId)
        {
            return new Method(appId);
        }

        /// <summary>
        /// Creates a Method object from given DataRow
        /// </summary>
        /// <param name="dr">The DataRow containing the data</param>
        internal static Method GetMethod(DataRow dr)
        {
            return new Method(dr);
        }
        #endregion // Factory Methods

        #region Constructors

        /// <summary>
        /// Constructor is private to force use of factory method
        /// </summary>
        private Method(int appId)
        {
            this.MarkAsChild();
            this.ApplicationId = appId;
            // A new method is marked as existing only in memory until it is saved.
            this.Source = ObjectSource.Memory;   // forces new memory objects to get stored in memory
            // Marking clean touches every lazy getter, so the default parts are created right
            // away; MarkNew then restores the new state that MarkOld cleared.
            this.MarkAllClean();
            this.MarkNew();

            // attach to the DataAccess query internals so that this
            // object sync's with the database
            this.SubscribeActiveQueryEvent();
        }

        /// <summary>
        /// Constructs this object from the given DataRow
        /// </summary>
        /// <param name="dr"></param>
        private Method(DataRow dr)
        {
            this.MarkAsChild();
            this.LoadProperty(ApplicationIdProperty, (int)dr["application_id"]);
            this.LoadProperty(IdProperty, (int)dr["method_id"]);
            string metName = "Unnamed";
            object berVal = dr["method_name"];
            if (berVal != null && !string.IsNullOrEmpty(berVal.ToString()))
            {
                metName = berVal.ToString();
            }
            this.LoadProperty(NameProperty, metName); 
            // Database rows are flagged as both database and memory so they are not saved again as
            // new memory objects.
            this.Source = ObjectSource.Database | ObjectSource.Memory;    // keeps database objects from getting resaved im memory.
            this.MarkOld();

            // attach to the DataAccess query internals so that this
            // object sync's with the database
            this.SubscribeActiveQueryEvent();
        }
        #endregion // Constructors

        #region Clean Up

        /// <summary>
        /// Cleanly disposes of unmanaged resources
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            this.UnsubscribeActiveQueryEvent();
            base.Dispose(disposing);
        }
        #endregion // Clean Up

        #region Commands

        #endregion // Commands

        #region Data Access

        /// <summary>
        /// Sync this object to the underlying data
        /// </summary>
        private void SubscribeActiveQueryEvent()
        {
            if (AnalyzerContext.Analyzer != null &&
                AnalyzerContext.Analyzer.Connection != null)
            {
                // Without an analyzer connection there is no subscription and no renames are
                // tracked.
                _method = AnalyzerContext.Analyzer.Connection.method;
                _method.ColumnChanged += new DataColumnChangeEventHandler(method_ColumnChanged);
            }
        }

        /// <summary>
        /// Unsync this object from the underlying data
        /// </summary>
        private void UnsubscribeActiveQueryEvent()
        {
            if (_method != null)
            {
                // A new delegate works for removal because delegates compare by target and method.
                _method.ColumnChanged -= new DataColumnChangeEventHandler(method_ColumnChanged);
                _method = null;
            }
        }

        /// <summary>
        /// Update the fields of this object when the underlying data changes.  This method
        /// is not meant to be called outside [AnalyzerContext].
        /// </summary>
        private void method_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (!e.Row.IsNull("application_id") &&
                !e.Row.IsNull("method_id"))
            {
                if ((int)e.Row["application_id"] == this.ApplicationId &&
                    (int)e.Row["method_id"] == this.Id)
                {
                    // ProposedValue is assumed to be non-null; a database null arrives as DBNull
                    // and is shown as Unnamed.
                    bool metNameNull = e.ProposedValue.GetType() == typeof(DBNull);

                    switch (e.Column.ColumnName)
                    {
                        case "method_name":
                            this.Name = metNameNull ? "Unnamed" : (string)e.ProposedValue;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        #endregion // Data Access

        #region Property Info

        #region ApplicationId
        private static PropertyInfo<int> ApplicationIdProperty = RegisterProperty<int>(new PropertyInfo<int>("ApplicationId", "Application ID", -1));
        #endregion
        #region MethodId
        private static PropertyInfo<int> IdProperty = RegisterProperty<int>(new PropertyInfo<int>("Id", "ID", -1));
        #endregion
        #region Name
        private static PropertyInfo<string> NameProperty = RegisterProperty<string>(new PropertyInfo<string>("Name", "Name", "Unnamed"));
        #endregion
        #region Cycle
        private static PropertyInfo<Cycle> CycleProperty = RegisterProperty<Cycle>(new PropertyInfo<Cycle>("Cycle"));
        #endregion
        #region RunRecord
        private static PropertyInfo<RunRecord> RunRecordProperty = RegisterProperty<RunRecord>(new PropertyInfo<RunRecord>("RunRecord", "RunRecord", null));
        #endregion
        #region BaselineFile
        private static PropertyInfo<BaselineFile> BaselineFileProperty = RegisterProperty<BaselineFile>(new PropertyInfo<BaselineFile>("BaselineFile", "BaselineFile", null));
        #endregion
        #region NamedPeakArrayList
        private static PropertyInfo<NamedPeakArrayList> NamedPeakArrayListProperty = RegisterProperty<NamedPeakArrayList>(new PropertyInfo<NamedPeakArrayList>("NamedPeakArrayList", "NamedPeakArrayList", null));
        #endregion
        #region GroupArrayList
        private static PropertyInfo<GroupArrayList> GroupArrayListProperty = RegisterProperty<GroupArrayList>(new PropertyInfo<GroupArrayList>("GroupArrayList", "GroupArrayList", null));
        #endregion
        #region IntEventTableList
        private static PropertyInfo<IntEventTableList> IntEventTableListProperty = RegisterProperty<IntEventTableList>(new PropertyInfo<IntEventTableList>("IntEventTableList", "IntEventTableList", null));
        #endregion
        #region ManualIntFixTableList
        private static PropertyInfo<IntEventTableList> ManualIntFixTableListProperty = RegisterProperty<IntEventTableList>(new PropertyInfo<IntEventTableList>("ManualIntFixTableList", "ManualIntFixTableList", null));
        #endregion
        #region PerformanceParamsList
        private static PropertyInfo<PerformanceParamsList> PerformanceParamsListProperty = RegisterProperty<PerformanceParamsList>(new PropertyInfo<PerformanceParamsList>("PerformanceParamsList", "PerformanceParamsList", null));
        #endregion
        #region ResultMapList
        private static PropertyInfo<ResultMapList> ResultMapListProperty = RegisterProperty<ResultMapList>(new PropertyInfo<ResultMapList>("ResultMapList", "ResultMapList", null));
        #endregion
        #region SmoothArrayList
        private static PropertyInfo<SmoothArrayList> SmoothArrayListProperty = RegisterProperty<SmoothArrayList>(new PropertyInfo<SmoothArrayList>("SmoothArrayList", "SmoothArrayList", null));
        #endregion
        #region SimDisSetup
        private static PropertyInfo<SimDisSetup> SimDisSetupProperty = RegisterProperty<SimDisSetup>(new PropertyInfo<SimDisSetup>("SimDisSetup", "SimDisSetup", null));
        #endregion
        #region Source
        private static PropertyInfo<ObjectSource> SourceProperty = RegisterProperty<ObjectSource>(new PropertyInfo<ObjectSource>("Source", "Source", ObjectSource.Memory));
        #endregion
        #region FilePath
        private static PropertyInfo<string> FilePathProperty = RegisterProperty<string>(new PropertyInfo<string>("FilePath", "FilePath", String.Empty));
        #endregion
        #endregion
    }
}
