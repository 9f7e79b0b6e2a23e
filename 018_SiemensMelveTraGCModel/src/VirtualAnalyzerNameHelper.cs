/*
 * Builds the display name of a virtual analyzer: a localized no-database caption when the name is
 * null or empty, otherwise the localized "{0} (Virtual)" template filled with the database name.
 */
using System;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    internal class VirtualAnalyzerNameHelper
    {
        internal static string BuildVirtualAnalyzerName(string DatabaseName)
        {
            string name;

            if (DatabaseName == null || DatabaseName == string.Empty)
                name = MessageBuilder.BuildMessage("steCaption_VirtualAnalyzerNoDbRunning", "<No Local DB running>");
            else
                name = MessageBuilder.BuildMessage("steCaption_VirtualAnalyzer", "{0} (Virtual)", new object[] { DatabaseName });

            return name;
        }
    }
}
