using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Specifies the application alarm type.
    /// </summary>
	public enum GcAlarmType : int
	{
		OK = 0,
		Information = 1,
		Warning = 2,
		Error = 3
	}
}
