/*
 * Maps program rows to program DTOs and back, and builds a key from application id, program id and
 * instance. The program function is an integer in the row but text in the DTO. It is formatted on
 * read and parsed on write. The DB function and overrun option go through
 * InterfaceEnumsConverters. On read, execution type, program delay and formula get fixed values,
 * and the write mapping ignores them.
 */
using System;
using System.Data.Linq;


using Siemens.MelveTra.GC.BusinessLogic;
using Siemens.MelveTra.GC.CommonUtilities;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum{
	internal class DtoGcProgramAccessor : DtoGcGenericAccessorBase<IDtoGcProgram, DtoGcProgram, DtoGcProgramCriteria, DaoGcProgram, DaoGcProgramAccessor, DaoGcProgramPrimaryKey>, IDtoGcProgramAccessor {
	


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
			// The integer code becomes text. For example, 7 becomes "7", and MapDtoToDao parses it
			// back to 7.
			dto.ProgramFunction = dao.Pgmfunction.ToString();
			dto.DbFunction = InterfaceEnumsConverters.ProgramDbFunctionTypeMapToDto(dao.Dbfunction);
			// ExecutionType, ProgramDelay and Formula are fixed values here and are not stored by
			// MapDtoToDao, so changes to them are not kept.
			dto.ExecutionType = default(ProgramExecutionType);
			dto.ProgramCode = dao.Pcode;
			dto.SourceCode = dao.Scode;
			dto.OverrunOption = InterfaceEnumsConverters.ProgramOverrunOptionTypeMapToDto(dao.Overrun_option);
			dto.DebugOption = dao.Debug_option;
			dto.ProgramDelay = null;
			dto.Formula= string.Empty;
		}
	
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
			int tmpInt;
			// Text that is not an integer, such as "abc", stores null instead of throwing. Text
			// such as "12" stores 12.
			if (Int32.TryParse(dto.ProgramFunction, out tmpInt)) {
				dao.Pgmfunction = Int32.Parse(dto.ProgramFunction);
			} else {
				dao.Pgmfunction = null;
			}
			dao.Dbfunction = InterfaceEnumsConverters.ProgramDbFunctionTypeMapToDao(dto.DbFunction);
			dao.Pcode = dto.ProgramCode;
			dao.Scode = dto.SourceCode;
			dao.Overrun_option = InterfaceEnumsConverters.ProgramOverrunOptionTypeMapToDao(dto.OverrunOption);
			dao.Debug_option = dto.DebugOption;
		}
		    	

		protected override DaoGcProgramPrimaryKey mapCriteriaToDaoKey(DtoGcProgramCriteria criteria) {
			DaoGcProgramPrimaryKey result = new DaoGcProgramPrimaryKey();
		
			// A value of 0 means not given and leaves that key field unset. For example,
			// ApplicationId 3 with Id and Instance 0 sets only Appcontext.
			if (criteria.ApplicationId != 0) {
				result.Appcontext  = criteria.ApplicationId;
			}
			if (criteria.Id != 0) {
				result.Id = criteria.Id;
			}
			if (criteria.Instance != 0) {
				result.Instance = criteria.Instance;
			}
			
			return result;
		}
	}
}
