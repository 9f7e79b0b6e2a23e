/*
 * Holds one Modbus map entry: host tag name, description, data type, register and slave addresses,
 * and optional analyzer, application, stream and result ids. It also carries scale factor, bad
 * value, value and initial value, item type, write offset and EuhiAddress.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcModbusMapItem : IDtoGcModbusMapItem
    {
        #region IDtoGcModbusMapItem Members

        public int Id { get; set; }
        public string HostTagname { get; set; }
        public string Description { get; set; }
        public ModbusDataType DataType { get; set; }
        public int ModbusRegisterAddress { get; set; }
        public int? AnalyzerId { get; set; }
        public int? ApplicationId { get; set; }
        public int? StreamId { get; set; }
        public int? ResultId { get; set; }
        /// <summary>
        /// ScaleFactor and BadValue are nullable ints, not doubles, so they only store whole
        /// numbers, while Value and InitialValue are kept as strings.
        /// </summary>
        public int? ScaleFactor { get; set; }
        public int? BadValue { get; set; }
        public string Value { get; set; }
        public ModbusItemType ItemType { get; set; }
        public string InitialValue { get; set; }
        public int ModbusSlaveAddress { get; set; }
        public int? WriteOffset { get; set; }
        public int? EuhiAddress { get; set; }

        #endregion
    }
}
