using System;
using CU = Siemens.MelveTra.GC.CommonUtilities;
using System.Data.SqlClient;


namespace Siemens.MelveTra.GC.Network.DataLogger
{
    public static class EX
    {
        public static byte[] Compressed(this Array buf)
        {
            // A non-byte array becomes null after the cast before it is compressed.
            if (buf != null)
                return CU.GZipHelper.GZipCompress(buf as byte[]);
            else
                return null;
        }
    }
}
