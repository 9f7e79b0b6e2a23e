/*
 * Holds one row of the dvi_serial_device table in private fields, each exposed by a property with
 * a getter that reads the field and a setter that stores the value and reports a lowercase column
 * name to the inherited AddUsedField. Reads never touch the base class, while every assignment is
 * also recorded by AddUsedField. ToString shows only the device name.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Summary data access object for the "dvi_serial_device" table.
    /// </summary>
    internal class DaoGcDviSerialDevice : DaoGcBase
    {
        /// <summary>
        /// Only this string field starts as an empty string; the other strings start as null. This
        /// lets ToString run on a fresh object, but if Devicename is later assigned null, ToString
        /// throws a NullReferenceException.
        /// </summary>
        private string _devicename = "";
        private string _networkname;
        private string _deviceaddress;
        /// <summary>
        /// The nullable fields start as null, which is also their default, so an unread and
        /// unassigned column holds no value rather than false, zero or a minimum date.
        /// </summary>
        private Nullable<bool> _disable = null;
        private Nullable<DateTime> _checkperiod = null;
        private Nullable<bool> _noscheduler = null;
        private Nullable<int> _status = null;
        private Nullable<int> _pollsdone = null;
        private Nullable<int> _writesdone = null;
        private Nullable<int> _pollsfailed = null;
        private Nullable<int> _writesfailed = null;
        private Nullable<DateTime> _lastheardfrom = null;
        private Nullable<DateTime> _statstimestamp = null;
        private string _type;
        private string _preamble;
        private string _prompt;
        private string _terminator;
        private string _prod;
        private string _crc;
        private Nullable<int> _timeout = null;
        private Nullable<bool> _forcetx = null;
        private Nullable<int> _total = null;

        public string Devicename
        {
            get { return _devicename; }
            // The setter stores the value first and then records the column. It does this even
            // when the value is null or equal to the current one, so any assignment at all marks
            // the column as used.
            set 
            { 
                _devicename = value;
                // Each column name passed to AddUsedField is the property name in lowercase, for
                // example Deviceaddress gives "deviceaddress". A new column should keep this
                // mapping so the recorded names match the fields they belong to.
                AddUsedField("devicename");
            }
        }

        public string Networkname 
        { 
            get { return _networkname; }
            set 
            { 
                _networkname = value;
                AddUsedField("networkname");
            }
        }

        public string Deviceaddress 
        { 
            get { return _deviceaddress; }
            set 
            { 
                _deviceaddress = value;
                AddUsedField("deviceaddress");
            }
        }

        /// <summary>
        /// Disable, Noscheduler and Forcetx are nullable bools, so they can hold true, false or no
        /// value at all.
        /// </summary>
        public Nullable<bool> Disable 
        { 
            get { return _disable; }
            set 
            { 
                _disable = value;
                AddUsedField("disable");
            }
        }

        public Nullable<DateTime> Checkperiod 
        { 
            get { return _checkperiod; }
            set 
            { 
                _checkperiod = value;
                AddUsedField("checkperiod");
            }
        }

        public Nullable<bool> Noscheduler 
        { 
            get { return _noscheduler; }
            set 
            { 
                _noscheduler = value;
                AddUsedField("noscheduler");
            }
        }

        public Nullable<int> Status 
        { 
            get { return _status; }
            set 
            { 
                _status = value;
                AddUsedField("status");
            }
        }

        /// <summary>
        /// The four poll and write counters are nullable ints that start as null rather than zero.
        /// </summary>
        public Nullable<int> Pollsdone 
        { 
            get { return _pollsdone; }
            set 
            { 
                _pollsdone = value;
                AddUsedField("pollsdone");
            }
        }

        public Nullable<int> Writesdone 
        { 
            get { return _writesdone; }
            set 
            { 
                _writesdone = value;
                AddUsedField("writesdone");
            }
        }

        public Nullable<int> Pollsfailed 
        { 
            get { return _pollsfailed; }
            set 
            { 
                _pollsfailed = value;
                AddUsedField("pollsfailed");
            }
        }

        public Nullable<int> Writesfailed 
        { 
            get { return _writesfailed; }
            set 
            { 
                _writesfailed = value;
                AddUsedField("writesfailed");
            }
        }

        public Nullable<DateTime> Lastheardfrom 
        { 
            get { return _lastheardfrom; }
            set 
            { 
                _lastheardfrom = value;
                AddUsedField("lastheardfrom");
            }
        }

        public Nullable<DateTime> Statstimestamp 
        { 
            get { return _statstimestamp; }
            set 
            { 
                _statstimestamp = value;
                AddUsedField("statstimestamp");
            }
        }

        public string Type 
        { 
            get { return _type; }
            set 
            { 
                _type = value;
                AddUsedField("type");
            }
        }

        public string Preamble 
        { 
            get { return _preamble; }
            set 
            { 
                _preamble = value;
                AddUsedField("preamble");
            }
        }

        public string Prompt 
        { 
            get { return _prompt; }
            set 
            { 
                _prompt = value;
                AddUsedField("prompt");
            }
        }

        public string Terminator 
        { 
            get { return _terminator; }
            set 
            { 
                _terminator = value;
                AddUsedField("terminator");
            }
        }

        public string Prod 
        { 
            get { return _prod; }
            set 
            { 
                _prod = value;
                AddUsedField("prod");
            }
        }

        public string Crc 
        { 
            get { return _crc; }
            set 
            { 
                _crc = value;
                AddUsedField("crc");
            }
        }

        public Nullable<int> Timeout 
        { 
            get { return _timeout; }
            set 
            { 
                _timeout = value;
                AddUsedField("timeout");
            }
        }

        public Nullable<bool> Forcetx
        {
            get { return _forcetx; }
            set 
            { 
                _forcetx = value;
                AddUsedField("forcetx");
            }
        }
        public Nullable<int> Total
        {
            get { return _total; }
            set 
            { 
                _total = value;
                AddUsedField("total");
            }
        }

        /// <summary>
        /// Builds a short label that contains only the device name and ends in a comma and a space.
        /// For example, a device named DEV1 gives "DaoGcDviSerialDevice: devicename=DEV1, ". On a
        /// fresh object it gives "DaoGcDviSerialDevice: devicename=, ".
        /// </summary>
        public override string ToString()
        {
            return "DaoGcDviSerialDevice: devicename=" + _devicename.ToString() + ", ";
        }

    }

}
