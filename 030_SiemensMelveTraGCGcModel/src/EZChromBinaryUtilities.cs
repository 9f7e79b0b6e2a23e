/*
 * Reads and writes the null-terminated strings of the EZChrom binary records, encoded with
 * Encoding.Default.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Siemens.MelveTra.GC.GcModel
{
    public static class EZChromBinaryUtilities
    {
        /// <summary>
        /// Collects bytes up to the first zero; a stream that ends first makes ReadByte throw.
        /// </summary>
        public static string ReadString(BinaryReader br)
        {
            byte curByte = 0;
            List<byte> bytList = new List<byte>();
            while ((curByte = br.ReadByte()) != 0)
            {
                bytList.Add(curByte);
            }
            byte[] bytes = bytList.ToArray();
            return Encoding.Default.GetString(bytes, 0, bytes.Length);
        }

        public static void WriteString(BinaryWriter bw, string str)
        {
            byte[] bytes = Encoding.Default.GetBytes(str);
            bw.Write(bytes);
            bw.Write('\0');
        }

        public static void WriteString(BinaryWriter bw, string str, int length)
        {
            // The field is length bytes with the terminator, so a longer name is cut by whole
            // characters and the padding is counted in bytes.
            while (Encoding.Default.GetByteCount(str) > length - 1)
                str = str.Substring(0, str.Length - 1);
            WriteString(bw, str);
            // Example: length 8 and "AB" write 2 bytes, the terminator and 5 zero chars, each one
            // byte under UTF-8, the writer's default encoding.
            int num = length - Encoding.Default.GetByteCount(str) - 1;
            if (num > 0)
            {
                char[] padding = new char[num];

                bw.Write(padding);
            }
        }
    }
}
