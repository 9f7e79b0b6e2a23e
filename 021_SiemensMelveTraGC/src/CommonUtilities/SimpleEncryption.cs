/*
 * Turns strings into Base64 text and back again using DES, with one key and one IV shared by both
 * methods. Encryption writes the text through a StreamWriter into a CryptoStream over a
 * MemoryStream, then Base64-encodes the bytes. Decryption reverses this path. Each method catches
 * only CryptographicException and then returns its empty default instead of throwing.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    /// <summary>
    /// Encrypts and decrypts strings with DES.
    /// </summary>
    public class SimpleEncryption
    {
        /// <summary>
        /// Encrypt string data
        /// </summary>
        /// <param name="PlainText"></param>
        /// <returns></returns>
        public static string EncryptString(string PlainText)
        {
            // If encryption fails, this empty buffer is what gets Base64-encoded, so the caller
            // receives an empty string rather than an exception.
            byte[] retbuf = new byte[0];
            try
            {
                MemoryStream OutputStream = new MemoryStream();
                DESCryptoServiceProvider encrypt = new DESCryptoServiceProvider();
                CryptoStream DoEncrypt =
                    new CryptoStream(OutputStream, encrypt.CreateEncryptor(_key, _iv), CryptoStreamMode.Write);

                StreamWriter sw = new StreamWriter(DoEncrypt);
                sw.Write(PlainText);
                // Closing the writer flushes the CryptoStream so the final padded block is
                // written; ToArray must come after this, or the output lacks its last block.
                sw.Close();
                DoEncrypt.Close();
                retbuf = OutputStream.ToArray();
                OutputStream.Close();
            }
            catch (CryptographicException)
            {
            }

            return Convert.ToBase64String(retbuf);
        }


        /// <summary>
        /// Decrypt cypher text
        /// </summary>
        /// <param name="CypherText"></param>
        /// <returns></returns>
        public static string DecryptString(string CypherText)
        {
            // This call sits outside the try, so null input or text that is not valid Base64
            // throws to the caller and is not caught.
            byte[] src = Convert.FromBase64String(CypherText);
            string retstr = string.Empty;
            try
            {
                MemoryStream InputStream = new MemoryStream(src);
                DESCryptoServiceProvider decrypt = new DESCryptoServiceProvider();
                CryptoStream DoDecrypt =
                    new CryptoStream(InputStream, decrypt.CreateDecryptor(_key, _iv), CryptoStreamMode.Read);

                StreamReader sr = new StreamReader(DoDecrypt);
                // A wrong key or damaged data usually fails on padding with
                // CryptographicException, which is caught, leaving retstr empty.
                retstr = sr.ReadToEnd();
                sr.Close();
                DoDecrypt.Close();
                InputStream.Close();
            }

            catch (CryptographicException)
            {
            }

            return retstr;
        }

        /// <summary>
        /// Both methods read these arrays. Changing either one means strings encrypted before can
        /// no longer be decrypted.
        /// </summary>
        private static byte[] _key = { 0x10, 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80 };
        private static byte[] _iv = { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88 };
    }
}
