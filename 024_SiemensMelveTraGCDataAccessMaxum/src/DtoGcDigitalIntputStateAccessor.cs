/*
 * Maps digital input rows into read-only digital input state DTOs through the generic active
 * accessor base. Fields are copied one to one, except that the nullable I/O status integer is
 * converted by the shared enum converter. The limit and hardware reference columns become LimitId,
 * LimitAppId and BelongsTo. Reverse mapping throws NotSupportedException, and criteria yield an
 * empty key.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcDigitalIntputStateAccessor : DtoGcGenericActiveAccessorBase<IDtoGcDigitalInputState, DtoGcDigitalInputState, DtoGcDigitalInputStateCriteria, DaoGcAppdi, DaoGcAppdiAccessor, DaoGcAppdiPrimaryKey>, IDtoGcDigitalInputStateAccessor
    {
        protected override void MapDaoToDto(DaoGcAppdi dao, DtoGcDigitalInputState dto)
        {
            dto.ApplicationId = dao.Application_id;
            dto.Enable = dao.Enable;
            dto.Id = dao.Id;
            dto.Name = dao.Name;
            dto.IoStatus = InterfaceEnumsConverters.ConvertNullableInt32ToIoStatus(dao.Io_status);
            dto.Text0 = dao.Text0;
            dto.Text1 = dao.Text1;
            dto.Value = dao.Value;
            dto.LimitId = dao.Limitref;
            dto.LimitAppId = dao.Limitapp;
            dto.BelongsTo = dao.Hrdwrref;
        }

        protected override void MapDtoToDao(IDtoGcDigitalInputState dto, DaoGcAppdi dao)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// No criteria field is used, so the key carries no filter values.
        /// </summary>
        protected override DaoGcAppdiPrimaryKey mapCriteriaToDaoKey(DtoGcDigitalInputStateCriteria criteria)
        {
            DaoGcAppdiPrimaryKey key = new DaoGcAppdiPrimaryKey();
            return key;
        }
    }
}
