/*
 * Base for outgoing messages: the constructor takes a buffer from the owning client and writes an
 * eight-byte header of length placeholder, type byte, flags byte and zero short. End records the
 * bytes written as Length and writes it into the first four bytes; Free gives the buffer back.
 */
using System;
using System.Diagnostics;
using System.Net.Sockets;

using Brimetia.Polyhedra;

namespace Brimetia.PolyAPI
{
    internal abstract class TxMsg : PolyMsg
    {
        protected TxMsg(PolyMessageType type, PolyClient owner)
            : base(owner)
        {
            Buffer = Owner.GetTxBuffer();
            ULong((uint) 0);
            UByte((byte) (Type = type));
            UByte(0); // flags
            UShort((ushort) 0);
        }

        public override PolyMessageDirection Direction
        {
            get
            {
                return PolyMessageDirection.ServerBound;
            }
        }

        public override void Free()
        {
            if (Buffer != null)
                Owner.ReleaseTxBuffer(Buffer);
            // Nulling the buffer makes a second Free do nothing.
            Buffer = null;
        }

        public virtual void End()
        {
            Length = Offset;
            Offset = 0;
            Long(Length);

            if (Switches.Data.TraceVerbose)
            {
                Trace.WriteLine("Built TxMsg type " + Type);
                DumpBuffer();
            }
        }

        public virtual bool GetNextBuffer(out byte[] buf, out int length)
        {
            buf = Buffer;
            length = Length;
            return false;
        }
    }
}
