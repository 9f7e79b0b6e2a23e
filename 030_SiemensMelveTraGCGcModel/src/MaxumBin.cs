/*
 * Reads and writes a binary container of byte blocks, each keyed by name and detector id. The
 * layout is a 16-byte file header of four Int32 values (identifier, version, reserved, item
 * count). It is followed by one 24-byte header per item (12-byte name field, detector id, data
 * size, offset), then each item's data in the same order. WriteFile computes the offsets before
 * writing headers and data. ReadBinary reads all headers first and then reads the data blocks one
 * after another, so it depends on the data following the headers contiguously rather than on the
 * stored offsets. GetBin looks items up by name and detector id and can add an empty item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Siemens.MelveTra.GC.GcModel
{
    public class MaxumBinItem
    {
        #region Constructors

        public MaxumBinItem()
        {

        }

        /// <summary>
        /// Offset is not set here; MaxumBin.CalcOffsets assigns it just before a file is written.
        /// </summary>
        public MaxumBinItem(string name, int detId, byte[] bin)
        {
            Name = name;
            DetId = detId;
            Bin = bin;
        }

        #endregion

        #region Operations

        /// <summary>
        /// Writes 24 bytes: the 12-byte name field, then DetId, Bin.Length and Offset as Int32
        /// values; the size comes from Bin.Length, not BinSize, so Bin must be set.
        /// </summary>
        public void WriteHeader(BinaryWriter bw)
        {
            EZChromBinaryUtilities.WriteString(bw, Name, 12);
            bw.Write(DetId);
            bw.Write(Bin.Length);
            bw.Write(Offset);
        }

        public void ReadHeader(BinaryReader br)
        {
            long start = br.BaseStream.Position;
            // Start position is recorded before this read so the remaining padding of the
            // fixed-size name field can be measured.
            Name = EZChromBinaryUtilities.ReadString(br);
            // The name field is 12 bytes, and the name's bytes and its terminator are consumed
            // already. For example, a 5-byte name skips 6 bytes.
            int gap = 12 - (int)(br.BaseStream.Position - start);
            // When the name read used 12 bytes or more, nothing is skipped and the position is not
            // moved back.
            if (gap > 0)
            {
                br.BaseStream.Position += gap;
            }
            DetId = br.ReadInt32();
            BinSize = br.ReadInt32();
            Offset = br.ReadInt32();
        }

        public void WriteData(BinaryWriter bw)
        {
            bw.Write(Bin);
        }

        /// <summary>
        /// Reads BinSize bytes from the current position, so ReadHeader must have run and the
        /// stream must sit at this item's data.
        /// </summary>
        public void ReadData(BinaryReader br)
        {
            Bin = br.ReadBytes(BinSize);
        }

        #endregion

        #region Properties

        public string Name { get; set; }
        public int DetId { get; set; }
        /// <summary>
        /// Filled only by ReadHeader; items built in memory keep 0 here.
        /// </summary>
        public int BinSize { get; set; }
        public int Offset { get; set; }
        public byte[] Bin { get; set; }

        /// <summary>
        /// 24 = 12-byte name field plus three Int32 values.
        /// </summary>
        public static int HeaderSize
        {
            get { return 24; }
        }

        #endregion
    }

    public class MaxumBin : List<MaxumBinItem>
    {
        public void Add(string name, int detId, byte[] bin)
        {
            Add(new MaxumBinItem(name, detId, bin));
        }

        /// <summary>
        /// 16 = four Int32 values: identifier, version, reserved and item count.
        /// </summary>
        public static int HeaderSize
        {
            get { return 16; }
        }

        private void CalcOffsets()
        {
            // Data starts after the file header and all item headers. For example, with two items
            // of 10 and 20 bytes, the first offset is 16 + 2 * 24 = 64 and the second is 74; every
            // item's Bin must be non-null.
            int offset = HeaderSize + Count * MaxumBinItem.HeaderSize;
            foreach (var p in this)
            {
                p.Offset = offset;
                offset += p.Bin.Length;
            }
        }

        public void WriteFile(string filePath)
        {
            CalcOffsets();
            // FileMode.Create replaces any existing file at this path.
            using (FileStream fs = new FileStream(filePath, FileMode.Create))
            {
                using (BinaryWriter bw = new BinaryWriter(fs))
                {
                    // Must equal the value ReadBinary compares against, or the file is rejected on
                    // reading.
                    int identifier = 1145199173;
                    bw.Write(identifier);
                    int version = 1;
                    bw.Write(version);
                    int reserved = 0;
                    bw.Write(reserved);
                    int size = Count;
                    bw.Write(size);
                    foreach (var p in this)
                    {
                        p.WriteHeader(bw);
                    }
                    foreach (var p in this)
                    {
                        p.WriteData(bw);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when the file cannot be opened, the identifier does not match, or any
        /// exception is thrown while reading; items added before an exception stay in the list.
        /// </summary>
        public bool ReadFile(string filePath)
        {
            var result = false;
            try
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (BinaryReader br = new BinaryReader(fs))
                    {
                        result = ReadBinary(br);
                    }
                }
            }
            catch (Exception)
            {
            	
            }
            return result;
        }

        public bool ReadBinary(BinaryReader br)
        {
            int identifier = br.ReadInt32();
            // On a mismatch nothing more is read and the list is left unchanged.
            bool result = (identifier == 1145199173);
            if (result)
            {
                int version = br.ReadInt32();
                int reserved = br.ReadInt32();
                int size = br.ReadInt32();
                // Index of the first appended item, so data is read into the new items and not
                // into items already in the list.
                int first = Count;
                for (int i = 0; i < size; i++)
                {
                    MaxumBinItem item = new MaxumBinItem();
                    item.ReadHeader(br);
                    Add(item);
                }
                // Data blocks are read in header order without seeking, so the stored Offset
                // values are never used when reading.
                for (int i = 0; i < size; i++)
                {
                    this[first + i].ReadData(br);
                }
            }
            return result;
        }

        #region General accessors

        /// <summary>
        /// Returns each non-negative detector id once, in order of first appearance; items stored
        /// under -1 (the id used by GetBin(name)) are excluded.
        /// </summary>
        public List<int> GetDetectorIdList()
        {
            List<int> detIdList = new List<int>();
            foreach (var item in this)
            {
                if (item.DetId >= 0 && !detIdList.Contains(item.DetId))
                {
                    detIdList.Add(item.DetId);
                }
            }
            return detIdList;
        }

        public MaxumBinItem GetBin(string name)
        {
            return GetBin(name, -1, false);
        }

        public MaxumBinItem GetBin(string name, int detId)
        {
            return GetBin(name, detId, false);
        }

        public MaxumBinItem GetBin(string name, int detId, bool createEmptyBinIfMissing)
        {
            // Names are compared with ==, so the match is exact and case-sensitive.
            var item = this.FirstOrDefault(p => p.Name == name && p.DetId == detId);
            if (item == null)
            {
                if (createEmptyBinIfMissing)
                {
                    // A newly created item has a null Bin until a caller assigns one.
                    item = new MaxumBinItem(name, detId, null);
                    Add(item);
                }
            }
            return item;
        }

        #endregion

    }
}
