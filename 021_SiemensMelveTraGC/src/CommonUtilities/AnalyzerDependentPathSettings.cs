/*
 * Keeps one folder per analyzer as key=path entries in a single application setting string, parsed
 * once when the shared instance is built. The constructor resolves an IAnalyzerNameProvider from
 * the Unity container and loads the setting through FromString into a PathDictionary.
 * GetAnalyzerFolder looks up the current analyzer name in that dictionary, and SetAnalyzerFolder
 * changes it in memory and writes every entry back through Save. All callers go through Instance
 * and share the same dictionary, so a folder set once is seen by later lookups without rereading
 * the setting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using Unity;


namespace Siemens.MelveTra.GC.CommonUtilities
{
    /// <summary>
    /// Index is the entry's position. Save does not write it, so FromString rebuilds it from entry
    /// order on every load.
    /// </summary>
    internal class PathDictionaryItem
    {
        public string Path
        {
            get;
            set;
        }

        public int Index
        {
            get;
            set;
        }
    }

    internal class PathDictionary : Dictionary<string, PathDictionaryItem>
    {
        /// <summary>
        /// Returns 0 when empty, so the first item SetAnalyzerFolder adds gets Index 1. With
        /// indices 0 and 3 stored it returns 3, and the next item gets 4.
        /// </summary>
        public int MaxIndex
        {
            get
            {
                if (Count == 0)
                {
                    return 0;
                }
                return this.Max(p => p.Value.Index);
            }
        }
    }

    /// <summary>
    /// Klasse, welche entscheidet, welcher Pfad abhängig vom Analysator verwendet werden soll
    /// </summary>
    public class AnalyzerDependentPathSettings
    {
        /// <summary>
        /// The static initializer creates the instance eagerly, so the container lookup and
        /// settings read in the constructor run once per application domain.
        /// </summary>
        private static AnalyzerDependentPathSettings _instance = new AnalyzerDependentPathSettings();

        public static AnalyzerDependentPathSettings Instance
        {
            get
            {
                return AnalyzerDependentPathSettings._instance;
            }
        }

        private IAnalyzerNameProvider nameProvider;

        private AnalyzerDependentPathSettings()
        {
            // A failed resolution is swallowed and nameProvider stays null, but the dictionary
            // below is still loaded.
            try
            {
                nameProvider = Siemens.MelveTra.GC.CommonUtilities.UnityProvider.Container.Resolve<IAnalyzerNameProvider>();
            }
            catch (Exception)
            {
            }

            _dictionary = FromString(Siemens.MelveTra.GC.CommonUtilities.Properties.Settings.Default.AnalyzerDependentPathSetting);
        }

        private PathDictionary _dictionary;

        /// <summary>
        /// Splits on ';' and then on '='. A piece that does not give exactly two parts is skipped
        /// and uses no index, for example the empty piece after a trailing ';' or a path containing
        /// '='. Example: "A=p1;B=p2;" gives A with Index 0 and B with Index 1. A key that appears
        /// twice makes Add throw.
        /// </summary>
        private PathDictionary FromString(string p)
        {
            var pathDict = new PathDictionary();
            int i = 0;

            var splitted = p.Split(';');

            foreach (string pathAndIndex in splitted)
            {
                var pathsplit = pathAndIndex.Split('=');
                if (pathsplit.Length != 2)
                {
                    continue;
                }

                pathDict.Add(pathsplit[0], new PathDictionaryItem() { Path = pathsplit[1], Index = i });
                i++;
            }

            return pathDict;
        }


        /// <summary>
        /// Returns the GetMd5Hash of the analyzer name. Returns "(empty)" when there is no provider
        /// or the name is null, empty or whitespace.
        /// </summary>
        private string BuildKeyFromCurrentName()
        {
            if (this.nameProvider == null)
            {
                return "(empty)";
            }

            string currentValue = this.nameProvider.GetAnalyzerName();
            if (!string.IsNullOrWhiteSpace(currentValue))
            {
                return currentValue.GetMd5Hash();
            }

            return "(empty)";
        }


        /// <summary>
        /// Gibt den spezifischen Ordner für den Analysator zurück,
        /// falls dieser nicht vorhanden ist, wird der Ordner "Arbeitsplatz" zurückgegeben.
        /// </summary>
        /// <returns></returns>
        public string GetAnalyzerFolder()
        {
            // The raw analyzer name is the key, the same form SetAnalyzerFolder stores. With no
            // entry, or when FileHelper.CheckDirectory rejects the stored path, the MyComputer
            // special-folder path is returned.
            string currentName = this.nameProvider.GetAnalyzerName();
            if (this._dictionary.ContainsKey(currentName))
            {
                string path = this._dictionary[currentName].Path;
                if (FileHelper.CheckDirectory(path))
                {
                    return path;
                }
            }

            return Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);
        }

        /// <summary>
        /// Setzt den Ordner für den momentanen Analysator auf den angegebenen Wert.
        /// </summary>
        /// <param name="path"></param>
        public void SetAnalyzerFolder(string path)
        {
            // A path that is not an existing directory changes nothing and saves nothing.
            var set = new DirectoryInfo(path);
            if (!set.Exists)
            {
                return;
            }

            string key = this.nameProvider.GetAnalyzerName();

            // A replaced entry also gets MaxIndex + 1, so the folder set most recently holds the
            // highest index until the next load.
            var newItem = new PathDictionaryItem() { Path = path, Index = _dictionary.MaxIndex + 1 };
            if (this._dictionary.ContainsKey(key))
            {
                this._dictionary[key] = newItem;
            }
            else
            {
                this._dictionary.Add(key, newItem);
            }

            this.Save(this._dictionary);
        }

        /// <summary>
        /// Writes each entry as "key=path;", the form FromString parses, in the dictionary's
        /// enumeration order, then persists it through SaveEx.
        /// </summary>
        private void Save(PathDictionary _dictionary)
        {
            var builder = new StringBuilder();
            foreach (var kvp in _dictionary)
            {
                builder.AppendFormat("{0}={1};", kvp.Key, kvp.Value.Path);
            }

            Siemens.MelveTra.GC.CommonUtilities.Properties.Settings.Default.AnalyzerDependentPathSetting = builder.ToString();
            Siemens.MelveTra.GC.CommonUtilities.Properties.Settings.Default.SaveEx();
        }

    }

}
