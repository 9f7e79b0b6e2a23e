/*
 * Keeps one in-memory store of settings addressed by a section and an id, read from an application
 * XML file in the install folder and a user XML file in the user data folder. Section and id are
 * joined into one escaped dictionary key; on read, user entries shadow application entries, and
 * every write goes to the user dictionary. Each public method loads both files on first use
 * through InitDynamicSettings, so extra types must be registered before that. Changes stay in
 * memory until Save writes the user dictionary back as sorted XML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.LocalDataAccess.LocalSettings.Serialization;

namespace Siemens.MelveTra.GC.DataAccess.LocalDataAccess.LocalSettings
{
    public class DynamicConfiguration
    {
        /// <summary>
        /// DELIMITER joins section and id in a key, DELIMITER_ESC replaces it inside either part,
        /// and NULL_PLACEHOLDER stands for a null part.
        /// </summary>
        private const string DELIMITER = "::";
        private const string DELIMITER_ESC = "\\:\\:\\";
        private const string NULL_PLACEHOLDER = "(null)";
        private const string CURRENT_VERSION = "1.0";
        private const string APP_SETTINGS = "DynamicAppSettings.xml";
        private const string USER_SETTINGS = "DynamicUserSettings.xml";

        private ObjectDictionary DynamicAppSettings = null;
        private ObjectDictionary DynamicUserSettings = null;
        private bool _hasBeenModified = false;
        private XmlSerializer serializer;
        private bool _alreadyLoaded = false;
        private bool _userFileUnread = false;

        /// <summary>
        /// For example "a::b" becomes a\:\:\b, which has no two colons in a row, so the first "::"
        /// in a built key is the delimiter.
        /// </summary>
        private string BuildEscapedStrings(string input)
        {
            if(input == null)
            {
                return NULL_PLACEHOLDER;
            }

            input = input.Replace(DELIMITER, DELIMITER_ESC);
            return input;
        }
        private string reverseEscapeSequence(string input)
        {
            if(input == NULL_PLACEHOLDER)
            {
                return null;
            }
            input = input.Replace(DELIMITER_ESC, DELIMITER);
            return input;
        }

        /// <summary>
        /// For example section "Chart" and id "Zoom" give "Chart::Zoom"; a null section gives
        /// "(null)::Zoom".
        /// </summary>
        private string BuildKey(string Section, string Id)
        {
            Section = BuildEscapedStrings(Section);
            Id = BuildEscapedStrings(Id);
            return Section + DELIMITER + Id;
        }

        /// <summary>
        /// A key that starts with the delimiter has i equal to 0 and yields an empty string. A null
        /// section is returned as "(null)" rather than null, so it can be written as a section
        /// name.
        /// </summary>
        private string GetSection(string key)
        {
            int i = key.IndexOf(DELIMITER);
            if (i > 0)
            {
                string section = key.Substring(0, i);
                section = reverseEscapeSequence(section);
                if (section == null)
                {
                    return NULL_PLACEHOLDER;
                }
                return section;
            }
            return string.Empty;
        }

        /// <summary>
        /// Everything after the first delimiter is the id, unescaped, and the placeholder turns
        /// back into null.
        /// </summary>
        private string GetId(string key)
        {
            int i = key.IndexOf(DELIMITER);
            if (i >= 0)
            {
                string id = key.Substring(i + DELIMITER.Length);
                return reverseEscapeSequence(id);
            }
            return string.Empty;
        }

        #region singleton

        /// <summary>
        /// Singleton instance of DynamicConfiguration
        /// </summary>
        public static DynamicConfiguration Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Created when the class is first used; the private constructor leaves all loading to the
        /// first public call.
        /// </summary>
        private static DynamicConfiguration _instance = new DynamicConfiguration(); 

        #endregion


        /// <summary>
        /// Passed to the XmlSerializer when it is built on first load, which is why AddExtraType
        /// refuses to add any after that.
        /// </summary>
        private readonly List<Type> extraTypes = new List<Type>();

        /// <summary>
        /// Private contructor for singleton pattern
        /// </summary>
        private DynamicConfiguration()
        {
        }


        /// <summary>
        /// Save all modification on Configuration File
        /// </summary>
        public void Save()
        {
            if (!_alreadyLoaded) { InitDynamicSettings(); }
            SaveDynamicSettings();
        }

        /// <summary>
        /// Returns null when neither dictionary holds the key.
        /// </summary>
        public object GetConfigurationObjectAsObject(string Section, string Id)
        {
            if (!_alreadyLoaded) { InitDynamicSettings(); }
            return GetConfigurationObject(Section, Id, null);
        }

        public void SetConfigurationObjectAsObject(string Section, string Id, object newValue)
        {
            if (!_alreadyLoaded) { InitDynamicSettings(); }
            SetConfigurationObject(Section, Id, newValue);
        }

        /// <summary>
        /// Removes the section from both dictionaries in memory, but Save writes only the user
        /// file, so application entries come back on the next load.
        /// </summary>
        public void ClearConfigurationSection(string Section)
        {
            if (!_alreadyLoaded) { InitDynamicSettings(); }
            ClearSettingSection(DynamicAppSettings, Section);
            ClearSettingSection(DynamicUserSettings, Section);
            _hasBeenModified = true;
        }

        #region reading settings
        /// <summary>
        /// return hte value identified by Section and Id
        /// </summary>
        /// <param name="Section">the Section we need to read</param>
        /// <param name="Id">the Id of the Value we need to read</param>
        /// <param name="DefaultValue">null unless you set an other default value</param>
        /// <returns></returns>
        private object GetConfigurationObject(string Section, string Id, object DefaultValue)
        {
            string key = BuildKey(Section, Id);

            // Reading refreshes the entry's timestamp in memory but does not set _hasBeenModified,
            // so the new time reaches disk only when a later write triggers a save.
            if (DynamicUserSettings.ContainsKey(key))
            {
                DynamicUserSettings[key]._timestamp = System.DateTime.Now;
                return DynamicUserSettings[key]._value;
            }
            if (DynamicAppSettings.ContainsKey(key))
            {
                DynamicAppSettings[key]._timestamp= System.DateTime.Now;
                return DynamicAppSettings[key]._value;
            }

            return DefaultValue;
        }


        #endregion

        #region writing
        /// <summary>
        /// write the new value into Configuration File.
        /// note that Instance.Save mandatory
        /// </summary>
        /// <param name="Section">the Section we need to read</param>
        /// <param name="Id">the Id of the Value we need to read</param>
        /// <param name="newValue">value to Store</param>
        private void SetConfigurationObject(string Section, string Id, object NewValue)
        {
            string key = BuildKey(Section, Id);

            // The entry is replaced only when the user value is missing, null or different. For
            // example, setting "Chart","Zoom" to 2 twice leaves the second call with no change and
            // no modified flag.
            bool hasToFireEvent = true;
            if (DynamicUserSettings.ContainsKey(key))
            {
                object currentValue = DynamicUserSettings[key]._value;
                if (currentValue != null && currentValue.Equals(NewValue))
                {
                    hasToFireEvent = false;
                }
            }

            if(hasToFireEvent)
            {
                // A value set here shadows any application value with the same key from then on.
                DynamicUserSettings[key]=new ObjectPair(NewValue);
                DynamicUserSettings[key]._timestamp = DateTime.Now;
                _hasBeenModified = true;
            }
        }

        private void ClearSettingSection(ObjectDictionary DynamicSettings, string Section)
        {
            // Keys are collected first because removing entries while enumerating a Dictionary
            // throws InvalidOperationException.
            List<string> keyToRemove = new List<string>();
            foreach (string key in DynamicSettings.Keys)
            {
                string section = GetSection(key);
                // The comparison uses the unescaped section, so a section containing "::" still
                // matches its own entries.
                if (section == Section)
                {
                    keyToRemove.Add(key);
                }
            }
            foreach (string key in keyToRemove)
            {
                DynamicSettings.Remove(key);
            }
        }

        #endregion

        #region serialization
        public void AddExtraType(Type extraType)
        {
            if (_alreadyLoaded) { throw new Exception("AddExtraType shouldn't happen after load."); }
            extraTypes.Add(extraType);
        }

        private void InitDynamicSettings()
        {
            // The serializer is built once per load, with whatever extra types were registered up
            // to this point.
            serializer = new XmlSerializer(typeof(XmlConfig), extraTypes.ToArray());
            DynamicAppSettings = new ObjectDictionary();
            DynamicUserSettings = new ObjectDictionary();
            LoadDynamicSettings();
        }

        private void LoadDynamicSettings()
        {
            // Load application settings
            DeserializeSettings(out DynamicAppSettings, FileHelper.BuildPath(FileHelper.GetInstallPath(), APP_SETTINGS));
            // Load user settings; a user file that is there but cannot be read is never overwritten
            _userFileUnread = !DeserializeSettings(out DynamicUserSettings, FileHelper.BuildPath(FileHelper.GetUserDataPath(), USER_SETTINGS));

            // Set only after both files have been read, so the lazy checks in the public methods
            // run InitDynamicSettings once.
            _alreadyLoaded = true;
        }

        /// <summary>
        /// Nothing is written unless a set has happened, nor over a user file that could not be read;
        /// the flag stays on after a failed write so the next Save tries again.
        /// </summary>
        private void SaveDynamicSettings()
        {
            // we don't try to save app settings are we are read only!
            if (_hasBeenModified && !_userFileUnread)
            {
                bool fileSaved = SerializeSettings(DynamicUserSettings, FileHelper.BuildPath(FileHelper.GetUserDataPath(), USER_SETTINGS));
                if (fileSaved)
                {
                    _hasBeenModified = false;
                }
            }
        }

        /// <summary>
        /// A missing, unreadable or malformed file gives an empty dictionary; false is returned only
        /// when a file is there but could not be read.
        /// </summary>
        private bool DeserializeSettings(out ObjectDictionary DynamicSettings, string Filename)
        {
            // Trace output goes through the CS3Trace helper obtained for this instance.
            var traceUtility = (this).CS3Trace();
            traceUtility.Info(msg => string.Format("deserializeSettings, Filename={0}", Filename));

            XmlConfig config = null;
            bool read = true;
            FileInfo fileInfo = new FileInfo(Filename);
            if (fileInfo.Exists)
            {
                FileStream stream = null;

                try
                {
                    stream = new FileStream(Filename, FileMode.Open, FileAccess.Read);
                    // Any failure here, from opening the file to a wrong root element, only sets
                    // read to false; config stays null and the result is an empty dictionary.
                    config = (XmlConfig)serializer.Deserialize(stream);
                }
                catch
                {
                    read = false;
                }

                if (stream != null)
                {
                    stream.Close();
                }
            }
            // Runs outside the try, so an exception from building the dictionary reaches the
            // caller.
            DynamicSettings = BuildDictionaryFromConfig(config);
            return read;
        }

        private bool SerializeSettings(ObjectDictionary DynamicSettings, string Filename)
        {
            var traceUtility = (this).CS3Trace();
            traceUtility.Info(msg => string.Format("serializeSettings, Filename={0}", Filename));

            XmlConfig config = BuildConfigFromDictionary(DynamicSettings);
            // Sections are sorted by name and entries by id, so the file is written in the same
            // order whatever the dictionary order was.
            config.Sort();

            FileStream stream = null;
            bool success = false;

            try
            {
                FileInfo fileInfo = new FileInfo(Filename);

                // An existing file is truncated; otherwise CreateNew fails if a file appears in
                // the meantime, and the exception is logged and reported as false.
                if (fileInfo.Exists)
                {
                    stream = new FileStream(Filename, FileMode.Truncate, FileAccess.Write);
                }
                else
                {
                    stream = new FileStream(Filename, FileMode.CreateNew, FileAccess.Write);
                }

                serializer.Serialize(stream, config);
                // Set only after Serialize returns, so a partial write still reports failure.
                success = true;
            }
            catch (Exception e)
            {
                traceUtility.LogException(e);
            }
            finally
            {
                if (stream != null)
                {
                    stream.Flush();
                    stream.Close();
                }
            }

            traceUtility.Info(msg => "End");

            return success;
        }

        ObjectDictionary BuildDictionaryFromConfig(XmlConfig config)
        {
            ObjectDictionary dictionary = new ObjectDictionary();

            if (config != null)
            {
                foreach (Section section in config.Sections)
                {
                    foreach (Entry entry in section.ConfigEntries)
                    {
                        ObjectPair ObjectPair = new ObjectPair(entry.Value);
                        ObjectPair._timestamp = entry.LastTimeRead;
                        // Keys are rebuilt through BuildKey, so names read from the file are
                        // escaped the same way as keys built at run time; Add throws
                        // ArgumentException if two entries in the file give the same key.
                        dictionary.Add(BuildKey(section.SectionName, entry.Id), ObjectPair);
                    }
                }
            }

            return dictionary;
        }

        XmlConfig BuildConfigFromDictionary(ObjectDictionary DynamicSettings)
        {
            XmlConfig config = new XmlConfig();
            config.Version = CURRENT_VERSION;

            foreach (KeyValuePair<string, ObjectPair> item in DynamicSettings)
            {
                String key = item.Key;
                object o = item.Value._value;
                System.DateTime timestamp = item.Value._timestamp;

                // Splitting the key undoes the escaping, so the file holds the plain section and
                // id names.
                string section = GetSection(key);
                string id = GetId(key);
                config.AddEnty(section, id, o, timestamp);
            }

            return config;
        }

        #endregion

    }

    /// <summary>
    /// Pairs a setting value with the time it was last read or written; a new pair carries
    /// DateTime.MinValue until one is set.
    /// </summary>
    class ObjectPair
    {
        public object _value;
        public DateTime _timestamp = DateTime.MinValue;
        public ObjectPair(object value)
        {
            _value = value;
        }
    }

    internal class ObjectDictionary : Dictionary<string, ObjectPair>
    {
        /// <summary>
        /// Hides the base Count with a property that returns the same value.
        /// </summary>
        public new int Count { get { return base.Count; } }
    }
}
