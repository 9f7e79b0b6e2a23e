/*
 * Maps an analyzer type to a pack-relative resource path for its picture, so a view can show an
 * image that matches the analyzer kind.
 */
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;
using System;
using System.Windows.Interop;
using Siemens.MelveTra.GC.Model;


namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    internal class AnalyzerImages
    {
        /// <summary>
        /// The path comes back typed as object rather than string. Each of the four named enum
        /// cases has its own PNG.
        /// </summary>
        public static object GetFilePath(NetworkAnalyzerType type)
        {
            switch (type)
            {
                case NetworkAnalyzerType.Maxum:
                    return @"/GcPL.UserControls;component/Resources/Graphics/AnalyzerImages/MaxumII_airless.png";
                case NetworkAnalyzerType.NAU:
                    return @"/GcPL.UserControls;component/Resources/Graphics/AnalyzerImages/NAU.png";
                case NetworkAnalyzerType.MicroSAM:
                    return @"/GcPL.UserControls;component/Resources/Graphics/AnalyzerImages/MicroSAM.png";
                case NetworkAnalyzerType.Unknown:
                    return @"/GcPL.UserControls;component/Resources/Graphics/AnalyzerImages/UnknownAnalyzerType.png";
                // Any other enum value falls back to the generic icon instead of throwing.
                default:
                    return @"/GcPL.UserControls;component/Resources/Graphics/Default.ico";
            }
        }

       




	}
}
