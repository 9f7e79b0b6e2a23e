/*
 * Copies records between the generated DaoGcSysDoAccessor layer (DaoGcSysDo) and DtoGcSysDo
 * objects. QueryList reads rows through the DAO accessor and maps each one with MapDaoToDto.
 * InsertObject, UpdateObject and DeleteObject map a single DTO into a new DAO with MapDtoToDao and
 * pass it to the matching DAO call. Each of these public methods first hands the DAO accessor the
 * _con connection inherited from DtoAccessorBase. CreateObject and ReadObject throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;


namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using BusinessLogic.Interfaces;
    using CommonUtilities;
    using GC.DataAccess.Maxum.Generated;

    public class DtoGcSysDoAccessor : DtoAccessorBase, IDtoGcSysDoAccessor
    {
        /// <summary>
        /// Single records are not created or read through this accessor; callers list them with
        /// QueryList.
        /// </summary>
        public IDtoGcSysDo CreateObject()
        {
            throw new NotSupportedException();
        }

        public IDtoGcSysDo ReadObject(DtoGcSysDoCriteria criteria)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Kept for the lifetime of this instance and shared by every call. Its connection is set
        /// again from _con at the start of each public method.
        /// </summary>
        private DaoGcSysDoAccessor internalAccessor = new DaoGcSysDoAccessor();

        #region IDtoGcSysDoAccessor/IDtoAccessor<DtoGcSysDo,DtoGcSysDoCriteria> Members

        /// <summary>
        /// Basic data access without FK dereferencing
        /// </summary>      
        /// <param name="dao">Unmapped DAO class</param>
        /// <returns>Mapped DTO class</returns>
        private DtoGcSysDo FetchDataFromDatabase(DaoGcSysDo dao)
        {
            CS3Trace cS3TraceLogger = new CS3Trace(null);
            DtoGcSysDo dto = new DtoGcSysDo();
            // Any exception while mapping is logged and swallowed. The caller receives a DTO that
            // holds the fields mapped before the failure, and QueryList adds it to its list
            // anyway.
            try
            {
                MapDaoToDto(dao, dto);
            }
            catch (Exception ex)
            {
                // HardwareId is the first field MapDaoToDto sets, so the message carries it when a
                // later field is the one that fails.
                cS3TraceLogger.Error(Error => string.Format("Exception='{0}' HW-Id='{1}'", ex.Message, dto.HardwareId));
            }
            return dto;
        }
        #region IDtoGcSysDoAccessor Members
        /// <summary>
        /// Returns the list of the DtoGcSysDo.
        /// </summary>
        /// <returns>List that has the DtoGcSysDo</returns>
        public IList<IDtoGcSysDo> QueryList(DtoGcSysDoCriteria criteria)
        {
            Logging log = Logging.GetInstance();
            EH eh = new EH(log);
            internalAccessor.SetDbConnection(_con);
            // The criteria argument plays no part. An empty primary key is passed, and every row
            // the DAO accessor returns for that key is mapped.
            DaoGcSysDoPrimaryKey primarykey = new DaoGcSysDoPrimaryKey();
            IList<DaoGcSysDo> listdao = internalAccessor.QueryList(primarykey);

            List<IDtoGcSysDo> dtolist = new List<IDtoGcSysDo>();
            DtoGcSysDo dtosysdo;

            // Produces one DTO per DAO row, keeping the DAO order. An empty DAO list yields an
            // empty list rather than null.
            foreach (DaoGcSysDo dao in listdao)
            {
                dtosysdo = new DtoGcSysDo();
                dtosysdo = FetchDataFromDatabase(dao);
                dtolist.Add(dtosysdo);
            }
            eh.Exit();
            return dtolist;
        }

        #endregion

        #endregion

        #region IDtoGcSysDoAccessor Members

        public bool InsertObject(IDtoGcSysDo dto)
        {
            Logging log = Logging.GetInstance();
            EH eh = new EH(log);
            eh.Check_NotNull(dto, "dto was null");
            internalAccessor.SetDbConnection(_con);
            // CreateObject gives the starting DAO. Whatever MapDtoToDao does not set, such as
            // Value when writing is not allowed, keeps its starting value.
            DaoGcSysDo dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.InsertObject(dao);
            eh.Exit();
            // Never returns false. A failure in the DAO call leaves the method by its exception
            // instead.
            return true;
        }

        public bool UpdateObject(IDtoGcSysDo dto)
        {
            Logging log = Logging.GetInstance();
            EH eh = new EH(log);
            eh.Check_NotNull(dto, "dto was null");
            internalAccessor.SetDbConnection(_con);
            DaoGcSysDo dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            // Same steps as InsertObject, ending in an update of the mapped DAO.
            internalAccessor.UpdateObject(dao);
            eh.Exit();
            return true;
        }

        public bool DeleteObject(IDtoGcSysDo dto)
        {
            Logging log = Logging.GetInstance();
            EH eh = new EH(log);
            eh.Check_NotNull(dto, "dto was null");
            internalAccessor.SetDbConnection(_con);
            DaoGcSysDo dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            // A delete also maps the whole DTO, so every conversion in MapDtoToDao must succeed
            // before the DAO delete is called.
            internalAccessor.DeleteObject(dao);
            eh.Exit();
            return true;
        }

        #endregion

        #region Private static

        //DaoGcSysDo
        private void MapDaoToDto(DaoGcSysDo dao, DtoGcSysDo dto)
        {
            #region EH

            Logging log = Logging.GetInstance();
            EH eh = new EH(log);

            #endregion

            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            #region Basic Mapping

            // Copies each DAO column onto the DTO, including Status and Timestamp, which
            // MapDtoToDao does not write back.
            dto.HardwareId = dao.Hrdwr_id;
            dto.Type = InterfaceEnumsConverters.ConvertNullableInt32ToIoType(dao.Type);
            dto.Status = InterfaceEnumsConverters.ConvertNullableInt32ToIoStatus(dao.Status);
            dto.PulseDuration = dao.Pulse_duration;
            // PulsePolarityNeg is an enum on the DTO and a nullable integer in the DAO.
            // InterfaceEnumsConverters handles both directions, and MapDtoToDao uses the reverse
            // converter.
            dto.PulsePolarityNeg = InterfaceEnumsConverters.ConvertNullableInt32ToIoPulsePolarity(dao.Pulse_polarity_neg);
            dto.Scanrate = dao.Scanrate;
            // Value is always read, although writing it back depends on SupportsWriteValue.
            dto.Value = dao.Value;
            dto.Exclusive = dao.Exclusive;
            dto.Timestamp = dao.Timestamp;

            #endregion
            eh.Exit();
        }

        private static void MapDtoToDao(IDtoGcSysDo dto, DaoGcSysDo dao)
        {
            #region EH

            Logging log = Logging.GetInstance();
            EH eh = new EH(log);

            #endregion

            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            #region Basic Mapping

            // Status and Timestamp are left out here. They travel only from DAO to DTO.
            dao.Hrdwr_id = dto.HardwareId;
            // The enums Type and PulsePolarityNeg are turned back into nullable integers.
            // PulseDuration and Scanrate are copied unchanged.
            dao.Type = InterfaceEnumsConverters.ConvertIoTypeToNullableInt32(dto.Type);
            dao.Pulse_duration = dto.PulseDuration;
            dao.Pulse_polarity_neg = InterfaceEnumsConverters.ConvertIoPulsePolarityToNullableInt32(dto.PulsePolarityNeg);
            dao.Scanrate = dto.Scanrate;
            dao.Exclusive = dto.Exclusive;
            
            // Value is copied only when SupportsWriteValue is true. Otherwise the DAO keeps the
            // value CreateObject gave it, and the DTO's Value is not written.
            if (dto.SupportsWriteValue == true)
            {
                dao.Value = dto.Value;
            }

            #endregion

            eh.Exit();
        }
       
        #endregion

    }
}
