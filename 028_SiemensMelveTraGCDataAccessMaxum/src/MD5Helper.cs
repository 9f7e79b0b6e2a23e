using System.Collections.Generic;
using System.Security.Cryptography;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
    public static class MD5Helper
    {
        /// <summary>
        /// MD5 digest over the blobs one after another, in list order; a null blob adds nothing.
        /// </summary>
        public static byte[] CalcMd5(IEnumerable<byte[]> blobs)
        {
            using (var md5 = MD5.Create())
            {
                foreach (var blob in blobs)
                    if (blob != null)
                        md5.TransformBlock(blob, 0, blob.Length, null, 0);
                md5.TransformFinalBlock(new byte[0], 0, 0);
                return md5.Hash;
            }
        }
    }
}
