/*
 * Presents Modbus map items kept in two tables, a general address map and a separate result map,
 * as one list of IDtoGcModbusMapItem, and sends updates and deletes back to the matching table.
 * QueryList reads the general table and drops rows whose value type converts to RESULT. It then
 * appends every row of the result table, so RESULT items in the list come only from the result
 * accessor. UpdateObject and DeleteObject pick the table from dto.ItemType. Each public method
 * passes the inherited _con to the DAO accessor it uses before calling it, so a connection must be
 * set on the base first.
 */
using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Both DAO accessors are created with the instance, so each call only needs to hand them the
    /// current connection.
    /// </summary>
    public class DtoGcModbusMapItemAccessor:
        DtoAccessorBase, IDtoGcModbusMapItemAccessor
    {
        /// <summary>
        /// Builds the list in two passes: non-result items from the general table first, then all
        /// items from the result table.
        /// </summary>
        public IList<IDtoGcModbusMapItem> QueryList(DtoGcModbusMapItemCriteria criteria)
        {
            CommonUtilities.CS3Trace cs3t = CommonUtilities.OBJECT.CS3Trace(this);
            cs3t.Info();
            // Both accessors get the connection here because both tables are read below.
            internalAccessor.SetDbConnection(_con);
            internalResultAccessor.SetDbConnection(_con);

            // Both keys are created with no fields set.
            DaoGcModbusAddmapPrimaryKey daoCrit = new DaoGcModbusAddmapPrimaryKey();
            DaoGcModbusAddmapResultPrimaryKey daoCrit2 = new DaoGcModbusAddmapResultPrimaryKey();

            var dtoList = new List<IDtoGcModbusMapItem>();
            var daoList = internalAccessor.QueryList(daoCrit);
            DtoGcModbusMapItem dto;
            foreach (var dao in daoList)
            {
                // Rows of the general table typed RESULT are skipped, so the result rows in the
                // list are only those read from the result table in the second loop.
                if(InterfaceEnumsConverters.MapStringToModbusItemType(dao.Value_type) != ModbusItemType.RESULT)
                {
                    dto = new DtoGcModbusMapItem();
                    MapDaoToDto(dao, dto);
                    dtoList.Add(dto);
                }
            }
            // Result rows are appended after all non-result rows, so the list order is grouped by
            // table, not by Ref_index.
            var daoList2 = internalResultAccessor.QueryList(daoCrit2);
            foreach (var daoResult in daoList2)
            {
                // A new DTO is made per row, because the list keeps references to each one.
                dto = new DtoGcModbusMapItem();
                MapDaoToDto(daoResult, dto);
                dtoList.Add(dto);
            }

            return dtoList;
        }

        /// <summary>
        /// This accessor can't create items, and InsertObject likewise throws
        /// NotSupportedException.
        /// </summary>
        public IDtoGcModbusMapItem CreateObject()
        {
            throw new NotSupportedException();
        }

        public IDtoGcModbusMapItem ReadObject(DtoGcModbusMapItemCriteria criteria)
        {
            CommonUtilities.CS3Trace cs3t = CommonUtilities.OBJECT.CS3Trace(this);
            cs3t.Info();
            // Only the general table's accessor is given the connection, since only that table is
            // read here.
            internalAccessor.SetDbConnection(_con);
            DaoGcModbusAddmapPrimaryKey daoCrit = new DaoGcModbusAddmapPrimaryKey();

            internalAccessor.ReadObject(daoCrit);

            var dto = new DtoGcModbusMapItem();
            return dto;
        }

        public bool InsertObject(IDtoGcModbusMapItem dto)
        {
            throw new NotSupportedException();
        }

        public bool UpdateObject(IDtoGcModbusMapItem dto)
        {
            CommonUtilities.CS3Trace cs3t = CommonUtilities.OBJECT.CS3Trace(this);
            cs3t.Info();
            // The DTO's ItemType picks the table, so an item read from the result table must keep
            // ItemType RESULT to be written back there.
            if (dto.ItemType == ModbusItemType.RESULT)
            {
                internalResultAccessor.SetDbConnection(_con);
                // A fresh DAO from the accessor is filled from every DTO field, including
                // Ref_index, and then passed to UpdateObject.
                var dao = internalResultAccessor.CreateObject();
                MapDtoToDao(dto, dao);
                internalResultAccessor.UpdateObject(dao);
            }
            else
            {
                // Every item type other than RESULT is written to the general table.
                internalAccessor.SetDbConnection(_con);
                var dao = internalAccessor.CreateObject();
                MapDtoToDao(dto, dao);
                internalAccessor.UpdateObject(dao);
            }

            return true;
        }

        public bool DeleteObject(IDtoGcModbusMapItem dto)
        {
            CommonUtilities.CS3Trace cs3t = CommonUtilities.OBJECT.CS3Trace(this);
            cs3t.Info();
            // Same routing as UpdateObject: RESULT goes to the result table, any other type to the
            // general table.
            if (dto.ItemType == ModbusItemType.RESULT)
            {
                internalResultAccessor.SetDbConnection(_con);
                // The DAO handed to DeleteObject is built from the whole DTO, not only from its
                // Id.
                var daoResult = internalResultAccessor.CreateObject();
                MapDtoToDao(dto, daoResult);
                internalResultAccessor.DeleteObject(daoResult);
                return true;
            }
            internalAccessor.SetDbConnection(_con);
            var dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.DeleteObject(dao);
            return true;
        }

        /// <summary>
        /// Copies a general-table row into the DTO; EH throws or logs through the shared Logging
        /// instance if either argument is null. Nullable Ref_index and Slave_address become -1 when
        /// empty, so a row with no Slave_address gives ModbusSlaveAddress -1. Type strings are
        /// turned into enums by InterfaceEnumsConverters.
        /// </summary>
        private static void MapDaoToDto(DaoGcModbusAddmap dao, DtoGcModbusMapItem dto)
        {
            CommonUtilities.Logging log = CommonUtilities.Logging.GetInstance();
            CommonUtilities.EH eh = new CommonUtilities.EH(log);        // build EH for logging and exceptions
            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            // Values are copied as they stand.
            dto.AnalyzerId = dao.Anlz;
            dto.ApplicationId = dao.Application;
            dto.BadValue = dao.Bad_value;
            dto.DataType = InterfaceEnumsConverters.MapStringToModbusDataType(dao.Data_type);
            dto.Description = dao.Description;
            dto.HostTagname = dao.Host_tagname;
            // -1 marks a row that has no Ref_index.
            dto.Id = dao.Ref_index.GetValueOrDefault(-1);
            dto.InitialValue = dao.Initvalue;
            dto.ItemType = InterfaceEnumsConverters.MapStringToModbusItemType(dao.Value_type);
            dto.ModbusRegisterAddress = dao.Modbus_address;
            dto.ModbusSlaveAddress = dao.Slave_address.GetValueOrDefault(-1);
            dto.ResultId = dao.Result;
            dto.ScaleFactor = dao.Scale_factor;
            dto.StreamId = dao.Stream;
            dto.Value = dao.Value;
            dto.WriteOffset = dao.Write_offset;
            eh.Exit();
        }

        /// <summary>
        /// Same mapping as the general-table overload, plus EuhiAddress, which is filled only for
        /// items read from the result table.
        /// </summary>
        private static void MapDaoToDto(DaoGcModbusAddmapResult dao, DtoGcModbusMapItem dto)
        {
            CommonUtilities.Logging log = CommonUtilities.Logging.GetInstance();
            CommonUtilities.EH eh = new CommonUtilities.EH(log);        // build EH for logging and exceptions
            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            dto.AnalyzerId = dao.Anlz;
            dto.ApplicationId = dao.Application;
            dto.BadValue = dao.Bad_value;
            dto.DataType = InterfaceEnumsConverters.MapStringToModbusDataType(dao.Data_type);
            dto.Description = dao.Description;
            dto.HostTagname = dao.Host_tagname;
            dto.Id = dao.Ref_index.GetValueOrDefault(-1);
            dto.InitialValue = dao.Initvalue;
            dto.ItemType = InterfaceEnumsConverters.MapStringToModbusItemType(dao.Value_type);
            dto.ModbusRegisterAddress = dao.Modbus_address;
            dto.ModbusSlaveAddress = dao.Slave_address.GetValueOrDefault(-1);
            dto.ResultId = dao.Result;
            dto.ScaleFactor = dao.Scale_factor;
            dto.StreamId = dao.Stream;
            dto.Value = dao.Value;
            dto.WriteOffset = dao.Write_offset;
            dto.EuhiAddress = dao.Euhi_address;
            eh.Exit();
        }

        /// <summary>
        /// Reverse of MapDaoToDto for the general table: the enums are turned back into their
        /// strings and EuhiAddress is not written. The Id and slave address are copied as they are,
        /// so a -1 that came from an empty column is stored as -1.
        /// </summary>
        private static void MapDtoToDao(IDtoGcModbusMapItem dto, DaoGcModbusAddmap dao)
        {
            CommonUtilities.Logging log = CommonUtilities.Logging.GetInstance();
            CommonUtilities.EH eh = new CommonUtilities.EH(log);        // build EH for logging and exceptions
            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            // Ref_index is set from Id, so the DTO's Id must be kept unchanged between reading and
            // writing.
            dao.Ref_index = dto.Id;
            dao.Host_tagname = dto.HostTagname;
            dao.Description = dto.Description;
            dao.Data_type = InterfaceEnumsConverters.MapModbusDataTypeToString(dto.DataType);
            dao.Modbus_address = dto.ModbusRegisterAddress;
            dao.Anlz = dto.AnalyzerId;
            dao.Application = dto.ApplicationId;
            dao.Stream = dto.StreamId;
            dao.Result = dto.ResultId;
            dao.Value_type = InterfaceEnumsConverters.MapModbusItemTypeToString(dto.ItemType);
            dao.Initvalue = dto.InitialValue;
            dao.Value = dto.Value;
            dao.Slave_address = dto.ModbusSlaveAddress;
            dao.Scale_factor = dto.ScaleFactor;
            dao.Bad_value = dto.BadValue;
            dao.Write_offset = dto.WriteOffset;
            eh.Exit();
        }

        /// <summary>
        /// Same as the general-table overload, plus Euhi_address for the result table.
        /// </summary>
        private static void MapDtoToDao(IDtoGcModbusMapItem dto, DaoGcModbusAddmapResult dao)
        {
            CommonUtilities.Logging log = CommonUtilities.Logging.GetInstance();
            CommonUtilities.EH eh = new CommonUtilities.EH(log);        // build EH for logging and exceptions
            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            dao.Ref_index = dto.Id;
            dao.Host_tagname = dto.HostTagname;
            dao.Description = dto.Description;
            dao.Data_type = InterfaceEnumsConverters.MapModbusDataTypeToString(dto.DataType);
            dao.Modbus_address = dto.ModbusRegisterAddress;
            dao.Anlz = dto.AnalyzerId;
            dao.Application = dto.ApplicationId;
            dao.Stream = dto.StreamId;
            dao.Result = dto.ResultId;
            dao.Value_type = InterfaceEnumsConverters.MapModbusItemTypeToString(dto.ItemType);
            dao.Initvalue = dto.InitialValue;
            dao.Slave_address = dto.ModbusSlaveAddress;
            dao.Value = dto.Value;
            dao.Euhi_address = dto.EuhiAddress;
            dao.Scale_factor = dto.ScaleFactor;
            dao.Bad_value = dto.BadValue;
            dao.Write_offset = dto.WriteOffset;
            eh.Exit();
        }



        /// <summary>
        /// Reads and writes the general Modbus address map.
        /// </summary>
        private DaoGcModbusAddmapAccessor internalAccessor = new DaoGcModbusAddmapAccessor();
        /// <summary>
        /// Reads and writes the Modbus result map, the only one that carries Euhi_address.
        /// </summary>
        private DaoGcModbusAddmapResultAccessor internalResultAccessor = new DaoGcModbusAddmapResultAccessor();
    }
}    
