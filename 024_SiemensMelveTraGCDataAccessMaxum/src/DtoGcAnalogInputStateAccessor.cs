/*
 * Maps analog input rows to state objects through the active generic accessor base; mapping back
 * to a row throws NotSupportedException. Besides copying columns, it computes a local average and
 * decides whether the unit text may be changed.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using System;

    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

    internal class DtoGcAnalogInputStateAccessor : DtoGcGenericActiveAccessorBase<IDtoGcAnalogInputState, DtoGcAnalogInputState, DtoGcAnalogInputStateCriteria, DaoGcAppai, DaoGcAppaiAccessor, DaoGcAppaiPrimaryKey>, IDtoGcAnalogInputStateAccessor
    {
        protected override void MapDaoToDto(DaoGcAppai dao, DtoGcAnalogInputState dto)
        {
            dto.ApplicationId = dao.Application_id;
            dto.Enable = dao.Enable;
            dto.Id = dao.Id;
            dto.Name = dao.Name;
            // The nullable integer status goes through the shared converter rather than a cast.
            dto.IoStatus = InterfaceEnumsConverters.ConvertNullableInt32ToIoStatus(dao.Io_status);
            dto.UnitText = dao.Unittext;
            dto.Value = dao.Value;
            dto.FullScale = dao.Fullscale;
            dto.Zero = dao.Zero;
            dto.RunManualAverage = dao.Average;
            dto.AverageNumberOfValues = dao.Numpoints;
            dto.AverageSumOfCountedValues = dao.Avg_value;
            // Computed only when both sum and count are present; for example, a sum of 12.0 over 4
            // values gives 3.0. Otherwise it is null.
            dto.AverageValueLocalCalculated = (dto.AverageSumOfCountedValues != null && dto.AverageNumberOfValues != null) ? (dto.AverageSumOfCountedValues / dto.AverageNumberOfValues) : (Double?)null;
            dto.BelongsTo = dao.Hrdwrref;
            // Inputs tied to hardware (non-null Hrdwrref) keep their unit text fixed.
            dto.SupportsUnitTextModification = dto.BelongsTo == null;
        }

        protected override void MapDtoToDao(IDtoGcAnalogInputState dto, DaoGcAppai dao)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The criteria is ignored; the key carries no field values.
        /// </summary>
        protected override DaoGcAppaiPrimaryKey mapCriteriaToDaoKey(DtoGcAnalogInputStateCriteria criteria)
        {
            DaoGcAppaiPrimaryKey primaryKey = new DaoGcAppaiPrimaryKey();
            return primaryKey;
        }
    }
}
