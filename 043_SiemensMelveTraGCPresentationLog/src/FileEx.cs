/*
 * Turns a string into a file name by replacing invalid characters.
 */
using System.IO;
using System.Text.RegularExpressions;


namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public static class FileEx
    {
        public static string ToValidFileName(this string path)
        {
            string invalidChars = Regex.Escape(new string(Path.GetInvalidFileNameChars()));
            // Each run of invalid characters or spaces becomes one underscore, so "a b  c" becomes
            // "a_b_c".
            string invalidReStr = string.Format(@"[{0} ]+", invalidChars);
            return Regex.Replace(path, invalidReStr, "_");
        }
    }
}
