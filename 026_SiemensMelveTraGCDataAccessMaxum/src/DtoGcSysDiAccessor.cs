/*
 * Converts GcSysDi rows between the generated Dao type and DtoGcSysDi and runs list, insert,
 * update and delete through one inner DaoGcSysDiAccessor. Every public method connects that inner
 * accessor to the inherited _con first, so the base connection has to be set before use. QueryList
 * maps each returned Dao through FetchDataFromDatabase and MapDaoToDto. The write methods map the
 * Dto onto a Dao from CreateObject and pass it on.
 */
using System;
using System.Collections.Generic;
using DbAccess;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcSysDiAccessor : DtoAccessorBase, IDtoGcSysDiAccessor
    {
        /// <summary>
        /// One instance serves all calls on this object; each method re-sets its connection before
        /// using it.
        /// </summary>
        private DaoGcSysDiAccessor internalAccessor = new DaoGcSysDiAccessor();

        /// <summary>
        ///   Converts the Dao to a Dto
        /// </summary>
        /// <param name="dao"> The Dao read from the database </param>
        /// <returns> A Dto with all fields filled</returns>
        private DtoGcSysDi FetchDataFromDatabase(DaoGcSysDi dao)
        {
            // This trace object is used only to report a mapping failure.
            var logger = new CS3Trace(null);
            var dto = new DtoGcSysDi();
            try
            {
                // A mapping error is logged and swallowed, so one bad row does not abort the whole
                // list.
                MapDaoToDto(dao, dto);
            }
            catch (Exception ex)
            {
                logger.Error(delegate(object Error)
                             {
                                 // HardwareId appears in the message only if mapping copied it
                                 // before the failure.
                                 return String.Format("Exception='{0}' HW-Id='{1}'", ex.Message,
                                                      dto.HardwareId);
                             });
            }
            // The possibly partial Dto is returned regardless, with no error flag.
            return dto;
        }


        #region IDtoGcSysDiAccessor Members

        public IList<IDtoGcSysDi> QueryList(DtoGcSysDiCriteria criteria)
        {
            // Put in the entering and leaving functions because these are multithreaded functions
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            // EH marks entry; its Exit below is skipped if the query throws.
            EH eh = new EH(log);
            // Needed before the query so the shared inner accessor uses this object's connection.
            internalAccessor.SetDbConnection(_con);
            // A new primary key object is what the inner query receives as its criteria.
            var criteriaDao = new DaoGcSysDiPrimaryKey();
            IList<DaoGcSysDi> resultdao = internalAccessor.QueryList(criteriaDao);

            var list = new List<IDtoGcSysDi>();
            foreach (DaoGcSysDi dao in resultdao)
            {
                var dto = new DtoGcSysDi();
                // The Dto kept is the one FetchDataFromDatabase returns.
                dto = FetchDataFromDatabase(dao);
                list.Add(dto);
            }

            eh.Exit();
            return list;
        }

        public bool InsertObject(IDtoGcSysDi dto)
        {
            // Put in the entering and leaving functions because these are multithreaded functions
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);
            eh.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(_con);
            // CreateObject supplies the Dao, and any field the mapping skips keeps its value from
            // there.
            DaoGcSysDi dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.InsertObject(dao);

            eh.Exit();
            // Always true on a normal return; errors reach the caller only as exceptions.
            return true;
        }

        public bool UpdateObject(IDtoGcSysDi dto)
        {
            // Put in the entering and leaving functions because these are multithreaded functions
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);
            eh.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(_con);
            DaoGcSysDi dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.UpdateObject(dao);

            eh.Exit();
            return true;
        }

        public bool DeleteObject(IDtoGcSysDi dto)
        {
            // Put in the entering and leaving functions because these are multithreaded functions
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);
            eh.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(_con);
            DaoGcSysDi dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            // Delete uses the same create-then-map path, so the Dto's key values decide which row
            // the inner accessor targets.
            internalAccessor.DeleteObject(dao);

            eh.Exit();
            return true;
        }

        #endregion


        /// <summary>
        /// Unlike the GcSysAi and GcSysAo mappings, this one writes Status and Timestamp back to
        /// the Dao and has no DataType or full-scale fraction.
        /// </summary>
        private static void MapDtoToDao(IDtoGcSysDi dto, DaoGcSysDi dao)
        {
            // Put in the entering and leaving functions because these are multithreaded functions
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);
            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            dao.Hrdwr_id = dto.HardwareId;
            dao.Type = InterfaceEnumsConverters.ConvertIoTypeToNullableInt32(dto.Type);
            // Status goes through the converter that MapDaoToDto's ConvertNullableInt32ToIoStatus
            // reverses.
            dao.Status = InterfaceEnumsConverters.ConvertIoStatusToNullableInt32(dto.Status);
            dao.Scanenable = dto.Scanenable;
            dao.Scanrate = dto.Scanrate;
            dao.Exclusive = dto.Exclusive;
            // Value is copied only when SupportsWriteValue is true; otherwise the Dao keeps the
            // value CreateObject gave it.
            if (dto.SupportsWriteValue)
            {
                dao.Value = dto.Value;
            }
            // Timestamp is copied whether or not the value is writable.
            dao.Timestamp = dto.Timestamp;

            eh.Exit();
        }


        /// <summary>
        /// Every column is read into the Dto, including Value, which MapDtoToDao writes back only
        /// when writable.
        /// </summary>
        private void MapDaoToDto(DaoGcSysDi dao, DtoGcSysDi dto)
        {
            // Put in the entering and leaving functions because these are multithreaded functions
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);
            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            dto.HardwareId = dao.Hrdwr_id;
            dto.Type = InterfaceEnumsConverters.ConvertNullableInt32ToIoType(dao.Type);
            dto.Status = InterfaceEnumsConverters.ConvertNullableInt32ToIoStatus(dao.Status);
            dto.Scanenable = dao.Scanenable;
            dto.Scanrate = dao.Scanrate;
            dto.Value = dao.Value;
            dto.Exclusive = dao.Exclusive;

            dto.Timestamp = dao.Timestamp;
            eh.Exit();
        }
    }
}
