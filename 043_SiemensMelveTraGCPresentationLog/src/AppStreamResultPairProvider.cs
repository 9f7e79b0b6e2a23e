/*
 * Builds the list of choices that pair an application, one of its streams and a result
 * configuration, taken from the current analyzer in the shared window context. The text "NULL" is
 * always added as the last choice, so the list is never empty.
 */
using System.Collections.Generic;
using Siemens.MelveTra.GC.Model;

using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public static class AppStreamResultPairProvider
    {
        /// <summary>
        /// Returns a list of all available Pairs from Application -> Stream -> Resultconfig
        /// </summary>
        /// <returns>a list of all available Pairs from Application -> Stream -> Resultconfig
        /// </returns>
        public static List<string> GetValidValues()
        {
            WindowContext _context = WindowContext.Instance;
            List<string> allStreams = new List<string>();

            if (_context.CurrentAnalyzer != null)
            {
                foreach (GcApplicationInfo appInfo in _context.CurrentAnalyzer.ApplicationInfoList)
                {
                    foreach (GcStream stream in appInfo.Application.StreamList)
                    {
                        foreach (GcResultConfig result in appInfo.Application.ResultConfigList)
                        {
                            // A result config is paired only with the stream it refers to,
                            // compared with ==. For application "A1", stream "S1" and result "R1"
                            // the entry reads "A1 && S1 && R1".
                            if (result.Stream == stream)
                            {
                                string tmp = string.Format("{0} && {1} && {2}", appInfo.Application.Id, stream.Id, result.Id);
                                allStreams.Add(tmp);
                            }
                        }
                    }
                }
            }
            // This is added even when there is no current analyzer, in which case it is the only
            // entry.
            allStreams.Add("NULL");
            return allStreams;
        }
    }
}
