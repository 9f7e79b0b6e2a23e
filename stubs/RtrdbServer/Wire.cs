// Stand-in for the analyzer's real-time database server: the message layout that the
// workstation's database client (part 049) reads and writes, little-endian, 4-byte aligned.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace RtrdbServer
{
    internal enum PolyType : byte { Null = 0, Integer = 1, Char = 2, Float = 3, Boolean = 6, Binary = 7, DateTime = 8 }

    internal static class Msg
    {
        public const byte ServerInfo = 1, ClientInfo = 2, Login = 16, LoginReply = 17, Delta = 24,
            Prepare = 32, Execute = 33, ExecDirect = 35, BulkOperations = 38, StmtReply = 40, StmtError = 41,
            StmtDelta = 42, Free = 45, FreeReply = 46, BeginTran = 48, BeginTranReply = 49, CommitTran = 50,
            CommitTranReply = 51, CommitTranError = 52, RollbackTran = 53, RollbackTranReply = 54;
        public const byte DataBegin = 247, DataEnd = 248, RowInserted = 249, RowUpdated = 250, RowDeleted = 251,
            RowOrderInserted = 252, RowInsertedEnd = 254, RowUpdatedEnd = 255;
        public const byte Incomplete = 1, Continuation = 2;
        public const uint ActiveCursor = 1904;

        public static readonly Encoding Text = Encoding.Latin1;

        // Dates travel as minutes and microseconds since 0001-01-01, shifted by two days after the
        // calendar change, as the client reads and writes them.
        private const long CalendarShift = 1728000000000L, CalendarEdge = 552784608000000000L;

        public static DateTime ToDate(uint minutes, uint micros)
        {
            long ticks = ((long)minutes * 60000000L + micros) * 10;
            if (ticks > CalendarEdge)
                ticks -= CalendarShift;
            return new DateTime(ticks);
        }

        public static void FromDate(DateTime date, out uint minutes, out uint micros)
        {
            long ticks = date.Ticks;
            if (ticks > CalendarEdge)
                ticks += CalendarShift;
            minutes = (uint)(ticks / 600000000L);
            micros = (uint)((ticks % 600000000L) / 10);
        }
    }

    /// <summary>Reads a request body sent by the client.</summary>
    internal sealed class WireReader
    {
        private readonly byte[] _b;
        public int Pos;

        public WireReader(byte[] buf, int pos) { _b = buf; Pos = pos; }

        public bool More => Pos < _b.Length;
        public byte U8() => _b[Pos++];
        public short I16() { short v = BinaryPrimitives.ReadInt16LittleEndian(_b.AsSpan(Pos)); Pos += 2; return v; }
        public uint U32() { uint v = BinaryPrimitives.ReadUInt32LittleEndian(_b.AsSpan(Pos)); Pos += 4; return v; }
        public int I32() => (int)U32();
        public void Skip(int n) => Pos += n;

        public string Str()
        {
            int n = I32();
            string s = Msg.Text.GetString(_b, Pos, n);
            Pos += (n + 4) & ~3;
            return s;
        }

        public byte[] Bin()
        {
            int n = I32();
            byte[] v = _b.AsSpan(Pos, n).ToArray();
            Pos += (n + 3) & ~3;
            return v;
        }

        /// <summary>A typed value; type Null carries four bytes that say nothing.</summary>
        public object Value(PolyType type)
        {
            switch (type)
            {
                case PolyType.Integer: return I32();
                case PolyType.Char: return Str();
                case PolyType.Float: { double d = BinaryPrimitives.ReadDoubleLittleEndian(_b.AsSpan(Pos)); Pos += 8; return d; }
                case PolyType.Boolean: return U32() != 0;
                case PolyType.Binary: return Bin();
                case PolyType.DateTime: { uint m = U32(); return Msg.ToDate(m, U32()); }
                default: Skip(4); return DBNull.Value;
            }
        }
    }

    /// <summary>
    /// Builds one reply, cut into parts no longer than the client's receive size. Parts are cut only
    /// where the client looks for the next part: before a group that Room announces, or inside string
    /// and binary contents.
    /// </summary>
    internal sealed class WireWriter
    {
        private readonly byte _type;
        private readonly uint _clientId, _serverId;
        private readonly int _max;
        private readonly List<byte[]> _parts = new List<byte[]>();
        private MemoryStream _cur = NewPart();

        /// <summary>While set, nothing is cut (the client reads this stretch from one part).</summary>
        public bool Atomic;

        public WireWriter(byte type, uint clientId, uint serverId, int max)
        {
            _type = type;
            _clientId = clientId;
            _serverId = serverId;
            _max = Math.Max(max, 64);
        }

        private static MemoryStream NewPart()
        {
            var part = new MemoryStream();
            part.Write(new byte[16], 0, 16);
            return part;
        }

        private void Cut()
        {
            _parts.Add(_cur.ToArray());
            _cur = NewPart();
        }

        /// <summary>Starts a group of n bytes that must stay in one part.</summary>
        public void Room(int n)
        {
            if (!Atomic && _cur.Length > 16 && _cur.Length + n > _max)
                Cut();
        }

        public void U8(byte v) => _cur.WriteByte(v);
        public void U16(ushort v) { Span<byte> s = stackalloc byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(s, v); _cur.Write(s); }
        public void U32(uint v) { Span<byte> s = stackalloc byte[4]; BinaryPrimitives.WriteUInt32LittleEndian(s, v); _cur.Write(s); }
        public void I32(int v) => U32((uint)v);
        public void F64(double v) { Span<byte> s = stackalloc byte[8]; BinaryPrimitives.WriteDoubleLittleEndian(s, v); _cur.Write(s); }
        public void Marker(byte m) { Room(4); U8(m); U8(0); U16(0); }

        public void Str(string s)
        {
            byte[] bytes = Msg.Text.GetBytes(s ?? "");
            I32(bytes.Length);
            Content(bytes, true);
        }

        public void Bin(byte[] v)
        {
            I32(v.Length);
            Content(v, false);
        }

        /// <summary>
        /// String contents end with a zero byte; both pad to four bytes. What does not fit goes on in
        /// the next part, where the client pads again from the start of the rest.
        /// </summary>
        private void Content(byte[] data, bool zero)
        {
            int i = 0;
            while (true)
            {
                int rest = data.Length - i;
                int padded = zero ? (rest + 4) & ~3 : (rest + 3) & ~3;
                long space = _max - _cur.Length;
                if (Atomic || padded <= space)
                {
                    _cur.Write(data, i, rest);
                    for (int p = rest; p < padded; p++)
                        _cur.WriteByte(0);
                    return;
                }
                if (rest <= space)
                {
                    // The client skips the padding past the end of the part.
                    _cur.Write(data, i, rest);
                    Cut();
                    return;
                }
                _cur.Write(data, i, (int)space);
                i += (int)space;
                Cut();
            }
        }

        /// <summary>One value of a row: type, index, then the value (four bytes for null).</summary>
        public void Value(int index, PolyType type, object v)
        {
            if (v == null || v is DBNull)
            {
                Room(8);
                U8(0); U8(0); U16((ushort)index);
                U32((uint)type);
                return;
            }
            Room(type == PolyType.Float || type == PolyType.DateTime ? 12 : 8);
            U8((byte)type); U8(0); U16((ushort)index);
            switch (type)
            {
                case PolyType.Integer: I32((int)v); break;
                case PolyType.Boolean: U32((bool)v ? 1u : 0u); break;
                case PolyType.Float: F64((double)v); break;
                case PolyType.DateTime: Msg.FromDate((DateTime)v, out uint m, out uint u); U32(m); U32(u); break;
                case PolyType.Binary: Bin((byte[])v); break;
                default: Str((string)v); break;
            }
        }

        public List<byte[]> Finish()
        {
            _parts.Add(_cur.ToArray());
            for (int i = 0; i < _parts.Count; i++)
            {
                byte[] p = _parts[i];
                BinaryPrimitives.WriteUInt32LittleEndian(p, (uint)p.Length);
                p[4] = _type;
                p[5] = (byte)((i > 0 ? Msg.Continuation : 0) | (i < _parts.Count - 1 ? Msg.Incomplete : 0));
                BinaryPrimitives.WriteUInt32LittleEndian(p.AsSpan(8), _clientId);
                BinaryPrimitives.WriteUInt32LittleEndian(p.AsSpan(12), _serverId);
            }
            return _parts;
        }
    }
}
