using System.IO;
using System.Text;
using System.Collections.Specialized;
using System.Xml;


namespace Siemens.MelveTra.GC.DbAccess
{
    /// <summary>
    /// Static store for timeout settings kept in DbAccessSettings.xml beside the program; the file
    /// is read once, on first use of the class.
    /// </summary>
    public class DbAccessSettings
    {
        private static NameValueCollection _settings;
        private static string _settingsPath;

        static DbAccessSettings()
        {
            _settings = new NameValueCollection();

            // try to load custom settings from DbAccessSettings.xml file
            _settingsPath = System.AppDomain.CurrentDomain.BaseDirectory;
            _settingsPath = Path.Combine(_settingsPath, "DbAccessSettings.xml");

            if (File.Exists(_settingsPath))
            {
                XmlDocument xdoc = new XmlDocument();
                // With no resolver, external entities and DTDs referenced by the file are not
                // fetched while loading.
                xdoc.XmlResolver = null;

                // load settings file
                xdoc.Load(_settingsPath);

                // get custom settings
                XmlNodeList customNodes = xdoc.GetElementsByTagName("DbAccessSettings");
                // Every DbAccessSettings element in the file is read, and each child other than a
                // comment must carry key and value attributes or loading throws. A repeated key is
                // added again, so Get returns its values joined by commas.
                foreach (XmlNode customNode in customNodes)
                    foreach (XmlNode xn in customNode.ChildNodes)
                        if (xn.Name != "#comment")
                            _settings.Add(xn.Attributes["key"].Value, xn.Attributes["value"].Value);
            }
        }

        /// <summary>
        /// Update settings file DbAccessSettings.xml
        /// </summary>
        public static void Update()
        {
            // Overwrites the whole file at the path fixed by the static constructor, even when the
            // file did not exist at load time.
            XmlTextWriter xtw = new XmlTextWriter(_settingsPath, Encoding.UTF8);
            xtw.Formatting = Formatting.Indented;

            // Start Document    # <?xml version="1.0" encoding="utf-8"?>
            xtw.WriteStartDocument();

            // Start Element     # <configuration>
            xtw.WriteStartElement("configuration");

            // Start SubElement  #   <DbAccessSettings>
            xtw.WriteStartElement("DbAccessSettings");

            // Entries are written in collection order with one add element per key; a key that
            // holds several values is written once, with the joined value.
            for (int i = 0; i < _settings.Count; i++)
            {
                // Start SubElement  #     <add key="x" value="y" />
                xtw.WriteStartElement("add");
                xtw.WriteStartAttribute("key", string.Empty);
                // WriteRaw emits the text unescaped, so a key or value containing quotes,
                // ampersands or angle brackets makes the written file unreadable on the next load.
                xtw.WriteRaw(_settings.GetKey(i));
                xtw.WriteEndAttribute();
                xtw.WriteStartAttribute("value", string.Empty);
                xtw.WriteRaw(_settings.Get(i));
                xtw.WriteEndAttribute();
                // End SubElement    #     </add>
                xtw.WriteEndElement();
            }

            // End SubElement    #   </DbAccessSettings>
            xtw.WriteEndElement();
            // End Element       # </configuration>
            xtw.WriteEndElement();

            xtw.Close();
        }

        /// <summary>
        /// The period of time (s) a connection wait until time out
        /// </summary>
        public static int OpenConnectionTimeOutS
        {
            get
            {
                // Default of 10 seconds applies when the key is missing or does not parse as an
                // int; a bad value is ignored without any error.
                int timeS = 10;
                string sTimeS = _settings.Get("OpenConnectionTimeOutS");
                if (sTimeS != null)
                {
                    try { timeS = int.Parse(sTimeS); } catch { }
                }
                return timeS;
            }
            set
            {
                // Changes are kept in memory only until Update writes them to the file.
                _settings.Set("OpenConnectionTimeOutS", value.ToString());
            }
        }

        /// <summary>
        /// The period of time (s) a connection wait until time out
        /// </summary>
        public static int DbConnectionTimeOutS
        {
            get
            {
                // Default of 60 seconds when the key is missing or not parseable.
                int timeS = 60;
                string sTimeS = _settings.Get("DbConnectionTimeOutS");
                if (sTimeS != null)
                {
                    try { timeS = int.Parse(sTimeS); }
                    catch { }
                }
                return timeS;
            }
            set
            {
                _settings.Set("DbConnectionTimeOutS", value.ToString());
            }
        }

        /// <summary>
        /// The period of time (s) between two db connection checks
        /// </summary>
        public static int DbConnectionCheckTimeS
        {
            get
            {
                // Default of 120 seconds between checks when the key is missing or not parseable.
                int timeS = 120;
                string sTimeS = _settings.Get("DbConnectionCheckTimeS");
                if (sTimeS != null)
                {
                    try { timeS = int.Parse(sTimeS); }
                    catch { }
                }
                return timeS;
            }
            set
            {
                _settings.Set("DbConnectionCheckTimeS", value.ToString());
            }
        }

        /// <summary>
        /// The period of time (s) a command wait until time out
        /// </summary>
        public static int DbCommandTimeOutS
        {
            get
            {
                // Default of 120 seconds when the key is missing or not parseable.
                int timeS = 120;
                string sTimeS = _settings.Get("DbCommandTimeOutS");
                if (sTimeS != null)
                {
                    try { timeS = int.Parse(sTimeS); }
                    catch { }
                }
                return timeS;
            }
            set
            {
                _settings.Set("DbCommandTimeOutS", value.ToString());
            }
        }
    }
}
