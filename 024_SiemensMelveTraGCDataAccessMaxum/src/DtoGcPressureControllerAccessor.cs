/*
 * Converts pressure controller records between IDtoGcPressureController and the generated
 * DaoGcAppPressctl rows through one DaoGcAppPressctlAccessor, which each method first points at
 * the base class connection _con. QueryList builds a dto for each returned row, converting
 * controller type and units type from nullable integers through InterfaceEnumsConverters and
 * deriving each Supports flag from whether a reference column is non-null. Insert, update and
 * delete copy the dto into fresh DAOs from CreateObject. Unlike the detector mapping, writable
 * settings are copied without checking the Supports flags. UpdateObject runs two updates in a
 * fixed order, first a units-only one and then a full one.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using System;
    using System.Collections.Generic;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.CommonUtilities;
    using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
    
    public class DtoGcPressureControllerAccessor : DtoAccessorBase, IDtoGcPressureControllerAccessor
    {
        /// <summary>
        /// One inner accessor per instance, shared by all calls; its connection is set from _con at
        /// the start of each call.
        /// </summary>
        DaoGcAppPressctlAccessor internalAccessor = new DaoGcAppPressctlAccessor();

        #region IDtoGcPressureControllerAccessor Members

        public IList<IDtoGcPressureController> QueryList(DtoGcPressureControllerCriteria criteria)
        {
            Logging logging = Logging.GetInstance();
            EH error = new EH(logging);

            internalAccessor.SetDbConnection(this._con);
            DaoGcAppPressctlPrimaryKey criteriaDao = new DaoGcAppPressctlPrimaryKey();

            // QueryAll true leaves Application_id unset on the key, while false limits it to
            // criteria.ApplicationId.
            if (criteria.QueryAll == false)
            {
                criteriaDao.Application_id = criteria.ApplicationId;
            }

            IList<DaoGcAppPressctl> daoList = this.internalAccessor.QueryList(criteriaDao);

            List<IDtoGcPressureController> dtoList = new List<IDtoGcPressureController>();

            foreach (DaoGcAppPressctl dao in daoList)
            {
                DtoGcPressureController dto = new DtoGcPressureController();
                MapDaoToDto(dao, dto);
                dtoList.Add(dto);
            }
            error.Exit();
            return dtoList;
        }

        #endregion

        #region IDtoAccessor<IDtoGcPressureController,DtoGcPressureControllerCriteria> Members

        /// <summary>
        /// Returns true whenever it returns; the inner InsertObject's outcome is not inspected.
        /// </summary>
        public bool InsertObject(IDtoGcPressureController dto)
        {
            Logging logging = Logging.GetInstance();
            EH error = new EH(logging);
            error.Check_NotNull(dto, "dto was null");
            
            internalAccessor.SetDbConnection(this._con);
            DaoGcAppPressctl dao = this.internalAccessor.CreateObject();

            MapDtoToDao(dto, dao);
            internalAccessor.InsertObject(dao);
            error.Exit();
            return true;
        }

        /// <summary>
        /// Issues two updates for the same key. The first uses a DAO carrying only Application_id,
        /// Id and Unitstype. The second uses another fresh DAO with every mapped column, so
        /// Unitstype is written again. Each update gets its own CreateObject result, so nothing set
        /// for the first carries into the second.
        /// </summary>
        public bool UpdateObject(IDtoGcPressureController dto)
        {
            Logging logging = Logging.GetInstance();
            EH error = new EH(logging);
            error.Check_NotNull(dto, "dto was null");
            
            internalAccessor.SetDbConnection(this._con);
            DaoGcAppPressctl daoPressureUnit = this.internalAccessor.CreateObject();
            MapDtoToDaoPressureUnit(dto, daoPressureUnit);
            internalAccessor.UpdateObject(daoPressureUnit);

            DaoGcAppPressctl dao = this.internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.UpdateObject(dao);
            error.Exit();
            return true;
        }

        public bool DeleteObject(IDtoGcPressureController dto)
        {
            Logging logging = Logging.GetInstance();
            EH error = new EH(logging);
            error.Check_NotNull(dto, "dto was null");
            
            internalAccessor.SetDbConnection(this._con);
            DaoGcAppPressctl dao = this.internalAccessor.CreateObject();

            MapDtoToDao(dto, dao);
            internalAccessor.DeleteObject(dao);
            error.Exit();
            return true;
        }

        #endregion

        #region Mapping Methods

        /// <summary>
        /// Copies every writable column from the dto on each call, whatever the Supports flags say.
        /// Enum properties go through InterfaceEnumsConverters, for example PressureCtrlType to the
        /// nullable int Epctype and UnitsType to Unitstype. Several names differ between the
        /// layers, such as Setpoint to Setwrite and WaitEnabled to Equilibrate.
        /// </summary>
        static void MapDtoToDao(IDtoGcPressureController dto, DaoGcAppPressctl dao)
        {
            Logging logging = Logging.GetInstance();
            EH error = new EH(logging);
            error.Check_NotNull(dao, "dao was null");
            error.Check_NotNull(dto, "dto was null");

            dao.Application_id = dto.ApplicationId;
            dao.Id = dto.Id;
            dao.Ezid = dto.EzId;
            dao.Hrdwr_id = dto.HardwareId;
            dao.Name = dto.Name;
            dao.Type = dto.Type;
            dao.Ezname = dto.EzName;
            dao.Pwmenwrite = dto.Pwmenwrite;
            dao.Epctype = InterfaceEnumsConverters.ConvertPressureControllerTypeToNullableInt32(dto.PressureCtrlType);
            dao.Unitstype = InterfaceEnumsConverters.ConvertUnitsTypePressureToNullableInt32(dto.UnitsType);
            dao.Setwrite = dto.Setpoint;
            dao.Devwrite = dto.MaximumDeviationAO;
            dao.Maxwrite = dto.MaximumPressureAO;
            dao.Rampable = dto.Rampable;
            dao.Sne_master = dto.SneMaster;
            dao.Devicemin = dto.MinimumPressureEzchrom;
            dao.Devicemax = dto.MaximumPressureEzchrom;
            dao.Maxwait = dto.WaitMaximum;
            dao.Waitdelta = dto.WaitDelta;
            dao.Equilibrate = dto.WaitEnabled;
            
            error.Exit();
        }

        /// <summary>
        /// Fills only the key columns and Unitstype, using the same units conversion as
        /// MapDtoToDao, so both updates in UpdateObject write the same value.
        /// </summary>
        static void MapDtoToDaoPressureUnit(IDtoGcPressureController dto, DaoGcAppPressctl dao)
        {
            Logging logging = Logging.GetInstance();
            EH error = new EH(logging);
            error.Check_NotNull(dao, "dao was null");
            error.Check_NotNull(dto, "dto was null");

            dao.Application_id = dto.ApplicationId;
            dao.Id = dto.Id;
            dao.Unitstype = InterfaceEnumsConverters.ConvertUnitsTypePressureToNullableInt32(dto.UnitsType);
 
            error.Exit();
        }

        /// <summary>
        /// Each Supports flag is true exactly when its reference column is non-null. For example, a
        /// row with Setaoref null gives SupportsSetpoint false. MapDtoToDao does not read these
        /// flags, so Setpoint is still written on update.
        /// </summary>
        void MapDaoToDto(DaoGcAppPressctl dao, DtoGcPressureController dto)
        {
            Logging logging = Logging.GetInstance();
            EH error = new EH(logging);
            error.Check_NotNull(dao, "dao was null");
            error.Check_NotNull(dto, "dto was null");

            dto.ApplicationId = dao.Application_id;
            dto.Id = dao.Id;
            dto.EzId = dao.Ezid;
            dto.HardwareId = dao.Hrdwr_id;
            dto.Name = dao.Name;
            dto.Type = dao.Type;
            dto.EzName = dao.Ezname;
            dto.Pwmenwrite = dao.Pwmenwrite;
            // SupportsRunHold comes from Pwmendoref, the reference that goes with the Pwmenwrite
            // value copied on the line above.
            dto.SupportsRunHold = dao.Pwmendoref != null ? true : false;
            dto.Setpoint = dao.Setwrite;
            dto.SupportsSetpoint = dao.Setaoref != null ? true : false;
            dto.SupportsMaximumPressureAO = dao.Maxaoref != null ? true : false;
            dto.MaximumPressureAO = dao.Maxwrite;
            dto.MaximumDeviationAO = dao.Devwrite;
            dto.Rampable = dao.Rampable;
            dto.SneMaster = dao.Sne_master;
            dto.MinimumPressureEzchrom = dao.Devicemin;
            dto.MaximumPressureEzchrom = dao.Devicemax;
            dto.WaitMaximum = dao.Maxwait;
            dto.WaitDelta = dao.Waitdelta;
            dto.WaitEnabled = dao.Equilibrate;
            dto.SupportsPowerMeter = dao.Pwmairef != null ? true : false;
            dto.PressureCtrlType = InterfaceEnumsConverters.ConvertNullableInt32ToPressureControllerType(dao.Epctype);
            dto.UnitsType = InterfaceEnumsConverters.ConvertNullableInt32ToUnitsTypePressure(dao.Unitstype);
            dto.SupportsMaximumDeviationAO = dao.Devaoref != null ? true : false;
            dto.SupportsMaximumDeviationAIValue = dao.Devairef != null ? true : false;
            dto.SupportsOutOfControl = dao.Outdiref != null ? true : false;

            error.Exit();
        }

        #endregion

    }
}
