/*
 * Looks up UI strings by name from XML .resx files in an HMIResx folder beside the executing
 * assembly. It tries the culture-specific file first and the default file second, and returns the
 * name itself if neither has it. Both dictionaries are loaded on first use and cached. Changing
 * the resource file clears both caches, and changing the culture clears only the localized one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Siemens.Analyzer.GC.HMI
{
    public class TextLocalizer
    {
        /// <summary>
        /// Lazily filled caches: null means not yet loaded; the localized one becomes an empty
        /// dictionary when its file is absent.
        /// </summary>
        Dictionary<string, string> _defaultTextDictionary;

        Dictionary<string, string> _localizedTextDictionary;

        string _resourceFileName = string.Empty;

        string _uiCultureName = string.Empty;

        // HMI text resource file name 
        // Default text resources should be in the .NET default resource file (*.resx)
        public TextLocalizer(string resourceFileName, string uiCultureName)
        {
            _resourceFileName = resourceFileName;
            _uiCultureName = uiCultureName;
        }


        // Text resource file name. 
        // The format of the localized text resource file should be <resourcename>.<cultureattribute>.resx
        // Eg, if resource name is LCD_LABEL.resx, the localized text file should be HMIResx\LCD_LABEL.ja-JP.Resx
        public string ResourceFileName
        {
            get { return _resourceFileName; }
            set
            {
                if (_resourceFileName != value)
                {
                    _resourceFileName = value;
                    _defaultTextDictionary = null;
                    _localizedTextDictionary = null;
                }
            }
        }

        public string UiCultureName
        {
            get { return _uiCultureName; }
            set
            {
                if (_uiCultureName != value)
                {
                    _uiCultureName = value;
                    _localizedTextDictionary = null;
                }
            }
        }


        /// <summary>
        /// Converts the assembly's CodeBase URI to a local file path and returns its directory, so
        /// resource files are found relative to the binaries, not the working directory.
        /// </summary>
        private static string AssemblyLoadDirectory
        {
            get
            {
                Uri result = new Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
                return Path.GetDirectoryName(result.LocalPath);
            }
        }

        public string GetText(string name)
        {
            // For "en" and "en-US" the localized file is never loaded, so lookups go straight to
            // the default dictionary. Other cultures load it once; if the file is absent, it is
            // cached as empty so the disk is not checked again on each call.
            if (_localizedTextDictionary == null && _uiCultureName != "en" && _uiCultureName != "en-US")
            {   
                LoadLocalizedTextDictionary();
                                
            }
            if (_localizedTextDictionary != null && _localizedTextDictionary.ContainsKey(name))
            {
                return _localizedTextDictionary[name];
            }
                    
            if (_defaultTextDictionary == null)
            {
                LoadDefaultTextDictionary();
            }
            // The default file is required: XDocument.Load throws if it is missing.
            if (_defaultTextDictionary.ContainsKey(name))
            {
                return _defaultTextDictionary[name];
            }

            // if no match found, just return the name
            return name;
        }

        void LoadLocalizedTextDictionary()
        {
            // Load localized text template
            string localizedResourceFile = string.Format("{0}.{1}{2}", Path.GetFileNameWithoutExtension(_resourceFileName), UiCultureName, Path.GetExtension(_resourceFileName));

            string localstringResourceFilePath = Path.Combine(AssemblyLoadDirectory, string.Format("HMIResx\\{0}", localizedResourceFile ));
            if (File.Exists(localstringResourceFilePath))
            {
                XDocument localxmldoc = XDocument.Load(localstringResourceFilePath);
                // Each data element becomes one entry keyed by its name attribute with the text of
                // its value child; ToDictionary throws if two elements share a name.
                _localizedTextDictionary = localxmldoc.Descendants("data")
                    .OrderBy<XElement, string>(p => p.Attribute("name").Value)
                    .ToDictionary(p => p.Attribute("name").Value, p=>p.Element("value").Value);

            }
            else
            {
                _localizedTextDictionary = new Dictionary<string, string>();
            }
        }

        void LoadDefaultTextDictionary()
        {
            // Load default text template
            string stringResourceFilePath = Path.Combine(AssemblyLoadDirectory, string.Format("HMIResx\\{0}", _resourceFileName));
            XDocument xmldoc = XDocument.Load(stringResourceFilePath);
            _defaultTextDictionary = xmldoc.Descendants("data")
                .OrderBy<XElement, string>(p => p.Attribute("name").Value)
                .ToDictionary(p => p.Attribute("name").Value, p => p.Element("value").Value);

        }


    }
}
