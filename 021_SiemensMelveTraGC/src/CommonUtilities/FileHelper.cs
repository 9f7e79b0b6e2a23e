namespace Siemens.MelveTra.GC.CommonUtilities
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using System.Text;
    using System.Configuration;

    /// <summary>
    /// A utility class
    /// </summary>
    public class FileHelper
    {
        /// <summary>
        /// Filled on the first call of GetInstallPath and reused for the rest of the process.
        /// </summary>
        private static string _gcPath;
        private static string _versionInfo;

        /// <summary>
        /// Get the path to the system temporary files
        /// </summary>
        /// <param name="subDirectory">sub directory that you want to add to the destination path</param>
        /// <param name="createDirectoryIfNotExist">indicating whether you want to create the subdirectory if it is not existing... true => create destination directory </param>
        /// <returns>path destination path</returns>
        public static string GetDestinationPathTemp(string subDirectory, bool createDirectoryIfNotExist)
        {
            string destinationPath = "";

            try
            {
                // If TEMP is not set, the lookup yields null and ToString throws; the catch below
                // then falls back to C:\Temp.
                destinationPath = System.Environment.GetEnvironmentVariables()["TEMP"].ToString();
            }
            catch
            {
                destinationPath = "C:\\Temp";
            }

            // A null or empty subDirectory leaves the temp root itself, which is still created if
            // requested.
            if (subDirectory != null
                && subDirectory != "")
            {
                destinationPath = BuildPath(destinationPath, subDirectory);
            }

            if (createDirectoryIfNotExist
                && !Directory.Exists(destinationPath))
            {
                Directory.CreateDirectory(destinationPath);
            }

            return destinationPath;
        }

        /// <summary>
        /// build a path from two strings like directory, filename or subDirectory and filename
        /// </summary>
        /// <param name="directoryPath">directory (or subdirectory) part (e.g. d:\audit)</param>
        /// <param name="fileOrSubDirectory">filename or subdirectory (e.g. myFile.txt)</param>
        /// <returns>full path (e.g. d:\autid\myFile.txt)</returns>
        public static string BuildPath(string directoryPath, string fileOrSubDirectory)
        {
            StringBuilder builder = new StringBuilder();
            if (directoryPath != null)
            {
                // trims off leading and trailing whitespace chars
                directoryPath = directoryPath.Trim();

                // if the passed paramater ends with the \ character remove it
                if (directoryPath.EndsWith("\\"))
                {
                    // Only one trailing backslash is removed, e.g. "d:\audit\" becomes "d:\audit".
                    directoryPath = directoryPath.Remove(directoryPath.Length - 1);
                }

                builder.Append(directoryPath);
            }

            if (fileOrSubDirectory != null)
            {
                fileOrSubDirectory = fileOrSubDirectory.Trim();

                if (fileOrSubDirectory.StartsWith("\\"))
                {
                    // Only one leading backslash is stripped, so the two parts join with exactly
                    // one separator in the usual case.
                    fileOrSubDirectory = fileOrSubDirectory.Substring(1);
                }

                // The separator is added only when both parts are non-empty: (null, "a.txt") gives
                // "a.txt", and ("d:\audit", "") gives "d:\audit".
                if (builder.Length > 0
                    && fileOrSubDirectory.Length > 0)
                {
                    builder.Append("\\");
                }

                builder.Append(fileOrSubDirectory);
            }

            return builder.ToString();
        }

        /// <summary>
        /// build a path from three strings like directory, filename or subDirectory, and extension
        /// </summary>
        /// <param name="directoryPath">directory (or subdirectory) part (e.g. d:\audit)</param>
        /// <param name="fileOrSubDirectory">filename or subdirectory (e.g. myFile)</param>
        /// <param name="extension">extension of the given filename (e.g. .tx or txt)</param>
        /// <returns>full path (e.g. d:\autid\myFile.txt)</returns>
        public static string BuildPath(string directoryPath, string fileOrSubDirectory, string extension)
        {
            StringBuilder builder = new StringBuilder();

            // build the path part
            string path = FileHelper.BuildPath(directoryPath, fileOrSubDirectory);
            builder.Append(path);

            // build the extension part
            if (extension != null)
            {
                // Both "txt" and ".txt" give "d:\audit\myFile.txt". An empty extension still
                // appends "." and leaves a trailing dot.
                if (extension.StartsWith("."))
                {
                    builder.Append(extension);
                }
                else
                {
                    builder.Append(".");
                    builder.Append(extension);
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Creates a file name for creating back up files
        /// 
        /// e.g.:
        /// filePath = "C:/test/myFile.xml"
        /// current date = 30.04.2008 13:45:50:333 
        /// -> back up file path -> C:/test/myFile_backUpOf_2008-04-30_13-45-50-333.xml"
        /// </summary>
        /// <param name="filePath">file path</param>
        /// <returns>back up file path</returns>
        public static string CreateBackUpFileName(string filePath)
        {
            string backViewFilePath = null;

            // create backUp of current View
            string dir = Path.GetDirectoryName(filePath);
            string file = Path.GetFileNameWithoutExtension(filePath);
            string fileExtension = Path.GetExtension(filePath);
            // file already has its extension removed, so this call strips a second one:
            // "data.tar.gz" gives "data" plus the timestamp and ".gz". The timestamp is local time
            // to the millisecond.
            string backUpFile = Path.GetFileNameWithoutExtension(file) + "_backUpOf_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss-fff");

            backViewFilePath = BuildPath(dir, backUpFile, fileExtension);

            return backViewFilePath;
        }

        /// <summary>
        /// get the gas chromatograph software install path 
        /// e.g. C:\Program Files\Siemens\MelveTra Gas Chromatograph Portal
        /// </summary>
        /// <returns>GC install path</returns>
        public static string GetInstallPath()
        {
            if (_gcPath == null)
            {
                // This is the folder of the assembly holding FileHelper, which is not necessarily
                // the folder of the running exe.
                Assembly currentAssembly = Assembly.GetAssembly(typeof(FileHelper));
                FileInfo assemblyFile = new FileInfo(currentAssembly.Location);
                _gcPath = assemblyFile.DirectoryName;
            }
            return _gcPath;
        }

        /// <summary>
        /// get the gc user data path, e.g. c:\Users\loginname\AppData\Local\Siemens\MelveTra Gas Chromatograph Portal\App.config
        /// </summary>
        /// <returns></returns>
        public static string GetUserDataPath()
        {
            // This resolves the per-user local user.config path. Only its folder is used, and that
            // folder may not exist yet.
            var userLevelConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
            var fileInfo = new FileInfo(userLevelConfig.FilePath);
            var userDataDir = fileInfo.DirectoryName;

            if (!fileInfo.Directory.Exists)
            {
                fileInfo.Directory.Create();
            }

            return userDataDir;
        }

        /// <summary>
        /// GetCommonDataPath: unabhängig von einem user ist ein zentrales Fileablage angesagt. Z.B: Downloads über's web etc. 
        /// Hier wird das geeignet gemacht.
        /// </summary>
        /// <returns>z.B:  -> Alle Benutzer\Anwendungsdaten\Siemens_AG\GasChromatographPortal</returns>
        public static string GetCommonDataPath()
        {
            // Common application data root, then Siemens_AG\GasChromatographPortal under it. Each
            // level is created if missing.
            string currentPath = FileHelper.buildCommonDataPath();
            currentPath = FileHelper.AddSpecificSubdirectories(currentPath);
            return currentPath;
        }

        /// <summary>
        /// GetCommonDataPath with a sub directory
        /// </summary>
        /// <param name="subDir">sub directory</param>
        /// <returns>z.B:  -> Alle Benutzer\Anwendungsdaten\Siemens_AG\GasChromatographPortal\DrawInfo|AMD-Files|AMD-Templates ...</returns>
        public static string GetCommonDataPath(string subDir)
        {
            // subDir must not be null, or Path.Combine throws. A rooted subDir replaces the common
            // path entirely.
            string path = Path.Combine(FileHelper.GetCommonDataPath(), subDir);
            FileHelper.CheckAndCreate(path);
            return path;
        }

        /// <summary>
        /// CreateCommonDataPath: unabhängig von einem user ist ein zentrales Fileablage angesagt. 
        /// z.B: Downloads über's web etc. Hier macht es dass Directory für den User: BuiltinUsersSid  FullControl - StandardAccess
        /// </summary>
        /// <returns>empty string => ok, other strings => error</returns>
        public static string CreateCommonDataPath()
        {
            string result = string.Empty;

            try
            {
                string path = FileHelper.GetCommonDataPath();
                DirectoryInfo pdi = new DirectoryInfo(path);

                // GetCommonDataPath only logs a failed create, so existence is checked again here.
                if (!pdi.Exists)
                {
                    result = string.Format("CreateCommonDataPath, couldn't create '{0}'", path);
                    return result;
                }

                //Set Access Rights
                DirectorySecurity ds = pdi.GetAccessControl();
                SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
                // InheritOnly means the rule does not apply to this folder itself. Built-in Users
                // get full control of the files and subfolders created inside it.
                ds.AddAccessRule(new FileSystemAccessRule(sid, FileSystemRights.FullControl,
                            InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit,
                            PropagationFlags.InheritOnly,
                            AccessControlType.Allow));

                pdi.SetAccessControl(ds);
            }
            catch (Exception ex)
            {
                // Errors are returned as text and never thrown. An empty result means success.
                result = ex.Message;
            }

            return result;
        }

        private static string AddSpecificSubdirectories(string path)
        {
            CheckAndCreate(path);
            path += "\\Siemens_AG";

            CheckAndCreate(path);
            path += "\\GasChromatographPortal";

            CheckAndCreate(path);

            return path;
        }
        private static string buildCommonDataPath()
        {
            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
        }

        // ensure existence of the directory
        public static bool CheckDirectory(string directoryPath)
        {
            return CheckAndCreate(directoryPath);
        }

        private static bool CheckAndCreate(string directoryPath)
        {
            try
            {
                DirectoryInfo dirInfo = new DirectoryInfo(directoryPath);
                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                }
                return dirInfo.Exists;
            }
            catch (Exception ex)
            {
                // A failed create is logged and reported as false instead of being thrown.
                var trace = new CS3Trace();
                trace.Error(msg => ex.Message, path => directoryPath);
            }
            return false;
        }

        /// <summary>
        /// Take a string and fix it to be valid based on the following
        ///
        ///     invalid character   will get replaced with
        ///     --------------------------------------------------
        ///     :                 -   (not allowed)
        ///     .                 -   (seen multiple .xls.* become an issue)
        ///     space             _   (do not want any spaces)
        ///     /                 -
        ///     other invalid ch  _   (by default)
        /// </summary>
        /// <param name="fileName">string to make valid</param>
        /// <returns>a valid file name</returns>
        public static string EnsureValidFileName(string fileName)
        {
            if (fileName != null)
            {
                fileName = fileName.Replace(':', '-');
                // Dots are replaced too, so any extension in the input is lost: "report.v2.xls"
                // becomes "report-v2-xls".
                fileName = fileName.Replace('.', '-');
                fileName = fileName.Replace(' ', '_');
                fileName = fileName.Replace('/', '-');

                char invalidCh = '_';
                char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
                int pos = -1;

                while ((pos = fileName.IndexOfAny(invalidFileNameChars)) >= 0)
                {
                    // Each pass replaces every occurrence of the found character. The loop ends
                    // because '_' is itself a valid file name character.
                    fileName = fileName.Replace(fileName[pos], invalidCh);
                }
            }
            return fileName;
        }

        public static string GetLastAmdDirectory()
        {
            // The stored value may be null, empty or a folder that is gone. DirectoryInfo throws
            // for the first two, and all three end in an empty string.
            string value = Properties.Settings.Default.LastAmdDirectory;

            try
            {
                var dirInfo = new DirectoryInfo(value);

                if (dirInfo.Exists)
                {
                    return dirInfo.FullName;
                }
            }
            catch (Exception)
            {
            }

            return string.Empty;
        }

        public static void SetLastAmdDirectory(string value)
        {
            Properties.Settings.Default.LastAmdDirectory = value;
            Properties.Settings.Default.SaveEx();
        }

        public static string GetVersionInfo()
        {
            if (_versionInfo != null)
            {
                return _versionInfo;
            }

            var versionInfo = GetFileVersionInfo();

            if (versionInfo != null)
            {
                _versionInfo = string.Format("{0}.{1}", versionInfo.FileMajorPart, versionInfo.FileMinorPart);
            }
            else
            {
                _versionInfo = "?";
            }

            return _versionInfo;
        }

        public static string GetCompleteVersionInfo()
        {
            var versionInfo = GetFileVersionInfo();

            if (versionInfo != null)
            {
                return versionInfo.FileVersion;
            }

            return "?";
        }

        private static FileVersionInfo GetFileVersionInfo()
        {
            // The executing assembly is the one holding FileHelper, the same file GetInstallPath
            // uses.
            var assembly = Assembly.GetExecutingAssembly();

            if (assembly != null)
            {
                string location = assembly.Location;

                try
                {
                    var version = FileVersionInfo.GetVersionInfo(location);
                    return version;
                }
                catch (FileNotFoundException)
                {
                }
            }

            // Reached when the file cannot be found; both version getters then return "?".
            return null;
        }
    }
}
