/*
 * Converts GcSysAi rows between the generated Dao type read from the database and the DtoGcSysAi
 * type used by callers, and runs list, insert, update and delete through one inner
 * DaoGcSysAiAccessor. Every public method first points that inner accessor at the inherited _con,
 * so a connection must be set on the base before any call. Reads go QueryList, then
 * FetchFromDatabase, then MapDaoToDto for each row. Writes fill a Dao from CreateObject through
 * MapDtoToDao and hand it to the inner accessor.
 */
using System;
using System.Collections.Generic;
using DbAccess;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcSysAiAccessor : DtoAccessorBase, IDtoGcSysAiAccessor
    {
        /// <summary>
        /// One inner accessor is shared by every call on this object, and each public method
        /// re-sets its connection just before using it.
        /// </summary>
        private DaoGcSysAiAccessor internalAccessor = new DaoGcSysAiAccessor();

        /// <summary>
        ///   Converts the Dao to a Dto
        /// </summary>
        /// <param name="dao"> The Dao read from the database </param>
        /// <returns> A Dto with all fields filled</returns>
        private DtoGcSysAi FetchFromDatabase(DaoGcSysAi dao)
        {
            // This trace object is used only to report a mapping failure below.
            var logger = new CS3Trace(null);
            var dto = new DtoGcSysAi();
            try
            {
                // A failure while mapping is logged and swallowed here, so a bad row never stops
                // QueryList from building the rest of the list.
                MapDaoToDto(dao, dto);
            }
            catch (Exception ex)
            {
                logger.Error(delegate(object Error)
                             {
                                 // HardwareId shows in the message only if the mapping reached
                                 // that assignment before it threw; otherwise it holds the new
                                 // Dto's initial value.
                                 return String.Format("Exception='{0}' HW-Id='{1}'", ex.Message,
                                                      dto.HardwareId);
                             });
            }
            // The Dto comes back even after a failure, possibly only partly filled, and the caller
            // is given no sign of the error.
            return dto;
        }


        public IList<IDtoGcSysAi> QueryList(DtoGcSysAiCriteria criteria)
        {
            // Put in the entering and leaving functions because these are multithreaded functions
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            // EH is created on entry and Exit is called only on the normal path, so an exception
            // from the query skips it.
            EH eh = new EH(log);
            // This must come before QueryList so that the shared inner accessor uses this object's
            // current connection.
            internalAccessor.SetDbConnection(_con);
            // A newly constructed primary key object, not the criteria argument, is what the inner
            // query receives.
            var criteriaDao = new DaoGcSysAiPrimaryKey();
            IList<DaoGcSysAi> resultdao = internalAccessor.QueryList(criteriaDao);

            var list = new List<IDtoGcSysAi>();
            foreach (DaoGcSysAi dao in resultdao)
            {
                // Produces one Dto per Dao, in the order the inner accessor returned them, so an
                // empty result gives an empty list.
                DtoGcSysAi dto = FetchFromDatabase(dao);
                list.Add(dto);
            }

            eh.Exit();
            
            return list;
        }

        public bool InsertObject(IDtoGcSysAi dto)
        {
            // Put in the entering and leaving functions because these are multithreaded functions
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);
            // The null check runs before the connection is touched, so a null dto does no database
            // work.
            eh.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(_con);
            // The Dao comes from the inner accessor and is then filled from the Dto, so any field
            // the mapping skips keeps the value CreateObject gave it.
            DaoGcSysAi dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.InsertObject(dao);

            eh.Exit();
            // Always true when it returns; a failed insert can only show up as an exception.
            return true;
        }

        public bool UpdateObject(IDtoGcSysAi dto)
        {
            // Put in the entering and leaving functions because these are multithreaded functions
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);
            eh.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(_con);
            DaoGcSysAi dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            // Update uses the same create-then-map path as insert, so the key fields must already
            // be set on the Dto.
            internalAccessor.UpdateObject(dao);

            eh.Exit();
            return true;
        }

        public bool DeleteObject(IDtoGcSysAi dto)
        {
            // Put in the entering and leaving functions because these are multithreaded functions
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);
            eh.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(_con);
            DaoGcSysAi dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.DeleteObject(dao);


            eh.Exit();
            return true;
        }


        /// <summary>
        /// Only HardwareId, Type, DataType, Scanenable, Scanrate, Exclusive and, when writable, the
        /// full-scale fraction are copied; Status, ChanFormat and Timestamp flow only from database
        /// to Dto.
        /// </summary>
        private static void MapDtoToDao(IDtoGcSysAi dto, DaoGcSysAi dao)
        {
            // Put in the entering and leaving functions because these are multithreaded functions
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);
            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            dao.Hrdwr_id = dto.HardwareId;
            // The enum values are stored as nullable integers through the shared converters, which
            // MapDaoToDto reverses.
            dao.Type = InterfaceEnumsConverters.ConvertIoTypeToNullableInt32(dto.Type);
            dao.Datatype = InterfaceEnumsConverters.ConvertIoDataTypeToNullableInt32(dto.DataType);
            dao.Scanenable = dto.Scanenable;
            dao.Scanrate = dto.Scanrate;
            dao.Exclusive = dto.Exclusive;
            // When SupportsWriteValue is false, Fracfs_value is left as CreateObject set it.
            if (dto.SupportsWriteValue)
            {
                dao.Fracfs_value = (Nullable<Double>) dto.FractionFullScale;
            }

            eh.Exit();
        }


        private void MapDaoToDto(DaoGcSysAi dao, DtoGcSysAi dto)
        {
            // Put in the entering and leaving functions because these are multithreaded functions
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);
            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            dto.HardwareId = dao.Hrdwr_id;
            // Each nullable integer column is turned back into its interface enum by the matching
            // converter.
            dto.Type = InterfaceEnumsConverters.ConvertNullableInt32ToIoType(dao.Type);
            dto.Status = InterfaceEnumsConverters.ConvertNullableInt32ToIoStatus(dao.Status);
            dto.ChanFormat = dao.Chanformat;
            dto.FractionFullScale = dao.Fracfs_value;
            dto.DataType = InterfaceEnumsConverters.ConvertNullableInt32ToIoDataType(dao.Datatype);
            dto.Scanenable = dao.Scanenable;
            dto.Scanrate = dao.Scanrate;
            dto.Exclusive = dao.Exclusive;

            // Timestamp is read from the database but never written back by MapDtoToDao.
            dto.Timestamp = dao.Timestamp;

            eh.Exit();
        }
    }
}
