using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.DataAccess.Maxum.Utility;

namespace Siemens.MelveTra.GC.DataAccess.Maxum {

    /// <summary>
    /// Provides implementation of <see cref="IDtoGcProgramAccessor"/> for Maxum
    /// </summary>
    internal class DtoGcProgramAccessor
        : DtoGcGenericAccessorBase<IDtoGcProgram, DtoGcProgram, DtoGcProgramCriteria, DaoGcProgram, DaoGcProgramAccessor, DaoGcProgramPrimaryKey>,
            IDtoGcProgramAccessor {

        /// <summary>
        /// Maps the contents of a <see cref="DaoGcProgram"/> object to a <see cref="DtoGcProgram"/> object.
        /// </summary>
        /// <param name="dao">The input <see cref="DaoGcProgram"/> object.</param>
        /// <param name="dto">The output <see cref="DtoGcProgram"/> object.</param>
        protected override void MapDaoToDto(DaoGcProgram dao, DtoGcProgram dto) {
            dto.ApplicationId = dao.Appcontext;
            dto.Id = dao.Id;
            dto.Instance = dao.Instance;
            dto.StreamId = dao.Streamcontext;
            dto.Name = dao.Name;
            dto.IArgumentList = dao.Iargs;
            dto.RArgumentList = dao.Rargs;
            dto.MaxExecutionTime = dao.Max_exec_time;
            dto.Enable = dao.Enable;
            // The numeric column is carried as a string in the DTO; a null column gives an empty
            // string, which maps back to null on write.
            dto.ProgramFunction = dao.Pgmfunction.ToString();
            dto.DbFunction = InterfaceEnumsConverters.ProgramDbFunctionTypeMapToDto(dao.Dbfunction);
            dto.ExecutionType = InterfaceEnumsConverters.ProgramExecutionTypeMapToDto(dao.Exec_type);
            dto.ProgramCode = dao.Pcode;
            dto.SourceCode = dao.Scode;
            dto.OverrunOption = InterfaceEnumsConverters.ProgramOverrunOptionTypeMapToDto(dao.Overrun_option);
            dto.DebugOption = dao.Debug_option;
            dto.ProgramDelay = dao.Program_delay;
            dto.Formula = dao.Formula;
        }

        /// <summary>
        /// Maps the contents of a <see cref="DtoGcProgram"/> object to a <see cref="DaoGcProgram"/> object.
        /// </summary>
        /// <param name="dto">The input <see cref="DtoGcProgram"/> object.</param>
        /// <param name="dao">The output <see cref="DaoGcProgram"/> object.</param>
        protected override void MapDtoToDao(IDtoGcProgram dto, DaoGcProgram dao) {
            dao.Appcontext = dto.ApplicationId;
            dao.Id = dto.Id;
            dao.Instance = dto.Instance;
            dao.Streamcontext = dto.StreamId;
            dao.Name = dto.Name;
            dao.Iargs = dto.IArgumentList;
            dao.Rargs = dto.RArgumentList;
            dao.Max_exec_time = dto.MaxExecutionTime;
            dao.Enable = dto.Enable;
            
            int temp;
            // Only text that parses as an int is stored; anything else, including an empty string,
            // becomes null instead of throwing. For example "12" stores 12 and "abc" stores null.
            if (int.TryParse(dto.ProgramFunction, out temp)) {
                dao.Pgmfunction = int.Parse(dto.ProgramFunction);
            }
            else {
                dao.Pgmfunction = null;
            }
            
            dao.Dbfunction = InterfaceEnumsConverters.ProgramDbFunctionTypeMapToDao(dto.DbFunction);
            dao.Exec_type = InterfaceEnumsConverters.ProgramExecutionTypeMapToDao(dto.ExecutionType);
            dao.Pcode = dto.ProgramCode;
            dao.Scode = dto.SourceCode;
            dao.Overrun_option = InterfaceEnumsConverters.ProgramOverrunOptionTypeMapToDao(dto.OverrunOption);
            dao.Debug_option = dto.DebugOption;
            dao.Program_delay = dto.ProgramDelay;
            dao.Formula = dto.Formula;
        }

        /// <summary>
        /// Maps <see cref="DtoGcProgramCriteria"/> to <see cref="DaoGcProgramPrimaryKey"/>.
        /// </summary>
        /// <param name="criteria">The <see cref="DtoGcProgramCriteria"/> criteria object containing the parameters.</param>
        /// <returns></returns>
        protected override DaoGcProgramPrimaryKey mapCriteriaToDaoKey(DtoGcProgramCriteria criteria) {
            var daoCriteria = new DaoGcProgramPrimaryKey();

            // Each key part equal to 0 is left unset, so it does not filter; passing only Id
            // returns matching rows across all applications and instances.
            if (criteria.ApplicationId != 0) {
                daoCriteria.Appcontext = criteria.ApplicationId;
            }

            if (criteria.Id != 0) {
                daoCriteria.Id = criteria.Id;
            }

            if (criteria.Instance != 0) {
                daoCriteria.Instance = criteria.Instance;
            }
            return daoCriteria;
        }
    }
}
