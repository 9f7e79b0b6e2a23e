/*
 * Holds one record of analyzer stream values as typed properties. Each setter stores its value and
 * then passes a lowercase field name to AddUsedField, inherited from DaoGcBase. Getters report
 * nothing, so only assignments leave a trace in the base class. Callers create an instance with
 * the empty constructor and set whichever properties they need.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	internal class DaoGcOpc : DaoGcBase
	{
		/// <summary>
		/// The three keys are non-nullable ints that default to 0, so an unassigned key looks like
		/// a real 0. Only the AddUsedField call from its setter marks it as assigned.
		/// </summary>
		private int _anlz;
		private int _application;
		private int _stream;
		private string _streamname;
		/// <summary>
		/// From here the value fields are nullable and start as null, so a never-assigned value
		/// differs from false or 0.
		/// </summary>
		private bool? _enable = null;
		private bool? _force = null;
		private int? _nextstream = null;
		private int? _cyclelength = null;
		private DateTime? _settime = null;
		private int? _runstatus = null;
		private int? _alarmstatus = null;
		private string _alarmmsg;
		private int? _sysalmstatus = null;
		private string _sysmsg;
		private int? _binversion = null;
		private int? _numresults = null;
		private DateTime? _lastreceived = null;
		private int? _runevent = null;
		private int? _setalarm = null;
		private bool? _changeflag = null;
		private int? _comm_time = null;
		private int? _xmit_count = null;
		private bool? _localset = null;
		public DaoGcOpc() { }
		/// <summary>
		/// Every setter calls AddUsedField even when the new value is null or equals the old one,
		/// so assigning null to Enable still reports "enable".
		/// </summary>
		public int Anlz { get { return _anlz; } set { _anlz = value; AddUsedField("anlz"); } }
		public int Application { get { return _application; } set { _application = value; AddUsedField("application"); } }
		public int Stream { get { return _stream; } set { _stream = value; AddUsedField("stream"); } }
		public string Streamname { get { return _streamname; } set { _streamname = value; AddUsedField("streamname"); } }
		public bool? Enable { get { return _enable; } set { _enable = value; AddUsedField("enable"); } }
		public bool? Force { get { return _force; } set { _force = value; AddUsedField("force"); } }
		public int? Nextstream { get { return _nextstream; } set { _nextstream = value; AddUsedField("nextstream"); } }
		public int? Cyclelength { get { return _cyclelength; } set { _cyclelength = value; AddUsedField("cyclelength"); } }
		public DateTime? Settime { get { return _settime; } set { _settime = value; AddUsedField("settime"); } }
		public int? Runstatus { get { return _runstatus; } set { _runstatus = value; AddUsedField("runstatus"); } }
		public int? Alarmstatus { get { return _alarmstatus; } set { _alarmstatus = value; AddUsedField("alarmstatus"); } }
		public string Alarmmsg { get { return _alarmmsg; } set { _alarmmsg = value; AddUsedField("alarmmsg"); } }
		public int? Sysalmstatus { get { return _sysalmstatus; } set { _sysalmstatus = value; AddUsedField("sysalmstatus"); } }
		public string Sysmsg { get { return _sysmsg; } set { _sysmsg = value; AddUsedField("sysmsg"); } }
		public int? Binversion { get { return _binversion; } set { _binversion = value; AddUsedField("binversion"); } }
		public int? Numresults { get { return _numresults; } set { _numresults = value; AddUsedField("numresults"); } }
		public DateTime? Lastreceived { get { return _lastreceived; } set { _lastreceived = value; AddUsedField("lastreceived"); } }
		public int? Runevent { get { return _runevent; } set { _runevent = value; AddUsedField("runevent"); } }
		public int? Setalarm { get { return _setalarm; } set { _setalarm = value; AddUsedField("setalarm"); } }
		public bool? Changeflag { get { return _changeflag; } set { _changeflag = value; AddUsedField("changeflag"); } }
		public int? Comm_time { get { return _comm_time; } set { _comm_time = value; AddUsedField("comm_time"); } }
		public int? Xmit_count { get { return _xmit_count; } set { _xmit_count = value; AddUsedField("xmit_count"); } }
		public bool? Localset { get { return _localset; } set { _localset = value; AddUsedField("localset"); } }
		public override string ToString()
		{
			// Only the three key fields are shown. For Anlz 2, Application 1 and Stream 5 this
			// yields "DaoGcOpc: anlz=2, application=1, stream=5, ", where the trailing comma and
			// space come from the final ", " + "".
			return ("DaoGcOpc: " + ("anlz=" + _anlz.ToString() + ", " + ("application=" + _application.ToString() + ", " + ("stream=" + _stream.ToString() + ", " + ""))));
		}
	}
}
