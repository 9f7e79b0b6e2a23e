/*
 * A single operation that shows or hides a calibration view in a named region for one application,
 * method, detector and peak.
 */
using Microsoft.Practices.Composite.Regions;

namespace Common
{
    public interface ICalibrationService
    {
        #region Public Methods

        void ShowCalibrationView(IRegionManager rgnManager, string rgnName,
            int appId, int metId, int detId, int peakId, bool show);

        #endregion

    }
}
