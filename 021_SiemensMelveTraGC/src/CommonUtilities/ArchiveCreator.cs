/*
 * Writes streams one after another as entries of a new zip file. Dispose closes the stream, which
 * completes the archive on disk.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace Siemens.MelveTra.GC.CommonUtilities
{
   public class ArchiveCreator : IDisposable
   {
      ZipOutputStream _archive;
      ZipEntryFactory _factory = new ZipEntryFactory();
      byte[] buffer = new byte[4096];

      public ArchiveCreator(string archiveName)
      {
         _archive = new ZipOutputStream(File.Create(archiveName));
         // Medium compression on SharpZipLib's 0 to 9 scale.
         _archive.SetLevel(5);
      }

      public void AddStream(string fileName, Stream content, long? contentByteSize)
      {
         ZipEntry entry = _factory.MakeFileEntry(fileName);
         // The size is set only when the caller knows it, and before the entry is opened.
         if (contentByteSize != null)
         {
            entry.Size = (long)contentByteSize;
         }
         _archive.PutNextEntry(entry);
         // The same 4 KB buffer is reused for every entry.
         StreamUtils.Copy(content, _archive, buffer);
         _archive.CloseEntry();
         _archive.Flush();
      }

      #region IDisposable Members

      public void Dispose()
      {
         if (_archive != null)
         {
            _archive.Close();
            _archive.Dispose();
         }
      }
      #endregion
   }
}
