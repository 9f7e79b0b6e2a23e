/*
 * Contract for showing integration group lists and for adding groups of three kinds over a
 * start-to-stop time range, matching the three GroupType values.
 */
namespace Common
{
    /// <summary>
    /// Intergration Group Service Interface
    /// </summary>
    public interface IGroupService
    {
        void ShowDetectorGroupListView(string regionName, int applicationId, int methodId, int detectorId);
        void ShowChromatogramView(string regionName, int applicationId, int methodId, int detectorId);

        void AddUncalibratedRangeGroup(int appId, int metId, int detId, float startTime, float stopTime);
        void AddCalibratedRangeGroup(int appId, int metId, int detId, float startTime, float stopTime);
        void AddNamedPeakGroup(int appId, int metId, int detId, float startTime, float stopTime);


        /// <summary>
        /// Takes no ids, so it acts on whatever group the implementation holds as current.
        /// </summary>
        void AddGroupElementToCurrentGroup(float startTime, float stopTime);

    }
}
