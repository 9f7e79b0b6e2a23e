/*
 * Builds the caption for a chromatogram window from raw data-logger bytes. When a header can be
 * read, the caption shows the sample ID and the acquisition time; otherwise a fixed caption
 * without header details is used.
 */
#region Using Directives

using System;
using DAO_Migration = Siemens.MelveTra.GC.DataAccess.Maxum;
using HELPER_CommonUtilities=Siemens.MelveTra.GC.CommonUtilities;
using GcChromDataHeader=Siemens.MelveTra.GC.GcModel.ChromDataHeader;

#endregion

namespace Siemens.MelveTra.GC.ModelInterop
{
    public class ChromDataInterop
    {
        public static string GetChromTitle(byte[] binary)
        {
            GcChromDataHeader chromHeader = GcChromDataHeader.GetChromDataHeader(binary);
            // Each BuildMessage call passes a message key plus a default format string; {1:G}
            // prints DataAcquisitionTime with the general date and long time pattern.
            if (chromHeader != null)
                return HELPER_CommonUtilities.MessageBuilder.BuildMessage("steCaption_ChromWindow_ChromFromDL", "Chromatogram from Data Logger: {0} ({1:G})", chromHeader.SampleID, chromHeader.DataAcquisitionTime);
            // Used when GetChromDataHeader returns null for the given bytes.
            return HELPER_CommonUtilities.MessageBuilder.BuildMessage("steCaption_ChromWindow_ChromFromDL_NoHdr", "Chromatogram from Data Logger (???)");
        }
    }
}
