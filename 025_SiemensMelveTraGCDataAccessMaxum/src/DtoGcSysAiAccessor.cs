/*
 * Maps analog input rows to business objects and back by wrapping a DaoGcSysAiAccessor that does
 * the database work. Each public operation first hands the inherited connection to that inner
 * accessor. It then either reads all rows and converts each one, or builds a fresh row object from
 * the given object and inserts, updates or deletes it. Reading maps more columns than writing:
 * status, channel format and timestamp are only read. The fraction of full scale is written only
 * when the object supports write values.
 */
#region Using directives
using System;
using System.Collections.Generic;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.CommonUtilities;
#endregion

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcSysAiAccessor : DtoAccessorBase, IDtoGcSysAiAccessor
    {


        /// <summary>
        /// There is one inner accessor per instance. Its connection is set again at the start of
        /// every call, so it follows the current _con.
        /// </summary>
        private DaoGcSysAiAccessor internalAccessor = new DaoGcSysAiAccessor();

        #region Read DTO From the DAO
        /// <summary>
        /// A mapping failure is logged rather than thrown. The caller still gets an object filled
        /// up to the failing field, and the row is not dropped from the list.
        /// </summary>
        private DtoGcSysAi FetchFromDatabase(DaoGcSysAi dao)
        {

            CS3Trace log = new CS3Trace(null);
            
            DtoGcSysAi dto = new DtoGcSysAi();

            try
            {
                this.MapDaoToDto(dao, dto);
            }
            catch (System.Exception ex)
            {
                log.Error(Error => string.Format("Exception='{0}' HW-Id='{1}'", ex.Message, dto.HardwareId));
            }
            return dto;
        }
        #endregion

        #region IDtoGcSysAiAccessor Members

        public IList<IDtoGcSysAi> QueryList(DtoGcSysAiCriteria criteria)
        {
            Logging log = Logging.GetInstance();
            EH eh = new EH(log);

            // Set data base connection for the internal accessor
            this.internalAccessor.SetDbConnection(this._con);

            // Read all DAOs via internal accessor
            DaoGcSysAiPrimaryKey key = new DaoGcSysAiPrimaryKey();
            // An empty key is passed. If the inner accessor returns no rows, the loop adds nothing
            // and an empty list is returned.
            IList<DaoGcSysAi> daos = this.internalAccessor.QueryList(key);

            // Create a list of DTOs
            List<IDtoGcSysAi> list = new List<IDtoGcSysAi>();
            DtoGcSysAi dto;
            foreach (DaoGcSysAi dao in daos)
            {
                dto = FetchFromDatabase(dao);
                list.Add(dto);
            }
            eh.Exit();
            return list; // DTOs are ready for return
        }

        #endregion

        #region Ignored interface methods
        /// <summary>
        /// Both members throw NotImplementedException on every call, so QueryList is the only way
        /// to read data.
        /// </summary>
        public IDtoGcSysAi CreateObject()
        {
            throw new NotImplementedException();
        }

        public IDtoGcSysAi ReadObject(DtoGcSysAiCriteria criteria)
        {
            throw new NotImplementedException();
        }
        #endregion

        public bool InsertObject(IDtoGcSysAi dto)
        {
            Logging log = Logging.GetInstance();
            EH eh = new EH(log);
            eh.Check_NotNull(dto, "dto was null");

            this.internalAccessor.SetDbConnection(this._con);

            // The row starts as a new object from the inner accessor and is filled by MapDtoToDao.
            // Columns that mapping skips keep whatever CreateObject gives.
            DaoGcSysAi dao = this.internalAccessor.CreateObject();
            DtoGcSysAiAccessor.MapDtoToDao(dto, dao);

            this.internalAccessor.InsertObject(dao);

            eh.Exit();

            // True is returned whenever no exception was thrown on the way.
            return true;
        }

        public bool UpdateObject(IDtoGcSysAi dto)
        {
            Logging log = Logging.GetInstance();
            EH eh = new EH(log);
            eh.Check_NotNull(dto, "dto was null");

            this.internalAccessor.SetDbConnection(this._con);

            // These are the same build-and-map steps as InsertObject, ending in an update instead
            // of an insert.
            DaoGcSysAi dao = this.internalAccessor.CreateObject();
            DtoGcSysAiAccessor.MapDtoToDao(dto, dao);

            this.internalAccessor.UpdateObject(dao);

            eh.Exit();

            return true;
        }

        public bool DeleteObject(IDtoGcSysAi dto)
        {
            Logging log = Logging.GetInstance();
            EH eh = new EH(log);
            eh.Check_NotNull(dto, "dto was null");

            this.internalAccessor.SetDbConnection(this._con);

            // These are the same build-and-map steps as InsertObject, ending in a delete.
            DaoGcSysAi dao = this.internalAccessor.CreateObject();
            DtoGcSysAiAccessor.MapDtoToDao(dto, dao);
		
            this.internalAccessor.DeleteObject(dao);
            
            eh.Exit();
            
            return true;
        }


        /// <summary>
        /// Static because it works only on its arguments. Fracfs_value is set only when
        /// SupportsWriteValue is true; otherwise it keeps the row object's initial value.
        /// </summary>
        private static void MapDtoToDao(IDtoGcSysAi dto, DaoGcSysAi dao)
        {
            Logging log = Logging.GetInstance();
            EH eh = new EH(log);
            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            dao.Hrdwr_id = dto.HardwareId;
            dao.Type = InterfaceEnumsConverters.ConvertIoTypeToNullableInt32(dto.Type);
            dao.Datatype = InterfaceEnumsConverters.ConvertIoDataTypeToNullableInt32(dto.DataType);
            dao.Scanenable = dto.Scanenable;
            dao.Scanrate = dto.Scanrate;
            dao.Exclusive = dto.Exclusive;
            if (dto.SupportsWriteValue)
            {
                dao.Fracfs_value = dto.FractionFullScale;
            }
            eh.Exit();
        }

        /// <summary>
        /// Reads every column that MapDtoToDao writes, plus status, channel format and timestamp.
        /// The converters turn the nullable integer columns into enum values.
        /// </summary>
        private void MapDaoToDto(DaoGcSysAi dao, DtoGcSysAi dto)
        {
            Logging log = Logging.GetInstance();
            EH eh = new EH(log);
            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            dto.HardwareId = dao.Hrdwr_id;
            dto.Type = InterfaceEnumsConverters.ConvertNullableInt32ToIoType(dao.Type);
            dto.Status = InterfaceEnumsConverters.ConvertNullableInt32ToIoStatus(dao.Status);
            dto.ChanFormat = dao.Chanformat;
            dto.FractionFullScale = dao.Fracfs_value;
            dto.DataType = InterfaceEnumsConverters.ConvertNullableInt32ToIoDataType(dao.Datatype);
            dto.Scanenable = dao.Scanenable;
            dto.Scanrate = dao.Scanrate;
            dto.Exclusive = dao.Exclusive;
            dto.Timestamp = dao.Timestamp;
            eh.Exit();
        }
    }
}
