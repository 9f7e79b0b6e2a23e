/*
 * Holds one statistical-monitor output stream as a CSLA read-only child object: its identity,
 * configuration options, latest reading, raw binary buffers and summary statistics (mean, standard
 * deviation, range, report). Objects are built through BuildStatMonResult, which asks the CSLA
 * DataPortal for a child fetch; the portal creates the object through the private constructor and
 * then calls Child_Fetch. Child_Fetch copies all 24 registered properties from a DTO. Each
 * property is backed by a static PropertyInfo registered once for the type, and its accessors go
 * through the CSLA GetProperty and SetProperty methods. IdentificationTag joins the parent
 * analyzer's tag with this stream's Id.
 */
using System;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// Represents a statistical monitor output stream. When a GC Analyzer
    /// is configured with statistical monitor, it can create a number of
    /// streams. These streams can be further analyzed and reported as
    /// statistics.
    /// </summary>
    [Serializable]
    public class GcStatMonResult : GcBindableReadOnlyBase<GcStatMonResult>, IDtoGcStatMonResult, IHasIdentificationTag
    {
        #region Identity

        /// <summary>
        /// Computed on every read rather than stored, so it always reflects the parent analyzer's
        /// current tag and this object's Id; for example, a parent tag "A1" and Id 7 give
        /// "A1:GcStatMonResult-7".
        /// </summary>
        public string IdentificationTag
        {
            // Reads ParentAnalyzer, which this class does not set itself, so the tag can only be
            // built once a parent analyzer is available.
            get { return string.Format("{0}:{1}-{2}", this.ParentAnalyzer.IdentificationTag, "GcStatMonResult", this.Id); }
        }
        #endregion Identity


        #region Utility Properties 

        /// <summary>
        /// Registration is static, so it runs once for the type, and the lambda lets CSLA take the
        /// property name from the expression instead of a string literal; every property below
        /// follows the same pattern.
        /// </summary>
        private static PropertyInfo<int> idProperty = RegisterProperty<int>(o => o.Id);
        public int Id
        {
            get { return GetProperty<int>(idProperty); }
            // Public setters go through SetProperty, so changes take the base type's
            // managed-property path, unlike Child_Fetch, which loads values with LoadProperty.
            set { SetProperty(idProperty, value); }
        }
        
        
        private static PropertyInfo<string> nameProperty = RegisterProperty<string>(o => o.Name);
        public string Name
        {
            get { return GetProperty<string>(nameProperty); }
            set { SetProperty(nameProperty, value); }
        }
        


        #endregion Utility properties

        #region Public Auto Properties
        
        
        /// <summary>
        /// StatusOption and SourceAttribute further down are non-nullable enum types, so these
        /// properties always hold some member value, even though most of the numeric fields may be
        /// empty.
        /// </summary>
        private static PropertyInfo<StatusOptionType> statusOptionProperty = RegisterProperty<StatusOptionType>(o => o.StatusOption);
        public StatusOptionType StatusOption
        {
            get { return GetProperty<StatusOptionType>(statusOptionProperty); }
            set { SetProperty(statusOptionProperty, value); }
        }

        
        /// <summary>
        /// The numeric fields are nullable so that a DTO with no value for a field loads as null
        /// instead of zero, letting callers tell a missing value from a real 0.
        /// </summary>
        private static PropertyInfo<int?> streamApplicationProperty = RegisterProperty<int?>(o => o.StreamApplication);
        public int? StreamApplication
        {
            get { return GetProperty<int?>(streamApplicationProperty); }
            set { SetProperty(streamApplicationProperty, value); }
        }

        
        private static PropertyInfo<int?> streamReferenceProperty = RegisterProperty<int?>(o => o.StreamReference);
        public int? StreamReference
        {
            get { return GetProperty<int?>(streamReferenceProperty); }
            set { SetProperty(streamReferenceProperty, value); }
        }

        
        private static PropertyInfo<string> sourceKeyProperty = RegisterProperty<string>(o => o.SourceKey);
        public string SourceKey
        {
            get { return GetProperty<string>(sourceKeyProperty); }
            set { SetProperty(sourceKeyProperty, value); }
        }

        
        private static PropertyInfo<SourceAttributeType> sourceAttributeProperty = RegisterProperty<SourceAttributeType>(o => o.SourceAttribute);
        public SourceAttributeType SourceAttribute
        {
            get { return GetProperty<SourceAttributeType>(sourceAttributeProperty); }
            set { SetProperty(sourceAttributeProperty, value); }
        }

        
        /// <summary>
        /// CurrentValue, CurrentTime and CurrentStatus are stored as separate fields loaded from
        /// the DTO, and this class does not check that they refer to the same sample.
        /// </summary>
        private static PropertyInfo<double?> currentValueProperty = RegisterProperty<double?>(o => o.CurrentValue);
        public double? CurrentValue
        {
            get { return GetProperty<double?>(currentValueProperty); }
            set { SetProperty(currentValueProperty, value); }
        }

        
        private static PropertyInfo<DateTime?> currentTimeProperty = RegisterProperty<DateTime?>(o => o.CurrentTime);
        public DateTime? CurrentTime
        {
            get { return GetProperty<DateTime?>(currentTimeProperty); }
            set { SetProperty(currentTimeProperty, value); }
        }

        
        private static PropertyInfo<int?> currentStatusProperty = RegisterProperty<int?>(o => o.CurrentStatus);
        public int? CurrentStatus
        {
            get { return GetProperty<int?>(currentStatusProperty); }
            set { SetProperty(currentStatusProperty, value); }
        }

        
        private static PropertyInfo<ScanOptionType> scanOptionProperty = RegisterProperty<ScanOptionType>(o => o.ScanOption);
        public ScanOptionType ScanOption
        {
            get { return GetProperty<ScanOptionType>(scanOptionProperty); }
            set { SetProperty(scanOptionProperty, value); }
        }

        
        private static PropertyInfo<int?> actionProperty = RegisterProperty<int?>(o => o.Action);
        public int? Action
        {
            get { return GetProperty<int?>(actionProperty); }
            set { SetProperty(actionProperty, value); }
        }

        private static PropertyInfo<int?> maxValuesProperty = RegisterProperty<int?>(o => o.MaxValues);
        public int? MaxValues
        {
            get { return GetProperty<int?>(maxValuesProperty); }
            set { SetProperty(maxValuesProperty, value); }
        }

        /// <summary>
        /// Raw byte buffers are stored exactly as the DTO supplies them, and this class does not
        /// interpret their layout; any decoding into values, times or statuses happens elsewhere.
        /// </summary>
        private static PropertyInfo<byte[]> binaryValuesProperty = RegisterProperty<byte[]>(o => o.BinaryValues);
        public byte[] BinaryValues
        {
            get { return GetProperty<byte[]>(binaryValuesProperty); }
            set { SetProperty(binaryValuesProperty, value); }
        }

        private static PropertyInfo<byte[]> binaryTimesProperty = RegisterProperty<byte[]>(o => o.BinaryTimes);
        public byte[] BinaryTimes
        {
            get { return GetProperty<byte[]>(binaryTimesProperty); }
            set { SetProperty(binaryTimesProperty, value); }
        }

        private static PropertyInfo<byte[]> binaryStatusProperty = RegisterProperty<byte[]>(o => o.BinaryStatus);
        public byte[] BinaryStatus
        {
            get { return GetProperty<byte[]>(binaryStatusProperty); }
            set { SetProperty(binaryStatusProperty, value); }
        }

        
        private static PropertyInfo<int?> counterProperty = RegisterProperty<int?>(o => o.Counter);
        public int? Counter
        {
            get { return GetProperty<int?>(counterProperty); }
            set { SetProperty(counterProperty, value); }
        }

        
        /// <summary>
        /// NumValues and MaxValues are taken from the DTO as given, so this class does not enforce
        /// any relation between them or with the length of the binary buffers.
        /// </summary>
        private static PropertyInfo<int?> numValuesProperty = RegisterProperty<int?>(o => o.NumValues);
        public int? NumValues
        {
            get { return GetProperty<int?>(numValuesProperty); }
            set { SetProperty(numValuesProperty, value); }
        }
        

        
        /// <summary>
        /// The statistics from here through RangeLo are not computed from the binary buffers in
        /// this class; they are loaded unchanged from the DTO.
        /// </summary>
        private static PropertyInfo<double?> meanValueProperty = RegisterProperty<double?>(o => o.MeanValue);
        public double? MeanValue
        {
            get { return GetProperty<double?>(meanValueProperty); }
            set { SetProperty(meanValueProperty, value); }
        }
        
        
        private static PropertyInfo<double?> standardDeviationProperty = RegisterProperty<double?>(o => o.StandardDeviation);
        public double? StandardDeviation
        {
            get { return GetProperty<double?>(standardDeviationProperty); }
            set { SetProperty(standardDeviationProperty, value); }
        }

        
        private static PropertyInfo<double?> rangeHiProperty = RegisterProperty<double?>(o => o.RangeHi);
        public double? RangeHi
        {
            get { return GetProperty<double?>(rangeHiProperty); }
            set { SetProperty(rangeHiProperty, value); }
        }

        
        private static PropertyInfo<double?> rangeLoProperty = RegisterProperty<double?>(o => o.RangeLo);
        public double? RangeLo
        {
            get { return GetProperty<double?>(rangeLoProperty); }
            set { SetProperty(rangeLoProperty, value); }
        }

        /// <summary>
        /// Free-text report for the stream, loaded unchanged from the DTO and possibly null.
        /// </summary>
        private static PropertyInfo<string> reportProperty = RegisterProperty<string>(o => o.Report);
        public string Report
        {
            get { return GetProperty<string>(reportProperty); }
            set { SetProperty(reportProperty, value); }
        }
        
        private static PropertyInfo<int?> paramOffsetProperty = RegisterProperty<int?>(o => o.ParamOffset);
        public int? ParamOffset
        {
            get { return GetProperty<int?>(paramOffsetProperty); }
            set { SetProperty(paramOffsetProperty, value); }
        }
        
        #endregion Auto Properties

        #region Construction

        /// <summary>
        /// Being private, the constructor keeps outside code from creating an unloaded instance;
        /// the CSLA data portal can still create the object through reflection during a fetch.
        /// </summary>
        private GcStatMonResult() { /* require use of factory method */ }
        
        /// <summary>
        /// The entry point for other types in this assembly to turn a stream DTO into a model
        /// object tied to its analyzer.
        /// </summary>
        internal static GcStatMonResult BuildStatMonResult(
                GcAnalyzer analyzer, IDtoGcStatMonResult elem)
        {
            // FetchChild creates the object as a child and calls the Child_Fetch overload whose
            // parameters match the argument types, here a GcAnalyzer and an IDtoGcStatMonResult,
            // so changing that method's signature breaks this call at run time rather than at
            // compile time.
            return DataPortal.FetchChild<GcStatMonResult>(analyzer, elem);
        }
        #endregion Construction

        #region Data Access
        /// <summary>
        /// Called by the data portal, not by user code, and it expects a non-null dto because every
        /// line below dereferences it.
        /// </summary>
        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcStatMonResult dto)
        {
            var trace = OBJECT.CS3Trace(this);
            // The lambda builds the message only if debug tracing is on; the matching "End"
            // message brackets the whole load.
            trace.Debug(msg => "Begin");

            // LoadProperty stores values directly, without the business-rule and
            // change-notification path that SetProperty uses, which suits filling in a freshly
            // created object.
            LoadProperty(idProperty, dto.Id);
            LoadProperty(nameProperty, dto.Name);
            LoadProperty(statusOptionProperty, dto.StatusOption);
            LoadProperty(streamApplicationProperty, dto.StreamApplication);
            LoadProperty(streamReferenceProperty, dto.StreamReference);
            LoadProperty(sourceKeyProperty, dto.SourceKey);
            LoadProperty(sourceAttributeProperty, dto.SourceAttribute);
            LoadProperty(currentValueProperty, dto.CurrentValue);
            LoadProperty(currentTimeProperty, dto.CurrentTime);
            LoadProperty(currentStatusProperty, dto.CurrentStatus);
            LoadProperty(scanOptionProperty, dto.ScanOption);
            LoadProperty(actionProperty, dto.Action);
            LoadProperty(maxValuesProperty, dto.MaxValues);
            // The three binary buffers are loaded like any other field, with no length or
            // consistency checks against NumValues or MaxValues.
            LoadProperty(binaryValuesProperty, dto.BinaryValues);
            LoadProperty(binaryTimesProperty, dto.BinaryTimes);
            LoadProperty(binaryStatusProperty, dto.BinaryStatus);
            LoadProperty(counterProperty, dto.Counter);
            LoadProperty(numValuesProperty, dto.NumValues);
            LoadProperty(meanValueProperty, dto.MeanValue);
            LoadProperty(standardDeviationProperty, dto.StandardDeviation);
            LoadProperty(rangeHiProperty, dto.RangeHi);
            LoadProperty(rangeLoProperty, dto.RangeLo);
            LoadProperty(reportProperty, dto.Report);
            LoadProperty(paramOffsetProperty, dto.ParamOffset);

            // Reached only if no property load above threw; an exception partway through leaves
            // this message unlogged.
            trace.Debug(msg => "End");

        }
        #endregion Data Access
    }
}
