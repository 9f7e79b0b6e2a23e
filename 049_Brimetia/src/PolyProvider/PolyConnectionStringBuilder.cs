namespace Brimetia.PolyProvider
{
    #region Using directives

    using Hashtable = System.Collections.Hashtable;

    using System.Collections;
    using System.ComponentModel;
    using System.Data.Common;

    #endregion
    
    /// <summary>
    /// Connection string builder for PolyProvider.
    /// </summary>
    [DefaultProperty("DataService")]
    public class PolyConnectionStringBuilder : DbConnectionStringBuilder
    {
        #region Fields

        /// <summary>
        /// Key names - must be kept in sync with s_defaults.
        /// </summary>
        static string[] s_keyNames = 
        { 
            "Data Service", 
            "User ID",
            "Password", 
            "Connect Timeout",
            "Env", 
            "Rx Size",
            "Tx Size"
        };

        /// <summary>
        /// Default key values - must be kept in sync with s_keyNames.
        /// </summary>
        static object[] s_defaults = 
        { 
            null,           // "Data Service"
            null,           // "User ID"
            null,           // "Password"
            0,              // "Connect Timeout"
            null,           // "Env"
            10000,          // "Rx Size"
            10000           // "Tx Size"
        };

        /// <summary>
        /// Kinds of key values.
        /// </summary>
        enum KeyType
        {
            /// <summary>
            /// Each entry in s_types uses one of these kinds, matched by position.
            /// </summary>
            String,
            Bool,
            Int
        }

        /// <summary>
        /// Corresponding types of the above names.
        /// </summary>
        static KeyType[] s_types = 
        { 
            KeyType.String,     // "Data Service"
            KeyType.String,     // "User ID"
            KeyType.String,     // "Password"
            KeyType.Int,        // "Connect Timeout"
            KeyType.String,     // "Env"
            KeyType.Int,        // "Rx Size"
            KeyType.Int         // "Tx Size"
        };

        /// <summary>
        /// Mapping from key names to positions in above lists, with collation as lower case.
        /// </summary>
        static Hashtable s_keyInfo = InitDefaults();

        #endregion

        #region Construction

        /// <summary>
        /// Create a key info map from the defaults above - as lower case keys.
        /// </summary>
        /// <returns>key name mapping</returns>
        static Hashtable InitDefaults()
        {
            // Keys are stored lower-cased so lookups that lower-case their input match regardless
            // of the caller's casing.
            Hashtable d = new Hashtable(20);
            for (int i=0; i<s_keyNames.Length; ++i) {
                // Hashtable.Add throws on a duplicate, so two key names differing only in case
                // would fail static initialisation.
                d.Add(s_keyNames[i].ToLower(), i);
            }
            return d;
        }

        /// <summary>
        /// Construct a connection string builder for PolyProvider
        /// that wraps a connection string and provides
        /// strongly-typed properties.
        /// </summary>
        public PolyConnectionStringBuilder()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Override from DbConnectionStringBuilder - the keys
        /// are defined statically in the key name list.
        /// </summary>
        public override bool IsFixedSize
        {
            // Only the keys listed in s_keyNames are accepted; the indexer setter rejects any
            // other name.
            get { return true; }
        }

        /// <summary>
        /// complete Data Service configuration string
        /// </summary>
        [Description("The standard Polyhedra data_service connection string")]
        [Category("Source")]
        [DisplayName("Data Service")]
        public string DataService
        {
            get { return this["Data Service"] as string; }
            set { this["Data Service"] = value; }
        }

        /// <summary>
        /// user ID for login
        /// </summary>
        [DisplayName("User ID")]
        [Description("User name for login - if empty the client will connect without a login sequence and assume the configured 'default user', if any")]
        [Category("Security")]
        public string UserID
        {
            get { return this["User ID"] as string; }
            set { this["User ID"] = value; }
        }

        /// <summary>
        /// password for login
        /// </summary>
        [Description("password for login")]
        [PasswordPropertyText(true)]
        [Category("Security")]
        [DisplayName("Password")]
        public string Password
        {
            get { return this["Password"] as string; }
            set { this["Password"] = value; }
        }

        /// <summary>
        /// environment string for connections table
        /// </summary>
        [Category("Context")]
        [DisplayName("Env")]
        [Description("Environment string used to identify the connection within the DataConnections table in the connected database")]
        public string Environment
        {
            get { return this["Env"] as string; }
            set { this["Env"] = value; }
        }

        /// <summary>
        /// timeout for connection establishment
        /// </summary>
        [Description("Timeout for connection (in seconds)")]
        [DisplayName("Connect Timeout")]
        [Category("Initialisation")]
        public int Timeout
        {
            get {
                object i = this["Connect Timeout"];
                if (i == null) {
                    return 0;
                }
                // A value parsed from a connection string arrives as text, while one set through
                // the property is a boxed int; both forms are handled.
                if (! (i is int)) {
                    // Non-numeric text throws FormatException here, when the property is read, not
                    // when the string is assigned.
                    return int.Parse((string)i);
                }
                return (int)i;
            }
            set { this["Connect Timeout"] = value; }
        }

        /// <summary>
        /// receive buffer size
        /// </summary>
        [Category("Advanced")]
        [DisplayName("Rx Size")]
        [Description("Receive buffer size in bytes (default 10000). This can be used to reduce memory requirements in the client")]
        public int RxBufferSize
        {
            get {
                object i = this["Rx Size"];
                if (i == null) {
                    // An explicit null yields 0, not the 10000 default; the default applies only
                    // when the key was never set.
                    return 0;
                }
                if (! (i is int)) {
                    return int.Parse((string)i);
                }
                return (int)i;
            }
            set { this["Rx Size"] = value; }
        }

        /// <summary>
        /// trnsmit buffer size
        /// </summary>
        [Description("Transmit buffer size in bytes (default 10000). This can be used to reduce memory requirements in the client")]
        [DisplayName("Tx Size")]
        [Category("Advanced")]
        public int TxBufferSize
        {
            get {
                object i = this["Tx Size"];
                if (i == null) {
                    return 0;
                }
                if (! (i is int)) {
                    return int.Parse((string)i);
                }
                return (int)i;
            }
            set { this["Tx Size"] = value; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Overrides indexed get and set to validate values.
        /// </summary>
        public override object this[string keyword]
        {
            get {
                object o = null;
                // A value set by the caller or parsed from a connection string takes precedence
                // over the static default.
                if (TryGetValue(keyword, out o))
                    return o;

                // The key is looked up only after the stored values, so an unknown key that
                // happens to be stored still returns its value.
                o = s_keyInfo[keyword.ToLower()];
                
                if (o == null)
                    throw new PolyProviderException("Key name '" + keyword +"' not supported");

                // The position from the key map indexes s_defaults, so s_keyNames, s_defaults and
                // s_types must keep the same order and length.
                return s_defaults[(int) o];
            }
            set
            {
                // An unsupported key is rejected before storing, so the builder never holds names
                // the provider cannot read.
                object o = s_keyInfo[keyword.ToLower()];
                
                if (o == null)
                    throw new PolyProviderException("Key name '" + keyword +"' not supported");

                // Storage is left to the base class, which keeps the string form that later
                // connection strings are built from.
                base[keyword] = value;
            }
        }

        #endregion
    }
}
