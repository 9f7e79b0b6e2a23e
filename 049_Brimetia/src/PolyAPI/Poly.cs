using System.Text;

namespace Brimetia.PolyAPI
{
    /// <summary>
    /// Helpers shared by the message classes: byte swapping of header values and the single-byte
    /// character encoding of strings on the wire (one byte per character, as the string writer
    /// counts them).
    /// </summary>
    public static class Poly
    {
        private static readonly Encoding s_encoder = Encoding.GetEncoding(28591);

        /// <summary>
        /// Encoding for string values in messages.
        /// </summary>
        public static Encoding Encoder
        {
            get { return s_encoder; }
        }

        /// <summary>
        /// Reverses the byte order of a 32-bit value.
        /// </summary>
        public static void Swap(ref uint value)
        {
            value = (value >> 24) | ((value >> 8) & 0xff00) | ((value << 8) & 0xff0000) | (value << 24);
        }

        /// <summary>
        /// Reverses the byte order of a 32-bit value.
        /// </summary>
        public static void Swap(ref int value)
        {
            uint u = (uint)value;
            Swap(ref u);
            value = (int)u;
        }
    }
}
