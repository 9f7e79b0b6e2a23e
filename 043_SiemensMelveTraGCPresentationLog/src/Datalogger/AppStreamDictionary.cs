/*
 * Turns numeric application and stream ids into display text of the form "Name (id)" for the
 * analyzer that was current when the instance was created. Each name is looked up once through the
 * analyzer's ApplicationInfoList and kept in one of two per-instance caches, so repeated ids are
 * answered from the cache. A missing analyzer, a missing entry or an exception during lookup
 * yields an empty name rather than an error.
 */
using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls.Datalogger
{
    class AppStreamDictionary
    {
        private GcAnalyzer _analyzer;
        private Dictionary<int, string> appNames = new Dictionary<int, string>();
        private Dictionary<string, string> streamNames = new Dictionary<string, string>();

        internal AppStreamDictionary()
        {
            // The analyzer is captured once, so this instance does not see a later change of the
            // current analyzer.
            _analyzer = WindowContext.Instance.CurrentAnalyzer;
        }

        internal string GetStream(int appId, int streamId)
        {
            string result = string.Empty;
            try
            {
                if (_analyzer != null)
                {  
                    // Composite cache key: for example, application 3 with stream 1 becomes "3:1".
                    string key = appId.ToString() + ":" + streamId.ToString();

                    if (streamNames.ContainsKey(key))
                    {
                        result = streamNames[key];
                    }
                    else
                    {
                        var appInfo = _analyzer.ApplicationInfoList.GetApplicationInfoById(appId);
                        if (appInfo != null)
                        {
                            var app = appInfo.Application;
                            if (app != null)
                            {
                                var stream = app.StreamList.GetStreamById(streamId);
                                if (stream != null)
                                    result = stream.Name;
                            }
                        }
                        // Misses are cached as an empty name too, so an unknown stream is not
                        // looked up again.
                        streamNames.Add(key, result);
                    }
                }
            }
            catch (Exception)
            {
            }

            // For example, a stream named "Main" with id 1 gives "Main (1)", and an unknown stream
            // or a null analyzer gives " (1)".
            return string.Format("{0} ({1})", result, streamId);
        }

        internal string GetApplicationName(int appId)
        {
            string result = string.Empty;
            try
            {
                if (_analyzer != null)
                {
                    if (appNames.ContainsKey(appId))
                    {
                        result = appNames[appId];
                    }
                    else
                    {
                        var appInfo = _analyzer.ApplicationInfoList.GetApplicationInfoById(appId);
                        if (appInfo != null)
                        {
                            result = _analyzer.ApplicationInfoList.GetApplicationInfoById(appId).Name;
                        }
                        // As with streams, an unknown application is cached with an empty name.
                        appNames.Add(appId, result);
                    }
                }
            }
            catch (Exception)
            {
            }
            return string.Format("{0} ({1})", result, appId);
        }
    }
}
