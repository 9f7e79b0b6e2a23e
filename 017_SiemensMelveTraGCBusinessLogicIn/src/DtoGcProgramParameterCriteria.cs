/*
 * Criteria that select a program parameter by application, stream and id.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
	public class DtoGcProgramParameterCriteria
	{
		public int ApplicationId;
		public int StreamId;
		public int Id;
	}
}
