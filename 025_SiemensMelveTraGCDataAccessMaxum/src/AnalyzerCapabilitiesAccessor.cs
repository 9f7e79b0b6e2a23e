/*
 * Chooses the capabilities object for a network analyzer type. Every supported type gets a
 * Maxum50Capabilities for the given database version and differs only in the constructor's flag.
 * Any other type raises a UserMessageException naming the type.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces.Capabilities;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class AnalyzerCapabilitiesAccessor : IAnalyzerCapabilitiesAccessor
    {
        public IAnalyzerCapabilities GetAnalyzerCapabilities(NetworkAnalyzerType type, string dbVersion)
        {
            switch (type)
            {
                case NetworkAnalyzerType.Upgraded:
                    // Passing true here makes the constructor turn SupportsModbusTcp off, whatever
                    // the version.
                    return new Maxum50Capabilities(dbVersion, true);
                // Microsam, AstraPI-Micro ,AstraPI-Train
                case NetworkAnalyzerType.Microsam:
                case NetworkAnalyzerType.AstraPIMicro:
                case NetworkAnalyzerType.AstraPITrain:
                    return new Maxum50Capabilities(dbVersion, false);
                default:
                    // The message is the localized "unsupported analyzer" text followed by the
                    // enum name of the rejected type.
                    throw new UserMessageException(MessageBuilder.BuildMessage("steMessage_Error_UnsupportedAnalyzer") + " " + type.ToString());
            }
        }
    }
}
