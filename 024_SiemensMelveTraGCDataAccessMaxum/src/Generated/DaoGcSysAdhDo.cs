/*
 * Holds one row's values in nullable fields behind properties whose setters also pass the
 * lowercase column name to the base class's AddUsedField. Any assignment, even of null or an
 * unchanged value, marks that column as used, while reading a property marks nothing. Fields never
 * assigned keep their defaults: null for all of them except the hardware id, which starts as an
 * empty string.
 */
using System;
using System.Data.SqlTypes;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcSysAdhDo : DaoGcBase
    {
        public string Hrdwr_id { get {return _hrdwr_id; } set { _hrdwr_id = value; AddUsedField("hrdwr_id");}}
        public int? Adhref { get {return _adhref; } set { _adhref = value; AddUsedField("adhref");}}
        public int? Status { get {return _status; } set { _status = value; AddUsedField("status");}}
        public Boolean? Exclusive { get {return _exclusive; } set { _exclusive = value; AddUsedField("exclusive");}}
        public int? Type { get {return _type; } set { _type = value; AddUsedField("type");}}
        public int? Chanformat { get {return _chanformat; } set { _chanformat = value; AddUsedField("chanformat");}}
        public DateTime? Timestamp { get {return _timestamp; } set { _timestamp = value; AddUsedField("timestamp");}}
        public Boolean? Value { get {return _value; } set { _value = value; AddUsedField("value");}}
        /// <summary>
        /// Pulse_duration, Pulse_polarity_neg and Dotimerref appear here but not among
        /// DaoGcSysAdhDiPrimaryKey's properties, which have Scanenable instead.
        /// </summary>
        public int? Pulse_duration { get {return _pulse_duration; } set { _pulse_duration = value; AddUsedField("pulse_duration");}}
        public int? Pulse_polarity_neg { get {return _pulse_polarity_neg; } set { _pulse_polarity_neg = value; AddUsedField("pulse_polarity_neg");}}
        public int? Dotimerref { get {return _dotimerref; } set { _dotimerref = value; AddUsedField("dotimerref");}}
        public int? Scanrate { get {return _scanrate; } set { _scanrate = value; AddUsedField("scanrate");}}
        public int? Unit { get {return _unit; } set { _unit = value; AddUsedField("unit");}}
        public int? Loop { get {return _loop; } set { _loop = value; AddUsedField("loop");}}
        public int? Slot { get {return _slot; } set { _slot = value; AddUsedField("slot");}}
        public int? Channel { get {return _channel; } set { _channel = value; AddUsedField("channel");}}

        /// <summary>
        /// Only the hardware id is reported, so a Hrdwr_id of "A1" gives "DaoGcSysAdhDo:
        /// hrdwr_id=A1, " with its trailing comma and space.
        /// </summary>
        public override string ToString(){
            return "DaoGcSysAdhDo: " + "hrdwr_id=" + _hrdwr_id.ToString() + ", " + ""; 
        }
        
        /// <summary>
        /// This is the one field that does not default to null. It holds an empty string until
        /// Hrdwr_id is assigned.
        /// </summary>
        private string _hrdwr_id="";
        private int? _adhref=null;
        private int? _status=null;
        private Boolean? _exclusive=null;
        private int? _type=null;
        private int? _chanformat=null;
        private DateTime? _timestamp=null;
        private Boolean? _value=null;
        private int? _pulse_duration=null;
        private int? _pulse_polarity_neg=null;
        private int? _dotimerref=null;
        private int? _scanrate=null;
        private int? _unit=null;
        private int? _loop=null;
        private int? _slot=null;
        private int? _channel=null;
    }
}
