/*
 * Exposes only the run-state view of the same DaoGcProgram rows that the full program accessor
 * maps: the key fields, the status and the timestamp. Reads leave out the program code and source
 * code columns, and writes touch only the key fields and the status.
 */
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;


namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcProgramStateAccessor : DtoGcGenericActiveAccessorBase<IDtoGcProgramState,
                                                                            DtoGcProgramState,
                                                                            DtoGcProgramStateCriteria,
                                                                            DaoGcProgram,
                                                                            DaoGcProgramAccessor,
                                                                            DaoGcProgramPrimaryKey>, IDtoGcProgramStateAccessor
    {
        /// <summary>
        /// Overridden to add 'expensive-to-read' fields that we don't wish to include.
        /// </summary>
        protected override void AddExcludedFields()
        {
            // The base call comes first so the exclusions it adds stay in the list. The two names
            // added after it are the column names behind Pcode and Scode.
            base.AddExcludedFields();
            excludedFields.Add("pcode");
            excludedFields.Add("scode");
        }

        protected override void MapDaoToDto(DaoGcProgram dao, DtoGcProgramState dto)
        {
            dto.ApplicationId = dao.Appcontext;
            dto.Id = dao.Id;
            dto.Instance = dao.Instance;
            dto.Status = InterfaceEnumsConverters.ProgramStatusTypeMapToDto(dao.Status);
            // Timestamp is read only, because MapDtoToDao never writes it back to the row.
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
        /// The key is returned empty, whatever values the criteria hold.
        /// </summary>
        protected override DaoGcProgramPrimaryKey mapCriteriaToDaoKey(DtoGcProgramStateCriteria criteria)
        {
            DaoGcProgramPrimaryKey retVal = new DaoGcProgramPrimaryKey();
            return retVal;
        }
    }
}
