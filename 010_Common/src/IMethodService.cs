/*
 * Contract for listing methods and moving them between MBM files, XML files and the analyzer.
 * OpenMbmFile returns an int, DeleteMethod returns a bool, and saving to the analyzer takes an
 * owner Window.
 */
using System.Windows;

namespace Common
{
    public interface IMethodService
    {
        #region Methods

        void ShowMethodListView (string regionName, int applicationId);

        int OpenMbmFile(int appId);

        void SaveMethodToMbmFile(int appId, int metId);

        void SaveMethodToXmlFile(int appId, int metId);

        void SaveMethodToAnalyzer(int appId, int metId, Window owner);

        bool DeleteMethod(int appId, int metId);

        #endregion Methods
    }
}
