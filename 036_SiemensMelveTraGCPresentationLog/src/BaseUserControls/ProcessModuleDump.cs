using System.Diagnostics;
using System.IO;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    public static class ProcessModuleDump
    {
        /// <summary>
        /// Writes the modules loaded into this process as CSV: one line per module with its name,
        /// file, versions, base address and size.
        /// </summary>
        public static void DumpToStream(StreamWriter writer)
        {
            writer.WriteLine("Module;FileName;FileVersion;ProductVersion;BaseAddress;Size");
            using (Process process = Process.GetCurrentProcess())
            {
                foreach (ProcessModule module in process.Modules)
                {
                    FileVersionInfo version = module.FileVersionInfo;
                    writer.WriteLine("{0};{1};{2};{3};0x{4:X};{5}",
                        module.ModuleName, module.FileName, version.FileVersion, version.ProductVersion,
                        module.BaseAddress.ToInt64(), module.ModuleMemorySize);
                }
            }
        }
    }
}
