/*
 * Exposes temperature controller records to the business layer by wrapping the generated
 * DaoGcAppTempctlAccessor. Each supported operation first hands the wrapped accessor the inherited
 * connection _con, then converts between DaoGcAppTempctl rows and DTOs with the private mapping
 * helpers. Queries return the controllers of one application or, with QueryAll, without an
 * application filter. Insert, update and delete each build a fresh row object from the DTO and
 * pass it on. Creating and reading by criteria throw NotSupportedException. The working methods
 * and mappers create an EH object from the shared Logging instance and call Exit on it before
 * returning.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcTemperatureControllerAccessor : DtoAccessorBase, IDtoGcTemperatureControllerAccessor
    {
        /// <summary>
        /// A single wrapped accessor is shared by all calls on this instance. Its connection is set
        /// again from _con at the start of each operation, so a changed _con takes effect on the
        /// next call.
        /// </summary>
        private readonly DaoGcAppTempctlAccessor internalAccessor = new DaoGcAppTempctlAccessor();

        #region IDtoGcTemperatureControllerAccessor Members

        public IList<IDtoGcTemperatureController> QueryList(DtoGcTemperatureControllerCriteria criteria)
        {
            Logging logger = Logging.GetInstance();
            EH myFunc = new EH(logger);

            internalAccessor.SetDbConnection(_con);
            DaoGcAppTempctlPrimaryKey key = new DaoGcAppTempctlPrimaryKey();
            // With QueryAll the key stays empty. Otherwise only Application_id is set; for
            // example, ApplicationId 4 gives a key filtering on application 4.
            if (!criteria.QueryAll)
            {
                key.Application_id = criteria.ApplicationId;
            }
            IList<DaoGcAppTempctl> daoList = internalAccessor.QueryList(key);

            List<IDtoGcTemperatureController> dtoList = new List<IDtoGcTemperatureController>();
            // Each row is mapped into a new DTO. An empty result gives an empty list, never null.
            foreach (DaoGcAppTempctl dao in daoList)
            {
                DtoGcTemperatureController dto = new DtoGcTemperatureController();
                MapDaoToDto(dao, dto);
                dtoList.Add(dto);
            }

            myFunc.Exit();
            return dtoList;
        }

        public IDtoGcTemperatureController CreateObject()
        {
            throw new NotSupportedException();
        }

        public IDtoGcTemperatureController ReadObject(DtoGcTemperatureControllerCriteria criteria)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The row comes from the wrapped accessor's CreateObject and is filled by the full
        /// mapping. The method returns true whenever no exception is thrown.
        /// </summary>
        public bool InsertObject(IDtoGcTemperatureController dto)
        {
            Logging logger = Logging.GetInstance();
            EH myFunc = new EH(logger);
            myFunc.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(_con);
            DaoGcAppTempctl dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.InsertObject(dao); // This maps Id and ApplicationId...

            myFunc.Exit();
            return true;
        }

        /// <summary>
        /// Two updates are issued in order. The first uses a row holding only the key and
        /// Unitstype, so the units type is written on its own. The second writes every mapped
        /// setting, including the units type again.
        /// </summary>
        public bool UpdateObject(IDtoGcTemperatureController dto)
        {
            Logging logger = Logging.GetInstance();
            EH myFunc = new EH(logger);
            myFunc.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(_con);
            DaoGcAppTempctl dao = internalAccessor.CreateObject();
            MapDtoToDaoTemperatureUnit(dto, dao);
            internalAccessor.UpdateObject(dao);

            DaoGcAppTempctl dao1 = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao1);
            internalAccessor.UpdateObject(dao1); // This maps Id and ApplicationId...

            myFunc.Exit();
            return true;
        }

        /// <summary>
        /// The whole row is filled from the DTO before it is passed to DeleteObject, not just the
        /// key columns.
        /// </summary>
        public bool DeleteObject(IDtoGcTemperatureController dto)
        {
            Logging logger = Logging.GetInstance();
            EH myFunc = new EH(logger);
            myFunc.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(_con);
            DaoGcAppTempctl dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.DeleteObject(dao); // This maps Id and ApplicationId...

            myFunc.Exit();
            return true;
        }

        #endregion

        /// <summary>
        /// Writes the key and the configurable settings. Enum values go through
        /// InterfaceEnumsConverters into nullable integers. The Supports flags and the reference
        /// columns they come from are never written back.
        /// </summary>
        private static void MapDtoToDao(IDtoGcTemperatureController dto, DaoGcAppTempctl dao)
        {
            Logging logger = Logging.GetInstance();
            EH myFunc = new EH(logger);
            myFunc.Check_NotNull(dao, "dao was null");
            myFunc.Check_NotNull(dto, "dto was null");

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

            // WaitEnabled is stored in the Equilibrate column, alongside the maximum wait and the
            // wait delta.
            dao.Maxwait = dto.WaitMaximum;
            dao.Waitdelta = dto.WaitDelta;
            dao.Equilibrate = dto.WaitEnabled;

            myFunc.Exit();
        }
        /// <summary>
        /// Sets only the key and Unitstype. Every other column keeps whatever value CreateObject
        /// gave the row.
        /// </summary>
        private static void MapDtoToDaoTemperatureUnit(IDtoGcTemperatureController dto, DaoGcAppTempctl dao)
        {
            Logging logger = Logging.GetInstance();
            EH myFunc = new EH(logger);
            myFunc.Check_NotNull(dao, "dao was null");
            myFunc.Check_NotNull(dto, "dto was null");

            dao.Application_id = dto.ApplicationId;
            dao.Id = dto.Id;

            dao.Unitstype = InterfaceEnumsConverters.ConvertUnitsTypeTemperatureToNullableInt32(dto.UnitsType);

            myFunc.Exit();
        }
        /// <summary>
        /// Each Supports flag is true exactly when its reference column is non-null; for example, a
        /// set Setaoref makes SupportsSetpoint true. The matching value, such as Setpoint from
        /// Setwrite, is copied whether or not the flag is set.
        /// </summary>
        private void MapDaoToDto(DaoGcAppTempctl dao, DtoGcTemperatureController dto)
        {
            Logging logger = Logging.GetInstance();
            EH myFunc = new EH(logger);
            myFunc.Check_NotNull(dao, "dao was null");
            myFunc.Check_NotNull(dto, "dto was null");

            dto.ApplicationId = dao.Application_id;

            dto.SupportsMaximumDeviationAI = dao.Devairef != null;
            dto.SupportsMaximumDeviationAO = dao.Devaoref != null;
            dto.MaximumTemperatureEzchrom = dao.Devicemax;
            dto.MinimumTemperatureEzchrom = dao.Devicemin;
            dto.MaximumDeviationAO = dao.Devwrite;
            dto.Enable = dao.Enable;
            dto.SupportsGainWriteAO = dao.Gainaoref != null;
            dto.GainReadAI = dao.Gainread;
            dto.GainWriteAO = dao.Gainwrite;
            dto.HardwareId = dao.Hrdwr_id;
            dto.Id = dao.Id;
            dto.SupportsTemperatureLimitDI = dao.Limdiref != null;
            dto.SupportsMaximumTemperatureAO = dao.Maxaoref != null;
            dto.WaitMaximum = dao.Maxwait;
            dto.MaximumTemperatureAO = dao.Maxwrite;
            dto.SupportsValue = dao.Measref != null;
            dto.Name = dao.Name;
            dto.SupportsOverTemperatureShutoffDI = dao.Otsdiref != null;
            dto.SupportsHeaterOn = dao.Ondiref != null;
            dto.SupportsPowerMeter = dao.Pwmairef != null;
            dto.Rampable = dao.Rampable;
            dto.SupportsTemperatureRamp = dao.Rampaoref != null;
            dto.TemperatureRampWriteAO = dao.Rampwrite;
            dto.SupportsSetpoint = dao.Setaoref != null;
            dto.Setpoint = dao.Setwrite;
            dto.SupportsMaximumTemperatureAI = dao.Targetairef != null;
            // The nullable integer type and units columns are converted back to enums by the same
            // converter class used when writing.
            dto.TemperatureCtrlType = InterfaceEnumsConverters.ConvertNullableInt32ToTemperatureControllerType(dao.Temptype);
            dto.Type = dao.Type;
            dto.UnitsType = InterfaceEnumsConverters.ConvertNullableInt32ToUnitsTypeTemperature(dao.Unitstype);
            dto.WaitDelta = dao.Waitdelta;
            dto.WaitEnabled = dao.Equilibrate;

            myFunc.Exit();
        }
    }
}
