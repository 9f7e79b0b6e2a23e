using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// ExecuteOn returns a data id that must be passed to ExecuteOff for the same detector.
    /// </summary>
    public interface ICmdToggleRealtimeChromatogram
    {
        /// <summary>
        /// Turns the realtime chromatogram on for the given detector and returns the id, the displayed values need to be cleared before starting a new chromatogram
        /// </summary>
        /// <param name="detector">Detector configured for real-chromatogram</param>
        /// <returns>Data ID</returns>
        int ExecuteOn(IDtoGcDetector detector);

        /// <summary>
        /// Turns the realtime chromatogram off for the given detector
        /// </summary>
        /// <param name="detector">Detector configured for real-chromatogram</param>
        /// <param name="id">Data ID</param>
        /// <returns>Data ID</returns>
        int ExecuteOff(IDtoGcDetector detector, int id);

        /// <summary>
        /// Sets the connection.
        /// </summary>
        /// <param name="connection">The connection.</param>
        void SetConnection(object connection);

        /// <summary>
        /// Gets the connection.
        /// </summary>
        object GetConnection();
    }
}
