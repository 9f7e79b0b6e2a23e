using System;
using System.Security.Cryptography;
using System.Text;


namespace Siemens.MelveTra.GC.CommonUtilities
{
	public static class StringExtension
	{
		public static String GetMd5Hash( this String input )
		{
			// Create a new instance of the MD5 object.
			MD5 md5 = MD5.Create();

			// Convert the input string to a byte array and compute the hash.
			byte[] data = md5.ComputeHash( Encoding.Default.GetBytes( input ) );

			// Create a new Stringbuilder to collect the bytes
			// and create a string.
			var sBuilder = new StringBuilder();

			// Loop through each byte of the hashed data 
			// and format each one as a hexadecimal string.
			for( int i = 0; i < data.Length; i++ )
			{
				// Two lowercase hex digits per byte give a 32-character result.
				sBuilder.Append( data[i].ToString( "x2" ) );
			}

			// Return the hexadecimal string.
			return sBuilder.ToString();
		}

        /// <summary>
        /// Every character that is not a letter or digit becomes an underscore, e.g. "A&amp;B Co."
        /// becomes "A_B_Co_".
        /// </summary>
        public static String GetSafeDirectoryName( this String input ) {
            var sb = new StringBuilder();
            for( int i = 0; i < input.Length; i++ ) {
                var safechar = MapToSafeChar( input[i] );
                sb.Append( safechar );
            }
            return sb.ToString();
        }

        private static char MapToSafeChar( char p ) {
            if( Char.IsLetterOrDigit( p ) ) {
                return p;
            }
            return '_';
        }
    }
}
