/*
 * Contract that shows each kind of cycle event list in a named region for an application and
 * method; the temperature and pressure list also takes a controller id.
 */
namespace Common
{
    public interface ICycleEventsService
    {
        void ShowDetectorEventListView(string regionName, int applicationId, int methodId);
        void ShowTempPressEventListView(string regionName, int applicationId, int methodId, int controllerId);
        void ShowDoEventListView(string regionName, int applicationId, int methodId);
        void ShowProgramEventListView(string regionName, int applicationId, int methodId);
        void ShowCycleEventListView(string regionName, int applicationId, int methodId);

        void SelectCycleEvent(object cycleEvent);
    }
}
