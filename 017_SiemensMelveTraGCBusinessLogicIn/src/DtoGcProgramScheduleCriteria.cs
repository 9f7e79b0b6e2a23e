/*
 * Criteria that select a schedule by application, id, program reference and number.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
	public class DtoGcProgramScheduleCriteria
	{
		public int ApplicationId;
		public int Id;
		public int ProgramReference;
		public int ScheduleNumber;
	}
}
