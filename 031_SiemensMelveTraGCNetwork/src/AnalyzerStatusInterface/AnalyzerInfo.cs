/*
 * Holds one analyzer's identity and status as seen on the GC network. It can be built from a fixed
 * 58-byte broadcast frame, from explicit values, or from just an address. The broadcast
 * constructor and UpdateWithOptichromData read the frame through CreateBinaryReader and map the
 * raw status and type bytes with AnalyzerStatusConverter and AnalyzerTypeConverter. The
 * constructor also strips NUL padding from text with CleanString. Records are identified by
 * address alone: Equals and GetHashCode ignore every other field, and UpdateWith overwrites a
 * record in place from another one. The class is a data contract, so the fields marked DataMember
 * are the ones carried when it is serialized.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.Net;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Network.AnalyzerStatusInterface
{
    /// <summary>
    /// This class is contains Analyzer device information.
    /// </summary>
    [DataContract()]
    public class AnalyzerInfo
    {
        #region Data members

        /// <summary>
        /// Set to the local clock time by the broadcast constructor, the explicit-values
        /// constructor, UpdateWith and UpdateWithOptichromData; the type/status, address-only and
        /// string constructors leave it at default(DateTime).
        /// </summary>
        [DataMember()]
        protected DateTime lastUpdate;

        /// <summary>
        /// The analyzer's address, and the only key used by Equals, GetHashCode and
        /// GcNetworkService lookups; set to AdhAwareAddress.None when broadcast decoding fails or
        /// the explicit-values constructor gets null.
        /// </summary>
        [DataMember()]
        protected AdhAwareAddress ipAddr;

        [DataMember()]
        protected UInt32 messageID;

        [DataMember()]
        UDPMessageType messageType;

        [DataMember()]
        PortForwardCode messageCode;

        [DataMember()]
        protected Byte messageFlags;

        [DataMember()]
        protected NetworkAnalyzerStatus deviceStatus;

        [DataMember()]
        protected NetworkAnalyzerType deviceType;

        [DataMember()]
        protected Byte pad;           // Required for DWORD boundary alignment

        /// <summary>
        /// Decoded names have NUL characters removed, so a name shorter than its 32-character slot
        /// comes out without padding.
        /// </summary>
        [DataMember()]
        protected String deviceName;

        /// <summary>
        /// Only one byte is kept here although the frame carries two bytes for the device number.
        /// </summary>
        [DataMember()]
        protected Byte deviceNumber;

        [DataMember()]
        protected Byte adhLoopNumber;

        [DataMember()]
        protected Byte adhUnitNumber;

        [DataMember()]
        protected String deviceDatabaseVersion;

        /// <summary>
        /// Never filled from a broadcast; only the explicit-values constructor can give it a
        /// non-empty value, and UpdateWith copies it only when the source's is non-empty.
        /// </summary>
        [DataMember()]
        protected String serialNumber;

        /// <summary>
        /// Exposed as AdditionalData; UpdateWith stores the result of the source's Copy() and keeps
        /// its own value when the source has none.
        /// </summary>
        [DataMember()]
        AnalyzerInfoExtension extension;

        #endregion

        #region Construction

        /// <summary>
        /// Decode a broadcast message and handle a derived ADH AwareAddress.
        /// </summary>
        /// <param name="newIpAddress">The original ip address.</param>
        /// <param name="broadCastBinary">The binary message.</param>
        public AnalyzerInfo(string newIpAddress, Byte[] broadCastBinary)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Info(msg => "Begin");
            try
            {
                // Stamped before any parsing, so even a record whose decoding fails records when
                // it was received.
                lastUpdate = System.DateTime.Now;
                // If Parse throws, the catch below resets the address to None along with type and
                // status.
                this.ipAddr = AdhAwareAddress.Parse(newIpAddress);

                BinaryReader brdr = CreateBinaryReader(broadCastBinary);

                // The layout is 4+2+2+1+1+1+1 = 12 header bytes, then a 32-char name, a 2-byte
                // device number, loop, unit and a 10-char version: 58 bytes in all. A shorter
                // array throws EndOfStreamException, which the catch below handles.
                messageID = brdr.ReadUInt32();
                // The type is swapped from network byte order: on a little-endian host the bytes
                // 0x00 0x03 read as 0x0300, and NetworkToHostOrder turns that into 3. The code
                // field on the next line is kept as BinaryReader reads it, little-endian.
                messageType = (UDPMessageType)(UInt16)IPAddress.NetworkToHostOrder((Int16)brdr.ReadUInt16());
                messageCode = (PortForwardCode)brdr.ReadUInt16();
                this.messageFlags = brdr.ReadByte();
                // Raw codes 0, 1, 2, 50 and 99 have their own enum values; any other byte becomes
                // Unknown.
                this.deviceStatus = AnalyzerStatusConverter.Convert(brdr.ReadByte());
                this.deviceType = AnalyzerTypeConverter.Convert(brdr.ReadByte());
                this.pad = brdr.ReadByte();
                // BinaryReader decodes UTF-8 by default, so this takes 32 characters, which is 32
                // bytes for an ASCII name; CleanString then drops the padding, e.g. "GC1" followed
                // by 29 zero bytes gives "GC1".
                this.deviceName = CleanString(new String(brdr.ReadChars(32)));
                // The two-byte value is cut to its low byte: 0x0102 is stored as 2.
                this.deviceNumber = (Byte)brdr.ReadUInt16();
                this.adhLoopNumber = brdr.ReadByte();
                this.adhUnitNumber = brdr.ReadByte();
                this.deviceDatabaseVersion = CleanString(new String(brdr.ReadChars(10)));
            }
            catch (Exception e)
            {
                trace.LogException(e);
                // Fields read before the failure keep the values they already got; only type,
                // status and address are forced to fallbacks.
                deviceType = NetworkAnalyzerType.Unknown;
                deviceStatus = NetworkAnalyzerStatus.Unknown;
                this.ipAddr = AdhAwareAddress.None;
            }

            // Runs on both the success and the failure path, since the broadcast layout has no
            // serial number field.
            serialNumber = String.Empty;
            trace.Info(msg => "End");
        }

        /// <summary>
        /// Builds a record from known values without decoding anything. Message fields, device
        /// number, loop and unit keep their defaults, and strings are stored as given, without
        /// CleanString.
        /// </summary>
        public AnalyzerInfo(AdhAwareAddress IpAddress, String Name, String DbVersion, NetworkAnalyzerType Type, NetworkAnalyzerStatus Status, String SerialNumber)
        {
            // Replacing null with None keeps ToString, Equals and GetHashCode, which all call into
            // the address, from dereferencing null.
            if (IpAddress == null)
                ipAddr = AdhAwareAddress.None;
            else
                ipAddr = IpAddress;

            deviceName = Name;
            deviceDatabaseVersion = DbVersion;
            deviceStatus = Status;
            deviceType = Type;
            lastUpdate = System.DateTime.Now;
            serialNumber = SerialNumber;
        }

        /// <summary>
        /// Produces a placeholder of type Test with status OK and empty strings. The object
        /// initializer runs after the address-only constructor, so it replaces the Unknown type and
        /// status that constructor sets.
        /// </summary>
        public static AnalyzerInfo BuildTestAnalyzerInfo()
        {
            return new AnalyzerInfo(AdhAwareAddress.None)
            {
                deviceType = NetworkAnalyzerType.Test,
                deviceStatus = NetworkAnalyzerStatus.OK,
                deviceName = string.Empty,
                deviceDatabaseVersion = string.Empty,
                serialNumber = string.Empty,
            };
        }

        /// <summary>
        /// Every record made this way gets the address None, and Equals compares nothing else.
        /// </summary>
        public AnalyzerInfo(NetworkAnalyzerType type, NetworkAnalyzerStatus status)
        {
            deviceType = type;
            deviceStatus = status;
            ipAddr = AdhAwareAddress.None;
            deviceName = string.Empty;
            deviceDatabaseVersion = string.Empty;
            serialNumber = string.Empty;
        }

        /// <summary>
        /// Stores the address as given, including null, and marks type and status Unknown until
        /// UpdateWith or a status setter changes them.
        /// </summary>
        public AnalyzerInfo(AdhAwareAddress ipAddress)
        {
            this.ipAddr = ipAddress;
            deviceStatus = NetworkAnalyzerStatus.Unknown;
            deviceType = NetworkAnalyzerType.Unknown;
            deviceName = string.Empty;
            deviceDatabaseVersion = string.Empty;
            serialNumber = string.Empty;
        }
        public AnalyzerInfo(string ipAddressStr)
        {
            AdhAwareAddress ipA = AdhAwareAddress.None;
            // The Boolean result is ignored; the stored address is whatever TryParse writes to its
            // out argument, replacing the None set just above.
            AdhAwareAddress.TryParse(ipAddressStr, out ipA);
            this.ipAddr = ipA;
            deviceStatus = NetworkAnalyzerStatus.Unknown;
            deviceType = NetworkAnalyzerType.Unknown;
            deviceName = string.Empty;
            deviceDatabaseVersion = string.Empty;
            serialNumber = string.Empty;
        }

        #endregion

        #region Standard Method overloads

        /// <summary>
        /// Prints the name followed by the address text in parentheses, e.g. a record named GC1
        /// prints as GC1(address text).
        /// </summary>
        public override string ToString()
        {
            return Name + "(" + IpAddress.ToString() + ")";
        }

        /// <summary>
        /// Two records are equal when their addresses print the same text; name, type and status
        /// are ignored. An argument that is null or not an AnalyzerInfo returns false.
        /// </summary>
        public override bool Equals(Object obj)
        {
            bool isEqual = false;
            try
            {
                AnalyzerInfo rhs = obj as AnalyzerInfo;
                if (rhs == null)
                    return false;
                if (this.IpAddress.ToString() == rhs.IpAddress.ToString())
                    isEqual = true;
                else
                    isEqual = false;
            }
            catch (Exception e)
            {
                CS3Trace trace = this.CS3Trace();
                trace.LogException(e);
                throw;
            }
            return isEqual;
        }

        /// <summary>
        /// Uses only the address, the one field Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            return IpAddress.GetHashCode();
        }

        /// <summary>
        /// Refreshes this object in place so anything holding it sees the new values. A null source
        /// throws inside the try, and the exception is logged and rethrown.
        /// </summary>
        public void UpdateWith(AnalyzerInfo SourceAnalyzerInfo)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Info(msg => "Begin");
            try
            {
                // The time stamp is the moment of the copy, not the source's own lastUpdate.
                this.lastUpdate = System.DateTime.Now;
                this.ipAddr = SourceAnalyzerInfo.ipAddr; 
                this.messageID = SourceAnalyzerInfo.messageID;
                this.messageType = SourceAnalyzerInfo.messageType;
                this.messageCode = SourceAnalyzerInfo.messageCode;
                this.messageFlags = SourceAnalyzerInfo.messageFlags;
                deviceStatus = SourceAnalyzerInfo.deviceStatus;
                deviceType = SourceAnalyzerInfo.deviceType;
                pad = SourceAnalyzerInfo.pad;
                deviceName = SourceAnalyzerInfo.deviceName;
                deviceNumber = SourceAnalyzerInfo.deviceNumber;
                adhLoopNumber = SourceAnalyzerInfo.adhLoopNumber;
                adhUnitNumber = SourceAnalyzerInfo.adhUnitNumber;
                deviceDatabaseVersion = SourceAnalyzerInfo.deviceDatabaseVersion;

                // A blank serial in the source, as every broadcast-decoded record has, does not
                // wipe a serial already known here.
                if(!String.IsNullOrEmpty(SourceAnalyzerInfo.serialNumber))
                    this.serialNumber = SourceAnalyzerInfo.serialNumber;

                // With no extension on the source, the current extension is left unchanged.
                if (SourceAnalyzerInfo.AdditionalData != null)
                {
                    this.AdditionalData = SourceAnalyzerInfo.AdditionalData.Copy();
                }
            }
            catch (Exception e)
            {
                trace.LogException(e);
                throw;
            }
            trace.Info(msg => "End");
        }

        #endregion

        #region Accessors

        public DateTime LastUpdate
        {
            get { return this.lastUpdate; }
        }

        public AdhAwareAddress IpAddress
        {
            get { return this.ipAddr; }
        }

        public String Name
        {
            get { return deviceName; }
        }

        /// <summary>
        /// Status is the only field besides AdditionalData that callers can set after construction.
        /// </summary>
        public NetworkAnalyzerStatus Status
        {
            get { return deviceStatus; }
            set { deviceStatus = value; }
        }
        public NetworkAnalyzerType Type
        {
            get { return deviceType; }
        }
        public String DBVersion
        {
            get { return deviceDatabaseVersion; }
        }
        public String SerialNumber
        {
            get { return serialNumber; }
        }
        public AnalyzerInfoExtension AdditionalData { get => extension; set => extension = value; }

        #endregion

        #region Private methods

        /// <summary>
        /// Create a binary reader with the specified byte array.  This
        /// will decouple any Byte ordering on the different platforms.
        /// </summary>
        /// <param name="bin">The binary byte to use.</param>
        /// <returns>BinaryReader object.</returns>
        BinaryReader CreateBinaryReader(Byte[] bin)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Info(msg => "Begin");
            BinaryReader b = null;
            try
            {
                // A null array makes MemoryStream throw ArgumentNullException. It is logged and
                // rethrown; the broadcast constructor's catch handles it, but
                // UpdateWithOptichromData does not.
                MemoryStream memStream = new MemoryStream(bin);
                b = new BinaryReader(memStream);
                b.BaseStream.Position = 0;
            }
            catch (Exception e)
            {
                trace.LogException(e);
                throw;
            }
            trace.Info(msg => "End");
            return b;
        }

        /// <summary>
        /// Builds a copy of s without the characters whose low byte is zero; a null s throws, and
        /// the exception is logged and rethrown.
        /// </summary>
        String CleanString(String s)
        {
            CS3Trace trace = this.CS3Trace();
            String t = "";
            try
            {
                for (int i = 0; i < s.Length; i++)
                {
                    Char c = s[i];
                    // The Byte cast keeps only the low 8 bits, so besides NUL a character such as
                    // U+0100 is dropped as well.
                    if ((Byte)c != 0)
                        t = t + c;
                }
            }
            catch (Exception e)
            {
                trace.LogException(e);
                throw;
            }
            return t;
        }

        /// <summary>
        /// Testing for Optichrom Broadcast, we need to work around lack of info in the broadcast.
        /// We will use the fact that the first 4 bytes will be 5, 255, 255, 255
        /// </summary>
        /// <param name="broadcastBinary">The received binary data.</param>
        /// <returns>True if the data is an Optichrom broadcast.</returns>
        public Boolean IsOptichromBroadcast(Byte[] broadcastBinary)
        {
            // Exactly four bytes is not enough, because the length must exceed 4 before the bytes
            // are compared; a null array throws on the Length access.
            if (broadcastBinary.Length > 4 &&
                broadcastBinary[0] == (Byte)5 &&
                broadcastBinary[1] == (Byte)255 &&
                broadcastBinary[2] == (Byte)255 &&
                broadcastBinary[3] == (Byte)255)
                return true;
            else
                return false;
        }

        /// <summary>
        /// If we are dealing with the 10 byte (broadcast from Optichrom) then we can recreate the 13, or 16 byte message from TCP, BBP, or UDP.
        /// We need to manipulate the Data read below.
        /// </summary>
        /// <param name="broadcastBinary">The byte array of any broadcast</param>
        /// <param name="address">The IP address for the analyzer</param>
        public void UpdateWithOptichromData(Byte[] broadcastBinary, String address)
        {
            // There is no try/catch here, so a bad address, a null array or a frame shorter than
            // the reads below throws to the caller.
            lastUpdate = System.DateTime.Now;
            this.ipAddr = AdhAwareAddress.Parse(address);
            BinaryReader brdr = CreateBinaryReader(broadcastBinary);

            // Offsets 0 to 10 follow the same header layout as the broadcast constructor, ending
            // with status at offset 9 and type at offset 10.
            messageID = brdr.ReadUInt32();
            messageType = (UDPMessageType)(UInt16)IPAddress.NetworkToHostOrder((Int16)brdr.ReadUInt16());
            messageCode = (PortForwardCode)brdr.ReadUInt16();
            this.messageFlags = brdr.ReadByte();
            this.deviceStatus = AnalyzerStatusConverter.Convert(brdr.ReadByte());
            this.deviceType = AnalyzerTypeConverter.Convert(brdr.ReadByte());
  
            // A Test or Unknown type stops here, leaving name, version, device number, loop and
            // unit as they were before this call.
            if (deviceType == NetworkAnalyzerType.Test || deviceType == NetworkAnalyzerType.Unknown)
                return;

            // The reader now continues at offset 11: nic at 11, parentNode at 12, skipped bytes at
            // 13 to 15, loop at 16, host at 17, a skipped byte at 18 and devId at 19.
            byte nic = brdr.ReadByte();              // byte 1
            byte parentNode = brdr.ReadByte();   // byte 2
            if (parentNode == 0x05)
            {
                byte a = brdr.ReadByte();       // nothing
                byte b = brdr.ReadByte();       // nothing
                byte c = brdr.ReadByte();       // nothing
                byte loopNbr = (Byte)(brdr.ReadByte() & 0x0F);   // Optichrom Byte 16, the low 4 bits of the address are the Loop number.
                // The subtraction wraps within a byte: 130 gives 2, while 100 gives 228.
                byte hostByte = (Byte)(brdr.ReadByte() - 128);      // optichrom byte 19,  last 6 bits, + 128 = GC ADH host Byte

                byte f = brdr.ReadByte();       // nothing
                byte devId = brdr.ReadByte();   // optichrom byte 23
                if (devId == 137)
                {
                    // The device number comes straight from array index 25, not from the reader,
                    // so the array must hold at least 26 bytes or IndexOutOfRangeException is
                    // thrown.
                    byte devNbr = broadcastBinary[25];

                    adhLoopNumber = loopNbr;
                    adhUnitNumber = hostByte;
                    deviceNumber = devNbr;

                    // Loop and unit are also written onto the address object just parsed, so
                    // IpAddress carries them as well as the separate fields.
                    this.ipAddr.Loop = loopNbr;
                    this.ipAddr.Unit = hostByte;

                    // Produces names such as "Anlz # 7" for device number 7.
                    deviceName = String.Format("Anlz # {0}", deviceNumber, ipAddr);
                    deviceDatabaseVersion = string.Empty;
                    // Status and type are fixed here, replacing what the converters decoded from
                    // offsets 9 and 10.
                    deviceStatus = NetworkAnalyzerStatus.NotAvailable;
                    deviceType = NetworkAnalyzerType.Optichrom;
                }
            }
        }

        #endregion
    }

}
