/*
 * Writes a cycle's gzip-compressed binary sections, decompressed, into one file laid out as a
 * directory followed by the section bodies. The three static entry points differ only in which
 * sections they select. Mbm takes the method sections (CFG, CYC, RUN, BLF and, per channel, INT,
 * NPK, GRP), Mbd takes the data sections (HDR and, per chromatogram, TRC, PKR, GRR, USM), and Mba
 * takes both. Each call uses a new writer, so the item list starts empty. SaveAsBinaryDictionary
 * then writes the fixed header, the item count, one 24-byte directory entry per item with its
 * absolute offset, and finally the data in the same order.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Siemens.MelveTra.GC.Network.DataLogger.Contracts;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    class MaxumBinaryWriter
    {
        /// <summary>
        /// Lets the helper methods write to the stream opened in SaveAsBinaryDictionary; it is
        /// usable only inside that using block.
        /// </summary>
        private BinaryWriter _bw;

        // Writes a CycleData object to a binary file as FileTypes.Mba, FileTypes.Mbm or FileTypes.Mbd
        internal static void SaveAsMba(string filename, CycleData cycle)
        {
            var writer =  new MaxumBinaryWriter();
            writer.SaveAsBinaryDictionary(filename, cycle, FileTypes.Mba);
        }
        internal static void SaveAsMbm(string filename, CycleData cycle)
        {
            var writer =  new MaxumBinaryWriter();
            writer.SaveAsBinaryDictionary(filename, cycle, FileTypes.Mbm);
        }
        internal static void SaveAsMbd(string filename, CycleData cycle)
        {
            var writer = new MaxumBinaryWriter();
            writer.SaveAsBinaryDictionary(filename, cycle, FileTypes.Mbd);
        }

        private enum FileTypes
        {
            Mbd = 0,
            Mbm,
            Mba
        }

        private void SaveAsBinaryDictionary(string filename, CycleData cycle, FileTypes type)
        {
            // FileMode.Create overwrites an existing file, and FileShare.None keeps other handles
            // from opening it while it is being written.
            using (BinaryWriter bw = new BinaryWriter(
                new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None)))
            {
                _bw = bw;   //set the binary storage reference
                WriteEzChromBinaryDirectoryHeader(bw);
                CollectBinDataItems(cycle, type);

                // The count completes the 16-byte file header: three 4-byte constants plus this
                // 4-byte count. Collection must run first so the count is known.
                bw.Write(_list.Count);   // all over the header before the items

                // Offsets are computed and written before the data, and WriteData must follow in
                // the same list order, or the stored offsets would not match where the bytes land.
                WriteHeaderAndCalcOffsets();
                WriteData();
            }
        }

        /// <summary>
        /// 'beg_offset' give the offset in the file for this key-value pair.
        /// </summary>
        public static int HeaderSize { get { return 16; } }   // size in bytes
        private static void WriteEzChromBinaryDirectoryHeader(BinaryWriter bw)
        {
            Int32 i = 0x44425A45; // "EZBD"
            bw.Write(i);

            i = 0x0001;   // 4 byte constant
            bw.Write(i);

            i = 0x0000;   // 4 byte constant
            bw.Write(i);
        }

        private List<BinDataItem> _list = new List<BinDataItem>();
        public static int ItemHeaderSize { get { return 12+4+4+4; } }
        private void WriteHeaderAndCalcOffsets()
        {
            // sequence is
            // id-string (12 bytes)
            // detector number
            // buffer_size
            // begin_offset (absolute file pos)

            int offset = HeaderSize + _list.Count * ItemHeaderSize;
            // Data starts right after the header and all directory entries. With 5 items, the
            // first body begins at 16 + 5 * 24 = 136; if that body is 1000 bytes, the second
            // begins at 1136.
            foreach (var item in _list)
            {
                item.Offset = offset;
                offset += item.Size;

                // The id fills a fixed 12-byte field: "CFG" takes 3 bytes, then a terminating
                // zero, then 8 zero bytes of padding.
                WriteString(_bw, item.Name, 12);
                _bw.Write(item.DetectorId);
                _bw.Write(item.Size);
                _bw.Write(item.Offset);
            }
        }

        private void WriteData()
        {
            foreach (var item in _list)
            {
                _bw.Write(item.Data);
            }
        }

        public class BinDataItem
        {
            /// <summary>
            /// The data is decompressed at construction, so Size and the bytes written refer to the
            /// uncompressed content. The default detector id of -1 is used for sections that are
            /// not per channel.
            /// </summary>
            public BinDataItem(byte[] data, string id, int detectorId = -1)
            {
                var unzipped = GZipHelper.GZipDecompress(data);
                Name = id;
                DetectorId = detectorId;
                Size = unzipped.Length;
                Data = unzipped;
                Offset = 0;
            }
            public string Name { get; private set; }
            public int DetectorId { get; private set; }
            public int Size { get; private set; }
            public int Offset { get; set; }
            public byte[] Data { get; private set; }
        }

        // we collect the content here as delivered with no translations.
        private void CollectBinDataItems(CycleData cycle, FileTypes type)
        {
            // Without a cycle or its method nothing is collected, and the file gets a zero count
            // and no entries.
            if (cycle == null || cycle.Method == null)
                return;

            if (type == FileTypes.Mba || type == FileTypes.Mbm)
            {
                BuildBinDataItemFromCompressed(cycle.Method.CompressedBinCfg, "CFG");    // config information
                BuildBinDataItemFromCompressed(cycle.Method.CompressedBinCyc, "CYC");    // cycle
                BuildBinDataItemFromCompressed(cycle.Method.CompressedBinRun, "RUN");    // run
                BuildBinDataItemFromCompressed(cycle.Method.CompressedBinBlf, "BLF");
            }
            if (type == FileTypes.Mba || type == FileTypes.Mbd)
            {
                BuildBinDataItemFromCompressed(cycle.CompressedBinHdr, "HDR");           // header
            }

            // With no chromatograms, only the cycle-level sections above are written.
            if (cycle.Chromatograms == null)
                return;

            // ToDictionary throws an ArgumentException if two method channels share a ChannelId.
            Dictionary<int, ChannelData> internalData = cycle.Method.Channels.ToDictionary(c => c.ChannelId);
            ChannelData chId = null;
            foreach (var chrom in cycle.Chromatograms)
            {
                if (type == FileTypes.Mba || type == FileTypes.Mbd)
                {
                    // trace
                    BuildBinDataItemFromCompressed(chrom.CompressedBinTrc, "TRC", chrom.ChannelId);
                    BuildBinDataItemFromCompressed(chrom.CompressedBinPkr, "PKR", chrom.ChannelId);
                    BuildBinDataItemFromCompressed(chrom.CompressedBinGrr, "GRR", chrom.ChannelId);
                    BuildBinDataItemFromCompressed(chrom.CompressedBinUsm, "USM", chrom.ChannelId);
                }
                if (type == FileTypes.Mba || type == FileTypes.Mbm)
                {
                    chId = null;
                    // A chromatogram whose channel has no entry in the method contributes no INT,
                    // NPK or GRP items.
                    if (internalData.TryGetValue(chrom.ChannelId, out chId))
                    {
                        BuildBinDataItemFromCompressed(chId.CompressedBinInt, "INT", chrom.ChannelId);
                        BuildBinDataItemFromCompressed(chId.CompressedBinNpk, "NPK", chrom.ChannelId);
                        BuildBinDataItemFromCompressed(chId.CompressedBinGrp, "GRP", chrom.ChannelId);
                    }
                }
            }
        }

        private void BuildBinDataItemFromCompressed(byte[] data, string id,  int detectorId = -1)
        {
            // Null sections are skipped, so the directory lists only the sections present in the
            // cycle.
            if (data != null)
            {
                BinDataItem b = new BinDataItem(data, id, detectorId);
                _list.Add(b);
            }
        }

        public static void WriteString(BinaryWriter bw, string str)
        {
            // The text is encoded with Encoding.Default, and then one zero terminator is written
            // through the writer's own encoding.
            byte[] s = Encoding.Default.GetBytes(str);
            bw.Write(s);
            bw.Write('\0');
        }

        public static void WriteString(BinaryWriter bw, string str, int length)
        {
            WriteString(bw, str);
            // Padding is computed from the character count. When the text plus its terminator
            // already reaches or exceeds length, nothing is added and the text is not cut.
            int ldiff = length - str.Length - 1;
            if (ldiff > 0)
            {
                char[] i = new char[ldiff];
                bw.Write(i);
            }
        }
    }
}
