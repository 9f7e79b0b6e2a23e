/*
 * Finds the installed version of a separately installed system manager product. The install folder
 * comes from a registry value under the local machine hive. Among its subfolders named
 * Upgrade<major>.<minor>, the highest numbered one is chosen, and its Version.cfg is read for the
 * LABEL key of the DATABASE section. VersionInfo parses that label into major, minor and revision.
 * A failed step yields an invalid VersionInfo carrying a message, and the result is computed once
 * per instance, on first access of Version.
 */
using System;
using System.Linq;
using System.IO;
using Microsoft.Win32;
using System.Globalization;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    public class SystemManagerInstallation
    {
        VersionInfo _version = null;
        /// <summary>
        /// Cached after the first read, so installs or upgrades made later are not seen by this
        /// instance.
        /// </summary>
        public VersionInfo Version
        {
            get
            {
                if (_version == null)
                {
                    _version = GetVersionInfo();
                }
                return _version;
            }
        }

        private VersionInfo GetVersionInfo()
        {
            string path;
            string errorMessage;
            
            // Each failed step maps to an invalid result. A registry or folder problem keeps its
            // own message, while a missing upgrade folder or an empty version label gives a
            // generic one.
            if (GetInstallPath(out path, out errorMessage))
            {
                DirectoryInfo folder = FindHighestUpgradeFolder(path);

                if (folder != null && folder.Exists)
                {
                    string version = ReadVersionCfg(folder);
                    if (!string.IsNullOrWhiteSpace(version))
                    {
                        return new VersionInfo(version);
                    }
                    else
                    {
                        return VersionInfo.BuildInvalid("Couldn't determine version. ");
                    }
                }
                else
                {
                    return VersionInfo.BuildInvalid("Couldn't determine version.");
                }
            }
            else
            {
                return VersionInfo.BuildInvalid(errorMessage);
            }
        }

        /// <summary>
        /// Returns false with a message when the registry key is absent or the folder it names does
        /// not exist. On success, path holds the folder's full path and errorMessage stays empty.
        /// </summary>
        public bool GetInstallPath(out string path, out string errorMessage)
        {
            path = string.Empty;
            errorMessage = string.Empty;

            string PGMdir = string.Empty;

            RegistryKey root = Registry.LocalMachine;
            root = root.OpenSubKey("SOFTWARE\\AAISystemManager");

            if (root != null)
            {
                object value = root.GetValue("InstalledDir");
                if (value != null)
                {
                    PGMdir = (string)value;
                }
            }
            else
            {
                errorMessage = "Maxum System Manager not installed.";
                return false;
            }
            DirectoryInfo folder = new DirectoryInfo(PGMdir);

            if (!folder.Exists)
            {
                errorMessage = string.Format("Couldn't find System Manager installation folder. ({0})", PGMdir);
                return false;
            }

            path = folder.FullName;
            return true;
        }

        /// <summary>
        /// Only subfolders whose names start with "Upgrade", in any case, count. They are ordered
        /// by the number GetVersion derives, and the first one with the highest number is returned.
        /// With no such folder, or no subfolders at all, null comes back.
        /// </summary>
        private DirectoryInfo FindHighestUpgradeFolder(string installPath)
        {
            DirectoryInfo smi = new DirectoryInfo(installPath);
            if (smi.Exists)
            {
                DirectoryInfo[] subsfolders = smi.GetDirectories();
                if (subsfolders.Length == 0)
                {
                    return null;
                }
                var query = from p in subsfolders.Where(p => p.Name.StartsWith("Upgrade", true, CultureInfo.InvariantCulture))
                            select new { Name = p.Name, FullName = p.FullName, Version = GetVersion(p) };
                if (query.Count() > 0)
                {
                    var firstUpgradeFolder = query.OrderByDescending(p => p.Version).First();
                    return new DirectoryInfo(firstUpgradeFolder.FullName);
                }
            }
            return null;
        }

        /// <summary>
        /// "Upgrade3.12" becomes 3 * 1000 + 12 = 3012, which ranks above "Upgrade3.9" at 3009. A
        /// name without exactly two numeric parts scores 0, which ranks it lowest.
        /// </summary>
        private int GetVersion(DirectoryInfo p)
        {
            string v = p.Name;
            v = v.Substring("Upgrade".Length);
            var parts = v.Split(new char[] { '.' });
            int major;
            int minor;
            if( parts.Length==2
                && int.TryParse( parts[0], out major )
                && int.TryParse( parts[1], out minor ) ) {
	            return major * 1000 + minor;
	        }
            return 0;
        }

        /// <summary>
        /// Reads the file as INI-style text. Each line is trimmed and upper-cased, and a [name]
        /// line sets the current section. Lines starting with ';' are skipped, and each LABEL=value
        /// inside the DATABASE section overwrites the result, so the last one wins. A missing file
        /// or no such key gives an empty string.
        /// </summary>
        private string ReadVersionCfg(DirectoryInfo folder)
        {
            FileInfo cfg = new FileInfo(Path.Combine(folder.FullName, "Version.cfg"));
            if (!cfg.Exists)
            {
                return string.Empty;
            }
            string version = string.Empty;

            using (var reader = new StreamReader(cfg.FullName))
            {
                string line = reader.ReadLine();
                string lastSection = string.Empty;
                while (line != null)
                {
                    line = line.Trim().ToUpperInvariant();
                    if (line.StartsWith("[") && line.Contains("]"))
                    {
                        int index1 = line.IndexOf('[') + 1;
                        int index2 = line.IndexOf(']');
                        lastSection = line.Substring(index1, index2 - index1);
                    }
                    if (line.Contains("=") && !line.StartsWith(";"))
                    {
                        string key = line.Substring(0, line.IndexOf('=')).Trim();
                        string value = line.Substring(line.IndexOf('=') + 1).Trim();

                        if (key.Equals("LABEL") && lastSection.Equals("DATABASE"))
                        {
                            version = value;
                        }
                    }
                    line = reader.ReadLine();
                }
            }
            return version;
        }

        /// <summary>
        /// Parts that are absent or not numeric hold -1. A non-empty Message marks the instance
        /// invalid.
        /// </summary>
        public class VersionInfo
        {
            public int Major { get; private set; }
            public int Minor { get; private set; }
            public int Revision { get; private set; }
            public string Message { get; private set; }

            internal VersionInfo(string input)
            {
                Message = string.Empty;
                Major = -1;
                Minor = -1;
                Revision = -1;
                if (!string.IsNullOrWhiteSpace(input))
                {
                    // Case is ignored and the word "version" is removed before splitting on '.'
                    // and '-'. For example, "VERSION 5.2-1" becomes " 5.2-1", which splits into "
                    // 5", "2" and "1" and gives 5, 2 and 1 after trimming. Parts beyond the third
                    // are ignored.
                    input = input.ToLowerInvariant();
                    input = input.Replace("version", "");
                    string[] v = input.Split(seperators, StringSplitOptions.None);
                    if (v.Length == 1)
                    {
                        Major = ParseInt32OrDefault(v[0], -1);
                    }
                    else if (v.Length == 2)
                    {
                        Major = ParseInt32OrDefault(v[0], -1);
                        Minor = ParseInt32OrDefault(v[1], -1);
                    }
                    else if (v.Length > 1)
                    {
                        Major = ParseInt32OrDefault(v[0], -1);
                        Minor = ParseInt32OrDefault(v[1], -1);
                        Revision = ParseInt32OrDefault(v[2], -1);
                    }
                }
            }
            public VersionInfo(int major, int minor, int revision)
            {
                Message = string.Empty;
                Major = major;
                Minor = minor;
                Revision = revision;
            }

            /// <summary>
            /// Validity depends only on Message, so a version whose numbers all failed to parse
            /// still counts as valid.
            /// </summary>
            public bool IsValid
            {
                get
                {
                    if (string.IsNullOrEmpty(Message))
                    {
                        return true;
                    }
                    return false;
                }
            }

            /// <summary>
            /// The empty input leaves every number at -1; only the message marks the result
            /// invalid.
            /// </summary>
            public static VersionInfo BuildInvalid(string msg)
            {
                return new VersionInfo("") { Message = msg };
            }

            private int ParseInt32OrDefault(string p, int def = -1)
            {
                p = p.Trim();
                int result;
                if (int.TryParse(p, out result))
                {
                    return result;
                }
                return def;
            }

            /// <summary>
            /// A missing revision is left out, and other missing parts show as "?", so major 5 with
            /// no minor gives "5.?".
            /// </summary>
            public override string ToString()
            {
                if (IsValid)
                {
                    if (Revision == -1)
                    {
                        return string.Format("{0}.{1}", ElementToString(Major), ElementToString(Minor));
                    }
                    else
                    {
                        return string.Format("{0}.{1}.{2}", ElementToString(Major), ElementToString(Minor), ElementToString(Revision));
                    }
                }
                else
                {
                    return Message;
                }
            }

            private string ElementToString(int value)
            {
                if (value < 0)
                {
                    return "?";
                }
                else
                {
                    return value.ToString();
                }
            }

            /// <summary>
            /// Compares part by part from major down, and an unknown part compared with 0 counts as
            /// equal. For example, 5.2 with no revision is at least 5.2.0 but not at least 5.2.1.
            /// </summary>
            public bool IsGreaterOrEqual(int compareMajor, int compareMinor, int compareRevision)
            {
                if (Major > compareMajor)
                {
                    return true;
                }
                if (Major < compareMajor)
                {
                    return false;
                }
                if (Minor == -1 && compareMinor == 0)
                {
                    return true;
                }
                if (Minor > compareMinor)
                {
                    return true;
                }
                if (Minor < compareMinor)
                {
                    return false;
                }
                if (Revision == -1 && compareRevision == 0)
                {
                    return true;
                }
                if (Revision >= compareRevision)
                {
                    return true;
                }

                return false;
            }

            public bool IsGreaterOrEqual(VersionInfo other)
            {
                return IsGreaterOrEqual(other.Major, other.Minor, other.Revision);
            }

            /// <summary>
            /// Shared by every instance and used only by the string constructor.
            /// </summary>
            static string[] seperators = new string[] { ".", "-" };
        }
    }
}
