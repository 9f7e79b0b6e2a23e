/*
 * Compresses or decompresses whole byte arrays in memory with GZipStream. The extension-method
 * forms simply delegate to the static methods.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    public static class GZipHelper
    {
        public static byte[] GZipCompress(this byte[] uncompressedData) {
            return Compress(uncompressedData);
        }

        public static byte[] GZipDecompress(this byte[] compressedData) {
            return Decompress(compressedData);
        }

        public static byte[] Compress(byte[] uncompressed) {
            using (var outputStream = new MemoryStream()) {
                // Passing leaveOpen as true keeps outputStream usable after the gzip stream is
                // disposed. Disposing the gzip stream is what writes its final block, so ToArray
                // must run after this inner using block ends.
                using (var compressionStream = new GZipStream(outputStream, CompressionMode.Compress, true)) {
                    compressionStream.Write(uncompressed, 0, uncompressed.Length);
                }
                return outputStream.ToArray();
            }
        }

        /// <summary>
        /// Copies the input into a stream, then inflates it 64 bytes at a time until Read returns
        /// 0.
        /// </summary>
        public static byte[] Decompress(byte[] compressed) {
            var inputStream = new MemoryStream();
            inputStream.Write(compressed, 0, compressed.Length);
            // Without rewinding, the decompressor would start at the end of the stream and read
            // nothing.
            inputStream.Position = 0;
            var outputStream = new MemoryStream();
            var buffer = new byte[64];
            using (var compressionStream = new GZipStream(inputStream, CompressionMode.Decompress, true)) {
                var read = compressionStream.Read(buffer, 0, buffer.Length);
                while (read > 0) {
                    outputStream.Write(buffer, 0, read);
                    read = compressionStream.Read(buffer, 0, buffer.Length);
                }
            }
            var uncompressed = outputStream.ToArray();
            return uncompressed;
        }
    }
}
