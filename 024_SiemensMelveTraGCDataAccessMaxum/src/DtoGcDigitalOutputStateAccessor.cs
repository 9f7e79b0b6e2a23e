/*
 * Maps digital output rows into read-only digital output state DTOs through the generic active
 * accessor base. It follows the digital input pattern, except that Value is taken from the
 * Readback column and the Injection flag is also copied. Reverse mapping throws
 * NotSupportedException, and criteria produce an empty primary key.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcDigitalOutputStateAccessor : DtoGcGenericActiveAccessorBase<IDtoGcDigitalOutputState, DtoGcDigitalOutputState, DtoGcDigitalOutputStateCriteria, DaoGcAppdo, DaoGcAppdoAccessor, DaoGcAppdoPrimaryKey>, IDtoGcDigitalOutputStateAccessor
    {
        protected override void MapDaoToDto(DaoGcAppdo dao, DtoGcDigitalOutputState dto)
        {
            dto.ApplicationId = dao.Application_id;
            dto.Enable = dao.Enable;
            dto.Id = dao.Id;
            dto.Name = dao.Name;
            dto.Injection = dao.Injection;
            dto.IoStatus = InterfaceEnumsConverters.ConvertNullableInt32ToIoStatus(dao.Io_status);
            dto.Text0 = dao.Text0;
            dto.Text1 = dao.Text1;
            // The reported value is the read-back column, not a commanded value.
            dto.Value = dao.Readback;
            dto.BelongsTo = dao.Hrdwrref;
            // The startup settings are always cleared to null, so DTOs from this accessor never
            // carry startup information.
            dto.UseStartupValue = null;
            dto.StartupValue = null;
        }

        protected override void MapDtoToDao(IDtoGcDigitalOutputState dto, DaoGcAppdo dao)
        {
            throw new NotSupportedException();
        }

        protected override DaoGcAppdoPrimaryKey mapCriteriaToDaoKey(DtoGcDigitalOutputStateCriteria criteria)
        {
            DaoGcAppdoPrimaryKey key = new DaoGcAppdoPrimaryKey();
            return key;
        }
    }
}
