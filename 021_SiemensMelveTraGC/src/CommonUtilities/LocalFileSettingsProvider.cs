/*
 * Stores user-scoped application settings in one XML file shared by every build of the assembly
 * with the same full name and version, while other settings go through the standard local file
 * provider. The stored file is read once into a static list of named groups, one per settings
 * group name taken from the context. Reads start from the base provider's values and overlay any
 * stored user-scoped ones. Writes replace the group's entries in memory and then rewrite the whole
 * file. The file's location is derived from where the per-user configuration file would normally
 * live.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Configuration;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;


namespace Siemens.MelveTra.GC.CommonUtilities
{

    public class SharedLocalFileSettingsProvider : LocalFileSettingsProvider
    {
        private static XmlSerializer _serializer = new XmlSerializer(typeof(PropertyCollectionList));
        /// <summary>
        /// Process-wide cache of every group in the shared file. It is filled on first use and
        /// after that only changed in memory and written back, never reloaded, so later changes
        /// made to the file by another process are not seen.
        /// </summary>
        private static PropertyCollectionList _userConfigs = null;


        private static PropertyCollectionList UserConfigs
        {
            get
            {
                // A missing or unreadable file yields null here, and the second check then starts
                // an empty list, so the next save writes a fresh file.
                if( _userConfigs == null )
                {
                    _userConfigs = DeserializeSettings( UserSettingsFileName );
                }
                if( _userConfigs == null )
                {
                    _userConfigs = new PropertyCollectionList();
                }

			    return _userConfigs;
            }
        }

        /// <summary>
        /// The base provider runs first, so every property has a value; user-scoped properties
        /// found in the stored group for this context then replace those values.
        /// </summary>
        public override SettingsPropertyValueCollection GetPropertyValues( SettingsContext context, SettingsPropertyCollection collection )
        {
            SettingsPropertyValueCollection propvals = GetPropertyValuesImpl( context, collection );
            
            PropertyCollectionList userConfigs = UserConfigs;
            
			string key = GetKey( context );

            if (key == null || userConfigs == null)
            {
            	return propvals;
            }

            // Groups are matched by exact name; with no stored group the base values are returned
            // as they are.
            PropertyList config = userConfigs.FirstOrDefault( p => p.name == key.ToString() );

			if( config != null )
			{
                foreach( SettingsProperty setting in collection )
                {
                    if( IsUserScoped( setting ) && config != null )
                    {
                        try
                        {
                             // A property with no stored entry gives null here, the next call then
                             // throws, and the catch keeps the base value for that property.
                             PropertyValuePair keyValue = config.settings.FirstOrDefault( p => p.Name == setting.Name );

                            var propertyValue = keyValue.ToPropertyValue( setting );

                            // Removing first lets the stored value take the place of the base
                            // value under the same property name.
                            propvals.Remove(setting.Name);
						    propvals.Add(propertyValue);
                        }
                        catch ( Exception ) { }
                    }
                }
			}

            return propvals;
        }

        private SettingsPropertyValueCollection GetPropertyValuesImpl( SettingsContext context, SettingsPropertyCollection collection )
        {
            new CS3Trace();
            SettingsPropertyValueCollection vals = null;
            try {
                vals = base.GetPropertyValues(context, collection);
            } catch( ConfigurationErrorsException ex ) {
                // When the standard config file cannot be parsed, the inner exception names the
                // offending file. That file is deleted so the next start builds a new one, and the
                // user is told to restart. Other configuration errors are rethrown unchanged.
                if (ex.InnerException != null && ex.InnerException != null && ex.InnerException is ConfigurationErrorsException && ((ConfigurationErrorsException)ex.InnerException).Filename != null) {
                    var fi = new FileInfo(((ConfigurationErrorsException)ex.InnerException).Filename);
                    if (fi.Exists) {
                        fi.Delete();
                    }
                    throw new UserMessageException("A corrupted settings file does require this application to close. Please try again.", ex);                                    
                }
                throw;
            }
            return vals;
        }

        /// <summary>
        /// Only an attribute whose exact type is UserScopedSettingAttribute counts; a derived
        /// attribute type is not matched.
        /// </summary>
        private bool IsUserScoped( SettingsProperty prop ) {
            foreach( DictionaryEntry dicEntry in prop.Attributes ) {
                var value = (Attribute)dicEntry.Value;

                if ( value.GetType() == typeof( UserScopedSettingAttribute ) ) {
                    return true;
                }
            }
            return false;
        }

		#region Get Key
		/// <summary>
		/// Settings are grouped by the group name the settings class supplies in the context, so
		/// classes that report the same group name share one stored entry.
		/// </summary>
		private string GetKey(SettingsContext context)
		{
			return context["GroupName"].ToString();
		}
        #endregion

        /// <summary>
        /// The group's stored entries are cleared and rebuilt from the given collection, so
        /// properties left out of this save are dropped from the file.
        /// </summary>
        public override void SetPropertyValues( SettingsContext context, SettingsPropertyValueCollection collection )
        {
			string key = GetKey(context);

			PropertyCollectionList userConfigs = UserConfigs;
			PropertyList list = userConfigs.FirstOrDefault( p => p.name == key );


            if( list == null ) {
                list = new PropertyList();
                list.name = key;
                userConfigs.Add(list);
            }

			list.settings.Clear();
            var dontsave = new SettingsPropertyValueCollection();
            foreach( SettingsPropertyValue value in collection ) {
                if( IsUserScoped( value.Property ) ) {
                    list.settings.Add( new PropertyValuePair(value) );
                } else {
                    // non user scoped value (e.g. connection string)
                    dontsave.Add( value );
                }
            }

            // Non-user-scoped values still go to the base provider, so they land in its normal
            // file.
            base.SetPropertyValues( context, dontsave );

            // The whole list is written each time, including the groups of other settings classes.
            SerializeSettings( userConfigs, UserSettingsFileName );
        }


		static PropertyCollectionList DeserializeSettings( String Filename )
		{
            PropertyCollectionList attrs = null;
            var info = new FileInfo(Filename);
            if (info.Exists) {
                // The file is opened with FileShare.ReadWrite, so it can be read while another
                // process holds it open for writing. Any deserialization failure is swallowed and
                // returns null, the same as a missing file.
                FileStream fileStream = null;

                // http://stackoverflow.com/questions/3785516/filestream-deadlock-in-c
                fileStream = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                try {
                    attrs = _serializer.Deserialize(fileStream) as PropertyCollectionList;
                }
                catch 
                {
                }

                if( fileStream != null ) {
                    fileStream.Close();
                }
            }
            return attrs;
		}

        /// <summary>
        /// An existing file is truncated and rewritten, and a missing one is created. Errors while
        /// writing are caught and not passed to the caller.
        /// </summary>
        private void SerializeSettings( PropertyCollectionList dictionary, String Filename ) {
            FileStream fileStream = null;
            try {
                var info = new FileInfo(Filename);
                if (info.Exists) {

                    fileStream = new FileStream(Filename, FileMode.Truncate, FileAccess.Write);
                }
                else {
                    fileStream = new FileStream(Filename, FileMode.CreateNew, FileAccess.Write);
                }
                
                _serializer.Serialize(fileStream, dictionary);
            }
            catch( Exception ) { }
            finally {
                if( fileStream != null ) {
                    fileStream.Flush();
                    fileStream.Close();
                }
            }
		}


		#region UserSettingsFileName

		/// <summary>
		/// The file name is fixed. The folder depends on the company, the assembly full name and
		/// the version, so a new assembly version starts with no stored settings.
		/// </summary>
		private static string UserSettingsFileName
		{
			get
			{
                var fileName = Path.Combine( GetUserDataPath(), "GcpSettings.config");
				return fileName;
			}
		}

        private static string GetUserDataPath() {
                var conf = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
                var info = new FileInfo(conf.FilePath);

                var root = info.Directory.Parent.Parent.Parent;

                var attrCompany = typeof(SharedLocalFileSettingsProvider).Assembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), true)[0] as AssemblyCompanyAttribute;                                
                // Hashing the assembly's full name gives a folder name that stays fixed for that
                // assembly identity. Every character of the company name that is not a letter or
                // digit becomes an underscore, so "A&B Co." becomes "A_B_Co_".
                var hashCode = typeof(SharedLocalFileSettingsProvider).Assembly.FullName.GetMd5Hash();
                var version = typeof(SharedLocalFileSettingsProvider).Assembly.GetName().Version.ToString();

                // CreateSubdirectory returns the folder if it already exists, so these calls both
                // locate and create the path.
                var dirCompany = root.CreateSubdirectory(attrCompany.Company.GetSafeDirectoryName());
                var dirAssembly = dirCompany.CreateSubdirectory("GcpShared_Url_" + hashCode);
                var dirVersion = dirAssembly.CreateSubdirectory(version);

                return dirVersion.FullName;
        }

        #endregion

    }

    /// <summary>
    /// Shapes the file as a userSettings root of settings elements, each with a name attribute and
    /// setting children.
    /// </summary>
    [XmlType( "userSettings" )]
    public class PropertyCollectionList : List<PropertyList>
    {
    }

    [XmlType( "settings" )]
    public class PropertyList
    {
        [XmlAttribute( "name" )]
        public String name { get; set; }

        [XmlArrayItem( "setting", typeof( PropertyValuePair ) )]
        public List<PropertyValuePair> settings { get; set; }

        public PropertyList() {
            settings = new List<PropertyValuePair>();
        }
    }

    /// <summary>
    /// Type records only the property's CLR type name. ToPropertyValue ignores it and relies on the
    /// property passed in to interpret the stored string.
    /// </summary>
    public class PropertyValuePair
    {
        [XmlAttribute( "name" )]
        public String Name { get; set; }

        [XmlElement( "value" )]
        public String Value { get; set; }

        [XmlAttribute( "serializeAs" )]
        public String Type { get; set; }

        public PropertyValuePair( SettingsPropertyValue value ) {
            Name = value.Name;
            // A null SerializedValue is stored as a null Value.
            Value = value.SerializedValue == null ? null : value.SerializedValue.ToString();
            Type = value.Property.PropertyType.ToString();
        }

        /// <summary>
        /// This constructor is needed for serialization.
        /// </summary>
        public PropertyValuePair() { }

        public SettingsPropertyValue ToPropertyValue( SettingsProperty property ) {
            // Setting SerializedValue leaves the conversion to a typed value to
            // SettingsPropertyValue, which does it when the value is first read.
            return new SettingsPropertyValue( property ) { SerializedValue = Value };
        }
    }
}
