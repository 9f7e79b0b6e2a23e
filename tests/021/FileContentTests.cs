using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using Siemens.MelveTra.GC.CommonUtilities;
using Xunit;

namespace Tests.CommonUtilities
{
    public class FileContentTests
    {
        // The constructor's file watcher needs a WPF dispatcher, which Mono lacks; Write alone is
        // used here.
        private static FileContent<List<string>> Content(string path)
        {
            var content = (FileContent<List<string>>)FormatterServices.GetUninitializedObject(typeof(FileContent<List<string>>));
            content.FilePath = path;
            return content;
        }

        [Fact]
        public void WriteTellsWhetherTheFileWasSaved()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                Assert.True(Content(Path.Combine(dir, "list.xml")).Write(new List<string> { "a" }));

                // A folder in the file's place cannot be written as a file
                Directory.CreateDirectory(Path.Combine(dir, "blocked.xml"));
                Assert.False(Content(Path.Combine(dir, "blocked.xml")).Write(new List<string> { "a" }));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
