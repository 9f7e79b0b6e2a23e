/*
 * Builds a selection key for Modbus address-mapping rows. Each write-only property passes its name
 * and the given value to AddProperty of SelectionKeyBase, so a caller sets only the columns it
 * wants to match on and the base class holds what was collected. The names passed here are
 * capitalized like the property names, e.g. "Modbus_address", unlike the lowercase names that
 * DaoGcModbusAddmapResult records.
 */
using Siemens.MelveTra.DataAccess.DbAccess;
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// SelectionKey for Modbus address mapping
    /// </summary>
    internal class DaoGcModbusAddmapPrimaryKey : SelectionKeyBase
    {
        /// <summary>
        /// There are only setters, so the key can be filled but not read back. Modbus_address,
        /// Anlz, Application, Stream and Result take a plain int, so null cannot be passed for
        /// them.
        /// </summary>
        public int Modbus_address
        {
            set { AddProperty("Modbus_address", value); }
        }
        public int? Slave_address
        {
            set { AddProperty("Slave_address", value); }
        }
        public int? Slave_address2
        {
            set { AddProperty("Slave_address2", value); }
        }
        public string Deviceref
        {
            set { AddProperty("Deviceref", value); }
        }
        public int? Ref_index
        {
            set { AddProperty("Ref_index", value); }
        }
        public string Host_tagname
        {
            set { AddProperty("Host_tagname", value); }
        }
        public string Description
        {
            set { AddProperty("Description", value); }
        }
        public string Data_type
        {
            set { AddProperty("Data_type", value); }
        }
        public int Anlz
        {
            set { AddProperty("Anlz", value); }
        }
        public int Application
        {
            set { AddProperty("Application", value); }
        }
        public int Stream
        {
            set { AddProperty("Stream", value); }
        }
        public int Result
        {
            set { AddProperty("Result", value); }
        }
        public int? Scale_factor
        {
            set { AddProperty("Scale_factor", value); }
        }
        public int? Bad_value
        {
            set { AddProperty("Bad_value", value); }
        }
        public string Value
        {
            set { AddProperty("Value", value); }
        }
        public string Value_type
        {
            set { AddProperty("Value_type", value); }
        }
        public string Initvalue
        {
            set { AddProperty("Initvalue", value); }
        }
        /// <summary>
        /// Configure takes bool?, so true, false or null is handed to AddProperty as given.
        /// </summary>
        public bool? Configure
        {
            set { AddProperty("Configure", value); }
        }
        public int? Write_offset
        {
            set { AddProperty("Write_offset", value); }
        }
        /// <summary>
        /// Binref is the last setter here; Euhiref and Euhi_address, which DaoGcModbusAddmapResult
        /// carries, have no counterpart in this key.
        /// </summary>
        public int? Binref
        {
            set { AddProperty("Binref", value); }
        }
    }
}
