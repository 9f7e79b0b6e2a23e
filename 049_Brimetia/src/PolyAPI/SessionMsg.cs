/*
 * Builds the session-level messages sent to the server. SessionHeaderMsg adds client and server
 * ids to the TxMsg header, making 16 bytes, and lets a message outgrow its buffer by queuing
 * finished chunks that GetNextBuffer reads back. Query messages add limits, cursor type and a
 * parameter block whose counts are patched afterwards; CommitTranMsg concatenates other messages'
 * bodies; BulkOperationsMsg streams row changes between DataBegin and DataEnd groups.
 * BeginTranMsg, CommitTranMsg and BulkOperationsMsg leave End to the caller; the other concrete
 * constructors call it.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;

using Brimetia.Polyhedra;
using Brimetia;

namespace Brimetia.PolyAPI
{
    internal abstract class SessionHeaderMsg : TxMsg
    {
        private uint m_clientId;
        private uint m_serverId;
        /// <summary>
        /// Finished chunks of a spanned message, oldest first; null while the message fits one
        /// buffer.
        /// </summary>
        private LinkedList<byte[]> buffers;

        protected SessionHeaderMsg(PolyMessageType type, PolyClient owner, uint id, uint serverId)
            : base(type, owner)
        {
            m_clientId = id;
            m_serverId = serverId;

            // The ids fill bytes 8 to 15, completing the 16-byte header that CheckSpace reuses and
            // CommitTranMsg.Add copies.
            ULong(m_clientId);
            ULong(m_serverId);
        }

        public override uint ID
        {
            get
            {
                return m_clientId;
            }
        }

        /// <summary>
        /// When size more bytes won't fit, closes the current chunk: writes its used length at
        /// offset 0, copies exactly that many bytes into a queued array flagged Incomplete, flags
        /// the live buffer Continuation and resumes at 16, so the type and ids already there head
        /// the next chunk. Example: a 1024-byte buffer at offset 1020 asked for 8 bytes queues a
        /// 1020-byte chunk and resumes at 16.
        /// </summary>
        protected override void CheckSpace(int size, string site)
        {
            if (size + Offset > Buffer.Length)
            {
                // Spanned messages... oh joy!
                int newlen = Offset;
                Offset = 0;
                Long(newlen);

                byte[] newbuf = new byte[newlen];
                Array.Copy(Buffer, newbuf, newlen);
                Buffer[5] |= (byte)PolyMessageFlags.Continuation;
                newbuf[5] |= (byte)PolyMessageFlags.Incomplete;

                if (buffers == null)
                    buffers = new LinkedList<byte[]>();
                buffers.AddLast(newbuf);

                Offset = 16;
            }
        }

        /// <summary>
        /// Returns queued chunks in order with true; once they run out it returns the live buffer
        /// and Length with false, so a caller looping while the result is true still handles the
        /// last chunk.
        /// </summary>
        public override bool GetNextBuffer(out byte[] buf, out int length)
        {
            if (buffers != null)
            {
                buf = buffers.First.Value;
                length = buf.Length;

                buffers.RemoveFirst();
                if (buffers.Count == 0)
                    buffers = null;
                return true;
            }

            return base.GetNextBuffer(out buf, out length);
        }

        protected int BufferNumber
        {
            get
            {
                return (buffers == null) ? 0 : buffers.Count;
            }
        }

        /// <summary>
        /// Chunk n counted across the whole message: indices below the queue count name queued
        /// chunks, the queue count names the live buffer, and anything larger gives null.
        /// </summary>
        protected byte[] GetBuffer(int n)
        {
            if (buffers == null)
                return Buffer;

            if (n == buffers.Count)
                return Buffer;

            foreach (byte[] buf in buffers)
                if (n-- == 0)
                    return buf;
            return null;
        }
    }

    internal sealed class LoginMsg : SessionHeaderMsg
    {
        public LoginMsg(PolyClient owner, string username, string password, string env)
            : base(PolyMessageType.Login, owner, 0, 0)
        {
            String(username);
            String(password);
            String(env);

            End();
        }
    }

    internal abstract class QueryMsg : SessionHeaderMsg
    {
        private int m_lengthPos;
        private int m_bufNo;

        protected QueryMsg(PolyMessageType type, PolyClient owner, uint clientId, uint serverId, uint maxProcessing, uint maxrows, uint pollperiod, PolyCursorType cursorType)
            : base(type, owner, clientId, serverId)
        {
            ULong(maxProcessing);
            ULong(maxrows);
            ULong(pollperiod);
            ULong((uint)cursorType);

            // Remembers the offset and chunk of the two count fields so AddParams can patch them
            // even after the message has spanned.
            m_lengthPos = Offset;
            m_bufNo = BufferNumber;

            // Placeholders: output column count, default 1, rewritten only for ObjectQueryMsg,
            // then parameter count, default 0, rewritten when a parameter array is given.
            Long(1);
            Long(0);
        }

        /// <summary>
        /// Each parameter is a type byte (DataEnd for an output column, 0 for a null value, else
        /// the type code), a name flag, the short index, the value for inputs and the name when
        /// present. Example: an Integer input at index 2 named x gives 1, 1, short 2, the value,
        /// then x.
        /// </summary>
        protected void AddParams(IPolyParam[] parameters)
        {
            int outputCols = 0;
            if (parameters != null)
            {
                for (int i = 0; i < parameters.Length; i++)
                {
                    IPolyParam param = parameters[i];
                    if (param.OutputColumn)
                    {
                        outputCols++;
                        UByte((byte)PolyMarker.DataEnd);
                    }
                    else if (param.Value == null)
                        UByte(0);
                    else
                        UByte((byte)param.Type);

                    if (param.Name == null)
                        UByte(0);
                    else
                        UByte(1);

                    Short((short)i);
                    if (!param.OutputColumn)
                        Value(param.Value, param.Type);
                    if (param.Name != null)
                        String(param.Name);
                }
                // ObjectQueryMsg also has its output column count rewritten with the number of
                // output parameters, which is 0 when parameters is null.
                Long(parameters.Length, m_lengthPos + 4, GetBuffer(m_bufNo));
            }

            // For ObjectQuery
            if (this is ObjectQueryMsg)
                Long(outputCols, m_lengthPos, GetBuffer(m_bufNo));
        }
    }

    internal sealed class ExecDirectMsg : QueryMsg
    {
        public ExecDirectMsg(PolyClient owner, uint id, uint maxProcessing, uint maxrows, uint pollperiod, PolyCursorType cursorType, IPolyParam[] parameters, string sql)
            : base(PolyMessageType.ExecDirect, owner, id, 0, maxProcessing, maxrows, pollperiod, cursorType)
        {

            String(sql);
            AddParams(parameters);
            End();
        }
    }

    /// <summary>
    /// Sends a table name where ExecDirectMsg sends SQL, with max rows fixed at 1.
    /// </summary>
    internal sealed class ObjectQueryMsg : QueryMsg
    {
        public ObjectQueryMsg(PolyClient owner, uint clientId, string table, uint maxProcessing, uint pollperiod, PolyCursorType cursorType, IPolyParam[] parameters)
            : base(PolyMessageType.ExecDirectObjectQuery, owner, clientId, 0, maxProcessing, 1, pollperiod, cursorType)
        {

            String(table);
            AddParams(parameters);
            End();
        }
    }

    internal sealed class PrepareMsg : SessionHeaderMsg
    {
        public PrepareMsg(PolyClient owner, uint id, string sql)
            : base(PolyMessageType.Prepare, owner, id, 0)
        {

            String(sql);
            End();
        }
    }

    /// <summary>
    /// Carries the given server id and parameters but no SQL text, unlike ExecDirectMsg and
    /// PrepareMsg, which send SQL with server id 0.
    /// </summary>
    internal sealed class ExecuteMsg : QueryMsg
    {
        public ExecuteMsg(PolyClient owner, uint clientId, uint serverId, uint maxProcessing, uint maxrows, uint pollperiod, PolyCursorType cursorType, IPolyParam[] parameters)
            : base(PolyMessageType.Execute, owner, clientId, serverId, maxProcessing, maxrows, pollperiod, cursorType)
        {

            AddParams(parameters);
            End();
        }
    }

    internal sealed class FreeMsg : SessionHeaderMsg
    {
        public FreeMsg(PolyClient owner, uint clientId, uint serverId)
            : base(PolyMessageType.Free, owner, clientId, serverId)
        {
            End();
        }
    }

    internal sealed class CloseMsg : SessionHeaderMsg
    {
        public CloseMsg(PolyClient owner, uint clientId, uint serverId)
            : base(PolyMessageType.Close, owner, clientId, serverId)
        {
            End();
        }
    }

    /// <summary>
    /// The caller appends statement server ids with Add and must call End before sending, as
    /// PolyTran.Begin does.
    /// </summary>
    internal class BeginTranMsg : SessionHeaderMsg
    {
        private System.Collections.ArrayList m_ids = new System.Collections.ArrayList();

        public BeginTranMsg(PolyClient owner, uint id)
            : base(PolyMessageType.BeginTran, owner, id, 0)
        {
        }

        public void Add(uint id)
        {
            ULong(id);
        }
    }

    internal class CommitTranMsg : SessionHeaderMsg
    {
        public CommitTranMsg(PolyClient owner, uint clientId, uint serverId)
            : base(PolyMessageType.CommitTran, owner, clientId, serverId)
        {
        }

        /// <summary>
        /// Appends another message: its first 16-byte header is copied once, then each chunk's body
        /// after its own 16-byte header; a body larger than the space left is split, the rest going
        /// after a spill of this message. Example: a one-chunk 40-byte source adds 16 header bytes
        /// and 24 body bytes. The source's last chunk length comes from Length, which End sets.
        /// </summary>
        internal void Add(SessionHeaderMsg msg)
        {
            byte[] buf;
            int len;
            bool start = true;
            bool first = true;

            while (start)
            {
                start = msg.GetNextBuffer(out buf, out len);
                if (first)
                {
                    CheckSpace(16, "Commit message header");
                    Array.Copy(buf, 0, Buffer, Offset, 16);
                    Offset += 16;
                    first = false;
                }
                len -= 16;
                int space = Buffer.Length - Offset;
                if (len > space)
                {
                    Array.Copy(buf, 16, Buffer, Offset, space);
                    Offset += space;

                    len -= space;

                    // Offset sits at the buffer end here and len is positive, so this call always
                    // spills.
                    CheckSpace(len, "commit message");
                    Array.Copy(buf, 16 + space, Buffer, Offset, len);
                    Offset += len;
                }
                else
                {
                    Array.Copy(buf, 16, Buffer, Offset, len);
                    Offset += len;
                }
            }
        }
    }

    internal sealed class RollbackTranMsg : SessionHeaderMsg
    {
        public RollbackTranMsg(PolyClient owner, uint clientId, uint serverId)
            : base(PolyMessageType.RollbackTran, owner, clientId, serverId)
        {

            End();
        }
    }

    /// <summary>
    /// Row stream built from four-byte marker groups (marker, zero byte, zero short); the caller
    /// adds rows and then calls End.
    /// </summary>
    internal class BulkOperationsMsg : SessionHeaderMsg
    {
        public BulkOperationsMsg(PolyClient owner, uint clientId, uint serverId)
            : base(PolyMessageType.BulkOperations, owner, clientId, serverId)
        {
            UByte((byte)PolyMarker.DataBegin);
            UByte(0);
            UShort(0);
        }

        /// <summary>
        /// A null entry leaves its column out; DBNull writes a zero type byte and then the column's
        /// declared type as a four-byte value; other values go out with the column's type. values
        /// needs at least as many entries as columns.
        /// </summary>
        public void NewRow(object[] values, uint rowId, IPolyColumn[] columns)
        {
            UByte((byte)PolyMarker.RowInsertedBegin);
            UByte(0);
            UShort(0);

            ULong(rowId);
            ULong(0); // prior row ID is unused for insert

            for (int i = 0; i < columns.Length; i++)
            {
                if (values[i] != null)
                    if (values[i] == System.DBNull.Value)
                    {
                        UByte(0);
                        UByte(0);
                        UShort((ushort)i);
                        ULong((uint)columns[i].Type);
                    }
                    else
                    {
                        UByte((byte)columns[i].Type);
                        UByte(0);
                        UShort((ushort)i);
                        Value(values[i], columns[i].Type);
                    }
            }

            UByte((byte)PolyMarker.RowInsertedEnd);
            UByte(0);
            UShort(0);
        }

        /// <summary>
        /// Same layout as NewRow between update markers, so null entries send only the columns that
        /// are present.
        /// </summary>
        public void UpdateRow(object[] values, uint rowId, IPolyColumn[] columns)
        {
            UByte((byte)PolyMarker.RowUpdatedBegin);
            UByte(0);
            UShort(0);

            ULong(rowId);
            ULong(0);

            for (int i = 0; i < columns.Length; i++)
            {
                if (values[i] != null)
                    if (values[i] == System.DBNull.Value)
                    {
                        UByte(0);
                        UByte(0);
                        UShort((ushort)i);
                        ULong((uint)columns[i].Type);
                    }
                    else
                    {
                        UByte((byte)columns[i].Type);
                        UByte(0);
                        UShort((ushort)i);
                        Value(values[i], columns[i].Type);
                    }
            }

            UByte((byte)PolyMarker.RowUpdatedEnd);
            UByte(0);
            UShort(0);
        }

        /// <summary>
        /// A delete carries only the row id and a zero prior id, with no column groups.
        /// </summary>
        public void DeleteRow(uint rowId)
        {
            UByte((byte)PolyMarker.RowDeleted);
            UByte(0);
            UShort(0);

            ULong(rowId);
            ULong(0);
        }

        /// <summary>
        /// The closing DataEnd group is written before the base End records the length, so the
        /// length includes it.
        /// </summary>
        public override void End()
        {
            UByte((byte)PolyMarker.DataEnd);
            UByte(0);
            UShort(0);

            base.End();
        }
    }
}
