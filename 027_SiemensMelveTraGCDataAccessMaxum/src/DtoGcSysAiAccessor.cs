/*
 * Reads and writes analog input hardware records directly rather than through the generic base,
 * converting each DaoGcSysAi row to a DtoGcSysAi and back. Each public method that reaches the
 * database first hands the connection _con from DtoAccessorBase to the shared DAO accessor and
 * then calls it, so a connection must be set on this object beforehand. Listing returns every row,
 * while creating or reading a single object throws NotSupportedException. Writes go through
 * MapDtoToDao, which sends only the configurable fields; status, channel format and timestamp flow
 * only from row to DTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcSysAiAccessor : DtoAccessorBase, IDtoGcSysAiAccessor
    {
        /// <summary>
        /// One DAO accessor serves every call on this instance and is pointed at the current
        /// connection again on each call.
        /// </summary>
        private DaoGcSysAiAccessor internalAccessor = new DaoGcSysAiAccessor();

        /// <summary>
        /// Fetches a DTO from the underlying database.
        /// </summary>
        private DtoGcSysAi FetchFromDatabase(DaoGcSysAi dao)
        {
            // A mapping failure is caught and traced with its message and whatever hardware id had
            // been copied so far. The DTO is still returned, partly filled, so the caller gets one
            // entry per row.
            var tracer = new CS3Trace();
            var dto = new DtoGcSysAi();

            try
            {
                MapDaoToDto(dao, dto);
            }
            catch (Exception ex)
            {
                tracer.Error(Error => String.Format("Exception='{0}' HW-Id='{1}'", ex.Message, dto.HardwareId));
            }

            return dto;
        }

        public IList<IDtoGcSysAi> QueryList(DtoGcSysAiCriteria criteria)
        {
            var logging = Logging.GetInstance();
            var assert = new EH(logging);

            internalAccessor.SetDbConnection(_con);
            // The list is read with a new, empty primary key. The result holds one DTO per
            // returned row, in the order the DAO accessor yields them.
            DaoGcSysAiPrimaryKey key = new DaoGcSysAiPrimaryKey();
            IList<DaoGcSysAi> daoList = internalAccessor.QueryList(key);
            List<IDtoGcSysAi> retVal = new List<IDtoGcSysAi>();

            foreach (var dao in daoList)
            {
                var dtoGcSysAi = FetchFromDatabase(dao);
                retVal.Add(dtoGcSysAi);
            }
            assert.Exit();
            return retVal;
        }

        public IDtoGcSysAi CreateObject()
        {
            throw new NotSupportedException();
        }

        public IDtoGcSysAi ReadObject(DtoGcSysAiCriteria criteria)
        {
            throw new NotSupportedException();
        }

        public bool InsertObject(IDtoGcSysAi dto)
        {
            var logging = Logging.GetInstance();
            var assert = new EH(logging);
            assert.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(_con);
            // The DAO accessor supplies the row object, and MapDtoToDao fills it before the
            // insert. The method returns true whenever the insert call returns without throwing.
            DaoGcSysAi dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.InsertObject(dao);
            assert.Exit();
            return true;
        }

        public bool UpdateObject(IDtoGcSysAi dto)
        {
            var logging = Logging.GetInstance();
            var assert = new EH(logging);
            assert.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(_con);
            // This follows the same sequence as InsertObject. The row sent to the update holds
            // only the fields MapDtoToDao copies; all other fields stay as CreateObject left them.
            DaoGcSysAi dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.UpdateObject(dao);
            assert.Exit();
            return true;
        }

        public bool DeleteObject(IDtoGcSysAi dto)
        {
            var logging = Logging.GetInstance();
            var assert = new EH(logging);
            assert.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(_con);
            // A full mapped row is built even for a delete. The method returns true whenever the
            // delete call returns without throwing.
            DaoGcSysAi dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.DeleteObject(dao);
            assert.Exit();
            return true;
        }

        private static void MapDtoToDao(IDtoGcSysAi dto, DaoGcSysAi dao)
        {
            var logging = Logging.GetInstance();
            var assert = new EH(logging);
            assert.Check_NotNull(dao, "dao was null");
            assert.Check_NotNull(dto, "dto was null");

            dao.Hrdwr_id = dto.HardwareId;
            dao.Type = InterfaceEnumsConverters.ConvertIoTypeToNullableInt32(dto.Type);
            dao.Datatype = InterfaceEnumsConverters.ConvertIoDataTypeToNullableInt32(dto.DataType);

            // Scan enable and scan rate are written for inputs, but channel format is not, which
            // is the reverse of the analog output mapping.
            dao.Scanenable = dto.Scanenable;
            dao.Scanrate = dto.Scanrate;
            dao.Exclusive = dto.Exclusive;
            // Fraction of full scale is written only when the DTO reports that it supports a
            // written value. Otherwise the row keeps the value CreateObject gave it.
            if (dto.SupportsWriteValue)
            {
                dao.Fracfs_value = dto.FractionFullScale;
            }
            assert.Exit();
        }

        private void MapDaoToDto(DaoGcSysAi dao, DtoGcSysAi dto)
        {
            var logging = Logging.GetInstance();
            var assert = new EH(logging);
            assert.Check_NotNull(dao, "dao was null");
            assert.Check_NotNull(dto, "dto was null");


            dto.HardwareId = dao.Hrdwr_id;
            // Type, status and data type are stored as nullable integers in the row, and
            // InterfaceEnumsConverters turns them into the DTO's enum values.
            dto.Type = InterfaceEnumsConverters.ConvertNullableInt32ToIoType(dao.Type);
            dto.Status = InterfaceEnumsConverters.ConvertNullableInt32ToIoStatus(dao.Status);
            dto.ChanFormat = dao.Chanformat;
            dto.FractionFullScale = dao.Fracfs_value;
            dto.DataType = InterfaceEnumsConverters.ConvertNullableInt32ToIoDataType(dao.Datatype);

            dto.Scanenable = dao.Scanenable;
            dto.Scanrate = dao.Scanrate;
            dto.Exclusive = dao.Exclusive;
            dto.Timestamp = dao.Timestamp;
            assert.Exit();
        }
    }
}
