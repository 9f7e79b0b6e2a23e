namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System;

    /// <summary>
    /// Interface of the <see cref="MainModuleService"/>
    /// </summary>
    public interface IMainModuleService
    {
        /// <summary>
        /// Navigates to application results.
        /// </summary>
        /// <param name="appId">The app id.</param>
        /// <param name="streamId">The stream id.</param>
        void NavigateToApplicationResults(int appId, int? streamId = new int?());

        /// <summary>
        /// Navigates to the detailed modbus state
        /// </summary>
        /// <param name="id">Modbus id</param>
        void NavigateToModbus(int id);

        /// <summary>
        /// Navigates to Limits content of given app instance and selects a limits
        /// </summary>
        /// <param name="appId">App id</param>
        /// <param name="limitId">Limit id</param>
        void NavigateToLimits(int appId, int limitId);

        /// <summary>
        /// Shows the chromatogram.
        /// </summary>
        /// <param name="appId">The app id.</param>
        /// <param name="stream">The stream.</param>
        /// <param name="cycleRuntime">The cycle runtime.</param>
        /// <param name="detId">The det id.</param>
        void ShowChromatogram(int appId, int stream, DateTime cycleRuntime, int detId);

        /// <summary>
        /// Check if chromatogram is available.
        /// </summary>
        /// <param name="appId">The application id.</param>
        /// <param name="stream">The stream.</param>
        /// <param name="cycleRuntime">The cycle runtime.</param>
        /// <param name="detId">The detector id.</param>
        /// <returns><c>true</c> if the chromatogram is available, <c>false</c> otherwise.</returns>
        bool ChromatogramAvailable(int appId, int stream, DateTime cycleRuntime, int detId);

        /// <summary>
        /// Determines whether the specific chromatogram is available on the Analyzer.
        /// </summary>
        /// <param name="appId">The application id.</param>
        /// <param name="stream">The stream.</param>
        /// <param name="dateTime">The execution time.</param>
        /// <param name="detId">The detector id.</param>
        /// <returns><c>true</c> if the chromatogram is available, <c>false</c> otherwise.</returns>
        bool ChromatogramAvailableOnAnalyzer(int appId, int stream, DateTime dateTime, int detId);
    }
}
