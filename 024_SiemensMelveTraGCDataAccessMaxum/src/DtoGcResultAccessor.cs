/*
 * Result accessor built directly on DtoAccessorBase. It wraps a generated DaoGcResultAccessor kept
 * in a field. Each public method that works first hands the base connection _con to that inner
 * accessor, then maps between DTO and row. Queries filter only by application id, and CreateObject
 * and ReadObject throw NotSupportedException. Update, insert and delete each build a fresh row
 * object, copy every mapped field from the DTO and pass it on. They return true whenever the calls
 * complete without throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Linq;


using Siemens.MelveTra.GC.BusinessLogic;
using Siemens.MelveTra.GC.CommonUtilities;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum{
    public class DtoGcResultAccessor : DtoAccessorBase, IDtoGcResultAccessor {
        /// <summary>
        /// One inner accessor serves every call on this instance. Because the connection is set
        /// again at each call, it always uses whatever _con holds at that moment.
        /// </summary>
        Siemens.MelveTra.GC.DataAccess.Maxum.Generated.DaoGcResultAccessor internalAccessor = new Siemens.MelveTra.GC.DataAccess.Maxum.Generated.DaoGcResultAccessor();

        /// <summary>
        /// Only ApplicationId is taken from the criteria. Each returned row is mapped into a new
        /// DtoGcResult in query order, and no matching rows gives an empty list.
        /// </summary>
        public IList<IDtoGcResult> QueryList(DtoGcResultCriteria criteria) {
            Logging _log = Logging.GetInstance();
            EH _eh = new EH(_log);

            // The connection must be set before the inner query so that it runs on this accessor's
            // connection.
            internalAccessor.SetDbConnection(base._con);

            DaoGcResultPrimaryKey key = new DaoGcResultPrimaryKey() {
                Application_id = criteria.ApplicationId
            };

            IList<DaoGcResult> list = internalAccessor.QueryList(key);

            List<IDtoGcResult> list2 = new List<IDtoGcResult>();
            foreach (DaoGcResult dao in list) {
                DtoGcResult dto = new DtoGcResult();
                this.MapDaoToDto(dao, dto);
                list2.Add(dto);
            }

            _eh.Exit();
            return list2;
        }

        /// <summary>
        /// Callers get NotSupportedException; results can only be fetched as a list through
        /// QueryList.
        /// </summary>
        public IDtoGcResult CreateObject() {
            throw new NotSupportedException();
        }

        public IDtoGcResult ReadObject(DtoGcResultCriteria criteria) {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The row is built from the DTO, not loaded from the store. Every mapped column therefore
        /// takes the DTO's value, including columns the caller did not mean to change.
        /// </summary>
        public bool UpdateObject(IDtoGcResult dto) {
            Logging _log = Logging.GetInstance();
            EH _eh = new EH(_log);

            _eh.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(base._con);

            DaoGcResult dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.UpdateObject(dao);
            
            _eh.Exit();
            return true;
        }

        /// <summary>
        /// Same steps as UpdateObject, but the filled row is passed to the inner insert.
        /// </summary>
        public bool InsertObject(IDtoGcResult dto) {
            Logging _log = Logging.GetInstance();
            EH _eh = new EH(_log);

            internalAccessor.SetDbConnection(_con);
            DaoGcResult dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.InsertObject(dao);

            _eh.Exit();
            return true;
        }

        /// <summary>
        /// Every DTO field is copied into the row, not only key fields. Which of them identify the
        /// row to delete is left to the inner accessor.
        /// </summary>
        public bool DeleteObject(IDtoGcResult dto) {
            Logging _log = Logging.GetInstance();
            EH _eh = new EH(_log);

            internalAccessor.SetDbConnection(_con);
            DaoGcResult dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);

            internalAccessor.DeleteObject(dao);

            _eh.Exit();
            return true;
        }

        /// <summary>
        /// Copies 25 fields one to one. It mirrors MapDaoToDto, so a new column has to be added to
        /// both mappings.
        /// </summary>
        private static void MapDtoToDao(IDtoGcResult dto, DaoGcResult dao) {
            Logging _log = Logging.GetInstance();
            EH _eh = new EH(_log);
            _eh.Check_NotNull(dao, "dao was null");
            _eh.Check_NotNull(dto, "dto was null");

            dao.Application_id = dto.ApplicationId;
            dao.Stream_id = dto.StreamId;
            dao.Result_index = dto.Index;
            dao.Peakid = dto.PeakId;
            dao.Result_type = dto.Type;
            dao.Status = dto.Status;
            dao.Method_id = dto.MethodId;
            dao.Channel = dto.Channel;
            dao.Program_id = dto.ProgramId;
            dao.Result_name = dto.Name;
            dao.Value_units = dto.ValueUnits;
            dao.Cycle_runtime = dto.CycleRuntime;
            dao.Buffered_value = dto.BufferedValue;
            dao.Saved_time = dto.SavedTime;
            dao.Saved_value = dto.Saved_value;
            dao.Limitapp = dto.LimitApp;
            dao.Limitref = dto.LimitRef;
            dao.Aoapp = dto.AoApp;
            dao.Aoref = dto.AoRef;
            dao.Logval = dto.Logval;
            dao.Trtval = dto.Trtval;
            dao.Host_euhi = dto.Host_euhi;
            dao.Decimal_places = dto.Decimal_places;
            dao.Doapp = dto.DoApp;
            dao.Doref = dto.DoRef;

            _eh.Exit();
        }

        /// <summary>
        /// Formula is not taken from the row and is always null. MapDtoToDao does not write it back
        /// either.
        /// </summary>
        private void MapDaoToDto(DaoGcResult dao, DtoGcResult dto) {
            Logging _log = Logging.GetInstance();
            EH _eh = new EH(_log);

            _eh.Check_NotNull(dao, "dao was null");
            _eh.Check_NotNull(dto, "dto was null");
						
            dto.ApplicationId = dao.Application_id;
            dto.StreamId = dao.Stream_id;
            dto.Index = dao.Result_index;
            dto.PeakId = dao.Peakid;
            dto.Type = dao.Result_type;
            dto.Status = dao.Status;
            dto.MethodId = dao.Method_id;
            dto.Channel = dao.Channel;
            dto.ProgramId = dao.Program_id;
            dto.Name = dao.Result_name;
            dto.ValueUnits = dao.Value_units;
            dto.CycleRuntime = dao.Cycle_runtime;
            dto.BufferedValue = dao.Buffered_value;
            dto.SavedTime = dao.Saved_time;
            dto.Saved_value = dao.Saved_value;
            dto.LimitApp = dao.Limitapp;
            dto.LimitRef = dao.Limitref;
            dto.AoApp = dao.Aoapp;
            dto.AoRef = dao.Aoref;
            dto.Logval = dao.Logval;
            dto.Trtval = dao.Trtval;
            dto.Host_euhi = dao.Host_euhi;
            dto.Decimal_places = dao.Decimal_places;
            dto.DoApp = dao.Doapp;
            dto.DoRef = dao.Doref;

            dto.Formula = null;
			
            _eh.Exit();
        }
    }
}
