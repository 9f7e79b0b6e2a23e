/*
 * Copies records between the generated DaoGcSysAoAccessor layer (DaoGcSysAo) and DtoGcSysAo
 * objects. QueryList reads rows through the DAO accessor and maps each one with MapDaoToDto.
 * InsertObject, UpdateObject and DeleteObject each map one DTO into a new DAO with MapDtoToDao,
 * then call the matching DAO operation. Every public method first gives the DAO accessor the _con
 * connection inherited from DtoAccessorBase. Enum fields are stored as nullable integers and
 * converted both ways by InterfaceEnumsConverters.
 */
using System;
using System.Collections.Generic;


namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using BusinessLogic.Interfaces;
    using CommonUtilities;
    using GC.DataAccess.Maxum.Generated;

    public class DtoGcSysAoAccessor : DtoAccessorBase, IDtoGcSysAoAccessor
    {
        /// <summary>
        /// Shared by all calls on this instance. Its connection is replaced at the start of each
        /// public method, so it works on whatever _con holds at that call.
        /// </summary>
        private DaoGcSysAoAccessor internalAccessor = new DaoGcSysAoAccessor();

        #region IDtoGcSysAoAccessor/IDtoAccessor<DtoGcSysAo,DtoGcSysAoCriteria> Members

        /// <summary>
        /// Basic data access without FK dereferencing
        /// </summary>      
        /// <param name="dao">Unmapped DAO class</param>
        /// <returns>Mapped DTO class</returns>
        private DtoGcSysAo FetchDataFromDatabase(GC.DataAccess.Maxum.Generated.DaoGcSysAo dao)
        {
            CS3Trace cS3TraceLogger = new CS3Trace(null);
            DtoGcSysAo dto = new DtoGcSysAo();
            // A mapping failure is logged and not rethrown. The caller still gets a DTO, filled
            // only up to the field that failed, and QueryList adds it like any other.
            try
            {
                MapDaoToDto(dao, dto);   
            }
            catch (Exception ex)
            {
                // HardwareId is the first field MapDaoToDto copies, so it already appears in this
                // message when a later field is the one that fails.
                cS3TraceLogger.Error(Error => string.Format("Exception='{0}' HW-Id='{1}'", ex.Message, dto.HardwareId));
            }
            return dto;
        }
        
        #region IDtoGcSysAoAccessor Members
        /// <summary>
        /// Returns the list of the DtoGcSysAo.
        /// </summary>
        /// <returns>List that has the DtoGcSysAo</returns>
        public IList<IDtoGcSysAo> QueryList(DtoGcSysAoCriteria criteria)
        {
            Logging log = Logging.GetInstance();
            EH eh = new EH(log);
            internalAccessor.SetDbConnection(_con);
            // The criteria argument is not used. A new, empty primary key is passed instead, and
            // the result holds whatever rows the DAO accessor returns for it.
            DaoGcSysAoPrimaryKey primarykey = new DaoGcSysAoPrimaryKey();
            IList<DaoGcSysAo> listdao = internalAccessor.QueryList(primarykey);

            List<IDtoGcSysAo> dtolist = new List<IDtoGcSysAo>();
            DtoGcSysAo dtosysao;

            // Builds one DTO per DAO row, in the same order. No rows gives an empty list, not
            // null.
            foreach (DaoGcSysAo dao in listdao)
            {
                dtosysao = new DtoGcSysAo();
                dtosysao = FetchDataFromDatabase(dao);
                dtolist.Add(dtosysao);
            }
            eh.Exit();
            return dtolist;
        }

        #endregion

        #endregion

        #region IDtoGcSysAoAccessor Members

        public bool InsertObject(IDtoGcSysAo dto)
        {
            Logging log = Logging.GetInstance();
            EH eh = new EH(log);
            eh.Check_NotNull(dto, "dto was null");
            internalAccessor.SetDbConnection(_con);
            // CreateObject supplies the starting DAO. Any field MapDtoToDao skips keeps the value
            // CreateObject gave it, for example Fracfs_value when writing is not allowed.
            DaoGcSysAo dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.InsertObject(dao);
            eh.Exit();
            // The result is never false. If the DAO call throws, the exception reaches the caller
            // instead.
            return true;
        }

        public bool UpdateObject(IDtoGcSysAo dto)
        {
            Logging log = Logging.GetInstance();
            EH eh = new EH(log);
            eh.Check_NotNull(dto, "dto was null");
            internalAccessor.SetDbConnection(_con);
            DaoGcSysAo dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            // Same steps as InsertObject, but the mapped DAO is passed to the DAO update.
            internalAccessor.UpdateObject(dao);
            eh.Exit();
            return true;
        }

        public bool DeleteObject(IDtoGcSysAo dto)
        {
            Logging log = Logging.GetInstance();
            EH eh = new EH(log);
            eh.Check_NotNull(dto, "dto was null");
            internalAccessor.SetDbConnection(_con);
            DaoGcSysAo dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            // A delete still maps the whole DTO, so every conversion in MapDtoToDao must succeed
            // before the DAO delete runs.
            internalAccessor.DeleteObject(dao);
            eh.Exit();
            return true;
        }

        #endregion

        #region Private static

        private static void MapDtoToDao(IDtoGcSysAo dto, DaoGcSysAo dao)
        {
            #region EH

            Logging log = Logging.GetInstance();
            EH eh = new EH(log);

            #endregion

            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            #region Basic Mapping

            // Status and Timestamp are not copied back. Only MapDaoToDto carries them, from DAO to
            // DTO.
            dao.Hrdwr_id = dto.HardwareId;
            // The enum values Type and DataType become nullable integers through
            // InterfaceEnumsConverters.
            dao.Type = InterfaceEnumsConverters.ConvertIoTypeToNullableInt32(dto.Type);
            dao.Datatype = InterfaceEnumsConverters.ConvertIoDataTypeToNullableInt32(dto.DataType);
            dao.Chanformat = dto.ChanFormat;
            dao.Exclusive = dto.Exclusive;
            
            // Don't write back value UNLESS we are allowed to
            if (dto.SupportsWriteValue == true)
            {
                // If SupportsWriteValue is anything other than true, Fracfs_value stays as
                // CreateObject left it and the DTO's FractionFullScale is dropped.
                dao.Fracfs_value = dto.FractionFullScale;
            }

            #endregion

            eh.Exit();
        }

        //DaoGcSysAo
        private void MapDaoToDto(DaoGcSysAo dao, DtoGcSysAo dto)
        {
            #region EH

            Logging log = Logging.GetInstance();
            EH eh = new EH(log);

            #endregion

            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            #region Basic Mapping

            // Copies every DAO column onto the DTO, including Status and Timestamp. Nullable
            // integer codes are turned into the Type, Status and DataType enums. FractionFullScale
            // is always read, even though writing it back depends on SupportsWriteValue.
            dto.HardwareId = dao.Hrdwr_id;
            dto.Type = InterfaceEnumsConverters.ConvertNullableInt32ToIoType(dao.Type);
            dto.Status = InterfaceEnumsConverters.ConvertNullableInt32ToIoStatus(dao.Status);
            dto.DataType = InterfaceEnumsConverters.ConvertNullableInt32ToIoDataType(dao.Datatype);
            dto.ChanFormat = dao.Chanformat;
            dto.FractionFullScale = dao.Fracfs_value;
            dto.Exclusive = dao.Exclusive;
            dto.Timestamp = dao.Timestamp ;

            #endregion
            eh.Exit();
        }

        #endregion

    }
}
