/*
 * Checks how the bootstrapper's AddPlugins fills a module catalog from a Plugin folder under the
 * current working folder. The constructor gives each test a fresh temporary working folder.
 * Dispose restores the previous folder and deletes the temporary one, so the tests of this
 * collection must not run in parallel. A nested subclass reaches AddPlugins through a public
 * method.
 */
using System;
using System.IO;
using Microsoft.Practices.Composite.Modularity;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Xunit;

namespace Tests.BaseUserControls
{
    /// <summary>
    /// The tests change the working folder, which the bootstrapper reads its Plugin folder from.
    /// </summary>
    [CollectionDefinition("Working folder", DisableParallelization = true)]
    public class WorkingFolderCollection
    {
    }

    /// <summary>
    /// 036's Bootstrapper.AddPlugins as the main program's bootstrapper calls it: the modules of
    /// Plugin\GcPL.&lt;Name&gt;Module.dll join the catalog.
    /// </summary>
    [Collection("Working folder")]
    public class PluginLoadingTests : IDisposable
    {
        /// <summary>
        /// A unique folder name per test instance keeps one test's Plugin folder out of another
        /// test.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "gcp-plugins-" + Guid.NewGuid().ToString("N"));
        private readonly string _previousFolder = Environment.CurrentDirectory;

        public PluginLoadingTests()
        {
            Directory.CreateDirectory(_folder);
            // Set after the folder exists, so the bootstrapper's relative "Plugin" and the tests'
            // relative paths both resolve inside it.
            Environment.CurrentDirectory = _folder;
        }

        public void Dispose()
        {
            // The previous folder is restored first, then the temporary folder and everything
            // under it is removed.
            Environment.CurrentDirectory = _previousFolder;
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void ModuleOfThePluginFolderIsAddedToTheCatalog()
        {
            Directory.CreateDirectory("Plugin");
            File.WriteAllText(Path.Combine("Plugin", "GcPL.ProbeModule.dll"), string.Empty);
            // A file with another extension lies beside the dll, and the single module asserted
            // below shows that it is ignored.
            File.WriteAllText(Path.Combine("Plugin", "GcPL.ProbeModule.txt"), string.Empty);

            var catalog = new ModuleCatalog();
            new PluginBootstrapper().AddPluginsOf(catalog);

            ModuleInfo module = Assert.Single(catalog.Modules);
            Assert.Equal("ProbeModule", module.ModuleName);
            // Both names come from the file name: GcPL.ProbeModule.dll gives module ProbeModule,
            // whose type is in assembly GcPL.ProbeModule.
            Assert.Equal("Siemens.MelveTra.GC.PresentationLogic.ProbeModule.ProbeModule, GcPL.ProbeModule", module.ModuleType);
            // Ref is the file URI of the dll's full path under the temporary folder, not a path
            // relative to the working folder.
            Assert.Equal(new Uri(Path.Combine(_folder, "Plugin", "GcPL.ProbeModule.dll")).AbsoluteUri, module.Ref);
        }

        [Fact]
        public void WithoutPluginFolderNoModuleIsAdded()
        {
            // No Plugin folder is created here, so AddPlugins must leave the catalog empty without
            // throwing.
            var catalog = new ModuleCatalog();
            new PluginBootstrapper().AddPluginsOf(catalog);

            Assert.Empty(catalog.Modules);
        }

        private class PluginBootstrapper : Bootstrapper
        {
            public void AddPluginsOf(ModuleCatalog catalog)
            {
                AddPlugins(catalog);
            }
        }
    }
}
