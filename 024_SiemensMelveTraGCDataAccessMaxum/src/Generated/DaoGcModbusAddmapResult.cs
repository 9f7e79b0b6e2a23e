namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	using System;
    using Siemens.MelveTra.GC.DataAccess.Maxum;
    using System.Linq;

		/// <summary>
		/// Key selector for ilr_modbus_addmap rows. Each assigned property is passed to AddProperty
		/// under its column name, so only the columns a caller actually sets take part in the
		/// selection. The properties are write-only and cannot be read back from the key.
		/// </summary>
		internal class DaoGcModbusAddmapPrimaryKey :SelectionKeyBase {
			/// <summary>
			/// Modbus_address is a plain int, so a set always passes a concrete value, including
			/// zero. The other selectors are nullable and can also be assigned null.
			/// </summary>
			public int Modbus_address{
				set { base.AddProperty("Modbus_address",value); }
			}
			 /// <summary>
			 /// Property names here are capitalised, while the record below registers lower-case
			 /// column names through AddUsedField. Any code that matches the two sets of names has
			 /// to allow for that difference.
			 /// </summary>
			 public int? Slave_address{
				set { base.AddProperty("Slave_address",value); }
			}
			 public int? Slave_address2{
				set { base.AddProperty("Slave_address2",value); }
			}
			 public string Deviceref{
				set { base.AddProperty("Deviceref",value); }
			}
			 public int? Ref_index{
				set { base.AddProperty("Ref_index",value); }
			}
			 public string Host_tagname{
				set { base.AddProperty("Host_tagname",value); }
			}
			 public string Description{
				set { base.AddProperty("Description",value); }
			}
			 public string Data_type{
				set { base.AddProperty("Data_type",value); }
			}
			 public int? Anlz{
				set { base.AddProperty("Anlz",value); }
			}
			 public int? Application{
				set { base.AddProperty("Application",value); }
			}
			 public int? Stream{
				set { base.AddProperty("Stream",value); }
			}
			 public int? Result{
				set { base.AddProperty("Result",value); }
			}
			 public int? Scale_factor{
				set { base.AddProperty("Scale_factor",value); }
			}
			 public int? Bad_value{
				set { base.AddProperty("Bad_value",value); }
			}
			 public string Value{
				set { base.AddProperty("Value",value); }
			}
			 /// <summary>
			 /// Lastreceived is passed as a DateTime? exactly as the caller supplies it. The key
			 /// does no conversion or rounding before handing it on.
			 /// </summary>
			 public DateTime? Lastreceived{
				set { base.AddProperty("Lastreceived",value); }
			}
			 public string Value_type{
				set { base.AddProperty("Value_type",value); }
			}
			 public string Initvalue{
				set { base.AddProperty("Initvalue",value); }
			}
			 public bool? Configure{
				set { base.AddProperty("Configure",value); }
			}
			 public int? Write_offset{
				set { base.AddProperty("Write_offset",value); }
			}
			 public int? Binref{
				set { base.AddProperty("Binref",value); }
			}
			 public int? Binref2{
				// The selector ends at Binref2. Euhiref and Euhi_address have no setters here, so
				// rows can only be selected by them through other means.
				set { base.AddProperty("Binref2",value); }
			}
	}

    
    /// <summary>
    /// Table Record ilr_modbus_addmap
    /// </summary>
    internal class DaoGcModbusAddmapResult: DaoGcBase
    {
        #region Members
        /// <summary>
        /// Modbus_address is non-nullable, so a record that never had it set still reports 0 rather
        /// than null. ToString prints it either way.
        /// </summary>
        private int _modbus_address;
        /// <summary>
        /// The nullable members start as null, so "not loaded" and "stored as NULL" look the same
        /// through the getters. Use the used-field list to tell them apart.
        /// </summary>
        private int? _slave_address = null;
        private int? _slave_address2 = null;
        private string _deviceref;
        private int? _ref_index = null;
        private string _host_tagname;
        private string _description;
        private string _data_type;
        private int? _anlz = null;
        private int? _application = null;
        private int? _stream = null;
        private int? _result = null;
        private int? _scale_factor = null;
        private int? _bad_value = null;
        private string _value;
        private DateTime? _lastreceived = null;
        private string _value_type;
        private string _initvalue;
        private bool? _configure = null;
        private int? _write_offset = null;
        private int? _binref = null;
        private int? _binref2 = null;
        private int? _euhiref = null;
        private int? _euhi_address = null;
        #endregion
        
        #region Properties
        
        /// <summary>
        /// remote host modbus address for this tag
        /// </summary>
        public int Modbus_address{
            get {
                return _modbus_address;
            }
            // Every setter stores the value and then calls AddUsedField with the lower-case column
            // name. It does this even when the value is null or unchanged, so an assignment always
            // marks the column as used.
            set {
                _modbus_address = value;
                AddUsedField("modbus_address");
            }
        }
        
        /// <summary>
        /// This tag&apos;s Modbus slave address within the Tag Host
        /// </summary>
        public int? Slave_address{
            get {
                return _slave_address;
            }
            set {
                _slave_address = value;
                AddUsedField("slave_address");
            }
        }
        
        /// <summary>
        /// This tag&apos;s second Modbus slave address within the Tag Host
        /// </summary>
        public int? Slave_address2{
            get {
                return _slave_address2;
            }
            set {
                _slave_address2 = value;
                AddUsedField("slave_address2");
            }
        }
        
        /// <summary>
        /// Device Name from cadmap if data is not read in HexaDecimal
        /// </summary>
        public string Deviceref{
            get {
                return _deviceref;
            }
            set {
                _deviceref = value;
                AddUsedField("deviceref");
            }
        }
        
        /// <summary>
        /// The device index from cadmap if data is not read in HexaDecimal
        /// </summary>
        public int? Ref_index{
            get {
                return _ref_index;
            }
            set {
                _ref_index = value;
                AddUsedField("ref_index");
            }
        }
        
        /// <summary>
        /// tagname in remote host
        /// </summary>
        public string Host_tagname{
            get {
                return _host_tagname;
            }
            set {
                _host_tagname = value;
                AddUsedField("host_tagname");
            }
        }
        
        /// <summary>
        /// Description for tag
        /// </summary>
        public string Description{
            get {
                return _description;
            }
            set {
                _description = value;
                AddUsedField("description");
            }
        }
        
        /// <summary>
        /// type of plc data (INT,BINARY,REAL)
        /// </summary>
        public string Data_type{
            get {
                return _data_type;
            }
            set {
                _data_type = value;
                AddUsedField("data_type");
            }
        }
        
        /// <summary>
        /// tag assigned to this analyzer
        /// </summary>
        public int? Anlz{
            get {
                return _anlz;
            }
            set {
                _anlz = value;
                AddUsedField("anlz");
            }
        }
        
        /// <summary>
        /// tag in this application gets analyzer tag values
        /// </summary>
        public int? Application{
            get {
                return _application;
            }
            set {
                _application = value;
                AddUsedField("application");
            }
        }
        
        /// <summary>
        /// tag in this stream gets value from analyzer
        /// </summary>
        public int? Stream{
            get {
                return _stream;
            }
            set {
                _stream = value;
                AddUsedField("stream");
            }
        }
        
        /// <summary>
        /// tag maps into this ilr_result.resultid
        /// </summary>
        public int? Result{
            get {
                return _result;
            }
            set {
                _result = value;
                AddUsedField("result");
            }
        }
        
        /// <summary>
        /// analyzer scaling from  - to (INT) / pure factor to normalize to a value in % (REAL)
        /// </summary>
        public int? Scale_factor{
            get {
                return _scale_factor;
            }
            set {
                _scale_factor = value;
                AddUsedField("scale_factor");
            }
        }
        
        /// <summary>
        /// 0 = use last value;&lt;br /&gt; 1 = use alarm value
        /// </summary>
        public int? Bad_value{
            get {
                return _bad_value;
            }
            set {
                _bad_value = value;
                AddUsedField("bad_value");
            }
        }
        
        /// <summary>
        /// last value read from modbus tcpip (may not be scaled yet)
        /// </summary>
        public string Value{
            // Value is kept as the raw string last read. No scaling by Scale_factor is applied
            // here, so callers must scale it themselves where needed.
            get {
                return _value;
            }
            set {
                _value = value;
                AddUsedField("value");
            }
        }
        
        /// <summary>
        /// time value was last read from PLC
        /// </summary>
        public DateTime? Lastreceived{
            get {
                return _lastreceived;
            }
            set {
                _lastreceived = value;
                AddUsedField("lastreceived");
            }
        }
        
        /// <summary>
        /// id of value set in ach_value_type entity
        /// </summary>
        public string Value_type{
            get {
                return _value_type;
            }
            set {
                _value_type = value;
                AddUsedField("value_type");
            }
        }
        
        /// <summary>
        /// Value to set for this tag during initialization cycle
        /// </summary>
        public string Initvalue{
            get {
                return _initvalue;
            }
            set {
                _initvalue = value;
                AddUsedField("initvalue");
            }
        }
        
        /// <summary>
        /// If true then this tag is enabled for reads
        /// </summary>
        public bool? Configure{
            get {
                return _configure;
            }
            // Configure is a tri-state bool?, so null is a distinct value from false. Assigning
            // null still registers "configure" as used.
            set {
                _configure = value;
                AddUsedField("configure");
            }
        }
        
        /// <summary>
        /// Modbus write address offset
        /// </summary>
        public int? Write_offset{
            get {
                return _write_offset;
            }
            set {
                _write_offset = value;
                AddUsedField("write_offset");
            }
        }
        
        /// <summary>
        /// Reference to a set of bits in a 16-bit register defined in ilr_modbus_binmap.  This is a reference to ilr_modbus_binmap.binrec. If this column is not null, data_type must be &ldquo;integer&rdquo;
        /// </summary>
        public int? Binref{
            get {
                return _binref;
            }
            // Nothing in this setter checks Data_type. The rule in the summary, that a non-null
            // Binref needs an integer data_type, is not enforced by this record.
            set {
                _binref = value;
                AddUsedField("binref");
            }
        }
        
        /// <summary>
        /// Reference to a set of bits in a 16-bit register defined in ilr_modbus_binmap. This is a reference to ilr_modbus_binmap.binrec. If this column is not null, data_type must be &ldquo;integer&rdquo;
        /// </summary>
        public int? Binref2{
            get {
                return _binref2;
            }
            set {
                _binref2 = value;
                AddUsedField("binref2");
            }
        }
        
        /// <summary>
        /// This relates to Euhi extensions. As of PACSystems R.8x.xx/8.30+, the optional optimization function should be enabled in Device Status to prevent time outs in DCOM OLE comms between EUHi Connect and Mod Connect. Address of remote EUHi 2 address space host. SeeModbus Addmap CSV Layout and Limitations on page 264 for details
        /// </summary>
        public int? Euhiref{
            get {
                return _euhiref;
            }
            set {
                // Euhiref and Euhi_address are tracked in the used-field list like the other
                // columns.
                _euhiref = value;
                AddUsedField("euhiref");
            }
        }
        
        /// <summary>
        /// This relates to Euhi extensions. As of PACSystems R.8x.xx/8.30+, the optional optimization function should be enabled in Device Status to prevent time outs in DCOM OLE comms between EUHi Connect and Mod Connect. Address of remote EUHi 2 address space host. SeeModbus Addmap CSV Layout and Limitations on page 264 for details
        /// </summary>
        public int? Euhi_address{
            get {
                return _euhi_address;
            }
            set {
                _euhi_address = value;
                AddUsedField("euhi_address");
            }
        }
        #endregion
        
        #region Methods		
        public override string ToString()
        {
        	// Only modbus_address is included in the text. Two records with the same address but
        	// different other columns print identically. For example, two rows both at address
        	// 40001 both give "DaoGcModbusAddmapResult: modbus_address=40001, ", which keeps the
        	// trailing ", ".
        	string retVal = "DaoGcModbusAddmapResult: modbus_address=" + (_modbus_address).ToString() + ", ";
            return retVal;
        }                
        #endregion  
        
    		
    }			
}
