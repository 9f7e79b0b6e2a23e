/*
 * Holds one serial network row as properties backed by private fields. It also records which
 * columns a caller has assigned: every setter stores the value and then passes the lowercase
 * column name to the inherited AddUsedField. A field that is never set keeps its default and is
 * not recorded. This lets an untouched column be told apart from one explicitly set to null
 * through what AddUsedField collected.
 */
#region

using System;

#endregion

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcDviSerialNetwork : DaoGcBase
    {
        #region Variables

        private String _drivername;
        private String _networkaddress;
        /// <summary>
        /// Unlike the other fields, this one starts as an empty string, not null, so a fresh object
        /// reports "" for Networkname and in ToString. This default is not recorded as used.
        /// </summary>
        private String _networkname = "";
        private String _parity;
        private int? _baud;
        private int? _databits;
        private bool? _disable;
        private int? _status;
        private int? _stopbits;
        private DateTime? _statsfrequency;

        #endregion

        #region Constructors

        public DaoGcDviSerialNetwork()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// The value is stored before AddUsedField runs. Setting a property again calls
        /// AddUsedField again with the same name.
        /// </summary>
        public string Networkname { get { return _networkname; } set { _networkname = value; AddUsedField("networkname"); } }
        public string Drivername { get { return _drivername; } set { _drivername = value; AddUsedField("drivername"); } }
        public string Networkaddress { get { return _networkaddress; } set { _networkaddress = value; AddUsedField("networkaddress"); } }
        public int? Status { get { return _status; } set { _status = value; AddUsedField("status"); } }
        public DateTime? Statsfrequency { get { return _statsfrequency; } set { _statsfrequency = value; AddUsedField("statsfrequency"); } }
        public bool? Disable { get { return _disable; } set { _disable = value; AddUsedField("disable"); } }
        public int? Baud { get { return _baud; } set { _baud = value; AddUsedField("baud"); } }
        public string Parity { get { return _parity; } set { _parity = value; AddUsedField("parity"); } }
        public int? Databits { get { return _databits; } set { _databits = value; AddUsedField("databits"); } }
        public int? Stopbits { get { return _stopbits; } set { _stopbits = value; AddUsedField("stopbits"); } }

        /// <summary>
        /// Only networkname appears, and the text always ends with ", ". For example, a name "COM1"
        /// gives "DaoGcDviSerialNetwork: networkname=COM1, ", and a null name prints as nothing
        /// because string concatenation treats null as empty.
        /// </summary>
        public override string ToString()
        {
            return "DaoGcDviSerialNetwork: networkname=" + _networkname + ", ";
        }

        #endregion
    }
}
