/*
 * Serializable criteria whose id starts at 1 unless the caller sets another value.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
	[Serializable]
	public class DtoGcSystemControlStateCriteria
	{
		public int Id = 1;
	}
}
