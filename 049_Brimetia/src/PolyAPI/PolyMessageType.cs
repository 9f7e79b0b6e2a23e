/*
 * Wire-level constants: message type codes written into each header's type byte, direction,
 * spanning flags, cursor types, row markers used in parameter and bulk data, and the public codes
 * reported back for features, query kinds and row status.
 */
using System;

using Brimetia.Polyhedra;

namespace Brimetia.PolyAPI
{
    internal enum PolyMessageType
    {
        ServerInfo = 1,
        ClientInfo = 2,
        Login = 16,
        LoginReply = 17,
        Logout = 18,
        LogoutReply = 19,
        Shutdown = 20,
        ShutdownReply = 21,
        FTMode = 22,
        Ping = 23,
        Delta = 24,
        Prepare = 32,
        Execute = 33,
        PrepareAndExecute = 34,
        ExecDirect = 35,
        ExecDirectProcedure = 36,
        ExecDirectObjectQuery = 37,
        BulkOperations = 38,
        Fetch = 39,
        StmtReply = 40,
        StmtError = 41,
        StmtDelta = 42,
        Close = 43,
        CloseReply = 44,
        Free = 45,
        FreeReply = 46,
        BeginTran = 48,
        BeginTranReply = 49,
        CommitTran = 50,
        CommitTranReply = 51,
        CommitTranError = 52,
        RollbackTran = 53,
        RollbackTranReply = 54
    }

    internal enum PolyMessageDirection
    {
        ClientBound = 0,
        ServerBound = 1
    }

    /// <summary>
    /// Bits in the header flags byte at index 5; when a message spans buffers, every chunk but the
    /// last carries Incomplete and every chunk after the first carries Continuation, while a
    /// one-buffer message carries neither.
    /// </summary>
    [Flags]
    internal enum PolyMessageFlags
    {
        Incomplete = 0x01,
        Continuation = 0x02,
    }

    internal enum PolyCursorType
    {
        Fixed = 0,
        Active = 1904
    }

    /// <summary>
    /// Markers fill the first byte of a four-byte group, the slot where parameter and row data put
    /// a type byte; their values, 247 to 255, sit above every PolyDbType code, so the two never
    /// collide.
    /// </summary>
    internal enum PolyMarker
    {
        DataBegin = 247,
        DataEnd = 248,
        RowInsertedBegin = 249,
        RowUpdatedBegin = 250,
        RowDeleted = 251,
        RowOrderInserted = 252,
        RowOrderUpdated = 253,
        RowInsertedEnd = 254,
        RowUpdatedEnd = 255
    }

    public enum PolyFeatureCode
    {
        NoDDL = 0,
        PasswordSecurity = 1,
        SqlShutdown = 2,
        CharCharset = 3,
        SqlCall = 4,
        SqlAlter = 5,
        SqlUnion = 6
    }

    public enum PolyQueryType
    {
        Execute = 0,
        ExecDirect = 1,
        ExecProcedure = 2,
        ExecObject = 3
    }

    public enum PolyRowStatus
    {
        Deleted = 0,
        Updated = 1,
        Inserted = 2,
        Unchanged = 3
    }
}
