/*
 * Reads and writes a binary message format over a byte buffer, using a cursor (m_offset) that
 * every serialiser advances. Scalars are 4- or 2-byte words, byte-swapped in place when the owning
 * client reports ByteSwapping; strings and binaries carry a length word and are padded to 4-byte
 * boundaries. CreateRx looks at a received buffer's header and builds the matching RxMsg subclass,
 * whose constructor parses the 8-byte header and then its own fixed fields. SessionReplyMsg queues
 * continuation buffers, and CheckContinuation swaps them in when the current buffer is used up, so
 * values and rows can span buffers. DataReplyMsg subclasses then walk result rows and statement
 * deltas through IPolyData.
 */
using System;
using System.Diagnostics;
using PolyDbType = Brimetia.Polyhedra.PolyDbType;
using PolyClient = Brimetia.PolyAPI.PolyClient;

namespace Brimetia.PolyAPI
{
  /// <summary>
  /// The base class for all incoming and outgoing messages.
  /// </summary>
  internal abstract class PolyMsg
  {
    /// <summary>
    /// The buffer 
    /// </summary>
    private byte[] m_buf;
    
    /// <summary>
    /// The current offset position within the buffer.
    /// </summary>
    private int m_offset;
    
    /// <summary>
    /// A reference to teh client the message is being received from or sent to.
    /// </summary>
    private PolyClient m_owner;

    #region Public Fields
    
    /// <summary>
    /// Byte length of the message taken from its header; MoreData compares the cursor against it,
    /// and CheckContinuation replaces it with the length of each continuation buffer it swaps in.
    /// </summary>
    public int Length;
    public PolyMessageType Type;
    public PolyMessageFlags Flags;

    #endregion
    
    #region Abstract Members
    
    public abstract void    Free();

    public abstract PolyMessageDirection Direction { get; } 
    
    #endregion

    #region Construction

    /// <summary>
    /// Constructor, called by subclasses.
    /// </summary>
    protected PolyMsg( PolyClient owner )
    {
      // ByteSwapping dereferences the owner, so every scalar read or write needs a non-null owner.
      m_owner = owner;
      m_offset = 0;
    }

    #endregion

    #region Serialisation Methods
    
    #region Scalar Types

    /// <summary>
    /// Ensures that the given number of bytes can be read at the current offset.
    /// </summary>
    private void CheckRead( int size )
    {
      // Written as size > length - offset so that large sizes cannot overflow the sum. For
      // example, with a 10-byte buffer at offset 8, a 4-byte read fails because 4 > 2. It checks
      // against the array size, not the message Length.
      if ( m_buf == null || m_offset < 0 || size > m_buf.Length - m_offset )
        throw new PolyAPIException( "Message data out of range" );
    }

    /// <summary>
    /// Swaps the four bytes inside the buffer itself and then reinterprets them in native order, so
    /// the buffer is changed by reading; reading the same offset again would swap the bytes back.
    /// </summary>
    protected unsafe uint ULong() 
    {   
      CheckRead( 4 );
      if ( ByteSwapping )
        Swap4();
      fixed (byte *bptr = &m_buf[m_offset])
      {   uint *iptr = (uint *)bptr;
        uint val = *iptr;
        m_offset += 4;
        return val;
      }
    }

    /// <summary>
    /// Stores the value in native order, then swaps it in place so the buffer ends up in wire
    /// order. There is no CheckRead or CheckSpace here, so the caller must make sure there is room.
    /// </summary>
    protected unsafe void ULong( uint value ) 
    {   
      fixed (byte *bptr = &m_buf[m_offset])
      {   int *iptr = (int *)bptr;
        *iptr = (int)value;
      }
      if ( ByteSwapping )
        Swap4();
      m_offset += 4;
    }
    
    protected unsafe int Long()
    {
      CheckRead( 4 );
      if ( ByteSwapping )
        Swap4();
      fixed (byte *bptr = &m_buf[m_offset])
      {   int *iptr = (int *)bptr;
        int val = *iptr;
        m_offset += 4;
        return val;
      }
    }
    
    /// <summary>
    /// Same store-then-swap order as the unsigned writer.
    /// </summary>
    protected unsafe void Long( int value ) 
    {
      fixed (byte *bptr = &m_buf[m_offset])
      {   int *iptr = (int *)bptr;
        *iptr = value;
      }
      if ( ByteSwapping )
        Swap4();
      m_offset += 4;
    }

    /// <summary>
    /// Writes at an explicit position in an explicit buffer and leaves m_offset untouched, swapping
    /// through the positional Swap4 overload.
    /// </summary>
    protected unsafe void Long( int value, int offset, byte[] buf ) 
    {
      fixed (byte *bptr = &buf[offset])
      {   int *iptr = (int *)bptr;
        *iptr = value;
      }
      if ( ByteSwapping )
        Swap4( offset, buf );
    }


    /// <summary>
    /// Two-byte counterpart of ULong; it also swaps in place before reading.
    /// </summary>
    protected unsafe ushort UShort()
    {
      CheckRead( 2 );
      if ( ByteSwapping )
        Swap2();
      fixed (byte *bptr = &m_buf[m_offset])
      {   ushort *sptr = (ushort *)bptr;
        ushort val = *sptr;
        m_offset += 2;
        return val;
      }
    }
    
    protected unsafe void UShort( ushort value ) 
    {   
      fixed (byte *bptr = &m_buf[m_offset])
      {   ushort *sptr = (ushort *)bptr;
        *sptr = value;
      }
      if ( ByteSwapping )
        Swap2();
      m_offset += 2;
    }

    protected unsafe short Short()
    {
      CheckRead( 2 );
      if ( ByteSwapping )
        Swap2();
      fixed (byte *bptr = &m_buf[m_offset])
      {   short *sptr = (short *)bptr;
        short val = *sptr;
        m_offset += 2;
        return val;
      }
    }
    
    protected unsafe void Short( short value ) 
    {
      fixed (byte *bptr = &m_buf[m_offset])
      {   short *sptr = (short *)bptr;
        *sptr = value;
      }
      if ( ByteSwapping )
        Swap2();
      m_offset += 2;
    }
    
    /// <summary>
    /// Single bytes need no swapping. CheckRead is not called, so reading past the array raises
    /// IndexOutOfRangeException instead of PolyAPIException.
    /// </summary>
    protected byte UByte()
    {
      return m_buf[m_offset++];
    }
    
    protected void UByte( byte value ) 
    {   
      m_buf[m_offset++] = value;
    }
    
    protected sbyte Byte() 
    {
      return (sbyte)m_buf[m_offset++];
    }
    
    protected void Byte( sbyte value ) 
    {
      m_buf[m_offset++] = (byte)value;
    }
    
    /// <summary>
    /// A length word is followed by that many bytes decoded with Poly.Encoder, then a zero
    /// terminator and padding.
    /// </summary>
    protected string String()
    {
      string res = null;
      CheckRead( 4 );
      if ( ByteSwapping )
        Swap4();
      int length = BitConverter.ToInt32( m_buf, m_offset );
      m_offset += 4;
      if ( length < 0 )
        throw new PolyAPIException( "Invalid string length" );
      // Switches to the next buffer if the length word was the last data in the current one.
      CheckContinuation();
      // We may need to receive a continuation message 
      // just to get the complete string.
      if ( Length - m_offset < length )
      {
        // Split case: decode what is left here, swap in the next buffer and decode the rest. With
        // length 10 and 6 bytes left, 6 bytes come from this buffer and 4 from the next.
        int n = Length - m_offset;
        string tstr = Poly.Encoder.GetString( m_buf, m_offset, n );
        m_offset += n;
        CheckContinuation();
        length -= n;
        res = tstr + Poly.Encoder.GetString( m_buf, m_offset, length );
      }
      else
        res = Poly.Encoder.GetString( m_buf, m_offset, length );
      
      // Skips the payload plus the terminator, rounded up to a word. Length 5 gives (5+4)&~3 = 8,
      // that is 5 bytes, the terminator and 2 padding; length 3 gives 4. In the split case, length
      // holds only the part read from the new buffer.
      m_offset += ( length + 4 ) & ~0x03;
      return res;
    }
    
    public void String( String s )
    {
			// A null string is written as an empty one: a zero length word, then the terminator
			// and 3 padding bytes when the cursor starts aligned.
			if ( s == null )
			  s = "";
			// CheckSpace does nothing in this class; overrides get the chance to provide room
			// before each write.
			CheckSpace( 4, "String" );
			// The length word holds s.Length, and the loop advances the cursor by the character
			// count passed to GetBytes.
			Long( s.Length );
			int n = s.Length;
			int i = 0;
      
			// Example: "abcd" written from offset 8 puts its length word at 8–11, the characters
			// at 12–15 and the terminator at 16, then pads 17–19, so the next item starts at 20.
			while ( n > 0 )
			{
				// If the rest plus its terminator will not fit, only enough characters to fill the
				// buffer are copied; CheckSpace(n + 1) then asks for room for the remainder and
				// the terminator.
				if ( n + 1 + m_offset > m_buf.Length )
				  n = m_buf.Length - m_offset;
	  		Poly.Encoder.GetBytes( s, i, n, m_buf, m_offset );
				m_offset += n;
				i += n;
				n = s.Length - i;
				CheckSpace( n + 1, "String" );
			}
			// strings are terminated with zero
			UByte( 0 );

			// the string must be padded to fill up whole 32 bit words
      // with zeroes.
      while ( ( m_offset & 0x03 ) != 0 )
        UByte( 0 );
    }
    
    /// <summary>
    /// Unlike String, this loop copes with data spread over any number of continuation buffers,
    /// adding each buffer's share to a MemoryStream.
    /// </summary>
    protected byte[] Binary()
    {
      CheckRead( 4 );
      if ( ByteSwapping )
        Swap4();
      int length = BitConverter.ToInt32( m_buf, m_offset );
      m_offset += 4;
      if ( length < 0 )
        throw new PolyAPIException( "Invalid binary length" );
      System.IO.MemoryStream res = new System.IO.MemoryStream();
      int n = 0;
      // Switches buffers if the length word ended the current one.
      CheckContinuation();
      while ( Length - m_offset < length  )
      {
        n = Length - m_offset;
        res.Write( m_buf, m_offset, n );
        m_offset += n;
        CheckContinuation();
        length -= n;
      }
      res.Write( m_buf, m_offset, length );
      // No terminator, so the padding rounds only the payload: 5 gives 8 and 8 stays 8.
      m_offset += ( length + 3 ) & ~0x03;
      return res.ToArray();
    }
    
    /// <summary>
    /// Mirrors String(string) without a terminator. bin.Length is read at once, so bin must not be
    /// null.
    /// </summary>
    public void Binary( byte[] bin ) 
    {
			CheckSpace( 4, "Binary" );
			Long( bin.Length );
			int n = bin.Length;
			int i = 0;

			while ( n > 0 )
			{
				if ( n + m_offset > m_buf.Length ) 
				  n = m_buf.Length - m_offset;
				Array.Copy( bin, i, m_buf, m_offset, n );
				m_offset += n;
				i += n;
				n = bin.Length - i;
				CheckSpace( n, "Binary" );
			}

			// the data must be padded to fill up whole 32 bit words
      // with zeroes.
      while ( ( m_offset & 0x03 ) != 0 )
        UByte( 0 );
    }
    
    /// <summary>
    /// Two words give whole minutes and microseconds within the minute, converted to 100 ns ticks.
    /// For high 2 and low 500, the result is (2·60000000 + 500)·10 = 1200005000. The raw count is
    /// returned, and NextRow applies the date adjustment.
    /// </summary>
    protected long DateTime()
    {
			long high = ULong();
			long low =  ULong();

			// Convert to 100ns units

			return ( ( high * 60000000L ) + low ) * 10;
    }
    
    /// <summary>
    /// Accepts a TimeSpan, a DateTime or a boxed long; any other boxed type fails the unboxing cast
    /// with InvalidCastException.
    /// </summary>
    public void DateTime( object val )
    {
      long l64;
      if ( val is TimeSpan )
        l64 = ( ( TimeSpan )val ).Ticks;
      else if ( val is System.DateTime )
      {
        l64 = ( ( System.DateTime )val ).Ticks;
        // DateTime values above this threshold are moved forward by a fixed tick count, and
        // NextRow subtracts the same count when reading, so a round trip restores the value.
        if ( l64 > 552784608000000000L )
        {
          l64 += 1728000000000L;
        }
      }
      else
        l64 = (long)val;
      
			// Convert to minutes and microseconds.
			
			ULong( (uint)( l64 / 600000000L ) );
			// There are 600000000 ticks in a minute. For example, 625000000 ticks (1 min 2.5 s) is
			// written as 1 and 2500000.
			ULong( (uint)( ( l64 % 600000000L ) / 10 ) );
    }
    
    /// <summary>
    /// The double is moved as two 32-bit words in its memory order, each swapped on its own; the
    /// writer below uses the same order, so the two are symmetric.
    /// </summary>
    protected unsafe double Float()
    {
      double val = 0.0;
      uint *ival = (uint *)&val;
      ival[0] = ULong();
      ival[1] = ULong();
      return val;
    }
    
    public unsafe void Float( double val ) 
    {
      uint *ival = (uint *)&val;
      ULong( ival[0] );
      ULong( ival[1] );
    }
    
    /// <summary>
    /// Boolean is a full word compared with zero. Null and unknown types return DBNull.Value
    /// without using any bytes. DateTime comes back as the raw tick count, not as a DateTime.
    /// </summary>
    protected object Value( PolyDbType type )
    {
      switch ( type )
      {
        case PolyDbType.Binary :
          return Binary();
        case PolyDbType.Boolean :
          return ( ULong() != 0 );
        case PolyDbType.Char :
          return String();
        case PolyDbType.DateTime :
          return DateTime();
        case PolyDbType.Float :
          return Float();
        case PolyDbType.Integer :
          return Long();        
        case PolyDbType.Null :
        default :
          return DBNull.Value;
      }
    }

    /// <summary>
    /// Null or DBNull is sent as one word holding the type code. Otherwise val is unboxed to the
    /// CLR type that matches the case (int, bool, byte[], string, double), and a mismatch throws.
    /// Unlisted types write nothing.
    /// </summary>
    public void Value( object val, PolyDbType type )
    {
      if (( val == null )
       || ( val == DBNull.Value ))
      {
        ULong( (byte)type );
        return;
      }
      switch ( type )
      {
        case PolyDbType.Integer :
          // The int's bits are kept: -1 is sent as 0xFFFFFFFF.
          ULong( (uint)(int)val );
          break;
        case PolyDbType.Boolean :
          ULong( ( (bool)val ) ? (uint)1 : (uint)0 );
          break;
        case PolyDbType.Binary : 
          Binary( (byte[])val );
          break;        
        case PolyDbType.Char : 
          String( (string)val );
          break;        
        case PolyDbType.Float : 
          Float( (double)val );
          break;        
        case PolyDbType.DateTime :
          DateTime( val );
          break;
      }
    }
    
    #endregion
    
    #region Other Methods
    
    /// <summary>
    /// Byte swaps the four bytes at the current offset in the receive buffer.
    /// </summary>
    protected void Swap4()
    {
      Swap4( m_offset, m_buf );
    }

    /// <summary>
    /// Byte swaps four bytes in the receive buffer.
    /// </summary>
    protected void Swap4( int offset, byte[] buf )
    {
      // Reverses four bytes: 01 02 03 04 becomes 04 03 02 01.
      byte swp = buf[offset];
      buf[offset] = buf[offset+3];
      buf[offset+3] = swp;
      swp = buf[offset+1];
      buf[offset+1] = buf[offset+2];
      buf[offset+2] = swp;
    }
    
    protected void Swap2()
    {
      Swap2( m_offset, m_buf );
    }

    protected void Swap2( int offset, byte[] buf )
    {
      // Exchanges the two bytes.
      byte swp = buf[offset];
      buf[offset] = buf[offset+1];
      buf[offset+1] = swp;
    }
    
    /// <summary>
    /// Traces Length/4 words, ten per line, each line starting with its hex byte offset. Within a
    /// word the highest-addressed byte is printed first. Trailing bytes that do not fill a word are
    /// not printed.
    /// </summary>
    protected void DumpBuffer()
    {
      for ( int i = 0; i < Length / 4; i++ )
      {
        if ( i % 10 == 0 )
        {
          // Every 10 words start a new line.
          
          if ( i > 0 )
            Trace.WriteLine( "" );
          Trace.Write( string.Format( "{0:X4}:", i * 4 ) );
        }
        for ( int j = 3; j >= 0; j-- )
          Trace.Write( Buffer[ i * 4 + j ].ToString( "X2" ) );
          
        Trace.Write( " " );
      }
      Trace.WriteLine( "" );
    }


    #endregion Other Methods

    #endregion Serialisation Methods
    
    #region Public Properties
    
    /// <summary>
    /// Set when more continuation buffers follow this one; DataAvailable and
    /// SessionReplyMsg.Continuation depend on it.
    /// </summary>
    public bool IsIncomplete
    {   get
      { return ( Flags & PolyMessageFlags.Incomplete ) != 0; }
    }
    
    /// <summary>
    /// CreateRx builds every buffer carrying this flag as a plain SessionReplyMsg, whatever its
    /// type byte says.
    /// </summary>
    public bool IsContinuation
    {  get
      { return ( Flags & PolyMessageFlags.Continuation ) != 0; }
    }
    
    /// <summary>
    /// Returns <b>true</b> as long as there is more data remaining in
    /// the current message.
    /// </summary>
    public bool MoreData
    {  get { return m_offset < Length; }
    }
    
    /// <summary>
    /// Settable so that CheckContinuation can adopt a queued buffer's position and parsers can skip
    /// padding after peeking at Buffer directly.
    /// </summary>
    protected int Offset
    {  get
      { return m_offset; }
      set
      { m_offset = value; }
    }
    
    /// <summary>
    /// Zero for messages without session identifiers; SessionReplyMsg returns ClientId.
    /// </summary>
    public virtual uint ID
    {  get { return 0; }
    }
    
    /// <summary>
    /// Read from the owner on every access rather than cached.
    /// </summary>
    public bool ByteSwapping
    {  get { return m_owner.ByteSwapping; }
    }
    
    protected PolyClient Owner
    {  get { return m_owner; }
    }
    
    public byte[] Buffer
    {  get { return m_buf; }
       set { m_buf = value; }
    }
    
    #endregion

    #region Continuation Methods
    
    /// <summary>
    /// Queues a continuation message behind this one. Not supported by
    /// this message type.
    /// </summary>
    public virtual bool Continuation( SessionReplyMsg msg )
    {
      // Only SessionReplyMsg accepts continuations; every other message type rejects them.
      throw new PolyAPIException( "Continuation not appropriate" );
    }

    /// <summary>
    /// Check whether there is data remaining in this buffer and if not 
    /// prepare to swap in the next continuation buffer.
    /// </summary>
    protected virtual void CheckContinuation()
    {
    }

    /// <summary>
    /// Check whether there is space in this buffer and if not prepare to 
    /// swap in the next continuation buffer.
    /// </summary>
    protected virtual void CheckSpace( int size, string site )
    {
    }

    /// <summary>
    /// Whether there is data remaining in this buffer or a continuation 
    /// buffer is still to come.
    /// </summary>
    protected bool DataAvailable
    {
      get
      {
        // True when bytes remain here or when the Incomplete flag says another buffer is still to
        // come.
        return ( m_offset < Length ) || IsIncomplete;
      }
    }
    
    #endregion
    
    #region Construction Methods
    
    /// <summary>
    /// Header bytes 4 and 5 are the type and flags, which matches the RxMsg header layout. The
    /// Continuation flag takes priority over the type. An unknown type throws before any tracing is
    /// done.
    /// </summary>
    public static PolyMsg CreateRx( byte[] buf, PolyClient owner )
    {
      PolyMessageType type = (PolyMessageType)buf[ 4 ];
      PolyMessageFlags flags = (PolyMessageFlags)buf[ 5 ];
      PolyMsg msg;
      if ( ( flags & PolyMessageFlags.Continuation ) != 0 )
        msg = new SessionReplyMsg( buf, owner );
      else switch ( type )
      {
        case PolyMessageType.ServerInfo:
          msg = new ServerInfoMsg( buf, owner );
          break;
        case PolyMessageType.FTMode:
          msg = new FtModeMsg( buf, owner );
          break;
        case PolyMessageType.StmtError:
          msg = new StmtErrorMsg( buf, owner );
          break;
        case PolyMessageType.StmtReply:
          msg = new StmtReplyMsg( buf, owner );
          break;
        case PolyMessageType.Delta:
          msg = new DeltaMsg( buf, owner );
          break;
        case PolyMessageType.FreeReply:
          msg = new FreeReplyMsg( buf, owner );
          break;
        case PolyMessageType.CloseReply:
          msg = new CloseReplyMsg( buf, owner );
          break;
        case PolyMessageType.BeginTranReply:
          msg = new BeginTranReplyMsg( buf, owner );
          break;
        case PolyMessageType.CommitTranReply:
          msg = new CommitTranReplyMsg( buf, owner );
          break;
        case PolyMessageType.CommitTranError:
          msg = new CommitTranErrorMsg( buf, owner );
          break;
        case PolyMessageType.RollbackTranReply:
          msg = new RollbackTranReplyMsg( buf, owner );
          break;
        case PolyMessageType.Shutdown:
          msg = new SessionReplyMsg( buf, owner );
          break;
        case PolyMessageType.LoginReply:
          msg = new LoginReplyMsg( buf, owner );
          break;
        default:
          throw new PolyAPIException( "Unsupported server message type" );
      }
      
      // With TraceInfo on, each built message is logged; with TraceVerbose also on, its bytes are
      // dumped.
      if ( Switches.Data.TraceInfo )
      {
        Trace.WriteLine( string.Format( "Built RxMsg type {0}, class {1}, continuation {2}, incomplete {3}",
          msg.Type, msg.GetType().Name, msg.IsContinuation, msg.IsIncomplete ) );
        
        if ( Switches.Data.TraceVerbose )
          msg.DumpBuffer();
      }
          
      return msg;
    }
    
    #endregion Construction Methods
  }
  
  /// <summary>
  /// The basic header for all incoming messages. Subclasses read the
  /// message-specific parts.
  /// </summary>
  internal abstract class RxMsg : PolyMsg
  {
		/// <summary>
		/// The header is a 4-byte Length, a type byte, a flags byte and 2 padding bytes, so
		/// subclasses begin reading at offset 8.
		/// </summary>
		public RxMsg( byte[] buf, PolyClient owner ) : base( owner )
		{
			Buffer = buf;
			Length = Long();
			Type = (PolyMessageType)UByte();
			Flags = (PolyMessageFlags)UByte();
			UShort(); // Padding
		}
		
		public override PolyMessageDirection Direction
		{  get
      { return PolyMessageDirection.ClientBound; }
    }
    
    /// <summary>
    /// Only the buffer reference is dropped; later reads then fail in CheckRead.
    /// </summary>
    public override void Free()
    {
      Buffer = null;
    }
  }
  
  internal class ServerInfoMsg : RxMsg
  {
    #region Public Fields
    
    public bool BigEndian;
    public byte InfoFlags;
    public uint ExpectedVersion;
    public uint AcceptedVersion;
    public int MsgSize;
    public uint DBVersion;
    public uint FTMode;
    
    #endregion
    #region Construction
    /// <summary>
    /// Detects host byte order: the first byte of the int 1 is zero only on a big-endian host,
    /// which makes swp true.
    /// </summary>
    public ServerInfoMsg( byte[] buf, PolyClient owner ) : base( buf, owner )
    {
      unsafe
      {
        int i = 1;
        byte* ptr = (byte*)&i;
        bool swp = *ptr == 0;
        Swapping = swp;
        // On a little-endian host, the Length already read by the base constructor is passed to
        // Poly.Swap.
        if ( !swp )
  	      Poly.Swap( ref Length );
      }
      
      BigEndian = ( UByte() != 0 );
      // Swapping ends up true when host and server byte orders differ. A little-endian host
      // (false) with a big-endian server (true) gives true, and a big-endian host with a
      // big-endian server gives false. The reads in this constructor still use the owner's
      // ByteSwapping.
      Swapping = ( Swapping != BigEndian );
      InfoFlags = UByte();
      // Two padding bytes.
      UShort();
      ExpectedVersion = ULong();
      AcceptedVersion = ULong();
      MsgSize = Long();
      DBVersion = ULong();
      FTMode = ULong();
      
      // FeatureCount is present only if bytes remain after the fixed fields; otherwise it stays 0.
      if ( MoreData )
        FeatureCount = Long();
    }
    #endregion
    
    #region Iteration
    
    /// <summary>
    /// Each feature record is a type byte, a padding byte, a 16-bit code and then a value decoded
    /// by Value(type). Each call overwrites the Feature fields. Iteration stops on MoreData, not on
    /// FeatureCount.
    /// </summary>
    public bool NextFeature()
    {
      if ( !MoreData )
        return false;
      FeatureType = (PolyDbType)UByte();
      UByte();
      FeatureCode = (PolyFeatureCode)Short();
      FeatureValue = Value( FeatureType );
      return true;
    }

    #endregion
    #region Feature Fields
    
    public int FeatureCount;
    public PolyFeatureCode FeatureCode;
    public PolyDbType FeatureType;
    public object FeatureValue;
    public bool Swapping;
    #endregion Feature Fields
  }

  /// <summary>
  /// After the header come the ClientId and ServerId words, so session replies read their own
  /// fields from offset 16.
  /// </summary>
  internal class SessionReplyMsg : RxMsg
  {
    public uint ClientId;
    public uint ServerId;
    /// <summary>
    /// Null whenever nothing is queued; CheckContinuation treats null as having no further buffers.
    /// </summary>
    private System.Collections.Generic.LinkedList<Brimetia.PolyAPI.SessionReplyMsg> m_bufs;

    /// <summary>
    /// Counts the continuation buffers swapped in so far.
    /// </summary>
    public int m_bufferIndex;

    public SessionReplyMsg( byte[] buf, PolyClient owner ) : base( buf, owner )
    {
      ClientId = ULong();
      ServerId = ULong();
    }

    public override uint ID { get { return ClientId; } }

    /// <summary>
    /// Queues the buffer, requires it to be a continuation with the same ClientId and ServerId, and
    /// returns its Incomplete flag so the receiver knows whether another buffer is coming.
    /// </summary>
    public override bool Continuation(SessionReplyMsg msg)
    {
      if (m_bufs == null)
        m_bufs = new System.Collections.Generic.LinkedList<SessionReplyMsg>();
      m_bufs.AddLast(msg);
      if (!msg.IsContinuation)
        throw new PolyAPIException("Continuation message expected");
      if ((ClientId != msg.ClientId) || (ServerId != msg.ServerId))
        throw new PolyAPIException( "Continuation message mismatch" );
      return msg.IsIncomplete;
    }
    
    /// <summary>
    /// When the current buffer is used up, this adopts the oldest queued one: its buffer, its
    /// Length, its Flags and its Offset, which already points past its header and IDs because its
    /// own constructor read them. The queue is set back to null once empty, so running out again
    /// throws.
    /// </summary>
    protected override void CheckContinuation()
    {
      if ( MoreData )
        return;
      
      if ( m_bufs == null )
        throw new PolyAPIException( "Premature end of message" );
        
      SessionReplyMsg mine = m_bufs.First.Value;
      m_bufs.RemoveFirst();
      if (m_bufs.Count == 0)
        m_bufs = null;
      Buffer = mine.Buffer;
      Offset = mine.Offset;
      Length = mine.Length;
      Flags = mine.Flags;
      m_bufferIndex++;
    }
  }

  /// <summary>
  /// One mode word follows the session IDs.
  /// </summary>
  internal class FtModeMsg : SessionReplyMsg
  {
  	public uint Mode;

		public FtModeMsg( byte[] buf, PolyClient owner ) : base( buf, owner )
		{
			Mode = ULong();
		}
  }
  
  /// <summary>
  /// A code word and a message string follow the session IDs.
  /// </summary>
  internal class StmtErrorMsg : SessionReplyMsg
  {
  	public uint Code;
    public string Msg;

		public StmtErrorMsg( byte[] buf, PolyClient owner ) : base( buf, owner )
		{
			Code = ULong();
			Msg = String();
		}
  }

  /// <summary>
  /// Holds the state of the row cursor in fields exposed through IPolyData. Row markers are 4-byte
  /// words whose first byte identifies them, and values follow headers of type, padding and column
  /// index.
  /// </summary>
  internal class DataReplyMsg : SessionReplyMsg, IPolyData
  {
    #region Construction

    public DataReplyMsg( byte[] buf, PolyClient owner ) : base( buf, owner )
    {
    }

    #endregion
    #region IPolyData Implementation

    int IPolyData.Rows
    {  get
      { return m_rows; }
    }

    uint IPolyData.ServerRowId
    {  get
      { return m_serverRowId; }
    }

    uint IPolyData.ClientRowId
    {  get
      { return m_clientRowId; }
    }

    PolyRowStatus IPolyData.Status
    {  get
      { return m_status; }
    }

    uint IPolyData.PriorRowId
    {  get
      { return m_priorRowId; }
    }

    bool IPolyData.Ordered
    {  get
      { return m_ordered; }
    }

    /// <summary>
    /// Forwards to the virtual Next so that subclasses decide how statement blocks advance.
    /// </summary>
    bool IPolyData.Next()
    {
      return Next();
    }

    /// <summary>
    /// Returns one row per call and false once the DataEnd marker has been consumed.
    /// </summary>
    bool IPolyData.NextRow( int columns, out object[] values )
    {
      values = null;
      if ( m_end )
        return false;
      // Ordering information applies only to the row being read, so it is cleared first.
      m_ordered = false;
      m_priorRowId = 0;
      
      CheckContinuation();
      PolyMarker marker;
      // Only the first row of a block is preceded by a DataBegin word (a marker byte plus 3
      // padding). StmtReplyMsg sets m_rows from its header, and DeltaMsg.Next resets it to 0.
      if ( m_rows == 0 )
      {
        marker = (PolyMarker)UByte();
        if ( marker != PolyMarker.DataBegin )
          throw new PolyAPIException( "Missing DataBegin marker" );
        Offset += 3;
      }
      CheckContinuation();

      // Peeks without advancing. DataEnd consumes its word and sets m_end, so later calls return
      // false at once.
      if ( (PolyMarker)Buffer[Offset] == PolyMarker.DataEnd )
      {
        Offset += 4;
        m_end = true;
        return false;  // Data has finished
      }
      // Any byte other than a change marker means a static row, in which that byte is the first
      // value's type byte rather than a marker.
      marker = (PolyMarker)Buffer[Offset];
      switch ( marker )
      {
        case PolyMarker.RowInsertedBegin:
          m_static = false;
          m_endMarker = PolyMarker.RowInsertedEnd;
          m_status = PolyRowStatus.Inserted;
          break;
        case PolyMarker.RowUpdatedBegin:
          m_static = false;
          m_endMarker = PolyMarker.RowUpdatedEnd;
          m_status = PolyRowStatus.Updated;
          break;
        case PolyMarker.RowDeleted :
          m_status = PolyRowStatus.Deleted;
          m_static = false;
          break;
        default:
          m_static = true;
          break;
      }
      m_rows++;
      // A changed row carries its marker word, then the server and client row ids. A deleted row
      // has nothing more, and values stays null.
      if ( !m_static )
      {
        Offset += 4;
        m_serverRowId = ULong();
        m_clientRowId = ULong();
        if ( m_status == PolyRowStatus.Deleted ) // Nothing else in the record
          return true;
        CheckContinuation();
        // An optional order marker is followed by the id of the row this one is placed after.
        marker = (PolyMarker)Buffer[Offset];
        if ((marker == PolyMarker.RowOrderInserted) 
          || (marker == PolyMarker.RowOrderUpdated ))
        {
          Offset += 4;
          m_priorRowId = ULong();
          m_ordered = true;
        }
      }
      int alen = 0;
      Brimetia.Polyhedra.PolyDbType type;
      int len;
      object value = null;
      // Static rows read exactly `columns` values and use their position as the index. With
      // columns 3, alen becomes 1, 2 and 3 for indices 0, 1 and 2, and the fourth test, 3 >= 3,
      // breaks the loop. Changed rows run until their end marker and use the index sent on the
      // wire.
      for (;;)
      {
        CheckContinuation();
        if ( m_static )
        {
          if ( alen++ >= columns )
            break;
        }
        else
        {
          if ( (PolyMarker)Buffer[Offset] == m_endMarker )
          {
            Offset += 4;
            break;
          }
        }
        type = (PolyDbType)UByte();
        Offset += 1;
        len = UShort();
        if ( m_static )
          len = alen -1;
        value = null;
        switch ( type )
        {
          case PolyDbType.Binary :
            value = Binary();
            break;
          case PolyDbType.Boolean :
            value = ( UByte() != 0 );
            // Boolean is a single byte followed by 3 padding bytes; Null is a padding word.
            Offset += 3;
            break;
          case PolyDbType.DateTime :
            // Undoes the shift applied in DateTime(object) before counting ticks from
            // DateTime.MinValue.
            long cticks = DateTime();
            if ( cticks > 552784608000000000L )
        	    cticks -= 1728000000000L;
            value = System.DateTime.MinValue.AddTicks( cticks );
            break;
          case PolyDbType.Integer :
            value = (int)ULong();
            break;
          case PolyDbType.Float :
            value = Float();
            break;
          case PolyDbType.Null :
            value = DBNull.Value;
            Offset += 4;
            break;
          case PolyDbType.Char :
            value = String();
            break;
        }
        // The array is allocated only when columns > 0, so with columns 0 the values are parsed
        // and discarded. The wire index must be below columns.
        if ( columns > 0 )
        {
          if ( values == null )
            values = new object[columns];
          values[len] = value;
        }
        // Checked before every peek so that a row can continue into the next buffer.
        CheckContinuation();
      }

      return true;
    }
    #endregion IPolyData Implementation    
    #region Iteration Methods
    
    /// <summary>
    /// A plain data reply holds a single block, so it has no further statement to move to.
    /// </summary>
    public virtual bool Next()
    {
      return false;
    }

    #endregion Iteration Methods
    #region Fields

    /// <summary>
    /// Starts true so that rows are read positionally until a change marker is seen.
    /// </summary>
    protected bool m_static = true;
    protected bool m_end;
    protected int m_rows;
    uint m_serverRowId;
    uint m_clientRowId;
    uint m_priorRowId;
    bool m_ordered;
    PolyMarker m_endMarker;
    PolyRowStatus m_status;

    #endregion Fields
  }
  
  /// <summary>
  /// Four header words follow the session IDs: row count, actual row count, column count and
  /// parameter count.
  /// </summary>
  internal class StmtReplyMsg : DataReplyMsg
  {
    public int ActualRowCount;
    public int ColumnCount;
    public int ParamCount;
    int m_columns;
    int m_params;

		public StmtReplyMsg( byte[] buf, PolyClient owner ) : base( buf, owner )
		{
			m_rows = (int)ULong();
			ActualRowCount = (int)ULong();
			ColumnCount = m_columns = (int)ULong();
			ParamCount = m_params = (int)ULong();
		}
		
    #region Result Set Information

    /// <summary>
    /// Column and parameter descriptors are read from the current offset, so each method must be
    /// called when the cursor is at its descriptors. A zero count returns null, and a negative
    /// count throws.
    /// </summary>
    public IPolyColumn[] GetColumns( IPolyStatement stmt )
    {
      if ( ColumnCount == 0 )
        return null;
      if ( ColumnCount < 0 )
        throw new PolyAPIException( "Invalid column count" );
        
      System.Collections.Generic.List<IPolyColumn> cols = new System.Collections.Generic.List<IPolyColumn>();
      for ( int i = 0; i < ColumnCount; i++ )
      {
        IPolyColumn col = stmt.NewColumn();
        // Each column descriptor is a type byte, a flags byte, 2 padding bytes, a length word and
        // a name string.
        col.Type = (PolyDbType)UByte();
        col.Flags = (PolyColumnFlags)UByte();
        // For PreV6 servers, every column is marked Updateable, and every column except a Primary
        // one is marked Nullable.
        if ( Owner.PreV6 )
        {
          col.Flags |= PolyColumnFlags.Updateable;
          if ( (col.Flags & PolyColumnFlags.Primary) == 0 )
            col.Flags |= PolyColumnFlags.Nullable;
        }
        Offset += 2;
        col.Length = Long();
        // A length of 0 on Char or Binary columns is taken as no limit and becomes Int32.MaxValue.
        if ( ( col.Type == PolyDbType.Char ) || ( col.Type == PolyDbType.Binary ) )
        {
          if ( col.Length == 0 )
            col.Length = Int32.MaxValue;
        }
        col.Name = String();
        cols.Add( col );
      }
      return cols.ToArray();
    }

    public IPolyParam[] GetParameters( IPolyStatement stmt )
    {
      if ( ParamCount == 0 )
        return null;  
      if ( ParamCount < 0 )
        throw new PolyAPIException( "Invalid parameter count" );

      System.Collections.Generic.List<IPolyParam> cols = new System.Collections.Generic.List<IPolyParam>();
      for ( int i = 0; i < ParamCount; i++ )
      {
        IPolyParam col = stmt.NewParam();
        // Each parameter descriptor is a type byte, 3 padding bytes and a length word; no name is
        // read.
        col.Type = (PolyDbType)UByte();
        Offset += 3;
        col.Length = Long();
        cols.Add( col );
      }
      return cols.ToArray();
    }

    #endregion
  }
  
  /// <summary>
  /// Holds a sequence of statement deltas. Next moves to the following one, and IPolyData.NextRow
  /// reads its rows.
  /// </summary>
  internal class DeltaMsg : DataReplyMsg
  {
  	public DeltaMsg( byte[] buf, PolyClient owner ) : base( buf, owner )
		{
		}
		
		public override bool Next()
		{
		  // Ends only when this buffer is used up and no continuation is flagged;
		  // CheckContinuation then switches buffers if needed.
		  if ( !DataAvailable )
		    return false;
		  CheckContinuation();
		  // Resets the per-statement state so that NextRow expects DataBegin again and starts out
		  // positional.
		  m_end = false;
		  m_rows = 0;
		  m_static = true;
		  
		  // The sub-header is a word that is skipped, a type byte that must be StmtDelta, 3
		  // padding bytes and the statement's IDs. These IDs overwrite the message's own, so ID
		  // reports the current statement.
		  ULong();
		  PolyMessageType type = (PolyMessageType)UByte();
		  if ( type != PolyMessageType.StmtDelta )
		    throw new PolyAPIException( "Expected a statement delta" );
		  Offset += 3;
		  ClientId = ULong();
		  ServerId = ULong();
      return true;
		}
  }
  
  internal class FreeReplyMsg : SessionReplyMsg
  {
  	public FreeReplyMsg( byte[] buf, PolyClient owner ) : base( buf, owner )
		{
		}
  }
  
  internal class CloseReplyMsg : SessionReplyMsg
  {
  	public CloseReplyMsg( byte[] buf, PolyClient owner ) : base( buf, owner )
		{
		}
  }

  internal class BeginTranReplyMsg : SessionReplyMsg
  {
  	public uint Code;
    public string Msg;

		public BeginTranReplyMsg( byte[] buf, PolyClient owner ) : base( buf, owner )
		{
			Code = ULong();
			Msg = String();
		}
  }
  
  /// <summary>
  /// The two counts are read before any delta.
  /// </summary>
  internal class CommitTranReplyMsg : DeltaMsg
  {
    public int RowCount;
    public int ActualRowCount;

		public CommitTranReplyMsg( byte[] buf, PolyClient owner ) : base( buf, owner )
		{
			RowCount = Long();
			ActualRowCount = Long();
		}
  }
  
  internal class CommitTranErrorMsg : SessionReplyMsg
  {
  	public uint Code;
    public string Msg;

		public CommitTranErrorMsg( byte[] buf, PolyClient owner ) : base( buf, owner )
		{
			Code = ULong();
			Msg = String();
		}
  }
  
  /// <summary>
  /// Carries no fields beyond the delta data.
  /// </summary>
  internal class RollbackTranReplyMsg : DeltaMsg
  {
		public RollbackTranReplyMsg( byte[] buf, PolyClient owner ) : base( buf, owner )
		{
		}
  }

  /// <summary>
  /// A code word and a message string follow the session IDs.
  /// </summary>
  internal class LoginReplyMsg : SessionReplyMsg
  {
  	public uint Code;
    public string Msg;

		public LoginReplyMsg( byte[] buf, PolyClient owner ) : base( buf, owner )
		{
			Code = ULong();
			Msg = String();
		}
  }
}
