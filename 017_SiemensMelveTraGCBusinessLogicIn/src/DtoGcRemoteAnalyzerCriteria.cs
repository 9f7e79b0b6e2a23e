/*
 * Criteria that select a remote analyzer by its integer id only.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
	public class DtoGcRemoteAnalyzerCriteria
	{
		public int Id;
	}
}
