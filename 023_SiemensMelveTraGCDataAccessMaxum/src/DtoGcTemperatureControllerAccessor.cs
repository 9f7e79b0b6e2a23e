/*
 * Reads and writes temperature controller rows through one inner row accessor, without the generic
 * accessor base. Each public method points the inner accessor at the inherited connection _con,
 * maps between row and object, calls the matching row operation and closes its EH scope with Exit.
 * QueryList filters by application unless QueryAll is set, and UpdateObject issues a units-only
 * update before a full one. CreateObject and ReadObject throw NotSupportedException.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using System.Collections.Generic;
    using GC.BusinessLogic.Interfaces;
    using GC.CommonUtilities;
    using Generated;

    public class DtoGcTemperatureControllerAccessor : DtoAccessorBase, IDtoGcTemperatureControllerAccessor
    {
        /// <summary>
        /// Shared by every method; because each call sets its connection again first, it uses the
        /// current _con.
        /// </summary>
        private readonly DaoGcAppTempctlAccessor internalAccessor = new DaoGcAppTempctlAccessor();
        #region Implementation of IDtoGcTemperatureControllerAccessor

        public IList<IDtoGcTemperatureController> QueryList(DtoGcTemperatureControllerCriteria criteria)
        {
            var logger = Logging.GetInstance();
            EH eh = new EH(logger);

            internalAccessor.SetDbConnection(_con);

            var key = new DaoGcAppTempctlPrimaryKey();

            // With QueryAll false the key is limited to ApplicationId, so ApplicationId 2 gives a
            // key with Application_id = 2. With QueryAll true the key keeps no fields set here.
            if (criteria.QueryAll == false)
            {
                key.Application_id = criteria.ApplicationId;
            }

            // Each row is mapped into a new object and added in the order the inner accessor
            // returns the rows.
            IList<DaoGcAppTempctl> daoTcs = internalAccessor.QueryList(key);
            List<IDtoGcTemperatureController> dtoTcs = new List<IDtoGcTemperatureController>();
            foreach (var daoTc in daoTcs)
            {
                var dto = new DtoGcTemperatureController();
                MapDaoToDto(daoTc, dto);
                dtoTcs.Add(dto);
            }

            // Exit closes the EH scope opened above before the list is returned.
            eh.Exit();
            return dtoTcs;
        }

        #endregion

        #region Implementation of IDtoAccessor<IDtoGcTemperatureController,DtoGcTemperatureControllerCriteria>

        public IDtoGcTemperatureController CreateObject()
        {
            throw new System.NotSupportedException();
        }

        public IDtoGcTemperatureController ReadObject(DtoGcTemperatureControllerCriteria criteria)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Check_NotNull rejects a null object. The insert uses a fresh row from the inner accessor
        /// filled with every writable field, and true is returned once the insert returns.
        /// </summary>
        public bool InsertObject(IDtoGcTemperatureController dto)
        {
            var logger = Logging.GetInstance();
            EH eh = new EH(logger);

            eh.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(_con);
            DaoGcAppTempctl dao = internalAccessor.CreateObject();

            MapDtoToDao(dto, dao);

            internalAccessor.InsertObject(dao);

            eh.Exit();
            return true;
        }

        public bool UpdateObject(IDtoGcTemperatureController dto)
        {
            var logger = Logging.GetInstance();
            EH eh = new EH(logger);

            eh.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(_con);
            // The first update carries only the application id, the id and the units type.
            DaoGcAppTempctl dao = internalAccessor.CreateObject();
            MapDtoToDaoTemperatureUnit(dto, dao);
            internalAccessor.UpdateObject(dao);

            // The second update uses a fresh row with every writable field, which includes the
            // units type again.
            DaoGcAppTempctl otherDao = internalAccessor.CreateObject();
            MapDtoToDao(dto, otherDao);
            internalAccessor.UpdateObject(otherDao);

            eh.Exit();
            return true;
        }

        /// <summary>
        /// Deletion maps the whole object into a fresh row, so the row passed to DeleteObject
        /// carries all writable fields, not only the id.
        /// </summary>
        public bool DeleteObject(IDtoGcTemperatureController dto)
        {
            var logger = Logging.GetInstance();
            EH eh = new EH(logger);

            eh.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(_con);
            DaoGcAppTempctl dao = internalAccessor.CreateObject();

            MapDtoToDao(dto, dao);

            internalAccessor.DeleteObject(dao);

            eh.Exit();
            return true;

        }

        #endregion

        /// <summary>
        /// Copies the writable fields from object to row and converts the controller type and units
        /// enums to nullable integers. The Supports flags and the reference columns behind them are
        /// not written.
        /// </summary>
        private static void MapDtoToDao(IDtoGcTemperatureController dto, DaoGcAppTempctl dao)
        {
            var logger = Logging.GetInstance();
            EH eh = new EH(logger);

            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            dao.Application_id = dto.ApplicationId;
            dao.Id = dto.Id;
            dao.Hrdwr_id = dto.HardwareId;
            dao.Name = dto.Name;
            dao.Type = dto.Type;
            dao.Temptype = InterfaceEnumsConverters.ConvertTemperatureControllerTypeToNullableInt32(dto.TemperatureCtrlType);
            dao.Unitstype = InterfaceEnumsConverters.ConvertUnitsTypeTemperatureToNullableInt32(dto.UnitsType);
            dao.Setwrite = dto.Setpoint;
            dao.Rampwrite = dto.TemperatureRampWriteAO;
            dao.Devwrite = dto.MaximumDeviationAO;
            dao.Gainread = dto.GainReadAI;
            dao.Gainwrite = dto.GainWriteAO;
            dao.Enable = dto.Enable;
            dao.Maxwrite = dto.MaximumTemperatureAO;
            dao.Rampable = dto.Rampable;
            dao.Devicemin = dto.MinimumTemperatureEzchrom;
            dao.Devicemax = dto.MaximumTemperatureEzchrom;
            dao.Maxwait = dto.WaitMaximum;
            dao.Waitdelta = dto.WaitDelta;
            dao.Equilibrate = dto.WaitEnabled;

            eh.Exit();
        }

        /// <summary>
        /// Copies just the key columns and the units type, leaving every other field of the fresh
        /// row as CreateObject made it.
        /// </summary>
        private static void MapDtoToDaoTemperatureUnit(IDtoGcTemperatureController dto, DaoGcAppTempctl dao)
        {
            var logger = Logging.GetInstance();
            EH eh = new EH(logger);

            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            dao.Application_id = dto.ApplicationId;
            dao.Id = dto.Id;
            dao.Unitstype = InterfaceEnumsConverters.ConvertUnitsTypeTemperatureToNullableInt32(dto.UnitsType);

            eh.Exit();
        }

        /// <summary>
        /// Each Supports flag is true only when its reference column has a value. The related
        /// readings are copied regardless of that flag, unlike the NaN fallback in the detector
        /// mapping.
        /// </summary>
        void MapDaoToDto(DaoGcAppTempctl dao, DtoGcTemperatureController dto)
        {
            var logger = Logging.GetInstance();
            EH eh = new EH(logger);

            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            dto.ApplicationId = dao.Application_id;
            dto.SupportsMaximumDeviationAI = dao.Devairef.HasValue;
            dto.SupportsMaximumDeviationAO = dao.Devaoref.HasValue;
            dto.MaximumTemperatureEzchrom = dao.Devicemax;
            dto.MinimumTemperatureEzchrom = dao.Devicemin;
            dto.MaximumDeviationAO = dao.Devwrite;
            dto.Enable = dao.Enable;
            dto.SupportsGainWriteAO = dao.Gainaoref.HasValue;
            dto.GainReadAI = dao.Gainread;
            dto.GainWriteAO = dao.Gainwrite;
            dto.HardwareId = dao.Hrdwr_id;
            dto.Id = dao.Id;
            dto.SupportsTemperatureLimitDI = dao.Limdiref.HasValue;
            dto.SupportsMaximumTemperatureAO = dao.Maxaoref.HasValue;
            dto.WaitMaximum = dao.Maxwait;
            dto.MaximumTemperatureAO = dao.Maxwrite;
            dto.SupportsValue = dao.Measref.HasValue;
            dto.Name = dao.Name;
            dto.SupportsOverTemperatureShutoffDI = dao.Otsdiref.HasValue;
            dto.SupportsHeaterOn = dao.Ondiref.HasValue;
            dto.SupportsPowerMeter = dao.Pwmairef.HasValue;
            dto.Rampable = dao.Rampable;
            dto.SupportsTemperatureRamp = dao.Rampaoref.HasValue;
            dto.TemperatureRampWriteAO = dao.Rampwrite;
            dto.SupportsSetpoint = dao.Setaoref.HasValue;
            dto.Setpoint = dao.Setwrite;
            dto.SupportsMaximumTemperatureAI = dao.Targetairef.HasValue;
            // The shared converters turn the nullable integer columns back into the controller
            // type and units enums.
            dto.TemperatureCtrlType =
InterfaceEnumsConverters.ConvertNullableInt32ToTemperatureControllerType(dao.Temptype);
            dto.Type = dao.Type;
            dto.UnitsType =
InterfaceEnumsConverters.ConvertNullableInt32ToUnitsTypeTemperature(dao.Unitstype);
            dto.WaitDelta = dao.Waitdelta;
            dto.WaitEnabled = dao.Equilibrate;

            eh.Exit();
        }
    }
}
