/*
 * Copies records between the generated DaoGcSysDiAccessor layer (DaoGcSysDi) and DtoGcSysDi
 * objects. QueryList fetches rows through the DAO accessor and maps each with MapDaoToDto.
 * InsertObject, UpdateObject and DeleteObject each map one DTO into a new DAO with MapDtoToDao,
 * then call the matching DAO operation. Every one of these methods first sets the DAO accessor's
 * connection from _con, inherited from DtoAccessorBase. CreateObject and ReadObject are not
 * supported and throw NotSupportedException.
 */
using System;
using System.Collections.Generic;


namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using BusinessLogic.Interfaces;
    using CommonUtilities;
    using GC.DataAccess.Maxum.Generated;

    public class DtoGcSysDiAccessor : DtoAccessorBase, IDtoGcSysDiAccessor
    {
        /// <summary>
        /// Single records are not created or read through this accessor; callers list them with
        /// QueryList.
        /// </summary>
        public IDtoGcSysDi CreateObject()
        {
            throw new NotSupportedException();
        }

        public IDtoGcSysDi ReadObject(DtoGcSysDiCriteria criteria)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// One DAO accessor per instance, reused by every call. Because each public method resets
        /// its connection from _con first, it always follows the connection current at that call.
        /// </summary>
        private DaoGcSysDiAccessor internalAccessor = new DaoGcSysDiAccessor();

        #region IDtoGcSysDiAccessor/IDtoAccessor<DtoGcSysDi,DtoGcSysDiCriteria> Members

        /// <summary>
        /// Basic data access without FK dereferencing
        /// </summary>      
        /// <param name="dao">Unmapped DAO class</param>
        /// <returns>Mapped DTO class</returns>
        private DtoGcSysDi FetchDataFromDatabase(DaoGcSysDi dao)
        {
            CS3Trace cS3TraceLogger = new CS3Trace(null);
            DtoGcSysDi dto = new DtoGcSysDi();
            // Exceptions from MapDaoToDto are logged, not rethrown. The returned DTO keeps the
            // fields mapped before the failure and defaults for the rest, and QueryList still adds
            // it to its list.
            try
            {
                MapDaoToDto(dao, dto);
            }
            catch (Exception ex)
            {
                // HardwareId is copied first, so this message names it whenever the failure comes
                // from a later field.
                cS3TraceLogger.Error(Error => string.Format("Exception='{0}' HW-Id='{1}'", ex.Message, dto.HardwareId));
            }
            return dto;
        }
        
        #region IDtoGcSysDiAccessor Members
        /// <summary>
        /// Returns the list of the DtoGcSysDi.
        /// </summary>
        /// <returns>List that has the DtoGcSysDi</returns>
        public IList<IDtoGcSysDi> QueryList(DtoGcSysDiCriteria criteria)
        {
            Logging log = Logging.GetInstance();
            EH eh = new EH(log);
            internalAccessor.SetDbConnection(_con);
            // The criteria argument is ignored. A freshly created, empty primary key is sent, and
            // the list holds whatever rows the DAO accessor returns for it.
            DaoGcSysDiPrimaryKey primarykey = new DaoGcSysDiPrimaryKey();
            IList<DaoGcSysDi> listdao = internalAccessor.QueryList(primarykey);

            List<IDtoGcSysDi> dtolist = new List<IDtoGcSysDi>();
            DtoGcSysDi dtosysdi;

            // Each DAO row becomes one DTO, in the same order. An empty DAO list gives an empty
            // result, not null.
            foreach (DaoGcSysDi dao in listdao)
            {
                dtosysdi = new DtoGcSysDi();
                dtosysdi = FetchDataFromDatabase(dao);
                dtolist.Add(dtosysdi);
            }
            eh.Exit();
            return dtolist;
        }

        #endregion

        #endregion

        #region IDtoGcSysDiAccessor Members

        public bool InsertObject(IDtoGcSysDi dto)
        {
            Logging log = Logging.GetInstance();
            EH eh = new EH(log);
            eh.Check_NotNull(dto, "dto was null");
            internalAccessor.SetDbConnection(_con);
            // The DAO starts from CreateObject and is then filled from the DTO. A field
            // MapDtoToDao leaves out keeps its starting value, for example Value when writing is
            // not allowed.
            DaoGcSysDi dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.InsertObject(dao);
            eh.Exit();
            // Always true when reached. A failing DAO call ends the method with its exception
            // instead of returning false.
            return true;
        }

        public bool UpdateObject(IDtoGcSysDi dto)
        {
            Logging log = Logging.GetInstance();
            EH eh = new EH(log);
            eh.Check_NotNull(dto, "dto was null");
            internalAccessor.SetDbConnection(_con);
            DaoGcSysDi dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            // Same sequence as InsertObject, ending in an update of the mapped DAO.
            internalAccessor.UpdateObject(dao);
            eh.Exit();
            return true;
        }

        public bool DeleteObject(IDtoGcSysDi dto)
        {
            Logging log = Logging.GetInstance();
            EH eh = new EH(log);
            eh.Check_NotNull(dto, "dto was null");
            internalAccessor.SetDbConnection(_con);
            DaoGcSysDi dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            // Even a delete maps the whole DTO first, so each conversion in MapDtoToDao has to
            // succeed before the DAO delete runs.
            internalAccessor.DeleteObject(dao);
            eh.Exit();
            return true;
        }

        #endregion

        #region Private static

        private static void MapDtoToDao(IDtoGcSysDi dto, DaoGcSysDi dao)
        {
            #region EH

            Logging log = Logging.GetInstance();
            EH eh = new EH(log);

            #endregion

            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            #region Basic Mapping

            // Status and Timestamp travel only from DAO to DTO. This method does not write them.
            dao.Hrdwr_id = dto.HardwareId;
            // The Type enum is stored as a nullable integer, converted by
            // InterfaceEnumsConverters. MapDaoToDto uses the reverse conversion.
            dao.Type = InterfaceEnumsConverters.ConvertIoTypeToNullableInt32(dto.Type);
            dao.Scanenable = dto.Scanenable;
            dao.Scanrate = dto.Scanrate;
            dao.Exclusive = dto.Exclusive;

            // Don't write back value UNLESS we are allowed to
            if (dto.SupportsWriteValue == true)
            {
                // If SupportsWriteValue is anything but true, the DTO's Value is not copied and
                // the DAO keeps the value CreateObject gave it.
                dao.Value = dto.Value;
            }

            #endregion

            eh.Exit();
        }

        //DaoGcSysDi
        private void MapDaoToDto(DaoGcSysDi dao, DtoGcSysDi dto)
        {
            #region EH

            Logging log = Logging.GetInstance();
            EH eh = new EH(log);

            #endregion

            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            #region Basic Mapping

            // Copies every DAO column onto the DTO and turns the nullable integer codes for Type
            // and Status into enums. Value is always read here, although writing it back depends
            // on SupportsWriteValue.
            dto.HardwareId = dao.Hrdwr_id;
            dto.Type = InterfaceEnumsConverters.ConvertNullableInt32ToIoType(dao.Type);
            dto.Status = InterfaceEnumsConverters.ConvertNullableInt32ToIoStatus(dao.Status);
            dto.Value = dao.Value;
            dto.Scanenable = dao.Scanenable;
            dto.Scanrate = dao.Scanrate;
            dto.Exclusive = dao.Exclusive;
            dto.Timestamp = dao.Timestamp;

            #endregion
            eh.Exit();
        }

        #endregion

    }
}
