/*
 * Shows a detector's integration event list and adds one IntegrationType event spanning a start
 * and a stop time.
 */
namespace Common
{
    /// <summary>
    /// Integration Event Service Interface
    /// </summary>
    public interface IIntegrationEventService
    {
        void ShowDetectorIntegrationEventListView(string regionName, int applicationId, int methodId, int detectorId);
        void AddIntEvent(int appId, int metId, int detId, IntegrationType eventType,
            float startTime, float stopTime);
    }
}
