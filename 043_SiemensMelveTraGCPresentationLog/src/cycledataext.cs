/*
 * Turns one analysis cycle's CycleData into a ChromData of gunzipped binary blobs. The optional
 * header goes under "HDR" and also supplies the source name. Each chromatogram gets a detector
 * entry holding its trace and peak blobs. Channel-level blobs from the method channel with the
 * same id are added to that entry. Any exception is logged, and the method then returns null
 * instead of a partial result.
 */
using System;
using System.Linq;

using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Network.DataLogger.Contracts;
using Siemens.MelveTra.GC.PresentationLogic.CommonUtilities;
using Siemens.MelveTra.GC.ModelInterop;
using ChromData = Siemens.MelveTra.GC.PresentationLogic.CommonUtilities.ChromData;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public static class CycleDataExt
    {


        public static ChromData ToDictionary(this CycleData cd)
        {
            try
            {

                var d = new ChromData();

                if (cd.CompressedBinHdr != null)
                {
                    // The title is read from the decompressed bytes, so it needs the gunzipped
                    // header and not the compressed one.
                    byte[] uncompressedHdr = GZipHelper.GZipDecompress(cd.CompressedBinHdr);
                    d.BinaryData.Add("HDR", uncompressedHdr);
                    d.SourceName = ChromDataInterop.GetChromTitle(uncompressedHdr);
                }

                // Builds the lookup once so that each chromatogram can find its channel blobs by
                // id; if two channels share an id, ToDictionary throws and the method returns
                // null.
                var channelDataPerChannelId = cd.Method.Channels.ToDictionary(c => c.ChannelId);

                foreach (var it in cd.Chromatograms)
                {
                    // TRC and PKR are decompressed without a null check, while GRR is added only
                    // when it is present.
                    var detD = d.AddDetectorData(it.ChannelId);  // idx => bytes
                    detD.Add("TRC", GZipHelper.GZipDecompress(it.CompressedBinTrc));
                    detD.Add("PKR", GZipHelper.GZipDecompress(it.CompressedBinPkr));
                    if (it.CompressedBinGrr != null)
                        detD.Add("GRR", GZipHelper.GZipDecompress(it.CompressedBinGrr));

                    ChannelData chData = null;
                    // A chromatogram whose channel id has no matching method channel keeps only
                    // its own blobs and gets no NPK or GRP entry.
                    if (channelDataPerChannelId.TryGetValue(it.ChannelId, out chData))
                    {
                        if (chData.CompressedBinNpk != null)
                            detD.Add("NPK", GZipHelper.GZipDecompress(chData.CompressedBinNpk));
                        if (chData.CompressedBinGrp != null)
                            detD.Add("GRP", GZipHelper.GZipDecompress(chData.CompressedBinGrp));
                    }
                }

                return d;
            }
            catch (Exception err)
            {
                // Only the message is traced; callers must expect null on any failure.
                new CS3Trace().Error(Msg => err.Message);
                return null;
            }
        }

    }
}
