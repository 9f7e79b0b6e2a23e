/*
 * Command contract that sets an analyzer's date and time, reports success as a bool, and exposes
 * connection accessors.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
	public interface ICmdSystemInfoSetDateTime
	{
		bool Execute(IDtoGcAnalyzer analyzer, DateTime dateTime);
		void SetConnection(object connection);
		object GetConnection();
	}
}
