/*
 * Contract for showing, loading, saving and navigating chromatograms for each application id. The
 * show methods take a region and a show flag, and their overloads accept either a list of detector
 * ids or a ChromData object. Load and save methods return a bool result. The availability checks
 * identify a chromatogram by application, stream, detector and cycle time.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Composite.Regions;
using Siemens.MelveTra.GC.PresentationLogic.CommonUtilities;

namespace Common
{
	/// <summary>
	/// Interface implemented by ChromatogramModule
	/// </summary>
	public interface IChromatogramService
	{
		#region Public Methods

		#region Single Chrom

		void ShowSingleChromatogram (IRegion region, int appId, int detId, bool show);

        #endregion Single Chrom

        #region All Chrom

       void ShowAllChromatograms(IRegion region, int appId, List<int> detIdList, bool show);

       void ShowAllChromatograms(IRegion region, int appId, ChromData chromData, bool show);

        #endregion All Chrom

        void ShowChromTileWindow(int appId, bool updateChroms);

        void ShowChromTileWindow(int appId, int detId, int peakId, bool updateChroms);

        void ShowChromTileWindow(int appId, ChromData chromData);

        void ShowRealtimeChromTileWindow(int appId);

        void ShowCycleGraph(IRegion region, int appId, int metId,
            string cycleEventTypeName, string cycleEventName, bool show, bool updateExistingCycleGraph);

	    /// <summary>
	    /// Zooms to the range from startTime to endTime; PanChromatogram below takes a single
	    /// centre time instead.
	    /// </summary>
	    void ZoomChromatogram(IRegion region, int appId, int detId, float startTime, float endTime, bool autoScaleYAxis);

        void PanChromatogram(IRegion region, int appId, int detId, float centerTime, bool autoScaleYAxis);

        #region Load Chromatogram

        bool LoadChromatogramFromFile (int appId, bool showChromTileWindow);

        bool LoadChromatogramFromAnalyzer(int appId, bool showChromTileWindow);

        /// <summary>
        /// Identifies one chromatogram by stream, detector, peak and cycle time, unlike the
        /// overload above that takes only an application id.
        /// </summary>
        bool LoadChromatogramFromAnalyzer (int appId, int streamId, int detId, int peakId, DateTime cycleTime, bool showChromTileWindow);

        void LoadChromatograms(int appId, ChromData chromData);

        #endregion Load Chromatogram

        #region Save Chromatogram

        bool SaveChromatogramToAnalyzer (int appId);

        bool SaveChromatogram (int appId);

        bool SaveChromatogramToBinaryFile (int appId);
        bool SaveChromatogramToXmlFile (int appId);

        #endregion Save Chromatogram

        #region Availability

        /// <summary>
        /// Both availability checks take the same key of application, stream, detector and cycle
        /// time.
        /// </summary>
        bool ChromatogramsLoaded(int appId, int strId, int detId, DateTime cycleTime);

		bool ChromatogramsAvailableOnAnalyzer (int appId, int strId, int detId, DateTime cycleTime);

        #endregion Availability

        #endregion

    }
}
