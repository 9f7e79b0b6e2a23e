using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// This is the accessor for IDtoGcResultStorageState which will get information about result storage
    /// </summary>
    internal class DtoGcResultStorageStateAccessor : DtoGcGenericActiveAccessorBase<IDtoGcResultStorageState, DtoGcResultStorageState, DtoGcResultStorageStateCriteria, DaoGcResultStorage, DaoGcResultStorageAccessor, DaoGcResultStoragePrimaryKey>, IDtoGcResultStorageStateAccessor
    {
        /// <summary>
        /// Maps dao to dto
        /// </summary>
        /// <param name="dao">the dao to be mapped</param>
        /// <param name="dto">the dto to map to</param>
        protected override void MapDaoToDto(DaoGcResultStorage dao, DtoGcResultStorageState dto)
        {
            dto.ApplicationId = dao.Application_id;
            dto.CycleRuntime = dao.Cycle_runtime;
            // Id holds Result_index. The criteria use the name ResultId for the same column.
            dto.Id = dao.Result_index;
            dto.Channel = dao.Channel;
            // ResultType passes through the shared converters in both directions. Any new storage
            // type needs a matching entry in each.
            dto.ResultType = InterfaceEnumsConverters.ConvertNullableIntToGcResultStorageType(dao.Result_type);
            dto.StreamId = dao.Stream_id;
            dto.MethodId = dao.Method_id;
            dto.ProgramId = dao.Program_id;
            dto.Name = dao.Result_name;
            dto.ValueUnits = dao.Value_units;
            dto.SavedValue = dao.Saved_value;
            dto.BufferedValue = dao.Buffered_value;
        }

        /// <summary>
        /// Maps dto to dao
        /// </summary>
        /// <param name="dto">the dto to be mapped</param>
        /// <param name="dao">the dao to map to</param>
        protected override void MapDtoToDao(IDtoGcResultStorageState dto, DaoGcResultStorage dao)
        {
            dao.Application_id = dto.ApplicationId;
            dao.Cycle_runtime = dto.CycleRuntime;
            dao.Result_index = dto.Id;
            dao.Channel = dto.Channel;
            // Inverse of the conversion in MapDaoToDto. If the two converters disagree, saved
            // values change type on reload.
            dao.Result_type = InterfaceEnumsConverters.ConvertGcResultStorageTypeToNullableInt(dto.ResultType);
            dao.Stream_id = dto.StreamId;
            dao.Method_id = dto.MethodId;
            dao.Program_id = dto.ProgramId;
            dao.Result_name = dto.Name;
            dao.Value_units = dto.ValueUnits;
            dao.Saved_value = dto.SavedValue;
            dao.Buffered_value = dto.BufferedValue;
        }

        /// <summary>
        /// Maps untyped criteria to dao primary key
        /// </summary>
        /// <param name="criteria">the criteria</param>
        /// <returns>returns the primary key</returns>
        protected override DaoGcResultStoragePrimaryKey mapCriteriaToDaoKey(DtoGcResultStorageStateCriteria criteria)
        {
            // StreamId is mapped as data but is not part of this key. Only ApplicationId and
            // ResultId select records, and each is used only when non-zero. For example,
            // ApplicationId 2 with ResultId 0 sets only Application_id, and Result_index keeps the
            // key's default.
            DaoGcResultStoragePrimaryKey primaryKey = new DaoGcResultStoragePrimaryKey();

            if (criteria.ApplicationId != default(int))
            {
                primaryKey.Application_id = criteria.ApplicationId;
            }
            if (criteria.ResultId != default(int))
            {
                primaryKey.Result_index = criteria.ResultId;
            }
            return primaryKey;
        }
    }
}
