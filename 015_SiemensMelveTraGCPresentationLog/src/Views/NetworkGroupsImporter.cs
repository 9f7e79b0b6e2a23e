namespace Siemens.MelveTra.GC.PresentationLogic.Views
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Microsoft.Win32;
    using Siemens.MelveTra.GC.CommonUtilities;
    using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;

    /// <summary>
    /// Imports analyzer groups into the network window from a group file: a line "[name]"
    /// starts a group, each following line holds the address of one of its analyzers; empty
    /// lines and lines starting with ';' are skipped, and so are addresses that do not parse.
    /// Each group becomes a new tab, and its analyzers are added to the analyzer list.
    /// </summary>
    public class NetworkGroupsImporter
    {
        private readonly NetworkVM _vm;

        public NetworkGroupsImporter(NetworkVM vm)
        {
            _vm = vm;
        }

        public void DoImport()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = MessageBuilder.BuildMessage("steMenu_Tools_ImportGroupsFromSM", "Import groups");
            dialog.Filter = "Group files (*.ini;*.txt)|*.ini;*.txt|All files (*.*)|*.*";
            dialog.CheckFileExists = true;

            string installPath;
            string message;
            if (new SystemManagerInstallation().GetInstallPath(out installPath, out message) && Directory.Exists(installPath))
            {
                dialog.InitialDirectory = installPath;
            }

            if (dialog.ShowDialog() != true)
            {
                return;
            }

            ApplicationContext context = ApplicationContext.Instance;
            foreach (KeyValuePair<string, List<AdhAwareAddress>> group in ReadGroups(File.ReadAllLines(dialog.FileName)))
            {
                if (context != null)
                {
                    foreach (AdhAwareAddress address in group.Value)
                    {
                        context.AddAnalyzerInfo(address);
                    }
                }
                NetworkGroupVM groupVm = _vm.AddCustomNetworkGroup(group.Key);
                groupVm.Filter = group.Value;
            }
        }

        /// <summary>
        /// The groups of a group file in file order; addresses before the first group header
        /// belong to no group and are skipped.
        /// </summary>
        public static List<KeyValuePair<string, List<AdhAwareAddress>>> ReadGroups(IEnumerable<string> lines)
        {
            var groups = new List<KeyValuePair<string, List<AdhAwareAddress>>>();
            List<AdhAwareAddress> current = null;
            foreach (string rawLine in lines)
            {
                string line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith(";"))
                {
                    continue;
                }
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = new List<AdhAwareAddress>();
                    groups.Add(new KeyValuePair<string, List<AdhAwareAddress>>(line.Substring(1, line.Length - 2).Trim(), current));
                    continue;
                }
                AdhAwareAddress address;
                if (current != null && AdhAwareAddress.TryParse(line, out address) && !current.Contains(address))
                {
                    current.Add(address);
                }
            }
            return groups;
        }
    }
}
