// Stand-in for the analyzer's real-time database server: one client connection, from the
// server-info greeting to the replies, errors and active-query deltas the client reads.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

namespace RtrdbServer
{
    internal sealed class Session
    {
        // Reported as the database server's version (08.00.0000): a v6-or-later server.
        private const uint Version = 8u << 24;
        // Largest message this side takes; the client sends no larger part than this.
        private const int MaxMessage = 65536;

        private readonly TcpClient _tcp;
        private readonly NetworkStream _net;
        private readonly Database _db;
        private readonly object _sendLock = new object();
        private readonly Dictionary<uint, string> _prepared = new Dictionary<uint, string>();
        private int _rx = 1000;
        private uint _nextId = 1;

        public Session(TcpClient tcp, Database db)
        {
            _tcp = tcp;
            _tcp.NoDelay = true;
            _net = tcp.GetStream();
            _db = db;
        }

        public void Run()
        {
            try
            {
                SendServerInfo();
                byte[] msg;
                while ((msg = Receive()) != null && Handle(msg))
                {
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
            {
            }
            finally
            {
                _db.Close(this);
                _tcp.Close();
            }
        }

        private void SendServerInfo()
        {
            var m = new byte[32];
            BinaryPrimitives.WriteUInt32BigEndian(m, 32);   // the client reads the first length big-endian
            m[4] = Msg.ServerInfo;
            m[8] = 0;                                        // this side is little-endian
            BinaryPrimitives.WriteUInt32LittleEndian(m.AsSpan(12), Version);   // expected version
            BinaryPrimitives.WriteUInt32LittleEndian(m.AsSpan(16), Version);   // accepted version
            BinaryPrimitives.WriteUInt32LittleEndian(m.AsSpan(20), MaxMessage);
            BinaryPrimitives.WriteUInt32LittleEndian(m.AsSpan(24), Version);   // database version
            lock (_sendLock)
                _net.Write(m);
        }

        /// <summary>Reads one message, joining the parts of one that the client had to split.</summary>
        private byte[] Receive()
        {
            MemoryStream whole = null;
            while (true)
            {
                var head = new byte[8];
                if (!Fill(head, 0))
                    return null;
                uint length = BinaryPrimitives.ReadUInt32LittleEndian(head);
                if (length < 16 || length > 64 * MaxMessage)
                    throw new IOException("Invalid message length " + length);
                var part = new byte[length];
                head.CopyTo(part, 0);
                if (!Fill(part, 8))
                    return null;
                if ((part[5] & Msg.Continuation) != 0 && whole != null)
                    whole.Write(part, 16, part.Length - 16);
                else
                {
                    whole = new MemoryStream();
                    whole.Write(part, 0, part.Length);
                }
                if ((part[5] & Msg.Incomplete) == 0)
                    return whole.ToArray();
            }
        }

        private bool Fill(byte[] buf, int offset)
        {
            while (offset < buf.Length)
            {
                int n = _net.Read(buf, offset, buf.Length - offset);
                if (n == 0)
                    return false;
                offset += n;
            }
            return true;
        }

        private void Send(WireWriter w)
        {
            List<byte[]> parts = w.Finish();
            lock (_sendLock)
                foreach (byte[] p in parts)
                    _net.Write(p, 0, p.Length);
        }

        private void SendError(byte type, uint clientId, uint serverId, Exception e)
        {
            if (!(e is DbError))
                Console.Error.WriteLine(e);
            var w = new WireWriter(type, clientId, serverId, _rx);
            w.U32(e is DbError d ? d.Code : DbError.Make(DbError.Sql, 298));   // QueryInvalidSQL
            w.Str(e.Message);
            Send(w);
        }

        /// <summary>Answers one message; false ends the connection.</summary>
        private bool Handle(byte[] m)
        {
            byte type = m[4];
            if (type == Msg.ClientInfo)
            {
                var info = new WireReader(m, 8);
                info.U32();
                _rx = Math.Max(info.I32(), 64);
                return true;
            }
            uint cid = BinaryPrimitives.ReadUInt32LittleEndian(m.AsSpan(8));
            uint sid = BinaryPrimitives.ReadUInt32LittleEndian(m.AsSpan(12));
            var r = new WireReader(m, 16);
            switch (type)
            {
                case Msg.Login:
                    return Login(r);
                case Msg.Prepare:
                    Prepare(cid, r.Str());
                    break;
                case Msg.Execute:
                case Msg.ExecDirect:
                    Execute(cid, type == Msg.ExecDirect ? _nextId++ : sid, r, type == Msg.ExecDirect);
                    break;
                case Msg.Free:
                    lock (_db.Sync)
                        _db.Close(this, cid, sid);
                    _prepared.Remove(sid);
                    Send(new WireWriter(Msg.FreeReply, cid, sid, _rx));
                    break;
                case Msg.BeginTran:
                    var begun = new WireWriter(Msg.BeginTranReply, cid, _nextId++, _rx);
                    begun.U32(0);
                    begun.Str("");
                    Send(begun);
                    break;
                case Msg.CommitTran:
                    Commit(cid, sid, r);
                    break;
                case Msg.RollbackTran:
                    // Statements of a transaction travel with its commit, so nothing ran yet.
                    Send(new WireWriter(Msg.RollbackTranReply, cid, sid, _rx));
                    break;
                default:
                    Console.Error.WriteLine("Message type {0} not handled", type);
                    break;
            }
            return true;
        }

        private bool Login(WireReader r)
        {
            string user = r.Str(), password = r.Str();
            bool ok = _db.Authenticate(user, password);
            var w = new WireWriter(Msg.LoginReply, 0, 0, _rx);
            w.U32(ok ? 0 : DbError.Make(DbError.Server, 180));   // UserAuthenticateFailed
            w.Str(ok ? "" : "Failed to authenticate user");
            Send(w);
            return ok;
        }

        private void Prepare(uint cid, string sql)
        {
            uint serverId = _nextId++;
            _prepared[serverId] = sql;
            // The columns come with the execute reply; the prepare reply tells the parameters.
            Send(Reply(cid, serverId, new Result(), null, Dialect.Translate(sql).Parameters));
        }

        /// <summary>Limits, cursor type, counts, the text (exec-direct only), then the parameters.</summary>
        private (uint Cursor, List<Param> Params, string Sql) Query(WireReader r, bool direct, uint sid)
        {
            r.U32(); r.U32(); r.U32();
            uint cursor = r.U32();
            r.I32();
            int count = r.I32();
            string sql = direct ? r.Str() : _prepared.TryGetValue(sid, out string s) ? s
                : throw new DbError(DbError.Make(DbError.Sql, 324), "Statement not prepared");   // StatementInvalidated
            var parameters = new List<Param>();
            for (int i = 0; i < count; i++)
            {
                byte t = r.U8();
                bool named = r.U8() != 0;
                r.I16();
                object v = t == Msg.DataEnd ? null : r.Value((PolyType)t);
                parameters.Add(new Param { Value = v is DBNull ? null : v, Name = named ? r.Str() : null });
            }
            return (cursor, parameters, sql);
        }

        private void Execute(uint cid, uint serverId, WireReader r, bool direct)
        {
            try
            {
                var (cursor, parameters, sql) = Query(r, direct, serverId);
                lock (_db.Sync)
                {
                    if (cursor == Msg.ActiveCursor && Dialect.Translate(sql).Kind == StatementKind.Query)
                    {
                        ActiveQuery q = _db.Open(this, cid, serverId, sql, parameters, out Result first);
                        Send(Reply(cid, serverId, first, q, 0));
                    }
                    else
                    {
                        Result res = _db.Run(sql, parameters);
                        Send(Reply(cid, serverId, res, null, 0));
                        if (res.Changed)
                            _db.Publish();
                    }
                }
            }
            catch (Exception e) when (!(e is IOException))
            {
                SendError(Msg.StmtError, cid, serverId, e);
            }
        }

        /// <summary>
        /// Runs the statements and row operations that the client gathered into one commit, all or
        /// none of them.
        /// </summary>
        private void Commit(uint cid, uint sid, WireReader r)
        {
            lock (_db.Sync)
            {
                int total = 0;
                var onCommit = new List<Action>();
                _db.Begin();
                try
                {
                    while (r.More)
                    {
                        r.Skip(4);
                        byte type = r.U8();
                        r.Skip(3);
                        r.U32();
                        uint stmt = r.U32();
                        if (type == Msg.ExecDirect || type == Msg.Execute)
                        {
                            var (_, parameters, sql) = Query(r, type == Msg.ExecDirect, stmt);
                            total += _db.Run(sql, parameters).Affected;
                        }
                        else if (type == Msg.BulkOperations)
                            total += Bulk(r, stmt, onCommit);
                        else
                            throw new DbError(DbError.Make(DbError.Sql, 311), "Message type " + type + " not allowed in a transaction");
                    }
                    _db.Commit();
                }
                catch (Exception e) when (!(e is IOException))
                {
                    _db.Rollback();
                    SendError(Msg.CommitTranError, cid, sid, e);
                    return;
                }
                foreach (Action a in onCommit)
                    a();
                var w = new WireWriter(Msg.CommitTranReply, cid, sid, _rx);
                w.I32(total);
                w.I32(total);
                Send(w);
                _db.Publish();
            }
        }

        /// <summary>Rows inserted, changed or deleted through an updateable active query.</summary>
        private int Bulk(WireReader r, uint sid, List<Action> onCommit)
        {
            ActiveQuery q = _db.Find(this, sid) ?? throw new DbError(DbError.Make(DbError.Sql, 324), "Active query not found");
            r.Skip(4);   // data begin
            int n = 0;
            while (true)
            {
                byte op = r.U8();
                r.Skip(3);
                if (op == Msg.DataEnd)
                    return n;
                uint rowId = r.U32();
                r.U32();
                object[] values = null;
                if (op != Msg.RowDeleted)
                {
                    values = new object[q.Columns.Length];
                    byte end = op == Msg.RowInserted ? Msg.RowInsertedEnd : Msg.RowUpdatedEnd;
                    while (true)
                    {
                        byte t = r.U8();
                        r.U8();
                        int index = (ushort)r.I16();
                        if (t == end)
                            break;
                        values[index] = r.Value((PolyType)t);
                    }
                }
                n += _db.ApplyRow(q, op, rowId, values, onCommit);
            }
        }

        private WireWriter Reply(uint cid, uint sid, Result res, ActiveQuery q, int parameters)
        {
            var w = new WireWriter(Msg.StmtReply, cid, sid, _rx) { Atomic = true };
            int rows = res.IsQuery ? 0 : res.Affected;
            w.I32(rows);
            w.I32(res.Affected);
            w.I32(res.Columns.Length);
            w.I32(parameters);
            for (int i = 0; i < parameters; i++)
            {
                w.U8((byte)PolyType.Char); w.U8(0); w.U16(0);
                w.I32(0);
            }
            foreach (Column c in res.Columns)
            {
                w.U8((byte)c.Type);
                w.U8((byte)((c.Primary ? 1 : 0) | (c.Nullable ? 2 : 0) | (c.Table != null ? 4 : 0)));
                w.U16(0);
                w.I32(c.Type == PolyType.Float || c.Type == PolyType.DateTime ? 8 : c.Type == PolyType.Char || c.Type == PolyType.Binary ? 0 : 4);
                w.Str(c.Name);
            }
            w.Atomic = false;
            // A reply that counts no rows opens its data; an active query's rows carry their ids.
            if (rows == 0)
                w.Marker(Msg.DataBegin);
            for (int n = 0; n < res.Rows.Count; n++)
            {
                object[] row = res.Rows[n];
                if (q != null)
                    WriteRow(w, new Change { Kind = Msg.RowInserted, Id = (uint)n + 1, Values = row }, res.Columns);
                else
                    for (int i = 0; i < row.Length; i++)
                        w.Value(i, res.Columns[i].Type, row[i]);
            }
            w.Marker(Msg.DataEnd);
            return w;
        }

        private static void WriteRow(WireWriter w, Change c, Column[] columns)
        {
            bool ordered = c.Ordered && c.Kind == Msg.RowInserted;
            w.Room(ordered ? 20 : 12);
            w.U8(c.Kind); w.U8(0); w.U16(0);
            w.U32(c.Id);
            w.U32(c.ClientRowId);
            if (c.Kind == Msg.RowDeleted)
                return;
            if (ordered)
            {
                w.U8(Msg.RowOrderInserted); w.U8(0); w.U16(0);
                w.U32(c.Prior);
            }
            for (int i = 0; i < columns.Length; i++)
                if (c.Values[i] != null)
                    w.Value(i, columns[i].Type, c.Values[i]);
            w.Marker(c.Kind == Msg.RowInserted ? Msg.RowInsertedEnd : Msg.RowUpdatedEnd);
        }

        /// <summary>Tells the client what changed in the rows of one of its active queries.</summary>
        public void SendDelta(ActiveQuery q, List<Change> changes)
        {
            var w = new WireWriter(Msg.Delta, q.ClientId, q.ServerId, _rx);
            w.U32(16);
            w.U8(Msg.StmtDelta); w.U8(0); w.U16(0);
            w.U32(q.ClientId);
            w.U32(q.ServerId);
            w.Marker(Msg.DataBegin);
            foreach (Change c in changes)
                WriteRow(w, c, q.Columns);
            w.Marker(Msg.DataEnd);
            try
            {
                Send(w);
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
            }
        }
    }
}
