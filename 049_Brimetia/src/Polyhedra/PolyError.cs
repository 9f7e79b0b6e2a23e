using System;

namespace Brimetia.Polyhedra
{
    /// <summary>
    /// Error reported by the server or by the client for a failed operation. The code packs
    /// severity (bits 30-31), subsystem (bits 16-23) and error number (bits 0-15); the server's
    /// own codes are passed on as they come.
    /// </summary>
    public class PolyError : Exception
    {
        private uint m_code;

        public PolyError(string message, uint code)
            : base(message)
        {
            m_code = code;
        }

        /// <summary>
        /// The packed error code.
        /// </summary>
        public uint Code
        {
            get { return m_code; }
        }

        /// <summary>
        /// Packs severity, subsystem and error number into one code.
        /// </summary>
        public static uint ErrorCode(ErrorSeverity severity, ErrorSubsystem subsystem, ErrorCode code)
        {
            return ((uint)severity << 30) | ((uint)subsystem << 16) | ((uint)code & 0xffff);
        }
    }
}
