/*
 * Defines the LINQ to SQL row class for one logged analyzer cycle: its identity and timing
 * columns, names and ids of application, method and stream, a binary header, and stored counts. It
 * is the one side of three one-to-many links, to Alarm, Result and Chromatogram, each held in an
 * EntitySet whose attach and detach callbacks set the child's Cycle1 so that both ends agree. It
 * also holds a foreign-key reference to a Method. Setters raise PropertyChanging before a write
 * and PropertyChanged after it, only when the value differs.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Siemens.MelveTra.GC.Network.DataLogger {
	/// <summary>
	/// Cycle is DB entity containing common properties of a logged analyzer cycle
	/// </summary>
	[Table(Name = "")]
	public class Cycle : ILogEntity, INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// A single shared instance with an empty name, used for every PropertyChanging raise from
		/// this class and its set callbacks.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// These lengths equal the NVARCHAR(32) and NVARCHAR(80) sizes declared below on
		/// SerialNumber and on the application, method and stream names.
		/// </summary>
		internal const int SerialNumberLength = 32;
		internal const int ApplicationNameLength = 80;
		internal const int MethodNameLength = 80;
		internal const int StreamNameLength = 80;

		private int _Id;

		private System.DateTime _LogTime;

		/// <summary>
		/// Backing store of SerialNumber, referenced by that name in its Storage attribute.
		/// </summary>
		private string _IPAddress;

		private int _ApplicationId;

		private string _ApplicationName;

		private int _MethodId;

		private string _MethodName;

		private int _StreamId;

		private string _StreamName;

		private System.DateTime _CycleRuntime;

		private int _CycleLength;

		private int _ErrorId;

		private int _WarningId;

		/// <summary>
		/// Mapped to an Image column; as a reference type it is compared by reference in its
		/// setter.
		/// </summary>
		private byte[] _BinHdr;

		private int _FK_Method_Id;

		private bool _MethodHasChanged;

		private int _AlarmCount;

		private int _ChromCount;
		 
		private int _ResultCount;

		/// <summary>
		/// The three child sets are created in the constructor and never replaced, since their
		/// setters copy contents into them.
		/// </summary>
		private EntitySet<Alarm> _Alarms;

		private EntitySet<Result> _Results;

		private EntitySet<Chromatogram> _Chromatograms;

		private EntityRef<Method> _Method;

		/// <summary>
		/// Has no Column attribute, so LINQ to SQL neither stores nor loads it; it lives only on
		/// the object and feeds Ident.
		/// </summary>
		public string AnalyzerName { get; set; }

		/// <summary>
		/// Builds a display tag from AnalyzerName, application and stream left-aligned in 30
		/// characters, and the runtime as 24-hour time: analyzer "GC1", application "App", stream
		/// "S1" at 14:05:09 gives "[GC1/App/S1" plus 24 spaces and then "[14:05:09]]".
		/// </summary>
		public string Ident
		{
			get
			{
				return string.Format("[{1}/{2,-30}[{0}]]", CycleRuntime.ToString("HH:mm:ss"), AnalyzerName, ApplicationName + "/" + StreamName);
			}
		}

		public Cycle()
		{
			// Each set is given its attach and detach callbacks, so adding a child to a set or
			// removing one sets or clears that child's Cycle1.
			_Alarms = new EntitySet<Alarm>(attach_Alarms, detach_Alarms);
			_Results = new EntitySet<Result>(attach_Results, detach_Results);
			_Chromatograms = new EntitySet<Chromatogram>(attach_Chromatograms, detach_Chromatograms);
			_Method = default(EntityRef<Method>);
		}

		#region table mapping

		/// <summary>
		/// Identity generated by the database and read back after insert; children copy this value
		/// into their keys when they are linked.
		/// </summary>
		[Column(Storage = "_Id", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true, UpdateCheck = UpdateCheck.Never)]
		public int Id
		{
			get
			{
				return _Id;
			}
			set
			{
				if ((_Id != value))
				{
					this.SendPropertyChanging();
					_Id = value;
					this.SendPropertyChanged("Id");
				}
			}
		}

		[Column(Storage = "_LogTime", DbType = "datetime", UpdateCheck = UpdateCheck.Never)]
		public System.DateTime LogTime
		{
			get
			{
				return _LogTime;
			}
			set
			{
				if ((_LogTime != value))
				{
					this.SendPropertyChanging();
					_LogTime = value;
					this.SendPropertyChanged("LogTime");
				}
			}
		}

		/// <summary>
		/// Declared NOT NULL, like the three name columns.
		/// </summary>
		[Column(Storage = "_IPAddress", DbType = "NVARCHAR(32)", CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
		public string SerialNumber
		{
			get
			{
				return _IPAddress;
			}
			set
			{
				if ((_IPAddress != value))
				{
					this.SendPropertyChanging();
					_IPAddress = value;
					this.SendPropertyChanged("SerialNumber");
				}
			}
		}

		[Column(Storage = "_ApplicationId", DbType = "Int", UpdateCheck = UpdateCheck.Never)]
		public int ApplicationId
		{
			get
			{
				return _ApplicationId;
			}
			set
			{
				if ((_ApplicationId != value))
				{
					this.SendPropertyChanging();
					_ApplicationId = value;
					this.SendPropertyChanged("ApplicationId");
				}
			}
		}

		[Column(Storage = "_ApplicationName", DbType = "NVARCHAR(80)", CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
		public string ApplicationName
		{
			get
			{
				return _ApplicationName;
			}
			set
			{
				if ((_ApplicationName != value))
				{
					this.SendPropertyChanging();
					_ApplicationName = value;
					this.SendPropertyChanged("ApplicationName");
				}
			}
		}

		[Column(Storage = "_MethodId", DbType = "Int", UpdateCheck = UpdateCheck.Never)]
		public int MethodId
		{
			get
			{
				return _MethodId;
			}
			set
			{
				if ((_MethodId != value))
				{
					this.SendPropertyChanging();
					_MethodId = value;
					this.SendPropertyChanged("MethodId");
				}
			}
		}

		[Column(Storage = "_MethodName", DbType = "NVARCHAR(80)", CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
		public string MethodName
		{
			get
			{
				return _MethodName;
			}
			set
			{
				if ((_MethodName != value))
				{
					this.SendPropertyChanging();
					_MethodName = value;
					this.SendPropertyChanged("MethodName");
				}
			}
		}

		[Column(Storage = "_StreamId", DbType = "Int", UpdateCheck = UpdateCheck.Never)]
		public int StreamId
		{
			get
			{
				return _StreamId;
			}
			set
			{
				if ((_StreamId != value))
				{
					this.SendPropertyChanging();
					_StreamId = value;
					this.SendPropertyChanged("StreamId");
				}
			}
		}

		[Column(Storage = "_StreamName", DbType = "NVARCHAR(80)", CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
		public string StreamName
		{
			get
			{
				return _StreamName;
			}
			set
			{
				if ((_StreamName != value))
				{
					this.SendPropertyChanging();
					_StreamName = value;
					this.SendPropertyChanged("StreamName");
				}
			}
		}

		/// <summary>
		/// Only its time of day reaches Ident, through the HH:mm:ss format.
		/// </summary>
		[Column(Storage = "_CycleRuntime", DbType = "DateTime", UpdateCheck = UpdateCheck.Never)]
		public System.DateTime CycleRuntime
		{
			get
			{
				return _CycleRuntime;
			}
			set
			{
				if ((_CycleRuntime != value))
				{
					this.SendPropertyChanging();
					_CycleRuntime = value;
					this.SendPropertyChanged("CycleRuntime");
				}
			}
		}

		[Column(Storage = "_CycleLength", DbType = "Int", UpdateCheck = UpdateCheck.Never)]
		public int CycleLength
		{
			get
			{
				return _CycleLength;
			}
			set
			{
				if ((_CycleLength != value))
				{
					this.SendPropertyChanging();
					_CycleLength = value;
					this.SendPropertyChanged("CycleLength");
				}
			}
		}

		[Column(Storage = "_ErrorId", DbType = "Int", UpdateCheck = UpdateCheck.Never)]
		public int ErrorId
		{
			get
			{
				return _ErrorId;
			}
			set
			{
				if ((_ErrorId != value))
				{
					this.SendPropertyChanging();
					_ErrorId = value;
					this.SendPropertyChanged("ErrorId");
				}
			}
		}

		[Column(Storage = "_WarningId", DbType = "Int", UpdateCheck = UpdateCheck.Never)]
		public int WarningId
		{
			get
			{
				return _WarningId;
			}
			set
			{
				if ((_WarningId != value))
				{
					this.SendPropertyChanging();
					_WarningId = value;
					this.SendPropertyChanged("WarningId");
				}
			}
		}

		[Column(Storage = "_BinHdr", DbType = "Image", UpdateCheck = UpdateCheck.Never)]
		public byte[] BinHdr
		{
			get
			{
				return _BinHdr;
			}
			set
			{
				// A different array with identical bytes still counts as a change and raises both
				// events.
				if ((_BinHdr != value))
				{
					this.SendPropertyChanging();
					_BinHdr = value;
					this.SendPropertyChanged("BinHdr");
				}
			}
		}

		/// <summary>
		/// Not nullable, so every row carries a method key, with zero when none was set.
		/// </summary>
		[Column(Storage = "_FK_Method_Id", DbType = "int", UpdateCheck = UpdateCheck.Never)]
		public int FK_Method_Id
		{
			get
			{
				return _FK_Method_Id;
			}
			set
			{
				if ((_FK_Method_Id != value))
				{
					// Once the Method reference has been loaded or assigned, changing the key
					// directly throws, keeping key and reference from disagreeing.
					if (_Method.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					_FK_Method_Id = value;
					this.SendPropertyChanged("FK_Method_Id");
				}
			}
		}

		[Column(Storage = "_MethodHasChanged", DbType = "BIT", UpdateCheck = UpdateCheck.Never)]
		public bool MethodHasChanged
		{
			get
			{
				return _MethodHasChanged;
			}
			set
			{
				if ((_MethodHasChanged != value))
				{
					this.SendPropertyChanging();
					_MethodHasChanged = value;
					this.SendPropertyChanged("MethodHasChanged");
				}
			}
		}

		/// <summary>
		/// Counts stored as plain columns; nothing in this class derives them from the Alarms,
		/// Chromatograms or Results sets.
		/// </summary>
		[Column(Storage = "_AlarmCount", DbType = "int", UpdateCheck = UpdateCheck.Never)]
		public int AlarmCount
		{
			get
			{
				return _AlarmCount;
			}
			set
			{
				if ((_AlarmCount != value))
				{
					this.SendPropertyChanging();
					_AlarmCount = value;
					this.SendPropertyChanged("AlarmCount");
				}
			}
		}

		[Column(Storage = "_ChromCount", DbType = "Int", UpdateCheck = UpdateCheck.Never)]
		public int ChromCount
		{
			get
			{
				return _ChromCount;
			}
			set
			{
				if ((_ChromCount != value))
				{
					this.SendPropertyChanging();
					_ChromCount = value;
					this.SendPropertyChanged("ChromCount");
				}
			}
		}

		[Column(Storage = "_ResultCount", DbType = "Int", UpdateCheck = UpdateCheck.Never)]
		public int ResultCount
		{
			get
			{
				return _ResultCount;
			}
			set
			{
				if ((_ResultCount != value))
				{
					this.SendPropertyChanging();
					_ResultCount = value;
					this.SendPropertyChanged("ResultCount");
				}
			}
		}

		/// <summary>
		/// Other side of Cycle_Alarm: children whose FK_Cycle_Id equals this Id.
		/// </summary>
		[Association(Name = "Cycle_Alarm", Storage = "_Alarms", ThisKey = "Id", OtherKey = "FK_Cycle_Id")]
		public EntitySet<Alarm> Alarms
		{
			get
			{
				return _Alarms;
			}
			set
			{
				// Assign replaces the contents of the existing set with those of value instead of
				// swapping the instance, so the callbacks bound in the constructor stay in force.
				_Alarms.Assign(value);
			}
		}

		[Association(Name = "Cycle_Result", Storage = "_Results", ThisKey = "Id", OtherKey = "FK_Cycle_Id")]
		public EntitySet<Result> Results
		{
			get
			{
				return _Results;
			}
			set
			{
				_Results.Assign(value);
			}
		}

		[Association(Name = "Cycle_Chromatogram", Storage = "_Chromatograms", ThisKey = "Id", OtherKey = "FK_Cycle_Id")]
		public EntitySet<Chromatogram> Chromatograms
		{
			get
			{
				return _Chromatograms;
			}
			set
			{
				_Chromatograms.Assign(value);
			}
		}

		/// <summary>
		/// IsForeignKey marks this side as holding FK_Method_Id, which pairs with Method.Id.
		/// </summary>
		[Association(Name = "Method_Cycle", Storage = "_Method", ThisKey = "FK_Method_Id", OtherKey = "Id", IsForeignKey = true)]
		public Method Method
		{
			get
			{
				return _Method.Entity;
			}
			set
			{
				// The setter only swaps the reference held in the EntityRef, raising events when
				// it differs; it writes neither FK_Method_Id nor anything on the Method.
				if ((_Method.Entity != value))
				{
					this.SendPropertyChanging();
					_Method.Entity = value;
					this.SendPropertyChanged("Method");
				}
			}
		}
		#endregion

		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// Also called from every attach and detach callback, so joining or leaving a child set is
		/// reported as a change of this cycle.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((PropertyChanging != null))
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanged(string propertyName)
		{
			if ((PropertyChanged != null))
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#region EntitySet attach/detach

		/// <summary>
		/// Runs when a Result enters the Results set; raising PropertyChanging first reports the
		/// change to this cycle before the child is relinked.
		/// </summary>
		private void attach_Results(Result entity)
		{
			SendPropertyChanging();
			entity.Cycle1 = this;
		}

		/// <summary>
		/// Runs when a Result leaves the set and clears that child's link back to this cycle.
		/// </summary>
		private void detach_Results(Result entity)
		{
			SendPropertyChanging();
			entity.Cycle1 = null;
		}

		private void attach_Chromatograms(Chromatogram entity)
		{
			SendPropertyChanging();
			entity.Cycle1 = this;
		}

		private void detach_Chromatograms(Chromatogram entity)
		{
			SendPropertyChanging();
			entity.Cycle1 = null;
		}

		/// <summary>
		/// For an Alarm, the Cycle1 setter removes it from any earlier cycle's set, then copies
		/// this Id into FK_Cycle_Id.
		/// </summary>
		private void attach_Alarms(Alarm entity)
		{
			SendPropertyChanging();
			entity.Cycle1 = this;
		}

		private void detach_Alarms(Alarm entity)
		{
			SendPropertyChanging();
			// The Alarm setter, seeing a non-null previous cycle, clears its reference before
			// removing itself again, and it resets FK_Cycle_Id to null.
			entity.Cycle1 = null;
		}
		#endregion
	}
}
