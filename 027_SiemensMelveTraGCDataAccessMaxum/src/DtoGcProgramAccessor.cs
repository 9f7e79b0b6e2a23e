/*
 * Translates program records between the generated database row type DaoGcProgram and the
 * business-layer program DTO, field by field in both directions, and builds a primary key from
 * query criteria. The generic base class supplies the read, query and write flow and calls these
 * three overrides. Most fields copy straight across. The database function, execution type and
 * overrun option go through InterfaceEnumsConverters, and the program function is text in the DTO
 * but a nullable integer in the row.
 */
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcProgramAccessor : DtoGcGenericAccessorBase<IDtoGcProgram,
                                                                            DtoGcProgram,
                                                                            DtoGcProgramCriteria,
                                                                            DaoGcProgram,
                                                                            DaoGcProgramAccessor,
                                                                            DaoGcProgramPrimaryKey>, IDtoGcProgramAccessor
    {
        protected override void MapDaoToDto(DaoGcProgram dao, DtoGcProgram dto)
        {
            dto.ApplicationId = dao.Appcontext;
            dto.Id = dao.Id;
            dto.Instance = dao.Instance;
            dto.StreamId = dao.Streamcontext;
            dto.Name = dao.Name;
            dto.IArgumentList = dao.Iargs;
            dto.RArgumentList = dao.Rargs;
            dto.MaxExecutionTime = dao.Max_exec_time;
            dto.Enable = dao.Enable;
            // Pgmfunction is a nullable int, so a row with no value becomes an empty string here,
            // and MapDtoToDao turns that empty string back into null, so a missing value survives
            // a round trip.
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

        protected override void MapDtoToDao(IDtoGcProgram dto, DaoGcProgram dao)
        {
            dao.Appcontext = dto.ApplicationId;
            dao.Id = dto.Id;
            dao.Instance = dto.Instance;
            dao.Streamcontext = dto.StreamId;
            dao.Name = dto.Name;
            dao.Iargs = dto.IArgumentList;
            dao.Rargs = dto.RArgumentList;
            dao.Max_exec_time = dto.MaxExecutionTime;
            dao.Enable = dto.Enable;
            int output;
            // Text that parses as an integer is stored as that number, for example "12" becomes
            // 12. Empty, null or non-numeric text such as "abc" stores null rather than throwing.
            if (int.TryParse(dto.ProgramFunction, out output))
            {
                dao.Pgmfunction = int.Parse(dto.ProgramFunction);
            }
            else
            {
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
        /// A zero in a criteria field leaves that part of the key unset instead of setting it to
        /// zero. For ApplicationId 3, Id 0 and Instance 1, the key carries Appcontext 3 and
        /// Instance 1 only, and Id keeps its default.
        /// </summary>
        protected override DaoGcProgramPrimaryKey mapCriteriaToDaoKey(DtoGcProgramCriteria criteria)
        {
            DaoGcProgramPrimaryKey retVal = new DaoGcProgramPrimaryKey();

            if (criteria.ApplicationId != 0)
            {
                retVal.Appcontext = criteria.ApplicationId;
            }
            if (criteria.Id != 0)
            {
                retVal.Id = criteria.Id;
            }
            if (criteria.Instance != 0)
            {
                retVal.Instance = criteria.Instance;
            }

            return retVal;
        }
    }
}
