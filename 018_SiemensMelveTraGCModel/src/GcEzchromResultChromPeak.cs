/*
 * Holds one EZChrom chromatographic peak result as a CSLA child object whose values come only from
 * a DTO. BuildEzchromResultChromPeak goes through the data portal to Child_Fetch. Child_Fetch
 * links the peak to its application and analyzer and loads every field without change tracking.
 * Refresh later overwrites the same fields from a newer DTO. Deleting the child does not touch
 * storage directly: Child_DeleteSelf hands the peak to the parent analyzer, and DoDelete performs
 * the storage delete through an accessor built from the analyzer's implementation and connection.
 * ParentAnalyzer must therefore be set by Child_Fetch before either delete path runs.
 */
using System;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;


namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// Implements IDeferredDeletion, so removal is queued on the analyzer rather than done in
    /// place, and IHasIdentificationTag through a tag built from its key fields.
    /// </summary>
    [Serializable()]
    public class GcEzchromResultChromPeak : GcBusinessBase<GcEzchromResultChromPeak>, IDtoGcEzchromResultChromPeak, IDeferredDeletion, IHasIdentificationTag
    {
        public string IdentificationTag
        {
            get
            {
                // Reads ParentApplication, so it works only after Child_Fetch has set it. Example:
                // application tag "A", StreamId 2, MethodId 5 and PeakIndex 3 give
                // "A:GcEzchromResultChromPeak-2-5-3"; ChannelId is not part of the tag.
                return string.Format("{0}:GcEzchromResultChromPeak-{1}-{2}-{3}", ParentApplication.IdentificationTag, StreamId, MethodId, PeakIndex);
            }
        }

        public override string ToString()
        {
            // Example: PeakIndex 4 with a null PeakName gives "4 (null) (" followed by the base
            // text and ")"; the null check prints a visible marker instead of an empty slot.
            return string.Format("{0} {1} ({2})", PeakIndex, PeakName ?? "(null)", base.ToString());
        }

        #region Properties
        /// <summary>
        /// Every property in this region has only a public getter; values change only through
        /// LoadProperty in Child_Fetch or SetProperty in Refresh.
        /// </summary>
        private static PropertyInfo<int> applicationIdProperty = RegisterProperty<int>(o => o.ApplicationId); 
        /// <summary>
        /// The application's numeric identifier
        /// </summary>
        public int ApplicationId 
        { 
             get { return GetProperty(applicationIdProperty); } 
        }

        private static PropertyInfo<int> streamIdProperty = RegisterProperty<int>(o => o.StreamId); 
        /// <summary>
        /// The numeric identifier of the stream in the sample identificaiton column
        /// </summary>
        public int StreamId 
        { 
             get { return GetProperty(streamIdProperty); } 
        }

        private static PropertyInfo<int> methodIdProperty = RegisterProperty<int>(o => o.MethodId); 
        /// <summary>
        /// The numeric identifier of the method in the column text
        /// </summary>
        public int MethodId 
        { 
             get { return GetProperty(methodIdProperty); } 
        }

        private static PropertyInfo<int> channelIdProperty = RegisterProperty<int>(o => o.ChannelId); 
        /// <summary>
        /// The result's numeric identifier of the channel
        /// </summary>
        public int ChannelId 
        { 
             get { return GetProperty(channelIdProperty); } 
        }

        /// <summary>
        /// Together with ApplicationId, StreamId, MethodId and ChannelId, this forms the five-field
        /// key that GcEzchromResultChromPeakList uses to find this peak on update and delete
        /// notifications.
        /// </summary>
        private static PropertyInfo<int> peakIndexProperty = RegisterProperty<int>(o => o.PeakIndex);
        /// <summary>
        /// Index of the EZChrom chromatographic peak [1..]
        /// </summary>
        public int PeakIndex 
        { 
             get { return GetProperty(peakIndexProperty); } 
        }

        private static PropertyInfo<DateTime?> cycleRuntimeProperty = RegisterProperty<DateTime?>(o => o.CycleRuntime); 
        /// <summary>
        /// The runtime of the cycle in HH:MM:SS format
        /// </summary>
        public DateTime? CycleRuntime 
        { 
             get { return GetProperty(cycleRuntimeProperty); } 
        }

        private static PropertyInfo<string> peakNameProperty = RegisterProperty<string>(o => o.PeakName); 
        /// <summary>
        /// The name of this peak
        /// </summary>
        public string PeakName 
        { 
             get { return GetProperty(peakNameProperty); } 
        }

        /// <summary>
        /// The nullable measurement values from here on are copied from the DTO as they are, so a
        /// missing value stays null rather than becoming zero.
        /// </summary>
        private static PropertyInfo<double?> concentrationProperty = RegisterProperty<double?>(o => o.Concentration); 
        /// <summary>
        /// Calibrated component concentration
        /// </summary>
        public double? Concentration 
        { 
             get { return GetProperty(concentrationProperty); } 
        }

        private static PropertyInfo<double?> areaPercentProperty = RegisterProperty<double?>(o => o.AreaPercent); 
        /// <summary>
        /// Component Area Percentage based on total area
        /// </summary>
        public double? AreaPercent 
        { 
             get { return GetProperty(areaPercentProperty); } 
        }

        private static PropertyInfo<double?> heightPercentProperty = RegisterProperty<double?>(o => o.HeightPercent); 
        /// <summary>
        /// Component Height Percentage relative to total of all heights
        /// </summary>
        public double? HeightPercent 
        { 
             get { return GetProperty(heightPercentProperty); } 
        }

        private static PropertyInfo<double?> frontTimeProperty = RegisterProperty<double?>(o => o.FrontTime); 
        /// <summary>
        /// Time when component peak begins to separate from baseline
        /// </summary>
        public double? FrontTime 
        { 
             get { return GetProperty(frontTimeProperty); } 
        }

        private static PropertyInfo<double?> backTimeProperty = RegisterProperty<double?>(o => o.BackTime); 
        /// <summary>
        /// Time when falling peak meets baseline again
        /// </summary>
        public double? BackTime 
        { 
             get { return GetProperty(backTimeProperty); } 
        }

        private static PropertyInfo<double?> retentionTimeProperty = RegisterProperty<double?>(o => o.RetentionTime); 
        /// <summary>
        /// Component peak's retention time
        /// </summary>
        public double? RetentionTime 
        { 
             get { return GetProperty(retentionTimeProperty); } 
        }

        private static PropertyInfo<double?> rawAreaProperty = RegisterProperty<double?>(o => o.RawArea); 
        /// <summary>
        /// Uncalibrated area of component peak
        /// </summary>
        public double? RawArea 
        { 
             get { return GetProperty(rawAreaProperty); } 
        }

        private static PropertyInfo<double?> correctedAreaProperty = RegisterProperty<double?>(o => o.CorrectedArea); 
        /// <summary>
        /// Calibrated area of component peak
        /// </summary>
        public double? CorrectedArea 
        { 
             get { return GetProperty(correctedAreaProperty); } 
        }

        private static PropertyInfo<double?> peakHeightProperty = RegisterProperty<double?>(o => o.PeakHeight); 
        /// <summary>
        /// Peak height at maximum
        /// </summary>
        public double? PeakHeight 
        { 
             get { return GetProperty(peakHeightProperty); } 
        }

        #endregion
        #region Factory Methods

        /// <summary>
        /// Private so instances come only through the factory method, which the data portal can
        /// still construct.
        /// </summary>
        private GcEzchromResultChromPeak()
        { /* Require use of factory methods */
        }

        /// <summary>
        /// Used by GcEzchromResultChromPeakList; DataPortal.FetchChild creates the object and calls
        /// the Child_Fetch whose parameters match (application, elem).
        /// </summary>
        internal static GcEzchromResultChromPeak BuildEzchromResultChromPeak(GcApplication application, IDtoGcEzchromResultChromPeak elem)
        {
            return DataPortal.FetchChild<GcEzchromResultChromPeak>(application, elem);
        }

        #endregion
        #region Data Access

        /// <summary>
        /// Both arguments are dereferenced without checks, so a null application or DTO throws
        /// here.
        /// </summary>
        protected void Child_Fetch(GcApplication application, IDtoGcEzchromResultChromPeak dto)
        {
            CS3Trace mTrace = this.CS3Trace();
            mTrace.Debug(msg => "Begin");

            // ParentAnalyzer is needed later by Child_DeleteSelf and GetAccessor, so it is copied
            // here from the application.
            ParentAnalyzer = application.ParentAnalyzer;
            ParentApplication = application;
            
            // MarkAsChild makes CSLA treat the peak as part of its parent's object graph, so it is
            // saved or deleted through the parent and not on its own.
            MarkAsChild();
        
            // LoadProperty stores values without running rules or marking the object dirty, so a
            // freshly fetched peak starts out unchanged.
            LoadProperty<int>(applicationIdProperty, dto.ApplicationId);
            LoadProperty<int>(streamIdProperty, dto.StreamId);
            LoadProperty<int>(methodIdProperty, dto.MethodId);
            LoadProperty<int>(channelIdProperty, dto.ChannelId);
            LoadProperty<int>(peakIndexProperty, dto.PeakIndex);
            LoadProperty<DateTime?>(cycleRuntimeProperty, dto.CycleRuntime);
            LoadProperty<string>(peakNameProperty, dto.PeakName);
            LoadProperty<double?>(concentrationProperty, dto.Concentration);
            LoadProperty<double?>(areaPercentProperty, dto.AreaPercent);
            LoadProperty<double?>(heightPercentProperty, dto.HeightPercent);
            LoadProperty<double?>(frontTimeProperty, dto.FrontTime);
            LoadProperty<double?>(backTimeProperty, dto.BackTime);
            LoadProperty<double?>(retentionTimeProperty, dto.RetentionTime);
            LoadProperty<double?>(rawAreaProperty, dto.RawArea);
            LoadProperty<double?>(correctedAreaProperty, dto.CorrectedArea);
            LoadProperty<double?>(peakHeightProperty, dto.PeakHeight);

            mTrace.Debug(msg => "End");
        }
        
        /// <summary>
        /// Called by the owning list when the data source reports an update. Unlike Child_Fetch it
        /// uses SetProperty, so changed values raise change notifications and mark the peak dirty;
        /// ParentApplication and ParentAnalyzer stay as they were.
        /// </summary>
        internal void Refresh(IDtoGcEzchromResultChromPeak dto)
        {
            CS3Trace mTrace = this.CS3Trace();
            mTrace.Debug(msg => "Begin");
            SetProperty<int>(applicationIdProperty, dto.ApplicationId);
            SetProperty<int>(streamIdProperty, dto.StreamId);
            SetProperty<int>(methodIdProperty, dto.MethodId);
            SetProperty<int>(channelIdProperty, dto.ChannelId);
            SetProperty<int>(peakIndexProperty, dto.PeakIndex);
            SetProperty<DateTime?>(cycleRuntimeProperty, dto.CycleRuntime);
            SetProperty<string>(peakNameProperty, dto.PeakName);
            SetProperty<double?>(concentrationProperty, dto.Concentration);
            SetProperty<double?>(areaPercentProperty, dto.AreaPercent);
            SetProperty<double?>(heightPercentProperty, dto.HeightPercent);
            SetProperty<double?>(frontTimeProperty, dto.FrontTime);
            SetProperty<double?>(backTimeProperty, dto.BackTime);
            SetProperty<double?>(retentionTimeProperty, dto.RetentionTime);
            SetProperty<double?>(rawAreaProperty, dto.RawArea);
            SetProperty<double?>(correctedAreaProperty, dto.CorrectedArea);
            SetProperty<double?>(peakHeightProperty, dto.PeakHeight);
            mTrace.Debug(msg => "End");
        }

#pragma warning disable 1591
        /// <summary>
        /// Invoked by CSLA when a deleted child is updated; it queues the peak on the parent
        /// analyzer instead of deleting, and the storage delete itself happens in DoDelete.
        /// </summary>
        protected void Child_DeleteSelf()
        {
            ParentAnalyzer.AddForDeferredDeletion(this);
        }
#pragma warning restore 1591

        #endregion
        #region IDeferredDeletion

        /// <summary>
        /// Do not ever invoke this method. It is for internal use by the application only.
        /// </summary>
        public void DoDelete()
        {
            CS3Trace mTrace = this.CS3Trace();
            mTrace.Debug(msg => "Begin");
            // A new accessor is built on each call and asked to delete the record for this peak.
            IDtoGcEzchromResultChromPeakAccessor dtoAccessor = GetAccessor();
            dtoAccessor.DeleteObject(this);
            mTrace.Debug(msg => "End");
        }

        /// <summary>
        /// Fixed ordering value reported through IDeferredDeletion; the number is not interpreted
        /// anywhere in this class.
        /// </summary>
        public int DeleteOrder { get { return 80; } }

        private IDtoGcEzchromResultChromPeakAccessor GetAccessor()
        {
            // Resolves the accessor type for the analyzer's Implementation through Lookup and
            // attaches the analyzer's connection before returning it; this needs ParentAnalyzer,
            // which Child_Fetch sets.
            IDtoGcEzchromResultChromPeakAccessor dtoAccessor = (IDtoGcEzchromResultChromPeakAccessor)Lookup.CreateObject(typeof(IDtoGcEzchromResultChromPeakAccessor), ParentAnalyzer.Implementation);
            dtoAccessor.SetConnection(ParentAnalyzer.GetConnection());
            return dtoAccessor;
        }
        #endregion
    }
}
