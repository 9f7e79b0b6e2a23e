/*
 * Maps analog output rows to state objects through the active generic accessor base; mapping back
 * to a row throws NotSupportedException. Unit text may be edited only for outputs that are not
 * bound to hardware.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using System;

    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

    internal class DtoGcAnalogOutputStateAccessor : DtoGcGenericActiveAccessorBase<IDtoGcAnalogOutputState, DtoGcAnalogOutputState, DtoGcAnalogOutputStateCriteria, DaoGcAppao, DaoGcAppaoAccessor, DaoGcAppaoPrimaryKey>, IDtoGcAnalogOutputStateAccessor
    {
        protected override void MapDaoToDto(DaoGcAppao dao, DtoGcAnalogOutputState dto)
        {
            dto.ApplicationId = dao.Application_id;
            dto.Enable = dao.Enable;
            dto.Id = dao.Id;
            dto.Name = dao.Name;
            dto.IoStatus = InterfaceEnumsConverters.ConvertNullableInt32ToIoStatus(dao.Io_status);
            dto.UnitText = dao.Unittext;
            dto.Readback = dao.Readback;
            dto.Zero = dao.Zero;
            dto.FullScale = dao.Fullscale;
            dto.BelongsTo = dao.Hrdwrref;
            dto.SupportsUnitTextModification = dao.Hrdwrref == null;
            // The startup settings have no column in this row, so they are always null after
            // mapping.
            dto.UseStartupValue = default(bool?);
            dto.StartupValue = default(double?);
        }

        protected override void MapDtoToDao(IDtoGcAnalogOutputState dto, DaoGcAppao dao)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The criteria is ignored and the key is returned with no fields set.
        /// </summary>
        protected override DaoGcAppaoPrimaryKey mapCriteriaToDaoKey(DtoGcAnalogOutputStateCriteria criteria)
        {
            DaoGcAppaoPrimaryKey primaryKey = new DaoGcAppaoPrimaryKey();
            return primaryKey;
        }
    }
}
