/*
 * Maps the generated program DAO to the program-state DTO by overriding
 * DtoGcGenericActiveAccessorBase in four places: field exclusion, both mapping directions and
 * criteria-to-key conversion.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcProgramStateAccessor : DtoGcGenericActiveAccessorBase<IDtoGcProgramState,
        DtoGcProgramState,
        DtoGcProgramStateCriteria,
        DaoGcProgram, DaoGcProgramAccessor, DaoGcProgramPrimaryKey>, IDtoGcProgramStateAccessor
    {
        protected override void AddExcludedFields()
        {
            // Keeps the inherited entries, then adds pcode and scode to excludedFields.
            base.AddExcludedFields();
            excludedFields.Add("pcode");
            excludedFields.Add("scode");
        }

        protected override void MapDaoToDto(DaoGcProgram dao, DtoGcProgramState dto)
        {
            dto.ApplicationId = dao.Appcontext;
            dto.Id = dao.Id;
            dto.Instance = dao.Instance;
            // Status crosses the layers only through InterfaceEnumsConverters, in both directions.
            dto.Status = InterfaceEnumsConverters.ProgramStatusTypeMapToDto(dao.Status);
            // Timestamp is read from the DAO, but MapDtoToDao never writes it back.
            dto.Timestamp = dao.Timestamp;
        }

        protected override void MapDtoToDao(IDtoGcProgramState dto, DaoGcProgram dao)
        {
            dao.Appcontext = dto.ApplicationId;
            dao.Id = dto.Id;
            dao.Instance = dto.Instance;
            dao.Status = InterfaceEnumsConverters.ProgramStatusTypeMapToDao(dto.Status);
        }

        /// <summary>
        /// Nothing from the criteria is copied, so every call yields the same unset key.
        /// </summary>
        protected override DaoGcProgramPrimaryKey mapCriteriaToDaoKey(DtoGcProgramStateCriteria criteria)
        {
            // Get primary key equals null.
            DaoGcProgramPrimaryKey key = new DaoGcProgramPrimaryKey();
            return key;
        }
    }
}
