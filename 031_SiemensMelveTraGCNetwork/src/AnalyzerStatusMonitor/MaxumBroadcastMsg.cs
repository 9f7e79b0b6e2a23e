/*
 * Holds the fields of a 58-byte analyzer broadcast as raw values and converts between that frame
 * and the properties. Both directions use BinaryReader and BinaryWriter, which are little-endian,
 * and apply no byte swapping or code mapping. A parsed frame written back by ToByteArray therefore
 * gives the same 58 bytes.
 */
using System;
using System.IO;

namespace Siemens.MelveTra.GC.Network.AnalyzerStatusMonitor
{
    public class MaxumBroadcastMsg
    {
        public UInt32 MessageID { get; set; }
        public UInt16 MessageType { get; set; }
        public UInt16 MessageCode { get; set; }
        public Byte MessageFlags { get; set; }
        public Byte DeviceStatus { get; set; }
        public Byte DeviceType { get; set; }
        public Byte Pad { get; set; }
        public Byte[] DeviceName { get; set; }
        public UInt16 DeviceNumber { get; set; }
        public Byte AdhLoop { get; set; }
        public Byte AdhUnit { get; set; }
        public Byte[] DeviceDatabaseVersion { get; set; }

        public MaxumBroadcastMsg(Byte[] data)
        {
            // Any length other than 58, shorter or longer, is rejected before reading; a null
            // array throws on the Length access.
            if (data.Length != 58)
                throw new Exception("Could not decode MaxumBroadcastMsg");

            MemoryStream memStream = new MemoryStream(data);
            BinaryReader brdr = new BinaryReader(memStream);
            MessageID = brdr.ReadUInt32();
            MessageType = brdr.ReadUInt16();
            MessageCode = brdr.ReadUInt16();
            MessageFlags = brdr.ReadByte();
            DeviceStatus = brdr.ReadByte();
            DeviceType = brdr.ReadByte();
            Pad = brdr.ReadByte();
            DeviceName = brdr.ReadBytes(32);
            DeviceNumber = brdr.ReadUInt16();
            AdhLoop = brdr.ReadByte();
            AdhUnit = brdr.ReadByte();
            DeviceDatabaseVersion = brdr.ReadBytes(10);
        }

        public Byte[] ToByteArray()
        {
            // The stream wraps this fixed 58-byte buffer, so ToArray always returns 58 bytes.
            // Shorter name or version arrays shift the later fields and leave zeros at the end.
            // More than 58 bytes in total makes a write throw NotSupportedException, and a null
            // array makes BinaryWriter throw ArgumentNullException.
            Byte[] data = new Byte[58];
            MemoryStream memStream = new MemoryStream(data);
            BinaryWriter bw = new BinaryWriter(memStream);

            bw.Write(MessageID);
            bw.Write(MessageType);
            bw.Write(MessageCode);
            bw.Write(MessageFlags);
            bw.Write(DeviceStatus);
            bw.Write(DeviceType);
            bw.Write(Pad);
            bw.Write(DeviceName);
            bw.Write(DeviceNumber);
            bw.Write(AdhLoop);
            bw.Write(AdhUnit);
            bw.Write(DeviceDatabaseVersion);

            return memStream.ToArray();
        }
    }
}
