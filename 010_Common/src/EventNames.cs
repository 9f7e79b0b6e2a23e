using System;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// Class to hold Event names to be published or subscribed via Event Aggregator
    /// </summary>
    public static class EventNames
    {
        #region Database Connection Events
        
        /// <summary>
        /// Event topics travel as EventParameters.EventName, so subscribers must compare against
        /// these exact strings.
        /// </summary>
        public static readonly string DatabaseConnected = "DatabaseConnected";
        public static readonly string DatabaseDisconnected = "DatabaseDisconnected";
        public static readonly string DatabaseDisconnecting = "DatabaseDisconnecting";

        #endregion Database Connection Events

        # region Analysis Progress Events

        /// <summary>
        /// Published when a new Current Application is set
        /// Event Info: CurrentViewType object
        /// </summary>
        public static readonly string CurrentApplicationChanged = "CurrentApplicationChanged";

        /// <summary>
        /// Published when a chromatogram is acquired.
        /// Event Info: ChromData object
        /// </summary>
        public static readonly string LatestChromatogramChanged = "LatestChromatogramAvailable";

        /// <summary>
        /// Published when a chromatogram is loaded.
        /// EventInfo: ChromatogramClickInfo
        /// </summary>
        public static readonly string ChromatogramLoaded = "ChromatogramLoaded";

        /// <summary>
        /// Published when a mouse click is made on a data plot.
        /// EventInfo: ChromatogramClickInfo
        /// </summary>
        public static readonly string ChromatogramClick = "ChromatogramClick";

        /// <summary>
        /// Published when chromatogram annotation options either in text box or in peak state
        /// </summary>
        public static readonly string ChromAnnotationOptionChanged = "ChromAnnotationOptionChanged";

        /// <summary>
        /// The string value differs from the field name, so subscribers must match this value, not
        /// the field name.
        /// </summary>
        public static readonly string ChromAnnotationChanged = "ChromTextnnotationChanged";

        /// <summary>
        /// Published when a new Current Method is set
        /// Event Info: CurrentViewType object
        /// </summary>
        public static readonly string CurrentMethodChanged = "CurrentMethodChanged";

        /// <summary>
        /// Published when Method Save operation is started
        /// </summary>
        public static readonly string MethodSaveStarted = "MethodSaveStarted";

        /// <summary>
        /// Published when Method Save operation is completed
        /// </summary>
        public static readonly string MethodSaveCompleted = "MethodSaveCompleted";

        /// <summary>
        /// Published when an Analysis is completed
        /// </summary>
        public static readonly string AnalysisCompleted = "AnalysisCompleted";

        /// <summary>
        /// Published when a Calibration is updated with new calibration data
        /// </summary>
        public static readonly string CalibrationUpdated = "CalibrationUpdated";

        #endregion Analysis Progress Events

        #region CycleEvent Events

        /// <summary>
        /// Published when a new Cycle Event is added
        /// Event Info: CycleEvent object
        /// </summary>
        public static readonly string CycleEventAdded = "CycleEventAdded";

        /// <summary>
        /// Published when a Cycle Event is deleted
        /// Event Info: CycleEvent object
        /// </summary>
        public static readonly string CycleEventDeleted = "CycleEventDeleted";

        /// <summary>
        /// Published when a Cycle Event is updated
        /// Event Info: CycleEvent object
        /// </summary>
        public static readonly string CycleEventChanged = "CycleEventChanged";

        /// <summary>
        /// Published when a user clicks on a Cycle Event
        /// </summary>
        public static readonly string CurrentCycleEventChanged = "CurrentCycleEventChanged";

        #endregion CycleEvent Events


        #region Integration Goup Events

        /// <summary>
        /// Published when user clicks on the Peak List
        /// </summary>
        public static readonly string CurrentPeakChanged = "CurrentPeakChanged";

        /// <summary>
        /// Published when a Peak Id does not exist in current collection
        /// </summary>
        public static readonly string CurrentPeakNotAvailable = "CurrentPeakNotAvailable";

        /// <summary>
        /// Published when a new Peak list is set
        /// Event Info: collection of Peak object
        /// </summary>
        public static readonly string PeakListChanged = "PeakListChanged";

        /// <summary>
        /// Published when user clicks on Previous Peak button
        /// </summary>
        public static readonly string MoveToPrevPeak = "MoveToPrevPeak";

        /// <summary>
        /// Published when user clicks on Next Peak button
        /// </summary>
        public static readonly string MoveToNextPeak = "MoveToNextPeak";


        /// <summary>
        /// Published when the Peak Id of the current Peak is updated
        /// </summary>
        public static readonly string PeakIdRenumbered = "PeakIdRenumbered";


        /// <summary>
        /// Published when user clicks on the Peak List
        /// </summary>
        public static readonly string CurrentGroupChanged = "CurrentGroupChanged";

        /// <summary>
        /// Published when a new Group list is set
        /// Event Info: collection of Peak object
        /// </summary>
        public static readonly string GroupListChanged = "GroupListChanged";

        /// <summary>
        /// Published when user clicks on Previous Group button
        /// </summary>
        public static readonly string MoveToPrevGroup = "MoveToPrevGroup";

        /// <summary>
        /// Published when user clicks on Next Group button
        /// </summary>
        public static readonly string MoveToNextGroup = "MoveToNextGroup";
        #endregion Integration Goup Events

        #region Smoothing Events

        /// <summary>
        /// Published when user selects current Smoothing Item
        /// Event Info: Smoothing Item object
        /// </summary>
        public static readonly string CurrentSmoothItemChanged = "CurrentSmoothItemChanged";

        #endregion Smoothing Events
        #region Integration Event
        /// <summary>
        /// Published when user selects current Integration Event
        /// Event Info: Integration Event object
        /// </summary>
        public static readonly string CurrentIntEventChanged = "CurrentIntEventChanged";
        /// <summary>
        /// Published when a new Integrtation Event list is set
        /// Event Info: collection of IntegrationEvent object
        /// </summary>
        public static readonly string IntEventListChanged = "IntEventListChanged";
        #endregion Integration Event

        #region Sequence Events

        /// <summary>
        /// Published whenever the sequence list changes.
        /// </summary>
        public static readonly string SequenceListChanged = "SequenceListChanged";

        #endregion Sequence Events
    }
}
