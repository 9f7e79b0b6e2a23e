using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Siemens.MelveTra.GC.Upgrade;
using Xunit;

namespace Tests.Upgrade
{
    /// <summary>
    /// The non-visual part of the upgrade procedures: the passes MainProc.UpgradeProcedure makes
    /// over the chosen components, the reset rule, the files a pass sends from the upgrade
    /// folder, the package's version.cfg and the names of a multiple backup.
    /// </summary>
    public class UpgradeTests : IDisposable
    {
        const fFileSelection Db = fFileSelection.fDbComponents | fFileSelection.fDbBcl | fFileSelection.fPolyCfg;
        const fFileSelection Os = fFileSelection.fOSComponents | fFileSelection.fSysBtld | fFileSelection.fSysOS;
        const fFileSelection Sne = fFileSelection.fSNEComponents | fFileSelection.fSNEOS | fFileSelection.fSNEApp;

        readonly string dir = Path.Combine(Path.GetTempPath(), "upgrade-test-" + Guid.NewGuid().ToString("N"));

        public UpgradeTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// The upgrade task's loop: each pass takes the next step, then clears it.
        /// </summary>
        static List<fFileSelection> Passes(eDeviceType device, fFileSelection selection)
        {
            var util = new Util("127.0.0.1", null);
            var passes = new List<fFileSelection>();
            var last = fFileSelection.fNoFileSelection;
            while (selection != fFileSelection.fNoFileSelection && passes.Count < 10)
            {
                util.PrepareFileSteps(device, ref selection, ref last);
                passes.Add(last);
                util.PrepareFileSteps(device, ref selection, ref last, false);
            }
            return passes;
        }

        static bool Has(fFileSelection selection, fFileSelection group)
        {
            return (selection & group) == group;
        }

        [Fact]
        public void CacSibUpgradeSendsDatabaseThenSystemThenSne()
        {
            var passes = Passes(eDeviceType.eMaxumCACSIB, Db | Os | Sne);

            Assert.Equal(3, passes.Count);
            Assert.True(Has(passes[0], fFileSelection.fDbComponents) && !Has(passes[0], fFileSelection.fOSComponents) && !Has(passes[0], fFileSelection.fSNEComponents));
            Assert.True(Has(passes[1], fFileSelection.fOSComponents) && !Has(passes[1], fFileSelection.fDbComponents) && !Has(passes[1], fFileSelection.fSNEComponents));
            Assert.True(Has(passes[2], fFileSelection.fSNEComponents) && !Has(passes[2], fFileSelection.fDbComponents) && !Has(passes[2], fFileSelection.fOSComponents));
        }

        [Fact]
        public void CimFullUpgradeSendsCimSystemBeforeCimDatabase()
        {
            var cimDb = fFileSelection.fCIMDbComponents | fFileSelection.fCIMDbBcl | fFileSelection.fPolyCfg;
            var cimOs = fFileSelection.fCIMOSComponents | fFileSelection.fCIMSysBtld | fFileSelection.fCIMSysOS;

            var passes = Passes(eDeviceType.eMaxumCIMFull, cimDb | cimOs);

            Assert.Equal(2, passes.Count);
            Assert.True(Has(passes[0], fFileSelection.fCIMOSComponents) && !Has(passes[0], fFileSelection.fCIMDbComponents));
            Assert.True(Has(passes[1], fFileSelection.fCIMDbComponents) && !Has(passes[1], fFileSelection.fCIMOSComponents));
        }

        [Theory]
        [InlineData((int)eDeviceType.eMaxumCompact, (int)(Db), false)]
        [InlineData((int)eDeviceType.eMaxumCompact, (int)(Db | Os), true)]
        [InlineData((int)eDeviceType.eMaxumCIMFull, (int)(fFileSelection.fCIMDbComponents), true)]
        [InlineData((int)eDeviceType.eMaxumCIMFull, (int)(fFileSelection.fCIMOSComponents), false)]
        [InlineData((int)eDeviceType.eMaxumCACSIB, (int)(Db | Os), false)]
        [InlineData((int)eDeviceType.eMaxumCACSIB, (int)(Sne), true)]
        public void ResetFollowsTheTransferredComponents(int device, int selection, bool reset)
        {
            bool doReset = !reset;
            new Util("127.0.0.1", null).SetReset((eDeviceType)device, (fFileSelection)selection, ref doReset);
            Assert.Equal(reset, doReset);
        }

        string UpgradeFolder(params string[] files)
        {
            string folder = Path.Combine(dir, "Upgrade5.20");
            Directory.CreateDirectory(folder);
            foreach (string file in files)
            {
                File.WriteAllText(Path.Combine(folder, file), file);
            }
            return folder;
        }

        static readonly string[] CacSibFiles = { "db.dat", "db.bcl", "polysh4_SIB.cfg", "cacsh4.bin", "Bootloader.s3", "Arbitrator.s3", "CAC_FPGA.s3", "bootload.qs", "app.qs" };

        FolderManager FolderManagerFor(string folder)
        {
            var folderManager = new FolderManager();
            folderManager.AllUpgradeFolders = new List<string> { "Upgrade5.20" };
            folderManager.AllUpgradePaths = new List<string> { folder };
            return folderManager;
        }

        [Fact]
        public void DatabasePassSendsScriptAndSibPolyFileUnderTheAnalyzersNames()
        {
            string folder = UpgradeFolder(CacSibFiles);
            var folderManager = FolderManagerFor(folder);

            Assert.True(folderManager.PrepareTransfer(eDeviceType.eMaxumCACSIB, Db, "5.100", "5.200"));

            Assert.Equal(folder, folderManager.Upgradepath);
            Assert.Equal(new[] { "db.bcl:db.bcl:FlashDisk", "polysh4_SIB.cfg:polysh4.cfg:FlashDisk" },
                         folderManager.FtpList.Select(f => f.FileName + ":" + f.RemoteFileName + ":" + f.RemotePath));
        }

        [Fact]
        public void SnePassSendsOnlyTheChosenSneFiles()
        {
            var folderManager = FolderManagerFor(UpgradeFolder(CacSibFiles));

            Assert.True(folderManager.PrepareTransfer(eDeviceType.eMaxumCACSIB, fFileSelection.fSNEComponents | fFileSelection.fSNEOS, "5.100", "5.200"));

            Assert.Equal(new[] { "bootload.qs:FlashDisk/TFTP" }, folderManager.FtpList.Select(f => f.RemoteFileName + ":" + f.RemotePath));
        }

        [Fact]
        public void TransferIsRefusedWhenAPackageFileIsMissing()
        {
            var folderManager = FolderManagerFor(UpgradeFolder(CacSibFiles.Where(f => f != "Arbitrator.s3").ToArray()));

            Assert.False(folderManager.PrepareTransfer(eDeviceType.eMaxumCACSIB, Db, "5.100", "5.200"));
            Assert.Empty(folderManager.FtpList);
        }

        [Fact]
        public void ManualFolderOverridesTheVersionFolder()
        {
            string manual = Path.Combine(dir, "MyPackage");
            var folderManager = FolderManagerFor(UpgradeFolder());
            folderManager.Upgradepathmanual = manual;

            Assert.True(folderManager.SetUpgradeFolder("5.100", "5.200"));
            Assert.Equal(manual, folderManager.Upgradepath);
        }

        [Fact]
        public void PackageVersionsAreReadFromVersionCfg()
        {
            string folder = UpgradeFolder();
            File.WriteAllLines(Path.Combine(folder, "version.cfg"), new[]
            {
                "[DATABASE]",
                "; comment",
                "Label = 5.20",
                "Schema = 5.200",
                "Script = 5.200-12",
                "",
                "[SNE]",
                "OS = 2.a5",
                "App = 7.1",
                "",
                "[SYSTEM]",
                "CacSh4OS = 5.20.3",
                "CacSh4Btld = 5.20.1",
                "",
            });
            var folderManager = FolderManagerFor(folder);

            folderManager.ReadCfgVersions(folder);

            Assert.Equal("5.200", folderManager.VerInfoSchema);
            Assert.Equal("5.200-12", folderManager.VerInfoScript);
            Assert.Equal("2.a5", folderManager.VerInfoSNEOS);
            Assert.Equal("7.1", folderManager.VerInfoSNEApp);
            Assert.Equal("5.20.3", folderManager.VerInfoCacSh4OS);
            Assert.Equal("5.20.1", folderManager.VerInfoCacSh4Btld);
            Assert.Equal("No Version-Info available", folderManager.VerInfoSysconOS);
        }

        [Fact]
        public void PackageWithoutVersionCfgIsRejected()
        {
            string folder = UpgradeFolder();
            Assert.ThrowsAny<Exception>(() => FolderManagerFor(folder).ReadCfgVersions(folder));
        }

        [Fact]
        public void MultipleBackupNamesTheFileAfterTheAnalyzerOrItsAddress()
        {
            var util = new Util("10.0.0.7", null);
            string stamp = DateTime.Now.ToString("yyyy_MM_dd_");

            string named = "";
            util.CreateBackupName(ref named, "C:\\Backups", "GC North/1", "10.0.0.7");
            string unnamed = "";
            util.CreateBackupName(ref unnamed, "C:\\Backups", "", "10.0.0.7");

            Assert.StartsWith("C:\\Backups\\" + stamp, named);
            Assert.EndsWith("_GC North_1.amd", named);
            Assert.StartsWith("C:\\Backups\\" + stamp, unnamed);
            Assert.EndsWith("_10_0_0_7.amd", unnamed);
        }
    }
}
