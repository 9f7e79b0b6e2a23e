/*
 * Tests DynamicConfiguration's Save against the real user settings file. A file that exists but
 * does not hold settings is left as it was. A value set and saved can be read by a new instance. A
 * cleared section reads back as null. The finally block puts back the file's earlier text, or
 * deletes the file, so the user's settings end as they began.
 */
using System;
using System.IO;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.LocalDataAccess.LocalSettings;
using Xunit;

namespace Tests.CommonUtilities
{
    public class DynamicConfigurationTests
    {
        // Each case loads its own copy, as the shared instance reads the files only once
        private static DynamicConfiguration Fresh()
        {
            // The true argument lets Activator call a non-public constructor as well as a public
            // one.
            return (DynamicConfiguration)Activator.CreateInstance(typeof(DynamicConfiguration), true);
        }

        [Fact]
        public void SaveKeepsAnUnreadableUserFileAndWritesSetsAndClears()
        {
            string path = Path.Combine(FileHelper.GetUserDataPath(), "DynamicUserSettings.xml");
            // Null records that no file existed, so the finally block deletes the file instead of
            // rewriting it; ReadAllText never returns null.
            string kept = File.Exists(path) ? File.ReadAllText(path) : null;
            try
            {
                File.WriteAllText(path, "not settings");
                var config = Fresh();
                config.SetConfigurationObjectAsObject("Section", "Id", "value");
                config.Save();
                Assert.Equal("not settings", File.ReadAllText(path));

                // With no file present, Save can write a new one. A separate Fresh instance then
                // reads it from disk, which proves the value was written and not only held in
                // memory.
                File.Delete(path);
                config = Fresh();
                config.SetConfigurationObjectAsObject("Section", "Id", "value");
                config.Save();
                Assert.Equal("value", Fresh().GetConfigurationObjectAsObject("Section", "Id"));

                config = Fresh();
                config.ClearConfigurationSection("Section");
                config.Save();
                Assert.Null(Fresh().GetConfigurationObjectAsObject("Section", "Id"));
            }
            finally
            {
                if (kept != null) File.WriteAllText(path, kept); else File.Delete(path);
            }
        }
    }
}
