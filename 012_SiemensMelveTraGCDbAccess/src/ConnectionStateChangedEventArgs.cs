namespace Siemens.MelveTra.GC.DbAccess
{
    using System;

    /// <summary>
    /// Carries the new state of a connection with the ConnectionStateChanged event.
    /// </summary>
    public class ConnectionStateChangedEventArgs : EventArgs
    {
        private DbConnectionState _status;

        public ConnectionStateChangedEventArgs(DbConnectionState status)
        {
            _status = status;
        }

        public DbConnectionState Status
        {
            get { return _status; }
        }
    }
}
