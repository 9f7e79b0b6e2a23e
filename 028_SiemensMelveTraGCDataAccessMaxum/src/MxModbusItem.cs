using System.Collections.Generic;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
    /// <summary>
    /// Business object for one row of the modbus_addmap table: one item of the analyzer's Modbus
    /// address map, keyed by its Modbus address.
    /// </summary>
    public class MxModbusItem : BOBase<MxModbusItem>
    {
        public static string TableName = "modbus_addmap";
        public static string FieldNames = "*";

        static MxModbusItem()
        {
            Property2FieldMap = new Dictionary<string, string>
            {
                {"ModbusAddress","modbus_address"},
            };
        }

        public int ModbusAddress
        {
            get { return this.Field<int>("modbus_address"); }
            set { this.SetField<int>("modbus_address", value); }
        }
    }
}
