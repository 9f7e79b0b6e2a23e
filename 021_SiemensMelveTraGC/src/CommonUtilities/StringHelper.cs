using System.IO;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    public static class StringHelper
    {
        /// <summary>
        /// Replaces every character that a file name may not hold with the given character.
        /// </summary>
        public static string ReplaceInvalidCharsInFileName(string fileName, char replacement)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                fileName = fileName.Replace(c, replacement);
            }
            return fileName;
        }
    }
}
