/*
 * Exercises the upgrade assembly's internal classes through reflection only. T resolves a type by
 * name, F adds up fFileSelection names written as "a | b", and New, Call, Get and Set create
 * objects and reach members whether public or not. Passes replays the task loop over
 * Util.PrepareFileSteps to show the order in which component groups are sent. FolderManagerFor and
 * UpgradeDialog build a FolderManager or a view model by setting its fields directly. Each test
 * gets its own temporary folder, created in the constructor and deleted recursively in Dispose,
 * into which upgrade folders and version.cfg files are written.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.Upgrade;
using Tests.Stubs;
using Xunit;

namespace Tests.Upgrade
{
    /// <summary>
    /// The non-visual part of the upgrade procedures: the passes MainProc.UpgradeProcedure makes
    /// over the chosen components, the reset rule, the files a pass sends from the upgrade
    /// folder, the package's version.cfg and the names of a multiple backup. The classes are
    /// internal to 020 and are reached by reflection (Mono cannot read 020's assembly attributes,
    /// which a friend assembly would need).
    /// </summary>
    public class UpgradeTests : IDisposable
    {
        /// <summary>
        /// Every type that T looks up comes from this assembly.
        /// </summary>
        static readonly Assembly Upgrade = typeof(MainProc).Assembly;
        /// <summary>
        /// Public and non-public instance members together, so one flag set finds internal fields
        /// and methods as well as public ones.
        /// </summary>
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static Type T(string name)
        {
            // throwOnError is true, so a misspelled type name fails the test at once instead of
            // returning null.
            return Upgrade.GetType("Siemens.MelveTra.GC.Upgrade." + name, true);
        }

        static int F(string flags)
        {
            // Each name is trimmed and parsed, and the values are summed. A flag named twice would
            // therefore be counted twice.
            return flags.Split('|').Sum(f => (int)Enum.Parse(T("fFileSelection"), f.Trim()));
        }

        static object Sel(int value)
        {
            // Enum.ToObject turns the int back into the enum type that the reflected methods
            // expect as an argument.
            return Enum.ToObject(T("fFileSelection"), value);
        }

        static object Dev(string name)
        {
            return Enum.Parse(T("eDeviceType"), name);
        }

        static object New(string type, params object[] args)
        {
            // Binding flags and argument types together choose a matching constructor, public or
            // not.
            return Activator.CreateInstance(T(type), All, null, args, null);
        }

        static object Call(object target, string method, object[] args)
        {
            // GetMethod looks up by name alone, so a method with overloads would make the lookup
            // ambiguous.
            return target.GetType().GetMethod(method, All).Invoke(target, args);
        }

        static object Get(object target, string member)
        {
            var field = target.GetType().GetField(member, All);
            // Fields are tried first and then properties, so one helper reads private fields and
            // public properties alike.
            return field != null ? field.GetValue(target) : target.GetType().GetProperty(member, All).GetValue(target);
        }

        /// <summary>
        /// Each group is a component flag together with the file flags under it.
        /// </summary>
        static readonly int Db = F("fDbComponents | fDbBcl | fPolyCfg");
        static readonly int Os = F("fOSComponents | fSysBtld | fSysOS");
        static readonly int Sne = F("fSNEComponents | fSNEOS | fSNEApp");

        /// <summary>
        /// A unique folder per test instance, so runs never share files.
        /// </summary>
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
        static List<int> Passes(string device, int selection)
        {
            // Util is built with an address and null as its second argument.
            object util = New("Util", "127.0.0.1", null);
            var passes = new List<int>();
            object sel = Sel(selection);
            // The previous step starts empty.
            object last = Sel(0);
            // The loop stops once no selection is left. The cap of ten passes ends it if
            // PrepareFileSteps never clears the selection, so the test fails on the count instead
            // of hanging.
            while (Convert.ToInt32(sel) != 0 && passes.Count < 10)
            {
                // First call, with true: the method writes the step to send into args[2] and may
                // change the remaining selection in args[1]. Reflection copies ref and out values
                // back into the array, so both are read from it.
                var args = new[] { Dev(device), sel, last, true };
                Call(util, "PrepareFileSteps", args);
                sel = args[1];
                passes.Add(Convert.ToInt32(args[2]));
                // Second call, with false and the step just taken: this clears that step from the
                // selection, as the task does once the step is done.
                args = new[] { Dev(device), sel, args[2], false };
                Call(util, "PrepareFileSteps", args);
                sel = args[1];
                last = args[2];
            }
            return passes;
        }

        static bool Has(int selection, string group)
        {
            int flag = F(group);
            // Every bit of the group must be set, not just one of them.
            return (selection & flag) == flag;
        }

        [Fact]
        public void CacSibUpgradeSendsDatabaseThenSystemThenSne()
        {
            var passes = Passes("eMaxumCACSIB", Db | Os | Sne);

            // One pass per group, in the order database, system, SNE, and each pass carries only
            // its own group.
            Assert.Equal(3, passes.Count);
            Assert.True(Has(passes[0], "fDbComponents") && !Has(passes[0], "fOSComponents") && !Has(passes[0], "fSNEComponents"));
            Assert.True(Has(passes[1], "fOSComponents") && !Has(passes[1], "fDbComponents") && !Has(passes[1], "fSNEComponents"));
            Assert.True(Has(passes[2], "fSNEComponents") && !Has(passes[2], "fDbComponents") && !Has(passes[2], "fOSComponents"));
        }

        [Fact]
        public void CimFullUpgradeSendsCimSystemBeforeCimDatabase()
        {
            // For the CIM full analyzer the selection holds two groups, and the system group is
            // sent first.
            var passes = Passes("eMaxumCIMFull", F("fCIMDbComponents | fCIMDbBcl | fPolyCfg | fCIMOSComponents | fCIMSysBtld | fCIMSysOS"));

            Assert.Equal(2, passes.Count);
            Assert.True(Has(passes[0], "fCIMOSComponents") && !Has(passes[0], "fCIMDbComponents"));
            Assert.True(Has(passes[1], "fCIMDbComponents") && !Has(passes[1], "fCIMOSComponents"));
        }

        [Theory]
        [InlineData("eMaxumCompact", "fDbComponents", false)]
        [InlineData("eMaxumCompact", "fDbComponents | fOSComponents", true)]
        [InlineData("eMaxumCIMFull", "fCIMDbComponents", true)]
        [InlineData("eMaxumCIMFull", "fCIMOSComponents", false)]
        [InlineData("eMaxumCACSIB", "fDbComponents | fOSComponents", false)]
        [InlineData("eMaxumCACSIB", "fSNEComponents", true)]
        public void ResetFollowsTheTransferredComponents(string device, string selection, bool reset)
        {
            // The third argument starts as the opposite of the expected answer, so the test passes
            // only if SetReset writes it.
            var args = new object[] { Dev(device), Sel(F(selection)), !reset };
            Call(New("Util", "127.0.0.1", null), "SetReset", args);
            Assert.Equal(reset, args[2]);
        }

        string UpgradeFolder(params string[] files)
        {
            // Named like a version folder, the form FolderManager's folder lists hold.
            string folder = Path.Combine(dir, "Upgrade5.20");
            Directory.CreateDirectory(folder);
            foreach (string file in files)
            {
                // Each file contains its own name. Only whether the file exists matters to the
                // transfer.
                File.WriteAllText(Path.Combine(folder, file), file);
            }
            return folder;
        }

        /// <summary>
        /// The complete file set of a CAC/SIB package. The tests leave one out to see a refusal.
        /// </summary>
        static readonly string[] CacSibFiles = { "db.dat", "db.bcl", "polysh4_SIB.cfg", "cacsh4.bin", "Bootloader.s3", "Arbitrator.s3", "CAC_FPGA.s3", "bootload.qs", "app.qs" };

        static object FolderManagerFor(string folder)
        {
            object folderManager = New("FolderManager");
            // Both lists get exactly one entry, in the same order: the folder name and its full
            // path.
            T("FolderManager").GetField("AllUpgradeFolders").SetValue(folderManager, new List<string> { "Upgrade5.20" });
            T("FolderManager").GetField("AllUpgradePaths").SetValue(folderManager, new List<string> { folder });
            return folderManager;
        }

        static bool PrepareTransfer(object folderManager, int selection)
        {
            // Arguments: device, selection, 5.100 as the version upgraded from, 5.200 as the
            // target, and false.
            return (bool)Call(folderManager, "PrepareTransfer", new[] { Dev("eMaxumCACSIB"), Sel(selection), "5.100", "5.200", false });
        }

        static IEnumerable<string> FtpList(object folderManager, params string[] members)
        {
            // Each queued item is flattened to the named members joined by colons, for example
            // "db.bcl:db.bcl:FlashDisk" for FileName, RemoteFileName and RemotePath.
            return ((IEnumerable)Get(folderManager, "FtpList")).Cast<object>()
                .Select(item => string.Join(":", members.Select(m => (string)Get(item, m))));
        }

        [Fact]
        public void DatabasePassSendsScriptAndSibPolyFileUnderTheAnalyzersNames()
        {
            string folder = UpgradeFolder(CacSibFiles);
            object folderManager = FolderManagerFor(folder);

            // With only the database group selected, exactly two of the nine files are queued, and
            // db.dat is not one of them.
            Assert.True(PrepareTransfer(folderManager, Db));

            Assert.Equal(folder, Get(folderManager, "Upgradepath"));
            // The SIB poly file is sent under the remote name polysh4.cfg.
            Assert.Equal(new[] { "db.bcl:db.bcl:FlashDisk", "polysh4_SIB.cfg:polysh4.cfg:FlashDisk" },
                         FtpList(folderManager, "FileName", "RemoteFileName", "RemotePath"));
        }

        [Fact]
        public void A500TargetAfterANewerOneSendsThePlainPolyFileAgain()
        {
            // Both the SIB poly file and the plain polysh4.cfg are present, so which one is sent
            // depends on the target.
            string folder = UpgradeFolder(CacSibFiles.Concat(new[] { "polysh4.cfg" }).ToArray());
            object folderManager = FolderManagerFor(folder);
            // The first transfer, to 5.200, sends the SIB file. Reusing the same FolderManager
            // checks that the next call does not keep that choice.
            Assert.True(PrepareTransfer(folderManager, Db));

            Assert.True((bool)Call(folderManager, "PrepareTransfer", new[] { Dev("eMaxumCACSIB"), Sel(Db), "5.100", "5.000", false }));

            Assert.Contains("polysh4.cfg:polysh4.cfg:FlashDisk", FtpList(folderManager, "FileName", "RemoteFileName", "RemotePath"));
        }

        [Fact]
        public void TransferIsRefusedWhenAPackageFileIsMissing()
        {
            // One file of the set is missing, even though only the database group is selected.
            object folderManager = FolderManagerFor(UpgradeFolder(CacSibFiles.Where(f => f != "Arbitrator.s3").ToArray()));

            Assert.False(PrepareTransfer(folderManager, Db));
            // A refused transfer leaves nothing queued.
            Assert.Empty(FtpList(folderManager, "FileName"));
        }

        [Fact]
        public void ManualFolderOverridesTheVersionFolder()
        {
            string manual = Path.Combine(dir, "MyPackage");
            object folderManager = FolderManagerFor(UpgradeFolder());
            // The manual path is set through the property. The folder itself is never created
            // here.
            T("FolderManager").GetProperty("Upgradepathmanual").SetValue(folderManager, manual);

            // SetUpgradeFolder reports success and uses the manual path instead of the version
            // folder made by UpgradeFolder.
            Assert.True((bool)Call(folderManager, "SetUpgradeFolder", new object[] { "5.100", "5.200" }));
            Assert.Equal(manual, Get(folderManager, "Upgradepath"));
        }

        string Package(string folder, string schema)
        {
            string path = Path.Combine(dir, folder);
            Directory.CreateDirectory(path);
            // The smallest version.cfg these tests need: a DATABASE section with just a Schema
            // line.
            File.WriteAllLines(Path.Combine(path, "version.cfg"), new[] { "[DATABASE]", "Schema = " + schema, "" });
            return path;
        }

        /// <summary>
        /// The upgrade dialog's view model as its constructor leaves it for a CAC/SIB analyzer on
        /// 5.100 offered Upgrade5.00 and Upgrade5.20, with Upgrade5.20 preselected. The
        /// constructor itself needs WPF, which Mono lacks, so its fields are set directly.
        /// Uncompared, it is as the constructor leaves it when that package's version.cfg cannot
        /// be read: UpdateViewModel shows the error (WPF too) and returns before comparing.
        /// </summary>
        object UpgradeDialog(out object folderManager, bool compared = true)
        {
            folderManager = New("FolderManager");
            T("FolderManager").GetField("AllUpgradeFolders").SetValue(folderManager, new List<string> { "Upgrade5.00", "Upgrade5.20" });
            T("FolderManager").GetField("AllUpgradePaths").SetValue(folderManager, new List<string> { Package("Upgrade5.00", "5.000"), Package("Upgrade5.20", "5.200") });

            Type type = T("UpgradeDialogViewModel");
            // GetUninitializedObject runs no constructor, so every field stays at its default
            // until it is set below.
            object vm = FormatterServices.GetUninitializedObject(type);
            type.GetField("_foldermanager", All).SetValue(vm, folderManager);
            type.GetField("_databasemanager", All).SetValue(vm, New("DatabaseManager", "127.0.0.1"));
            type.GetField("_eDevType", All).SetValue(vm, Dev("eMaxumCACSIB"));
            type.GetField("_fromDbVersion", All).SetValue(vm, "5.100");
            // The preselected combo value and an empty browsed folder.
            type.GetField("_selectedValue", All).SetValue(vm, "Upgrade5.20");
            type.GetField("_singleSelectedValue", All).SetValue(vm, "");
            if (compared)
            {
                // UpdateViewModel reads the selected package's version.cfg, so VerInfoSchema
                // starts at 5.200.
                Call(vm, "UpdateViewModel", new object[0]);
            }
            return vm;
        }

        static void Set(object target, string property, object value)
        {
            target.GetType().GetProperty(property, All).SetValue(target, value);
        }

        [Fact]
        public void BrowsedPackageFolderReplacesTheComboSelection()
        {
            // The schema differs from both offered packages, so each switch shows up in
            // VerInfoSchema.
            string manual = Package("MyPackage", "5.100");
            object folderManager;
            object vm = UpgradeDialog(out folderManager);
            Assert.Equal("Upgrade5.20", Get(vm, "SelectedValue"));
            Assert.Equal("5.200", Get(folderManager, "VerInfoSchema"));

            // Browsing clears the combo selection and makes the browsed folder the upgrade path.
            Set(vm, "SingleSelectedValue", manual);
            Assert.Null(Get(vm, "SelectedValue"));
            Assert.Equal(manual, Get(vm, "_upgradePath"));
            Assert.Equal("5.100", Get(folderManager, "VerInfoSchema"));

            // Back to the combo box, then the same folder once more.
            Set(vm, "SelectedValue", "Upgrade5.00");
            Assert.Equal("5.000", Get(folderManager, "VerInfoSchema"));
            // The same folder browsed again must replace the combo choice a second time.
            Set(vm, "SingleSelectedValue", manual);
            Assert.Null(Get(vm, "SelectedValue"));
            Assert.Equal(manual, Get(vm, "_upgradePath"));
            Assert.Equal("5.100", Get(folderManager, "VerInfoSchema"));
        }

        [Fact]
        public void EmptyComboSelectionKeepsTheBrowsedFolder()
        {
            string manual = Package("MyPackage", "5.100");
            object folderManager;
            object vm = UpgradeDialog(out folderManager);
            Set(vm, "SingleSelectedValue", manual);

            // An empty combo value does not count as a choice, so the browsed folder stays in
            // force.
            Set(vm, "SelectedValue", "");
            Assert.Equal(manual, Get(vm, "_upgradePath"));
            Assert.Equal("5.100", Get(folderManager, "VerInfoSchema"));
        }

        [Fact]
        public void ComponentsCanBeUncheckedWhileThePackageIsUnreadable()
        {
            object folderManager;
            object vm = UpgradeDialog(out folderManager, false);

            // Each box is set and then cleared. With no comparison made, clearing must still take
            // effect.
            foreach (string box in new[] { "CBIsCheckedDbBcl", "CBIsCheckedSamApp", "CBIsCheckedSysBtldAndSysOS", "CBIsCheckedSNEOS", "CBIsCheckedSNEApp" })
            {
                Set(vm, box, true);
                Set(vm, box, false);
                Assert.False((bool)Get(vm, box));
            }
        }

        [Fact]
        public void PackageVersionsAreReadFromVersionCfg()
        {
            string folder = UpgradeFolder();
            // Sections in brackets, a comment line starting with a semicolon, and key = value
            // lines with spaces around the equals sign.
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
            object folderManager = FolderManagerFor(folder);

            Call(folderManager, "ReadCfgVersions", new object[] { folder });

            Assert.Equal("5.200", Get(folderManager, "VerInfoSchema"));
            Assert.Equal("5.200-12", Get(folderManager, "VerInfoScript"));
            Assert.Equal("2.a5", Get(folderManager, "VerInfoSNEOS"));
            Assert.Equal("7.1", Get(folderManager, "VerInfoSNEApp"));
            Assert.Equal("5.20.3", Get(folderManager, "VerInfoCacSh4OS"));
            Assert.Equal("5.20.1", Get(folderManager, "VerInfoCacSh4Btld"));
            // A key that the file lacks reads as this fixed text rather than null or empty.
            Assert.Equal("No Version-Info available", Get(folderManager, "VerInfoSysconOS"));
        }

        [Fact]
        public void PackageWithoutVersionCfgIsRejected()
        {
            string folder = UpgradeFolder();
            // Invoke wraps the thrown exception in TargetInvocationException, and the inner
            // message names the missing file.
            var e = Assert.Throws<TargetInvocationException>(() => Call(FolderManagerFor(folder), "ReadCfgVersions", new object[] { folder }));
            Assert.Contains("version.cfg", e.InnerException.Message);
        }

        static bool ConnectToLocalDatabase(int port, ref string version)
        {
            // Direct path only: the broker path needs the Windows-only pb.exe.
            var args = new object[] { "localhost", port, false, version };
            // version is passed by ref, so the value written back is copied out of args[3].
            bool connected = (bool)Call(New("DatabaseManager", "127.0.0.1"), "ConnectToLocalDatabase", args);
            version = (string)args[3];
            return connected;
        }

        [Fact]
        public void BackupFileIsOpenedOnlyWhenItsLocalDatabaseAcceptsTheConnection()
        {
            using (var standIn = new RtrdbStandIn())
            {
                string version = "";
                // A reachable local database returns its version, 5.200.
                Assert.True(ConnectToLocalDatabase(standIn.Port, ref version));
                Assert.Equal("5.200", version);
            }

            // A free port on which nothing listens.
            int closed = RtrdbStandIn.FreePort();

            // Nothing listens on that port; the connect gives up after the configured time.
            int timeout = DbAccessSettings.DbConnectionTimeOutS;
            // Shortened so the failing connect ends quickly. The setting is static, so finally
            // restores it for the other tests.
            DbAccessSettings.DbConnectionTimeOutS = 2;
            try
            {
                string stale = "";
                Assert.False(ConnectToLocalDatabase(closed, ref stale));
                // A failed connect leaves the version as it was passed in.
                Assert.Equal("", stale);
            }
            finally
            {
                DbAccessSettings.DbConnectionTimeOutS = timeout;
            }
        }

        /// <summary>One poll of the SNE update: whether it reports every unit ready.</summary>
        static bool SneReady(object db)
        {
            // args[0] receives the ready flag. WorkerReportsProgress is true because
            // ReportProgress throws on a worker that does not allow it.
            var args = new object[] { false, new ProgressDialogViewModel(), new BackgroundWorker { WorkerReportsProgress = true } };
            // The return value is whether the poll itself succeeded, which is separate from
            // readiness.
            Assert.True((bool)Call(db, "SneUpdate", args));
            return (bool)args[0];
        }

        [Fact]
        public void SneUpdateIsReadyOnlyOnceEveryUnitHasFinished()
        {
            using (var standIn = new RtrdbStandIn())
            using (var db = (IDisposable)New("DatabaseManager", "127.0.0.1"))
            {
                // Unit 1 (seed) has finished; unit 2 is still programming its flash.
                standIn.Execute("INSERT INTO sne_ctrl (id, sne_name, sne_type, status, load_option, load_status) VALUES (2, 'SNE 2', 2, 0, 5, 40)");
                // The RtrdbStandIn connection is put straight into the private field, so the
                // manager polls this database without connecting on its own.
                T("DatabaseManager").GetField("_connection", All).SetValue(db, standIn.Connect());
                // The table must be found before polling starts.
                Assert.True((bool)Call(db, "CheckSneTable", new object[0]));

                Assert.False(SneReady(db));
                // A second poll is still not ready, so repeated polling alone never reports ready
                // while unit 2 is unfinished.
                Assert.False(SneReady(db));

                // Unit 2 now shows finished values, so the next poll must report ready.
                standIn.Execute("UPDATE sne_ctrl SET load_option = 0, load_status = 100 WHERE id = 2");
                Assert.True(SneReady(db));
            }
        }

        [Fact]
        public void MultipleBackupNamesTheFileAfterTheAnalyzerOrItsAddress()
        {
            object util = New("Util", "10.0.0.7", null);
            // The date prefix in the format the backup name uses, year_month_day followed by an
            // underscore.
            string stamp = DateTime.Now.ToString("yyyy_MM_dd_");

            var named = new object[] { "", "C:\\Backups", "GC North/1", "10.0.0.7" };
            // The first argument is a ref output for the full path. The others are the folder, the
            // analyzer name and the address.
            Call(util, "CreateBackupName", named);
            var unnamed = new object[] { "", "C:\\Backups", "", "10.0.0.7" };
            Call(util, "CreateBackupName", unnamed);

            Assert.StartsWith("C:\\Backups\\" + stamp, (string)named[0]);
            // The slash in the analyzer name becomes an underscore.
            Assert.EndsWith("_GC North_1.amd", (string)named[0]);
            Assert.StartsWith("C:\\Backups\\" + stamp, (string)unnamed[0]);
            // With an empty name the address is used instead, its dots turned into underscores.
            Assert.EndsWith("_10_0_0_7.amd", (string)unnamed[0]);
        }
    }
}
