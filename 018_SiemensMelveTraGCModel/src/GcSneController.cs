/*
 * Holds the data of one SNE controller as a CSLA child business object that belongs to a parent
 * analyzer. The integer Id also stores an IPv4 address: SneIPAddress converts between the two by
 * reversing byte order, and setting an address also rewrites Name. The factory methods go through
 * DataPortal to Child_Create, which loads defaults, or to Child_Fetch, which copies a DTO. Both of
 * these assign ParentAnalyzer, which IdentificationTag and every persistence call rely on.
 * Child_Insert, Child_Update and Child_DeleteSelf each get a fresh accessor through GetAccessor
 * and pass this object to it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using System.Net;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// <see cref="GcSneController"/> business object.
    /// </summary>
    [Serializable]
    public class GcSneController : GcBusinessBase<GcSneController>, IDtoGcSneController, IHasIdentificationTag
    {
        /// <inheritdoc />
        public string IdentificationTag
        {
            // Appends this object's Id to the parent analyzer's tag, so a parent tag "A" and Id 5
            // give "A:GcSneController-5". ParentAnalyzer is assigned in Child_Create or
            // Child_Fetch, so the tag is available only after one of them has run.
            get { return string.Format("{0}:GcSneController-{1}", ParentAnalyzer.IdentificationTag, Id); }
        }

        /// <summary>
        /// Defines <see cref="Id" />.
        /// </summary>
        private static readonly PropertyInfo<int> idProperty = RegisterProperty<int>(o => o.Id);

        /// <inheritdoc />
        public int Id
        {
            get { return GetProperty(idProperty); }

            set { SetProperty(idProperty, value); }
        }

        /// <summary>
        /// Each PropertyInfo is the CSLA key that GetProperty, SetProperty and LoadProperty use to
        /// reach one managed field.
        /// </summary>
        private static readonly PropertyInfo<string> ipProperty = RegisterProperty<string>(o => o.SneIPAddress);
        private static readonly PropertyInfo<string> nameProperty = RegisterProperty<string>(o => o.Name);
        private static readonly PropertyInfo<SneType> typeProperty = RegisterProperty<SneType>(o => o.Type);
        private static readonly PropertyInfo<string> serialNumberProperty = RegisterProperty<string>(o => o.SerialNumber);
        private static readonly PropertyInfo<string> sneVersionProperty = RegisterProperty<string>(o => o.SneVersion);
        private static readonly PropertyInfo<string> osVersionProperty = RegisterProperty<string>(o => o.OsVersion);
        private static readonly PropertyInfo<SneStatusType> statusProperty = RegisterProperty<SneStatusType>(o => o.Status);
        private static readonly PropertyInfo<int?> sneConfigProperty = RegisterProperty<int?>(o => o.SneConfig);
        private static readonly PropertyInfo<int?> simulationProperty = RegisterProperty<int?>(o => o.Simulation);
        private static readonly PropertyInfo<SneLoadOptionType> loadOptionProperty = RegisterProperty<SneLoadOptionType>(o => o.LoadOption);
        private static readonly PropertyInfo<SneLoadStatusType> loadStatusProperty = RegisterProperty<SneLoadStatusType>(o => o.LoadStatus);
        private static readonly PropertyInfo<bool?> simMethodProperty = RegisterProperty<bool?>(o => o.SimMethod);
        /// <summary>
        /// Defines <see cref="SneIPAddress" />.
        /// </summary>
        /// <remarks>Derived from <see cref="Id"/>; setting it also updates <see cref="Id"/> and <see cref="Name"/>.</remarks>
        public string SneIPAddress
        {
            get
            {
                var adr =BitConverter.GetBytes(Id).Reverse().ToArray();
                return new IPAddress(adr).ToString();
            }
            set
            {
                IPAddress address = null;
                // IPAddress.TryParse returns false for null or malformed text, so those inputs
                // take the reset branch instead of throwing.
                if (IPAddress.TryParse(value, out address))
                {
                    var re = address.GetAddressBytes().Reverse().ToArray();
                    Id = BitConverter.ToInt32(re, 0);
                    Name = re.First().ToString();
                    // SneIPAddress has no managed field of its own, so its change notice is raised
                    // here by hand. Id and Name raise their own notices through SetProperty.
                    OnPropertyChanged("SneIPAddress");
                }
                else
                {
                    Id = 0;
                    Name = "";
                }
            }
        }

        /// <summary>
        /// Defines <see cref="Name" />.
        /// </summary>
        [GcTestProp("0.000", "9.000")]
        public string Name
        {
            get { return GetProperty(nameProperty); }
            set { SetProperty(nameProperty, value); }
        }


        /// <summary>
        /// Defines <see cref="Type" />.
        /// </summary>
        public SneType Type
        {
            get { return GetProperty(typeProperty); }

            set { SetProperty(typeProperty, value); }
        }

        /// <summary>
        /// Defines <see cref="SerialNumber" />.
        /// </summary>
        [GcTestProp("0.000", "9.000")]
        public string SerialNumber
        {
            get { return GetProperty(serialNumberProperty); }

            set { SetProperty(serialNumberProperty, value); }
        }




        /// <summary>
        /// Defines <see cref="SneVersion" />.
        /// </summary>
        public string SneVersion
        {
            get { return GetProperty(sneVersionProperty); }

            set { SetProperty(sneVersionProperty, value); }
        }

        /// <summary>
        /// Defines <see cref="OsVersion" />.
        /// </summary>
        public string OsVersion
        {
            get { return GetProperty(osVersionProperty); }

            set { SetProperty(osVersionProperty, value); }
        }

        /// <summary>
        /// Defines <see cref="Status" />.
        /// </summary>
        public SneStatusType Status
        {
            get { return GetProperty(statusProperty); }

            set { SetProperty(statusProperty, value); }
        }

        /// <summary>
        /// Defines <see cref="SneConfig" />.
        /// </summary>
        public int? SneConfig
        {
            get { return GetProperty(sneConfigProperty); }

            set { SetProperty(sneConfigProperty, value); }
        }

        /// <summary>
        /// Defines <see cref="Simulation" />.
        /// </summary>
        [GcTestProp("0.000", "9.000")]
        public int? Simulation
        {
            get { return GetProperty(simulationProperty); }

            set { SetProperty(simulationProperty, value); }
        }

        /// <summary>
        /// Defines <see cref="LoadOption" />.
        /// </summary>
        public SneLoadOptionType LoadOption
        {
            get { return GetProperty(loadOptionProperty); }

            set { SetProperty(loadOptionProperty, value); }
        }

        /// <summary>
        /// Defines <see cref="LoadStatus" />.
        /// </summary>
        public SneLoadStatusType LoadStatus
        {
            get { return GetProperty(loadStatusProperty); }

            set { SetProperty(loadStatusProperty, value); }
        }

        
        /// <summary>
        /// Defines <see cref="SimMethod" />.
        /// </summary>
        [GcTestProp("0.000", "9.000")]
        public bool? SimMethod
        {
            get { return GetProperty(simMethodProperty); }

            set { SetProperty(simMethodProperty, value); }
        }
        /// <summary>
        /// Prevents a default instance of the <see cref="GcSneController"/> class from being created. 
        /// </summary>
        private GcSneController()
        {
        }

        #region Factory Methods

        /// <summary>
        /// DataPortal.FetchChild forwards the analyzer and the DTO to Child_Fetch, producing a
        /// child loaded from existing data.
        /// </summary>
        internal static GcSneController BuildSneController(GcAnalyzer analyzer, IDtoGcSneController elem)
        {
            return DataPortal.FetchChild<GcSneController>(analyzer, elem);
        }

        /// <summary>
        /// DataPortal.CreateChild forwards the analyzer to Child_Create, producing a new child with
        /// default values.
        /// </summary>
        internal static GcSneController CreateSneController(GcAnalyzer analyzer)
        {
            return DataPortal.CreateChild<GcSneController>(analyzer);
        }

        /// <summary>
        /// Loads default values for the <see cref="GcSneController"/> object properties.
        /// </summary>
        /// <param name="analyzer">The parent analyzer.</param>

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Child object.")]
        protected void Child_Create(GcAnalyzer analyzer)
        {
            var trace = this.CS3Trace();
            trace.Debug(msg => "Begin");

            // The parent is set before anything else because IdentificationTag and GetAccessor
            // read it. MarkAsChild makes the object be saved through its parent rather than on its
            // own.
            ParentAnalyzer = analyzer;
            MarkAsChild();
            // LoadProperty stores values directly, bypassing the rule checks and change
            // notifications that SetProperty triggers. This keeps a freshly created object from
            // appearing edited.
            LoadProperty(idProperty, 0);
            LoadProperty(nameProperty, string.Empty);
            LoadProperty(typeProperty, SneType.Unknown);
            LoadProperty(serialNumberProperty, string.Empty);
            LoadProperty(sneVersionProperty, string.Empty);
            LoadProperty(osVersionProperty, string.Empty);
            // A new controller starts as not yet initialized by first communication. The nullable
            // settings (SneConfig, Simulation, SimMethod) start as null rather than as zero or
            // false.
            LoadProperty(statusProperty, SneStatusType.NotInitializedByFirstCommunication);
            LoadProperty(sneConfigProperty, default(int?));
            LoadProperty(simulationProperty, default(int?));
            LoadProperty(loadOptionProperty, SneLoadOptionType.Unknown);
            LoadProperty(loadStatusProperty, SneLoadStatusType.Unknown);
            LoadProperty(simMethodProperty, default(bool?));
            trace.Debug(msg => "End");
        }


        /// <summary>
        /// Loads a <see cref="GcSneController"/> object from the given <see cref="IDtoGcSneController"/>.
        /// </summary>
        /// <param name="analyzer">The parent analyzer.</param>
        /// <param name="dto">The <see cref="IDtoGcSneController"/>.</param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Child object.")]
        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcSneController dto)
        {
            var trace = this.CS3Trace();
            trace.Debug(msg => "Begin");

            // The fetch path keeps the same parent-then-child order as Child_Create, so a fetched
            // object can be persisted and tagged just like a created one.
            ParentAnalyzer = analyzer;
            MarkAsChild();
            // Id is copied as stored, so SneIPAddress for a fetched object follows directly from
            // the DTO's Id.
            LoadProperty(idProperty, dto.Id);
            LoadProperty(nameProperty, dto.Name);
            LoadProperty(typeProperty, dto.Type);
            LoadProperty(serialNumberProperty, dto.SerialNumber);
            LoadProperty(sneVersionProperty, dto.SneVersion);
            LoadProperty(osVersionProperty, dto.OsVersion);
            LoadProperty(statusProperty, dto.Status);
            LoadProperty(sneConfigProperty, dto.SneConfig);
            LoadProperty(simulationProperty, dto.Simulation);
            LoadProperty(loadOptionProperty, dto.LoadOption);
            LoadProperty(loadStatusProperty, dto.LoadStatus);
            LoadProperty(simMethodProperty, dto.SimMethod);
            trace.Debug(msg => "End");
        }

        /// <summary>
        /// Update the children of this <see cref="GcSneController"/> object.
        /// </summary>
        protected void Child_Update()
        {
            var trace = this.CS3Trace();
            trace.Debug(msg => "Begin");

            // A new accessor is built for each call and bound to the parent's current connection,
            // then receives this whole object to write.
            var accessor = GetAccessor();
            accessor.UpdateObject(this);

            trace.Debug(msg => "End");
        }

        /// <summary>
        /// Insert the children of this <see cref="GcSneController"/> object.
        /// </summary>
        protected void Child_Insert()
        {
            var trace = this.CS3Trace();
            trace.Debug(msg => "Begin");

            var accessor = GetAccessor();
            // The insert goes through the same accessor lookup as update and delete, so it also
            // requires ParentAnalyzer to be set.
            accessor.InsertObject(this);
            trace.Debug(msg => "End");
        }

        /// <summary>
        /// Delete the children of this <see cref="GcSneController"/> object.
        /// </summary>
        protected void Child_DeleteSelf()
        {
            var trace = this.CS3Trace();
            trace.Debug(msg => "Begin");

            var accessor = GetAccessor();
            // The delete passes this object itself to the accessor. Which stored record is removed
            // is left to the accessor implementation.
            accessor.DeleteObject(this);

            trace.Debug(msg => "End");
        }

        private IDtoGcSneControllerAccessor GetAccessor()
        {
            // Lookup.CreateObject resolves the accessor interface using the parent's
            // Implementation, so the backing store is chosen by the parent analyzer rather than by
            // this object. The accessor then receives the parent's connection before it is
            // returned.
            var accessor = (IDtoGcSneControllerAccessor)Lookup.CreateObject(typeof(IDtoGcSneControllerAccessor), ParentAnalyzer.Implementation);
            accessor.SetConnection(ParentAnalyzer.GetConnection());
            return accessor;
        }
        #endregion
    }

}
