/*
 * Reads and writes analog output hardware records, converting DaoGcSysAo rows to DtoGcSysAo
 * objects and back in the same way as the analog input accessor. Each public method that reaches
 * the database points the shared DAO accessor at _con before calling it, so the connection from
 * DtoAccessorBase must be set first. Listing returns every row, and single-object creation and
 * reads throw NotSupportedException. Insert, update and delete each build a row through
 * MapDtoToDao and pass it to the DAO accessor; unlike inputs, these writes carry channel format
 * and no scan settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcSysAoAccessor : DtoAccessorBase, IDtoGcSysAoAccessor
    {
        /// <summary>
        /// One DAO accessor serves every call on this instance and is pointed at the current
        /// connection again on each call.
        /// </summary>
        private DaoGcSysAoAccessor internalAccessor = new DaoGcSysAoAccessor();

        /// <summary>
        /// Maps a record read from the database to a DTO.
        /// </summary>
        private DtoGcSysAo FetchDataFromDatabase(DaoGcSysAo dao)
        {
            // A mapping failure is caught and traced with its message and whatever hardware id had
            // been copied so far. The partly filled DTO is still returned, so the list keeps one
            // entry per row.
            var tracer = new CS3Trace();
            var dto = new DtoGcSysAo();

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

        public IList<IDtoGcSysAo> QueryList(DtoGcSysAoCriteria criteria)
        {
            var logging = Logging.GetInstance();
            var assert = new EH(logging);

            internalAccessor.SetDbConnection(_con);
            // The list is read with a new, empty primary key. The result holds one DTO per
            // returned row, in the order the DAO accessor yields them.
            DaoGcSysAoPrimaryKey key = new DaoGcSysAoPrimaryKey();
            IList<DaoGcSysAo> daoList = internalAccessor.QueryList(key);
            List<IDtoGcSysAo> retVal = new List<IDtoGcSysAo>();

            foreach (var dao in daoList)
            {
                var dtoGcSysAo = new DtoGcSysAo();
                // The DTO built just above is replaced by the one that FetchDataFromDatabase
                // creates and returns.
                dtoGcSysAo = FetchDataFromDatabase(dao);
                retVal.Add(dtoGcSysAo);
            }
            assert.Exit();
            return retVal;
        }

        public IDtoGcSysAo CreateObject()
        {
            throw new NotSupportedException();
        }

        public IDtoGcSysAo ReadObject(DtoGcSysAoCriteria criteria)
        {
            throw new NotSupportedException();
        }

        public bool InsertObject(IDtoGcSysAo dto)
        {
            var logging = Logging.GetInstance();
            var assert = new EH(logging);
            assert.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(_con);
            // The DAO accessor supplies the row object, and MapDtoToDao fills it before the
            // insert. The method returns true whenever the insert call returns without throwing.
            DaoGcSysAo dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.InsertObject(dao);
            assert.Exit();
            return true;
        }

        public bool UpdateObject(IDtoGcSysAo dto)
        {
            var logging = Logging.GetInstance();
            var assert = new EH(logging);
            assert.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(_con);
            DaoGcSysAo dao = internalAccessor.CreateObject();
            // This follows the same sequence as InsertObject. Fields that MapDtoToDao does not
            // copy stay as CreateObject left them in the row sent to the update.
            MapDtoToDao(dto, dao);
            internalAccessor.UpdateObject(dao);
            assert.Exit();
            return true;
        }

        public bool DeleteObject(IDtoGcSysAo dto)
        {
            var logging = Logging.GetInstance();
            var assert = new EH(logging);
            assert.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(_con);
            DaoGcSysAo dao = internalAccessor.CreateObject();
            // A full mapped row is built even for a delete. The method returns true whenever the
            // delete call returns without throwing.
            MapDtoToDao(dto, dao);
            internalAccessor.DeleteObject(dao);
            assert.Exit();
            return true;
        }

        private static void MapDtoToDao(IDtoGcSysAo dto, DaoGcSysAo dao)
        {
            var logging = Logging.GetInstance();
            var assert = new EH(logging);
            assert.Check_NotNull(dao, "dao was null");
            assert.Check_NotNull(dto, "dto was null");

            dao.Hrdwr_id = dto.HardwareId;
            dao.Type = InterfaceEnumsConverters.ConvertIoTypeToNullableInt32(dto.Type);
            dao.Datatype = InterfaceEnumsConverters.ConvertIoDataTypeToNullableInt32(dto.DataType);

            // Channel format is written for outputs, while scan enable and scan rate are neither
            // written nor read by this accessor.
            dao.Chanformat = dto.ChanFormat;
            dao.Exclusive = dto.Exclusive;
            // Fraction of full scale is written only when the DTO reports that it supports a
            // written value. Otherwise the row keeps the value CreateObject gave it.
            if (dto.SupportsWriteValue)
            {
                dao.Fracfs_value = dto.FractionFullScale;
            }
            assert.Exit();
        }


        private void MapDaoToDto(DaoGcSysAo dao, DtoGcSysAo dto)
        {
            var logging = Logging.GetInstance();
            var assert = new EH(logging);
            assert.Check_NotNull(dao, "dao was null");
            assert.Check_NotNull(dto, "dto was null");

            dto.HardwareId = dao.Hrdwr_id;
            // The row stores type, status and data type as nullable integers, and
            // InterfaceEnumsConverters maps each one to its enum.
            dto.Type = InterfaceEnumsConverters.ConvertNullableInt32ToIoType(dao.Type);
            dto.Status = InterfaceEnumsConverters.ConvertNullableInt32ToIoStatus(dao.Status);
            dto.DataType = InterfaceEnumsConverters.ConvertNullableInt32ToIoDataType(dao.Datatype);

            dto.ChanFormat = dao.Chanformat;
            dto.FractionFullScale = dao.Fracfs_value;
            dto.Exclusive = dao.Exclusive;
            // Status and timestamp flow only from the row to the DTO, because MapDtoToDao never
            // writes them.
            dto.Timestamp = dao.Timestamp;
            assert.Exit();
        }
    }
}
