/*
 * Holds one file's local and remote names and paths, plus its byte size, which is read from disk
 * at construction.
 */
using System;
using System.IO;


namespace Siemens.MelveTra.GC.Upgrade
{
    class FtpFileListItem
    {

        public FtpFileListItem(string fileName, string localPath, string remoteFileName, string remotePath)
        {
            FileName = fileName;
            LocalPath = localPath;
            RemoteFileName = remoteFileName;
            RemotePath = remotePath;

            // Joins with "/", so LocalPath "dir" and FileName "a.bin" give "dir/a.bin"; if that
            // file is missing, Length throws FileNotFoundException.
            FileInfo fi = new FileInfo(localPath + "/" + fileName);
            FileSize = fi.Length;
        }

        // Fields.
        //
        public String FileName;
        public String LocalPath;
        public String RemoteFileName;
        public String RemotePath;
        public long FileSize;

    }
}
