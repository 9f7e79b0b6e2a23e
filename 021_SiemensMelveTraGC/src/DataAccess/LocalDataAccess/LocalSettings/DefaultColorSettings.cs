/*
 * Makes sure at least one chromatogram colour setting exists in the install directory. When none
 * is found, it writes three named ChromatogramColors instances with their default colours and
 * checks again. The result tells whether any setting could be read afterwards.
 */
using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.PresentationLogic.Chart;

namespace Siemens.MelveTra.GC.DataAccess.LocalDataAccess.LocalSettings
{
    public class DefaultColorSettings
    {
        // Determine if the color setting File are in the install directory. If not, written those one.
        public static bool CheckDefaultSettings()
        {
            if (!exists())
            {
                // StoreColorSettingList writes each setting to a file named after its Name and
                // then clears the cache, so the following reads load the new files from disk.
                writeDefaultSettings();
                ColorSettings<ChromatogramColors>.GetColorsSettingList();
                // Returns false when the files were written but none of them could be read back.
                return exists();
            }
            return true;
        }

        private static bool exists()
        {
            // The first call caches the list, so later calls do not rescan the folder until the
            // cache is cleared.
            List<ChromatogramColors> list = ColorSettings<ChromatogramColors>.GetColorsSettingList();
            if (list.Count > 0)
            {
                return true;
            }
            return false;
        }
        private static void writeDefaultSettings()
        {
            List<ChromatogramColors> colorsList = new List<ChromatogramColors>();
            
            ChromatogramColors light = new ChromatogramColors();
            light.Name = "LightChromatogramColors";
            colorsList.Add(light);

            ChromatogramColors dark = new ChromatogramColors();
            dark.Name = "DarkChromatogramColors";
            colorsList.Add(dark);

            ChromatogramColors storm = new ChromatogramColors();
            storm.Name = "BlvChromatogramColors";
            colorsList.Add(storm);

            ColorSettings<ChromatogramColors>.StoreColorSettingList(colorsList);
        }
    }
}
