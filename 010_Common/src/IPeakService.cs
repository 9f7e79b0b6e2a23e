/*
 * Contract for peak list views and for adding peaks for an application, method and detector, plus
 * the data needed to navigate to a peak view. BuildNavigationData returns an
 * IPeakViewNavigationData, and the two region-name properties give where the chromatogram and
 * calibration views go.
 */
namespace Common
{
    public interface IPeakService
    {
        void ShowDetectorPeakListView(string regionNameForDetectorPeakListView, int applicationId, int methodId, int detectorId);
        void ShowAllPeakListView(string regionName, int applicationId, int methodId);
        void ShowChromatogramView(string regionNameForDetectorPeakListView, int applicationId, int methodId, int detectorId, bool zoom, float retentionTimeS);
        void AddPeak(int appId, int metId, int detId, float retentionTimeS);
        void AddDetectedPeaks(int appId, int metId, int detId, float startTimeS, float stopTimeS);

        #region Properties

        string ChromatogramRegionName
        {
            get;
        }

        string CalibrationRegionName
        {
            get;
        }

        #endregion Properties

        #region Methods

        IPeakViewNavigationData BuildNavigationData(int applicationId, int methodId, int detectorId, bool zoom, float retentionTimeS);
        #endregion Methods

    }

    #region IPeakViewNavigationData

    /// <summary>
    /// Read-only navigation payload holding a node id, a zoom flag and a retention time.
    /// </summary>
    public interface IPeakViewNavigationData
    {
        string NodeId
        {
            get;
        }

        bool Zoom
        {
            get;
        }

        float RetentionTimeS
        {
            get;
        }
    }

    #endregion IPeakViewNavigationData
}
