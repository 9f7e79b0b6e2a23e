/*
 * Moves SysAi records between the generated DAO layer and business DTOs through one
 * DaoGcSysAiAccessor held per instance, reconnecting it to the inherited _con at the start of
 * every public call. Reads pass each DAO row through FetchFromDatabase, which maps the row and
 * logs mapping errors instead of rethrowing them. Writes build a DAO from CreateObject, copy the
 * DTO onto it and hand it to insert, update or delete. Each public method and each mapper opens an
 * EH trace on the shared Logging instance and calls Exit before returning normally.
 */
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcSysAiAccessor : DtoAccessorBase, IDtoGcSysAiAccessor
    {
        private DaoGcSysAiAccessor internalAccessor = new DaoGcSysAiAccessor();

        #region
        /// <summary>
        /// Converts one DAO row. If MapDaoToDto throws, the message and the DTO's HardwareId are
        /// written through CS3Trace and the partly filled DTO is still returned, so a bad row does
        /// not stop QueryList.
        /// </summary>
        private DtoGcSysAi FetchFromDatabase(DaoGcSysAi dao)
        {
            CS3Trace trace = new CS3Trace((object)null);
            DtoGcSysAi dto = new DtoGcSysAi();

            try
            {
                MapDaoToDto(dao, dto);
            }
            catch (Exception ex)
            {
                // HardwareId is the first field MapDaoToDto assigns, so it is normally already set
                // when a later conversion throws.
                trace.Error(Error => String.Format("Exception='{0}' HW-Id='{1}'", ex.Message, dto.HardwareId));
            }

            return dto;
        }
        #endregion

        #region Accessors
        /// <summary>
        /// Queries with a fresh, unset key and converts every returned row; rows whose mapping
        /// fails still appear in the list with whatever fields were set.
        /// </summary>
        public IList<IDtoGcSysAi> QueryList(DtoGcSysAiCriteria criteria)
        {
            Logging log = Logging.GetInstance();
            EH trace = new EH(log);

            this.internalAccessor.SetDbConnection(_con);
            DaoGcSysAiPrimaryKey key = new DaoGcSysAiPrimaryKey();
            IList<DaoGcSysAi> results = this.internalAccessor.QueryList(key);

            List<IDtoGcSysAi> objects = new List<IDtoGcSysAi>();
            foreach (DaoGcSysAi dao in results)
            {
                DtoGcSysAi dto = FetchFromDatabase(dao);

                objects.Add(dto);
            }
            trace.Exit();
            return objects;
        }

        /// <summary>
        /// Check_NotNull runs before the connection is set; the method returns true once
        /// InsertObject returns.
        /// </summary>
        public bool InsertObject(IDtoGcSysAi dto)
        {
            Logging log = Logging.GetInstance();
            EH trace = new EH(log);

            trace.Check_NotNull(dto, "dto was null");

            this.internalAccessor.SetDbConnection(_con);
            // Starting from CreateObject means columns the mapper does not assign keep that
            // object's values.
            DaoGcSysAi dao = this.internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            this.internalAccessor.InsertObject(dao);

            trace.Exit();
            return true;
        }

        public bool UpdateObject(IDtoGcSysAi dto)
        {
            Logging log = Logging.GetInstance();
            EH trace = new EH(log);

            trace.Check_NotNull(dto, "dto was null");

            this.internalAccessor.SetDbConnection(_con);
            // Same build-and-map sequence as InsertObject, ending in UpdateObject.
            DaoGcSysAi dao = this.internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            this.internalAccessor.UpdateObject(dao);

            trace.Exit();
            return true;
        }

        public bool DeleteObject(IDtoGcSysAi dto)
        {
            Logging log = Logging.GetInstance();
            EH trace = new EH(log);

            trace.Check_NotNull(dto, "dto was null");

            this.internalAccessor.SetDbConnection(_con);
            // Delete also sends a fully mapped DAO, not only the hardware id.
            DaoGcSysAi dao = this.internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            this.internalAccessor.DeleteObject(dao);

            trace.Exit();
            return true;
        }
        #endregion

        #region Support methods
        /// <summary>
        /// Status, Chanformat and Timestamp flow one way only: MapDaoToDto reads them, but this
        /// method never writes them.
        /// </summary>
        private static void MapDtoToDao(IDtoGcSysAi dto, DaoGcSysAi dao)
        {
            Logging log = Logging.GetInstance();
            EH trace = new EH(log);

            trace.Check_NotNull(dao, "dao was null");
            trace.Check_NotNull(dto, "dto was null");

            dao.Hrdwr_id = dto.HardwareId;
            dao.Type = InterfaceEnumsConverters.ConvertIoTypeToNullableInt32(dto.Type);
            dao.Datatype = InterfaceEnumsConverters.ConvertIoDataTypeToNullableInt32(dto.DataType);
            dao.Scanenable = dto.Scanenable;
            dao.Scanrate = dto.Scanrate;
            dao.Exclusive = dto.Exclusive;

            // Fracfs_value is written only when the DTO reports SupportsWriteValue; otherwise the
            // DAO keeps the value it got from CreateObject.
            if (dto.SupportsWriteValue)
            {
                dao.Fracfs_value = dto.FractionFullScale;
            }

            trace.Exit();
        }

        private void MapDaoToDto(DaoGcSysAi dao, DtoGcSysAi dto)
        {
            Logging log = Logging.GetInstance();
            EH trace = new EH(log);

            trace.Check_NotNull(dao, "dao was null");
            trace.Check_NotNull(dto, "dto was null");

            dto.HardwareId = dao.Hrdwr_id;
            // Type, Status and DataType are nullable ints in the DAO and are converted to
            // interface enums through InterfaceEnumsConverters.
            dto.Type = InterfaceEnumsConverters.ConvertNullableInt32ToIoType(dao.Type);
            dto.Status = InterfaceEnumsConverters.ConvertNullableInt32ToIoStatus(dao.Status);
            dto.ChanFormat = dao.Chanformat;
            dto.FractionFullScale = dao.Fracfs_value;
            dto.DataType = InterfaceEnumsConverters.ConvertNullableInt32ToIoDataType(dao.Datatype);
            dto.Scanenable = dao.Scanenable;
            dto.Scanrate = dao.Scanrate;
            dto.Exclusive = dao.Exclusive;
            dto.Timestamp = dao.Timestamp;

            trace.Exit();
        }
        #endregion
    }
}
