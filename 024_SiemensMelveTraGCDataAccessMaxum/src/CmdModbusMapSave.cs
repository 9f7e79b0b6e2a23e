/*
 * Persists one Modbus map item as a table row. Execute picks the target table from the item's type
 * and turns the item type and data type enums into strings. It then builds an INSERT with one
 * column per item property and runs it on the connection that SetConnection stored earlier.
 * SetConnection must be called first, because Execute uses _con directly. Any failure while
 * building or executing is traced and rethrown as a new Exception whose message carries the SQL
 * text built so far.
 */
using System;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class CmdModbusMapSave : ICmdModbusMapSave
    {
        /// <summary>
        /// Set only through SetConnection; it stays null when the passed object is not an
        /// RtrdbConnection, because of the as-cast.
        /// </summary>
        [NonSerialized]
        private RtrdbConnection _con;

        /// <summary>
        /// Executes the command - inserts the modbus map item into its table
        /// </summary>
        /// <returns>false: on unknown item type, true:else</returns>
        public bool Execute (IDtoGcModbusMapItem modbusMapItem)
        {
            CS3Trace t = new CS3Trace(null);
            // Declared outside the try so the catch block can put the SQL in its error message; it
            // is still empty if the failure happens before ToString runs.
            string _sql = string.Empty;

            try
            {
                string tableName = GetModbusTableName(modbusMapItem.ItemType);
                string itemType = InterfaceEnumsConverters.MapModbusItemTypeToString(modbusMapItem.ItemType);
                string dataType = InterfaceEnumsConverters.MapModbusDataTypeToString(modbusMapItem.DataType);

                // An empty string from the item type mapping ends the command with false, before
                // any SQL is built or run.
                if (itemType == string.Empty)
                    return false;

                SqlInsertBuilder updateBuilder = new SqlInsertBuilder(tableName);
                updateBuilder.AddValueField("ref_index", modbusMapItem.Id);
                updateBuilder.AddValueField("host_tagname", modbusMapItem.HostTagname);
                updateBuilder.AddValueField("description", modbusMapItem.Description);
                updateBuilder.AddValueField("data_type", dataType);
                updateBuilder.AddValueField("modbus_address", modbusMapItem.ModbusRegisterAddress);
                updateBuilder.AddValueField("anlz", modbusMapItem.AnalyzerId);
                updateBuilder.AddValueField("application", modbusMapItem.ApplicationId);
                updateBuilder.AddValueField("stream", modbusMapItem.StreamId);
                updateBuilder.AddValueField("result", modbusMapItem.ResultId);
                updateBuilder.AddValueField("value_type", InterfaceEnumsConverters.MapModbusItemTypeToString(modbusMapItem.ItemType));
                updateBuilder.AddValueField("initvalue", modbusMapItem.InitialValue);
                updateBuilder.AddValueField("slave_address", modbusMapItem.ModbusSlaveAddress);
                updateBuilder.AddValueField("scale_factor", modbusMapItem.ScaleFactor);
                updateBuilder.AddValueField("bad_value", modbusMapItem.BadValue);
                updateBuilder.AddValueField("configure", true);
                updateBuilder.AddValueField("write_offset", modbusMapItem.WriteOffset);
                updateBuilder.AddValueField("value", modbusMapItem.Value);
                // Only RESULT items, which go to modbus_addmap_result, also write euhi_address;
                // the nullable EuhiAddress is passed to the builder as it is.
                if (modbusMapItem.ItemType == ModbusItemType.RESULT)
                {
                    int? orgEuhiAddress = modbusMapItem.EuhiAddress;
                    updateBuilder.AddValueField("euhi_address", orgEuhiAddress);
                }

                _sql = updateBuilder.ToString();
                // The statement is traced and executed only when the builder produced text; an
                // empty result skips execution and still returns true.
                if (_sql != string.Empty)
                {
                    t.InfoHigh(insert => _sql);
                    _con.ExecuteNonQuery(_sql);
                }
            }
            catch (Exception ex)
            {
                string error = MessageBuilder.BuildMessage("steMessage_Modbus_ErrorInsert", "Error when inserting data to table 'modbus_addmap': Sql='{0}' ->errorMsg='{1}'", _sql, ex.Message);
                t.Error(insertError => error);

                // The original exception is not chained, so callers get only the formatted message
                // with the SQL and the error text.
                throw new Exception(error);
            }

            return true;
        }

        public void SetConnection (object connection)
        {
            _con = connection as RtrdbConnection;
        }
        public object GetConnection ()
        {
            return _con;
        }

        /// <summary>
        /// Maps each listed item type to its own table, for example ECHG to modbus_addmap_echg; any
        /// type not listed falls back to the generic modbus_addmap table.
        /// </summary>
        private string GetModbusTableName (ModbusItemType valuetype)
        {
            switch (valuetype)
            {
                case ModbusItemType.RESULT: return "modbus_addmap_result";
                case ModbusItemType.CALIBRATE: return "modbus_addmap_calibrate";
                case ModbusItemType.ANALYZERSTATUS: return "modbus_addmap_astat";
                case ModbusItemType.EUHI: return "modbus_addmap_euhi";
                case ModbusItemType.ECHG: return "modbus_addmap_echg";
                case ModbusItemType.DCHG: return "modbus_addmap_dchg";
                default: return "modbus_addmap";
            }
        }
    }

}
