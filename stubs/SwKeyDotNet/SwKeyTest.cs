// Stand-in for the software licence key library, which can not be had here: the licence checks
// the program makes. Every check is refused (SwKeyPassed is false, every key is invalid, nothing is
// stored), so the program runs in its demo mode: analyzers on this machine only, SimDis unlicensed.
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;

namespace Siemens.MelveTra.Common.SwKeyDotNet
{
    public static class SwKeyTest
    {
        /// <summary>The value the key store is opened with.</summary>
        public const int Magic = 0;

        public enum LicenseTestResults
        {
            Ok,
            Invalid,
        }

        /// <summary>False: no licence passed the check.</summary>
        public static bool SwKeyPassed
        {
            get { return false; }
        }

        public static bool HasValidLicense()
        {
            return false;
        }

        /// <summary>What the licence dialogs show: no licence, no licensee, no serial number.</summary>
        public static LicenseDialogData GetCurrentState()
        {
            return new LicenseDialogData
            {
                ShowDetails = false,
                StateInfo = "No valid licence (demo mode: analyzers on this machine only)",
                Licensee = string.Empty,
                SerialNumber = string.Empty,
            };
        }

        /// <summary>Tests a key: always invalid. The serial number is empty, so the caller shows its own
        /// invalid-key message.</summary>
        public static LicenseTestResults TestLicenseKey(string key, out string serialNumber)
        {
            serialNumber = string.Empty;
            return LicenseTestResults.Invalid;
        }

        /// <summary>Stores a key: refused, nothing is stored.</summary>
        public static IEnumerable<string> UpdateLicenseKey(string key)
        {
            return new[] { "Key is invalid; the licence was not changed." };
        }

        /// <summary>Checks the licence when the main window opens and tells the user it runs in demo mode.</summary>
        public static void TestForValidLicence(Window owner)
        {
            if (!HasValidLicense())
            {
                MessageBox.Show(owner, GetCurrentState().StateInfo, owner == null ? string.Empty : owner.Title, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        /// <summary>Opens the licence dialog in the elevated configuration program beside this one.</summary>
        public static void ShowElevatedLicenseDialog()
        {
            var info = new ProcessStartInfo(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "GcPL.ElevatedConfig.exe"))
            {
                UseShellExecute = true,
                Verb = "runas",
            };
            try
            {
                Process.Start(info);
            }
            catch (Win32Exception)
            {
                // The user declined the elevation or the program is not installed.
            }
        }
    }

    /// <summary>The licence state as the licence dialogs show it.</summary>
    public class LicenseDialogData
    {
        public bool ShowDetails { get; set; }

        public string StateInfo { get; set; }

        public string Licensee { get; set; }

        public string SerialNumber { get; set; }
    }
}
