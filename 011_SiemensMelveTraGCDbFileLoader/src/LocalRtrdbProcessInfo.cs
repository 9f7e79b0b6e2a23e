/*
 * Holds what is known about a locally started database: its port, a nullable PB requirement, the
 * file path and the Process handle. The toolbar gets one from DbFileLoader after loading a file,
 * and its disconnect code kills, disposes and clears the process.
 */
using System;
using System.Diagnostics;

namespace Siemens.MelveTra.GC.DbFileLoader
{
	public class LocalRtrdbProcessInfo
	{
		private int _dbPort = -1;
		private bool? _pbRequired = null;

		private string _dbFilePath = string.Empty;
		private Process _localRtrdbProcess = null;

		/// <summary>
		/// Copies all four values from the given instance. The Process reference is shared, so both
		/// instances then point at one process object.
		/// </summary>
		public void Copy(LocalRtrdbProcessInfo dbProcessInfo)
		{
			_dbPort = dbProcessInfo.DbPort;
			_pbRequired = dbProcessInfo.PbRequired;

			_dbFilePath = dbProcessInfo.DbFilePath;
			_localRtrdbProcess = dbProcessInfo.LocalRtrdbProcess;
		}

		public int DbPort
		{
			get { return _dbPort; }
			set { _dbPort = value; }
		}

		public bool? PbRequired
		{
			get { return _pbRequired; }
			set { _pbRequired = value; }
		}

		public string DbFilePath
		{
			get { return _dbFilePath; }
			set { _dbFilePath = value; }
		}

		public Process LocalRtrdbProcess
		{
			get { return _localRtrdbProcess; }
			set { _localRtrdbProcess = value; }
		}
	}
}
