/*
 * Converts GcSysAo rows between the generated Dao type and DtoGcSysAo and runs list, insert,
 * update and delete through one inner DaoGcSysAoAccessor. Each public method sets the inner
 * accessor's connection from the inherited _con first, so the base connection must exist before
 * any call. Reading maps every returned Dao through FetchDataFromDatabase and MapDaoToDto. Writing
 * maps a Dto onto a Dao from CreateObject, then inserts, updates or deletes it.
 */
using System;
using System.Collections.Generic;
using DbAccess;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcSysAoAccessor : DtoAccessorBase, IDtoGcSysAoAccessor
    {
        /// <summary>
        /// Shared by every method of this object, and reconnected to _con at the start of each one.
        /// </summary>
        private DaoGcSysAoAccessor internalAccessor = new DaoGcSysAoAccessor();

        /// <summary>
        /// Converts the Dao to a Dto
        /// </summary>
        /// <param name="dao"> The Dao read from the database </param>
        /// <returns> A Dto with all fields filled</returns>
        private DtoGcSysAo FetchDataFromDatabase(DaoGcSysAo dao)
        {
            // This trace object is used only to report a mapping failure.
            var logger = new CS3Trace(null);
            var dto = new DtoGcSysAo();
            try
            {
                // If mapping throws, the error is logged and the loop in QueryList carries on with
                // the next row.
                MapDaoToDto(dao, dto);
            }
            catch (Exception ex)
            {
                logger.Error(delegate(object Error)
                             {
                                 // HardwareId in this message is filled only if mapping got as far
                                 // as copying it.
                                 return String.Format("Exception='{0}' HW-Id='{1}'", ex.Message,
                                                      dto.HardwareId);
                             });
            }
            // Returned even when mapping failed part way, so callers cannot tell a complete Dto
            // from a partial one.
            return dto;
        }


        #region IDtoGcSysAoAccessor Members

        public IList<IDtoGcSysAo> QueryList(DtoGcSysAoCriteria criteria)
        {
            // Put in the entering and leaving functions because these are multithreaded functions
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            // EH wraps the call, but Exit at the end is reached only when nothing throws.
            EH eh = new EH(log);
            // Must precede the query so the shared inner accessor runs on this object's
            // connection.
            internalAccessor.SetDbConnection(_con);
            // The inner query receives a fresh primary key object, not the criteria passed in.
            var criteriaDao = new DaoGcSysAoPrimaryKey();
            IList<DaoGcSysAo> resultdao = internalAccessor.QueryList(criteriaDao);

            var list = new List<IDtoGcSysAo>();
            foreach (DaoGcSysAo dao in resultdao)
            {
                var dto = new DtoGcSysAo();
                // The Dto used is the one FetchDataFromDatabase builds and returns.
                dto = FetchDataFromDatabase(dao);

                list.Add(dto);
            }
            eh.Exit();
            return list;
        }

        public bool InsertObject(IDtoGcSysAo dto)
        {
            // Put in the entering and leaving functions because these are multithreaded functions
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);
            // A null dto is rejected before any database work.
            eh.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(_con);
            // Fields the mapping does not copy keep whatever value CreateObject gave the Dao.
            DaoGcSysAo dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.InsertObject(dao);

            eh.Exit();
            // Returns true on every normal exit; failure is signalled only by an exception.
            return true;
        }

        public bool UpdateObject(IDtoGcSysAo dto)
        {
            // Put in the entering and leaving functions because these are multithreaded functions
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);
            eh.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(_con);
            DaoGcSysAo dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            // Update and delete build their Dao the same way as insert, so the Dto must carry the
            // key values the inner accessor needs.
            internalAccessor.UpdateObject(dao);

            eh.Exit();
            return true;
        }

        public bool DeleteObject(IDtoGcSysAo dto)
        {
            // Put in the entering and leaving functions because these are multithreaded functions
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);
            eh.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(_con);
            DaoGcSysAo dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.DeleteObject(dao);

            eh.Exit();
            return true;
        }

        #endregion


        /// <summary>
        /// Copies ChanFormat, unlike the GcSysAi mapping, but not Status or Timestamp, which are
        /// read from the database only.
        /// </summary>
        private static void MapDtoToDao(IDtoGcSysAo dto, DaoGcSysAo dao)
        {
            // Put in the entering and leaving functions because these are multithreaded functions
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);
            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            dao.Hrdwr_id = dto.HardwareId;
            dao.Type = InterfaceEnumsConverters.ConvertIoTypeToNullableInt32(dto.Type);
            dao.Datatype = InterfaceEnumsConverters.ConvertIoDataTypeToNullableInt32(dto.DataType);
            dao.Chanformat = dto.ChanFormat;
            dao.Exclusive = dto.Exclusive;
            // The full-scale fraction reaches the Dao only when SupportsWriteValue is true;
            // otherwise the CreateObject value stays.
            if (dto.SupportsWriteValue)
            {
                dao.Fracfs_value = (Nullable<Double>) dto.FractionFullScale;
            }

            eh.Exit();
        }


        private void MapDaoToDto(DaoGcSysAo dao, DtoGcSysAo dto)
        {
            // Put in the entering and leaving functions because these are multithreaded functions
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);
            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            dto.HardwareId = dao.Hrdwr_id;
            // The nullable integer columns are turned back into interface enums by the converters
            // that MapDtoToDao's calls reverse.
            dto.Type = InterfaceEnumsConverters.ConvertNullableInt32ToIoType(dao.Type);
            dto.Status = InterfaceEnumsConverters.ConvertNullableInt32ToIoStatus(dao.Status);
            dto.DataType = InterfaceEnumsConverters.ConvertNullableInt32ToIoDataType(dao.Datatype);
            dto.ChanFormat = dao.Chanformat;
            dto.FractionFullScale = dao.Fracfs_value;
            dto.Exclusive = dao.Exclusive;
            // Timestamp is taken from the database and has no counterpart in MapDtoToDao.
            dto.Timestamp = dao.Timestamp;

            eh.Exit();
        }
    }
}
