/*
 * Exposes the live state of a statistical monitor through DtoGcGenericActiveAccessorBase, using
 * the same DaoGcStatmon rows as DtoGcStatMonResultAccessor. Only the running-state subset is
 * mapped: identity, stream link, current value, time and status, action, counters, mean, deviation
 * and range. Options, source, binary buffers, report and parameter offset are neither read nor
 * written here. Both mapping directions cover the same fields, and the key is chosen by Id alone.
 */
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcStatMonStateAccessor :
       DtoGcGenericActiveAccessorBase<
       IDtoGcStatMonState,
       DtoGcStatMonState,
       DtoGcStatMonStateCriteria,
       DaoGcStatmon, DaoGcStatmonAccessor, DaoGcStatmonPrimaryKey>, IDtoGcStatMonStateAccessor
    {
        protected override void MapDaoToDto(
            DaoGcStatmon dao,
            DtoGcStatMonState dto)
        {
            dto.Id = dao.Id;
            dto.Name = dao.Name;
            dto.StreamApplication = dao.Streamapp;
            dto.StreamReference = dao.Streamref;
            dto.CurrentValue = dao.Current_value;
            dto.CurrentTime = dao.Current_time;
            dto.CurrentStatus = dao.Current_status;
            dto.Action = dao.Action;
            dto.MaxValues = dao.Max_values;
            dto.Counter = dao.Counter;
            dto.NumValues = dao.Num_values;
            dto.MeanValue = dao.Mean;
            dto.StandardDeviation = dao.Stdev;
            dto.RangeHi = dao.Rangehi;
            dto.RangeLo = dao.Rangelo;
        }

        /// <summary>
        /// Only the listed properties are assigned, so every other DaoGcStatmon property keeps the
        /// value the dao already held when this was called.
        /// </summary>
        protected override void MapDtoToDao(
            IDtoGcStatMonState dto,
            DaoGcStatmon dao)
        {
            dao.Id = dto.Id;
            dao.Name = dto.Name;
            dao.Streamapp = dto.StreamApplication;
            dao.Streamref = dto.StreamReference;
            dao.Current_value = dto.CurrentValue;
            dao.Current_time = dto.CurrentTime;
            dao.Current_status = dto.CurrentStatus;
            dao.Action = dto.Action;
            dao.Max_values = dto.MaxValues;
            dao.Counter = dto.Counter;
            dao.Num_values = dto.NumValues;
            dao.Mean = dto.MeanValue;
            dao.Stdev = dto.StandardDeviation;
            dao.Rangehi = dto.RangeHi;
            dao.Rangelo = dto.RangeLo;
        }

        /// <summary>
        /// As in the result accessor, a criteria Id of 0 leaves key.Id as the new key has it.
        /// </summary>
        protected override DaoGcStatmonPrimaryKey mapCriteriaToDaoKey(DtoGcStatMonStateCriteria criteria)
        {
            DaoGcStatmonPrimaryKey key = new DaoGcStatmonPrimaryKey();
            if (criteria.Id != 0)
                key.Id = criteria.Id;
            return key;
        }
    }
}
