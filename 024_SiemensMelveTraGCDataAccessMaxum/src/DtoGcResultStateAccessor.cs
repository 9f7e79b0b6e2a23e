using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// This is the accessor for IDtoGcResultState which will get information about results
    /// </summary>
    internal class DtoGcResultStateAccessor : DtoGcGenericActiveAccessorBase<IDtoGcResultState, DtoGcResultState, DtoGcResultStateCriteria, DaoGcResult, DaoGcResultAccessor, DaoGcResultPrimaryKey>, IDtoGcResultStateAccessor
    {
        /// <summary>
        /// Maps dao to dto
        /// </summary>
        /// <param name="dao">the dao to be mapped</param>
        /// <param name="dto">the dto to map to</param>
        protected override void MapDaoToDto(DaoGcResult dao, DtoGcResultState dto)
        {
            dto.ApplicationId = dao.Application_id;
            dto.StreamId = dao.Stream_id;
            // Id holds Result_index. The criteria use the name ResultId for the same column.
            dto.Id = dao.Result_index;
            dto.Status = dao.Status;
            dto.MethodId = dao.Method_id;
            dto.Channel = dao.Channel;
            dto.Name = dao.Result_name;
            dto.ValueUnits = dao.Value_units;
            dto.CycleRuntime = dao.Cycle_runtime;
            dto.BufferedValue = dao.Buffered_value;
            dto.SavedTime = dao.Saved_time;
            dto.SavedValue = dao.Saved_value;
            dto.CompareValue = dao.Compare_value;
            dto.CompareMargin = dao.Compare_margin;
            dto.CompareDevPercent = dao.Compare_dev_percent;
            // A null or unrecognised Compare_state is handled inside the shared converter, not
            // here.
            dto.CompareState = InterfaceEnumsConverters.ConvertNullableIntToCompareState(dao.Compare_state);
            // No column feeds Formula. It is always empty after this mapping.
            dto.Formula = string.Empty;
        }

        /// <summary>
        /// Maps dto to dao
        /// </summary>
        /// <param name="dto">the dto to be mapped</param>
        /// <param name="dao">the dao to map to</param>
        protected override void MapDtoToDao(IDtoGcResultState dto, DaoGcResult dao)
        {
            // not implemented because result cannot be mapped to a single dao
            throw new NotImplementedException();
        }

        /// <summary>
        /// Maps untyped criteria to dao primary key
        /// </summary>
        /// <param name="criteria">the criteria</param>
        /// <returns>returns the primary key</returns>
        protected override DaoGcResultPrimaryKey mapCriteriaToDaoKey(DtoGcResultStateCriteria criteria)
        {
            // Each of the three key parts is set only when its criterion is non-zero, so any
            // subset may be given. For example, ApplicationId 3, StreamId 0 and ResultId 5 set
            // Application_id 3 and Result_index 5, and Stream_id keeps the key's default. An id of
            // 0 can never be asked for explicitly.
            DaoGcResultPrimaryKey primaryKey = new DaoGcResultPrimaryKey();

            if (criteria.ApplicationId != default(int))
            {
                primaryKey.Application_id = criteria.ApplicationId;
            }
            if (criteria.StreamId != default(int))
            {
                primaryKey.Stream_id = criteria.StreamId;
            }
            if (criteria.ResultId != default(int))
            {
                primaryKey.Result_index = criteria.ResultId;
            }
            return primaryKey;
        }
    }
}
