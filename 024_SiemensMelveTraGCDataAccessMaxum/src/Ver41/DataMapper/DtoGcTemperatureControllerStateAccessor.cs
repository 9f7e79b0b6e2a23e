/*
 * Turns temperature controller rows into state DTOs by supplying the mapping overrides of the
 * generic active accessor base. These are a field-by-field copy from row to DTO, a reverse mapping
 * that refuses, and a key that selects every row whatever the criteria.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Ver41.DataMapper
{
    /// <summary>
    /// Temperature controller rows are mapped one way, from database to DTO, as the live state of
    /// the controllers. Writing back is not supported.
    /// </summary>
    class DtoGcTemperatureControllerStateAccessor :
        DtoGcGenericActiveAccessorBase<
            IDtoGcTemperatureControllerState,
            DtoGcTemperatureControllerState,
            DtoGcTemperatureControllerStateCriteria,
            DaoGcAppTempctl,
            DaoGcAppTempctlAccessor,
            DaoGcAppTempctlPrimaryKey>,
            IDtoGcTemperatureControllerStateAccessor
    {
        protected override void MapDaoToDto(DaoGcAppTempctl dao, DtoGcTemperatureControllerState dto)
        {
            dto.ApplicationId = dao.Application_id;
            dto.Id = dao.Id;
            dto.Name = dao.Name;
            // Several column names differ from the DTO names. Meas feeds Value and Equilibrate
            // feeds WaitEnabled. Dev, Targetai, Ots, Tlimit and Pwm feed the deviation, maximum
            // temperature, shutoff, limit and power meter properties.
            dto.Value = dao.Meas;
            dto.Setread = dao.Setread;
            dto.Enable = dao.Enable;
            dto.WaitEnabled = dao.Equilibrate;
            dto.GainReadAI = dao.Gainread;
            dto.HeaterOn = dao.Heater_on;
            dto.MaximumDeviationAI = dao.Dev;
            dto.MaximumTemperatureAI = dao.Targetai;
            dto.TemperatureRampReadAI = dao.Rampread;
            dto.OverTemperatureShutoffDI = dao.Ots;
            dto.TemperatureLimitDI = dao.Tlimit;
            dto.PowerMeter = dao.Pwm;
            dto.Rampable = dao.Rampable;
            // Status, Temptype and Unitstype are nullable integer codes, which these converters
            // turn into enum values.
            dto.Status = InterfaceEnumsConverters.ConvertNullableInt32ToControllerStatus(dao.Status);
            dto.TemperatureCtrlType = InterfaceEnumsConverters.ConvertNullableInt32ToTemperatureControllerType(dao.Temptype);
            dto.UnitsType = InterfaceEnumsConverters.ConvertNullableInt32ToUnitsTypeTemperature(dao.Unitstype);
        }

        protected override void MapDtoToDao(IDtoGcTemperatureControllerState dto, DaoGcAppTempctl dao)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The criteria argument is not used, and each call returns a fresh key.
        /// </summary>
        protected override DaoGcAppTempctlPrimaryKey mapCriteriaToDaoKey(DtoGcTemperatureControllerStateCriteria criteria)
        {
            // An empty key: the state of every temperature controller is read.
            return new DaoGcAppTempctlPrimaryKey();
        }
    }
}
