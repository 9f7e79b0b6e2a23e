/*
 * Shows the smoothing configuration list for a method, or the configuration for one detector, in a
 * named region.
 */
namespace Common
{
    public interface ISmoothingService
    {
        void ShowSmoothingConfigurationListView(string regionName, int applicationId, int methodId);
        void ShowSmoothingConfigurationView(string regionName, int applicationId, int methodId, int detectorId);
    }
}
