// Replacement for the CSLA .NET 3.x framework (not served here): deep copies of business objects by
// binary serialization, as Clone and the undo snapshots use them.
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Csla.Core
{
    internal static class ObjectCloner
    {
        public static object Clone(object obj)
        {
            using (var buffer = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(buffer, obj);
                buffer.Position = 0;
                return formatter.Deserialize(buffer);
            }
        }
    }
}
