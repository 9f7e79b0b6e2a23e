/*
 * Writes a string as its Encoding.Default bytes, then one zero character as terminator, with no
 * length prefix.
 */
using System.IO;
using System.Text;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
    public static class BinaryWriterExtension
    {
        public static void WriteString(this BinaryWriter bw, string str)
        {
            byte[] bytes = Encoding.Default.GetBytes(str);
            bw.Write(bytes);
            bw.Write('\0');
        }
    }
}
