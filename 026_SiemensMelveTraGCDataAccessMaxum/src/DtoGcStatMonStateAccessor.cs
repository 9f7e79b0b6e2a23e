/*
 * Maps the runtime state of a DaoGcStatmon row to and from IDtoGcStatMonState through the generic
 * active accessor base: name, stream reference, current reading, action and running statistics.
 * The configuration-side columns (status option, source key and attribute, scan option, report,
 * parameter offset) are left out in both directions. The binary value columns are left out in both
 * directions as well.
 */
using System;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcStatMonStateAccessor : DtoGcGenericActiveAccessorBase<IDtoGcStatMonState, DtoGcStatMonState, DtoGcStatMonStateCriteria,
        /* required generate parameters: */
        DaoGcStatmon, DaoGcStatmonAccessor, DaoGcStatmonPrimaryKey>, IDtoGcStatMonStateAccessor
    {
        #region implementation of abstract methods

        /// <summary>
        /// No enum conversion is needed, because every column in this subset is copied as is.
        /// </summary>
        protected override void MapDaoToDto(DaoGcStatmon dao, DtoGcStatMonState dto)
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
        /// Columns outside this subset are not assigned here, so a state DTO cannot change the
        /// row's configuration or binary columns through this mapping.
        /// </summary>
        protected override void MapDtoToDao(IDtoGcStatMonState dto, DaoGcStatmon dao)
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

        protected override DaoGcStatmonPrimaryKey mapCriteriaToDaoKey(DtoGcStatMonStateCriteria criteria)
        {
            DaoGcStatmonPrimaryKey key = new DaoGcStatmonPrimaryKey();
            // An Id of 0 leaves the key's Id unassigned.
            if (criteria.Id != 0)
                key.Id = criteria.Id;
            return key;
        }

        #endregion
    }
}
