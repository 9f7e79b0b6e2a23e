/*
 * Holds fifteen values read from a stat-mon DTO: an id and name, a stream application and
 * reference, a current value with its time and status, and further counts and numeric values. The
 * private constructor leaves creation to the CSLA data portal, and BuildStatMonState asks it for a
 * child fetch so that Child_Fetch fills every field from the DTO with LoadProperty. Later DTOs are
 * applied by Refresh, either called directly or through accessor_UpdateEvent, and they overwrite
 * the stored values. The static PropertyInfo fields are the keys that tie each public property to
 * the value the CSLA base class stores.
 */
using System;

using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public class GcStatMonState : GcBindableReadOnlyBase<GcStatMonState>
    {
        #region Csla Properties and Types
        /// <summary>
        /// Each static PropertyInfo registers its property with CSLA through the lambda and is the
        /// key that GetProperty, SetProperty and LoadProperty use to read and store the value, so
        /// adding a property needs both a field here and matching accessors below.
        /// </summary>
        private static PropertyInfo<Int32> idProperty = RegisterProperty<Int32>(o => o.Id);
        private static PropertyInfo<String> nameProperty = RegisterProperty<String>(o => o.Name);
        private static PropertyInfo<Int32?> streamApplicationProperty = RegisterProperty<Int32?>(o => o.StreamApplication);
        private static PropertyInfo<Int32?> streamReferenceProperty = RegisterProperty<Int32?>(o => o.StreamReference);
        private static PropertyInfo<Double?> currentValueProperty = RegisterProperty<Double?>(o => o.CurrentValue);
        private static PropertyInfo<DateTime?> currentTimeProperty = RegisterProperty<DateTime?>(o => o.CurrentTime);
        private static PropertyInfo<Int32?> currentStatusProperty = RegisterProperty<Int32?>(o => o.CurrentStatus);
        private static PropertyInfo<Int32?> actionProperty = RegisterProperty<Int32?>(o => o.Action);
        private static PropertyInfo<Int32?> maxValuesProperty = RegisterProperty<Int32?>(o => o.MaxValues);
        private static PropertyInfo<Int32?> counterProperty = RegisterProperty<Int32?>(o => o.Counter);
        private static PropertyInfo<Int32?> numValuesProperty = RegisterProperty<Int32?>(o => o.NumValues);
        private static PropertyInfo<Double?> meanValueProperty = RegisterProperty<Double?>(o => o.MeanValue);
        private static PropertyInfo<Double?> standardDeviationProperty = RegisterProperty<Double?>(o => o.StandardDeviation);
        private static PropertyInfo<Double?> rangeHiProperty = RegisterProperty<Double?>(o => o.RangeHi);
        private static PropertyInfo<Double?> rangeLoProperty = RegisterProperty<Double?>(o => o.RangeLo);
        #endregion

        #region Model Properties

        /// <summary>
        /// Accessors have no backing fields of their own: every get and set goes through the
        /// registered PropertyInfo, so the values live in the CSLA base class, and setters go
        /// through SetProperty.
        /// </summary>
        public Int32 Id
        {
            get { return GetProperty<Int32>(idProperty); }
            set { SetProperty<Int32>(idProperty, value); }
        }
        public String Name
        {
            get { return GetProperty<String>(nameProperty); }
            set { SetProperty<String>(nameProperty, value); }
        }
        /// <summary>
        /// Every property except Id accepts null, so a DTO can leave a value out and null is stored
        /// as it comes.
        /// </summary>
        public Int32? StreamApplication
        {
            get { return GetProperty<Int32?>(streamApplicationProperty); }
            set { SetProperty<Int32?>(streamApplicationProperty, value); }
        }
        public Int32? StreamReference
        {
            get { return GetProperty<Int32?>(streamReferenceProperty); }
            set { SetProperty<Int32?>(streamReferenceProperty, value); }
        }
        public Double? CurrentValue
        {
            get { return GetProperty<Double?>(currentValueProperty); }
            set { SetProperty<Double?>(currentValueProperty, value); }
        }
        public DateTime? CurrentTime
        {
            get { return GetProperty<DateTime?>(currentTimeProperty); }
            set { SetProperty<DateTime?>(currentTimeProperty, value); }
        }
        public Int32? CurrentStatus
        {
            get { return GetProperty<Int32?>(currentStatusProperty); }
            set { SetProperty<Int32?>(currentStatusProperty, value); }
        }
        public Int32? Action
        {
            get { return GetProperty<Int32?>(actionProperty); }
            set { SetProperty<Int32?>(actionProperty, value); }
        }
        public Int32? MaxValues
        {
            get { return GetProperty<Int32?>(maxValuesProperty); }
            set { SetProperty<Int32?>(maxValuesProperty, value); }
        }
        public Int32? Counter
        {
            get { return GetProperty<Int32?>(counterProperty); }
            set { SetProperty<Int32?>(counterProperty, value); }
        }
        public Int32? NumValues
        {
            get { return GetProperty<Int32?>(numValuesProperty); }
            set { SetProperty<Int32?>(numValuesProperty, value); }
        }
        public Double? MeanValue
        {
            get { return GetProperty<Double?>(meanValueProperty); }
            set { SetProperty<Double?>(meanValueProperty, value); }
        }
        public Double? StandardDeviation
        {
            get { return GetProperty<Double?>(standardDeviationProperty); }
            set { SetProperty<Double?>(standardDeviationProperty, value); }
        }
        public Double? RangeHi
        {
            get { return GetProperty<Double?>(rangeHiProperty); }
            set { SetProperty<Double?>(rangeHiProperty, value); }
        }
        public Double? RangeLo
        {
            get { return GetProperty<Double?>(rangeLoProperty); }
            set { SetProperty<Double?>(rangeLoProperty, value); }
        }
        #endregion

        #region Administration & Management

        /// <summary>
        /// Private so that callers cannot use new, while the data portal can still call a
        /// non-public constructor when it builds the object.
        /// </summary>
        private GcStatMonState()
        {
        }
        #endregion

        #region Data Access
        /// <summary>
        /// Passes only analyzer and dto on to DataPortal.FetchChild, which creates the object and
        /// calls the Child_Fetch overload whose parameters match (GcAnalyzer, IDtoGcStatMonState);
        /// gcStatMonStateList is not forwarded.
        /// </summary>
        internal static GcStatMonState BuildStatMonState(GcAnalyzer analyzer, GcStatMonStateList gcStatMonStateList, IDtoGcStatMonState dto)
        {
            return DataPortal.FetchChild<GcStatMonState>(analyzer, dto);
        }
        /// <summary>
        /// Runs inside the child fetch and uses LoadProperty throughout, so the DTO's values are
        /// stored directly as the object's starting state. The analyzer argument is not read here;
        /// it is part of the signature that FetchChild matches.
        /// </summary>
        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcStatMonState dto)
        {
            // The trace handle's Debug calls take lambdas, and the Begin and End messages bracket
            // the fifteen loads.
            var ch = this.CS3Trace();

            ch.Debug(msg => "Begin");

            LoadProperty<Int32>(idProperty, dto.Id);
            LoadProperty<String>(nameProperty, dto.Name);
            // StreamApplication and StreamReference are taken from the DTO like the other values.
            LoadProperty<Int32?>(streamApplicationProperty, dto.StreamApplication);
            LoadProperty<Int32?>(streamReferenceProperty, dto.StreamReference);
            LoadProperty<Double?>(currentValueProperty, dto.CurrentValue);
            LoadProperty<DateTime?>(currentTimeProperty, dto.CurrentTime);
            LoadProperty<Int32?>(currentStatusProperty, dto.CurrentStatus);
            LoadProperty<Int32?>(actionProperty, dto.Action);
            LoadProperty<Int32?>(maxValuesProperty, dto.MaxValues);
            LoadProperty<Int32?>(counterProperty, dto.Counter);
            LoadProperty<Int32?>(numValuesProperty, dto.NumValues);
            LoadProperty<Double?>(meanValueProperty, dto.MeanValue);
            LoadProperty<Double?>(standardDeviationProperty, dto.StandardDeviation);
            LoadProperty<Double?>(rangeHiProperty, dto.RangeHi);
            LoadProperty<Double?>(rangeLoProperty, dto.RangeLo);
            ch.Debug(msg => "End");
        }
        /// <summary>
        /// Shaped as an event handler for DTO updates: a null ValueObject is ignored and the
        /// current values stay as they are; otherwise the DTO is applied through Refresh.
        /// </summary>
        private void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcStatMonState> e)
        {
            if (e.ValueObject != null)
            {
                this.Refresh(e.ValueObject);
            }
        }
        /// <summary>
        /// Copies all fifteen DTO values onto this object. Thirteen go through SetProperty, as
        /// changes made after loading, while StreamApplication and StreamReference go through
        /// LoadProperty as in Child_Fetch and so do not pass through SetProperty. dto must not be
        /// null, since every line dereferences it.
        /// </summary>
        internal void Refresh(IDtoGcStatMonState dto)
        {
            SetProperty<Int32>(idProperty, dto.Id);
            SetProperty<String>(nameProperty, dto.Name);
            LoadProperty<Int32?>(streamApplicationProperty, dto.StreamApplication);
            LoadProperty<Int32?>(streamReferenceProperty, dto.StreamReference);
            SetProperty<Double?>(currentValueProperty, dto.CurrentValue);
            SetProperty<DateTime?>(currentTimeProperty, dto.CurrentTime);
            SetProperty<Int32?>(currentStatusProperty, dto.CurrentStatus);
            SetProperty<Int32?>(actionProperty, dto.Action);
            SetProperty<Int32?>(maxValuesProperty, dto.MaxValues);
            SetProperty<Int32?>(counterProperty, dto.Counter);
            SetProperty<Int32?>(numValuesProperty, dto.NumValues);
            SetProperty<Double?>(meanValueProperty, dto.MeanValue);
            SetProperty<Double?>(standardDeviationProperty, dto.StandardDeviation);
            SetProperty<Double?>(rangeHiProperty, dto.RangeHi);
            SetProperty<Double?>(rangeLoProperty, dto.RangeLo);
        }

        #endregion

        #region Methods
        /// <summary>
        /// Both overrides only forward to the base class, so change notifications behave as
        /// GcBindableReadOnlyBase defines them.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
        }
        protected override void OnPropertyChanging(string propertyName)
        {
            base.OnPropertyChanging(propertyName);
        }
        #endregion
    }
}
