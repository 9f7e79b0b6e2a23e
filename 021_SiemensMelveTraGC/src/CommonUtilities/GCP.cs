/*
 * Maps a relative path onto the common data folder: a last segment with a dot is treated as a file
 * name and appended to the mapped parent directory.
 */
using System.IO;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    public static class GCP
    {
        public static string CommonDataPath(string subpath)
        {
            var fileName = Path.GetFileName(subpath); // ファイル名ならファイル名部分
            if (!fileName.Contains(".")) { return FileHelper.GetCommonDataPath(subpath); } // ファイル名ではない。ディレクトリならファイルのパス

            var dirName = Path.GetDirectoryName(subpath); // ファイル名なら親ディレクトリ
            return FileHelper.GetCommonDataPath(dirName)+@"\"+fileName;
        }
    }
}
