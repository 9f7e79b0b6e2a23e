/*
 * Maps one row of the Results table and links it to its Cycle through FK_Cycle_Id. The identifying
 * columns (analyzer, application, method, stream, cycle time and result index) are required,
 * except ChannelId. The value, comparison and peak columns are nullable, so a result can be stored
 * without any of them. Every setter goes through EntityBase.Set, which raises nothing when the new
 * value equals the old, null to null included.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Siemens.MelveTra.GC.Network.DataLogger
{
	/// <summary>
	/// One result of a logged cycle, with the values of the peak that has the result's index on its
	/// channel. Text columns are as wide as the logger cuts them: 32, 60 and 10 characters.
	/// </summary>
	[Table(Name = "Results")]
	public class Result : EntityBase, ILogEntity
	{
		private int _Id;
		private DateTime _LogTime;
		private string _SerialNumber;
		private int _ApplicationId;
		private int _MethodId;
		private int _StreamId;
		private DateTime _CycleRuntime;
		/// <summary>
		/// Nullable here but not in Chromatogram, so a result row may carry no channel.
		/// </summary>
		private int? _ChannelId;
		/// <summary>
		/// A plain int, so it is 0 when not set.
		/// </summary>
		private int _ResultIndex;
		private string _ResultName;
		/// <summary>
		/// Each double? maps to a SQL Float and each int? to Int; null is stored as NULL rather
		/// than 0.
		/// </summary>
		private double? _SavedValue;
		private double? _BufferedValue;
		private string _ValueUnits;
		private double? _CompareValue;
		private double? _CompareMargin;
		private double? _CompareDevPercent;
		private int? _CompareState;
		private double? _PeakHeight;
		private double? _PeakArea;
		private double? _RetentionTime;
		private double? _Resolution;
		private int? _FK_Cycle_Id;
		/// <summary>
		/// Never initialized, so it starts with no loaded or assigned cycle; until one is,
		/// FK_Cycle_Id can be set directly.
		/// </summary>
		private EntityRef<Cycle> _Cycle1;

		/// <summary>
		/// The database generates Id, and AutoSync.OnInsert reads it back after the insert.
		/// UpdateCheck.Never on every column keeps them all out of the concurrency check, so
		/// updates match by Id alone.
		/// </summary>
		[Column(Storage = "_Id", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true, UpdateCheck = UpdateCheck.Never)]
		public int Id { get { return _Id; } set { Set(ref _Id, value, "Id"); } }

		[Column(Storage = "_LogTime", DbType = "datetime", UpdateCheck = UpdateCheck.Never)]
		public DateTime LogTime { get { return _LogTime; } set { Set(ref _LogTime, value, "LogTime"); } }

		[Column(Storage = "_SerialNumber", DbType = "NVARCHAR(32)", CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
		public string SerialNumber { get { return _SerialNumber; } set { Set(ref _SerialNumber, value, "SerialNumber"); } }

		[Column(Storage = "_ApplicationId", DbType = "Int", UpdateCheck = UpdateCheck.Never)]
		public int ApplicationId { get { return _ApplicationId; } set { Set(ref _ApplicationId, value, "ApplicationId"); } }

		[Column(Storage = "_MethodId", DbType = "Int", UpdateCheck = UpdateCheck.Never)]
		public int MethodId { get { return _MethodId; } set { Set(ref _MethodId, value, "MethodId"); } }

		[Column(Storage = "_StreamId", DbType = "Int", UpdateCheck = UpdateCheck.Never)]
		public int StreamId { get { return _StreamId; } set { Set(ref _StreamId, value, "StreamId"); } }

		[Column(Storage = "_CycleRuntime", DbType = "datetime", UpdateCheck = UpdateCheck.Never)]
		public DateTime CycleRuntime { get { return _CycleRuntime; } set { Set(ref _CycleRuntime, value, "CycleRuntime"); } }

		[Column(Storage = "_ChannelId", DbType = "Int", UpdateCheck = UpdateCheck.Never)]
		public int? ChannelId { get { return _ChannelId; } set { Set(ref _ChannelId, value, "ChannelId"); } }

		[Column(Storage = "_ResultIndex", DbType = "Int", UpdateCheck = UpdateCheck.Never)]
		public int ResultIndex { get { return _ResultIndex; } set { Set(ref _ResultIndex, value, "ResultIndex"); } }

		[Column(Storage = "_ResultName", DbType = "NVARCHAR(60)", UpdateCheck = UpdateCheck.Never)]
		public string ResultName { get { return _ResultName; } set { Set(ref _ResultName, value, "ResultName"); } }

		[Column(Storage = "_SavedValue", DbType = "Float", UpdateCheck = UpdateCheck.Never)]
		public double? SavedValue { get { return _SavedValue; } set { Set(ref _SavedValue, value, "SavedValue"); } }

		[Column(Storage = "_BufferedValue", DbType = "Float", UpdateCheck = UpdateCheck.Never)]
		public double? BufferedValue { get { return _BufferedValue; } set { Set(ref _BufferedValue, value, "BufferedValue"); } }

		[Column(Storage = "_ValueUnits", DbType = "NVARCHAR(10)", UpdateCheck = UpdateCheck.Never)]
		public string ValueUnits { get { return _ValueUnits; } set { Set(ref _ValueUnits, value, "ValueUnits"); } }

		[Column(Storage = "_CompareValue", DbType = "Float", UpdateCheck = UpdateCheck.Never)]
		public double? CompareValue { get { return _CompareValue; } set { Set(ref _CompareValue, value, "CompareValue"); } }

		[Column(Storage = "_CompareMargin", DbType = "Float", UpdateCheck = UpdateCheck.Never)]
		public double? CompareMargin { get { return _CompareMargin; } set { Set(ref _CompareMargin, value, "CompareMargin"); } }

		[Column(Storage = "_CompareDevPercent", DbType = "Float", UpdateCheck = UpdateCheck.Never)]
		public double? CompareDevPercent { get { return _CompareDevPercent; } set { Set(ref _CompareDevPercent, value, "CompareDevPercent"); } }

		[Column(Storage = "_CompareState", DbType = "Int", UpdateCheck = UpdateCheck.Never)]
		public int? CompareState { get { return _CompareState; } set { Set(ref _CompareState, value, "CompareState"); } }

		[Column(Storage = "_PeakHeight", DbType = "Float", UpdateCheck = UpdateCheck.Never)]
		public double? PeakHeight { get { return _PeakHeight; } set { Set(ref _PeakHeight, value, "PeakHeight"); } }

		[Column(Storage = "_PeakArea", DbType = "Float", UpdateCheck = UpdateCheck.Never)]
		public double? PeakArea { get { return _PeakArea; } set { Set(ref _PeakArea, value, "PeakArea"); } }

		[Column(Storage = "_RetentionTime", DbType = "Float", UpdateCheck = UpdateCheck.Never)]
		public double? RetentionTime { get { return _RetentionTime; } set { Set(ref _RetentionTime, value, "RetentionTime"); } }

		[Column(Storage = "_Resolution", DbType = "Float", UpdateCheck = UpdateCheck.Never)]
		public double? Resolution { get { return _Resolution; } set { Set(ref _Resolution, value, "Resolution"); } }

		[Column(Storage = "_FK_Cycle_Id", DbType = "int", UpdateCheck = UpdateCheck.Never)]
		public int? FK_Cycle_Id
		{
			get { return _FK_Cycle_Id; }
			set
			{
				// Once a cycle is loaded or assigned, changing the key directly throws. A result
				// linked to cycle 12 fails on FK_Cycle_Id = 13 and must be moved through Cycle1,
				// which updates the key itself.
				if (_FK_Cycle_Id != value && _Cycle1.HasLoadedOrAssignedValue)
					throw new ForeignKeyReferenceAlreadyHasValueException();
				Set(ref _FK_Cycle_Id, value, "FK_Cycle_Id");
			}
		}

		/// <summary>
		/// Keeps both ends of the Cycle_Result link and FK_Cycle_Id in agreement, as Alarm.Cycle1
		/// does for alarms.
		/// </summary>
		[Association(Name = "Cycle_Result", Storage = "_Cycle1", ThisKey = "FK_Cycle_Id", OtherKey = "Id", IsForeignKey = true)]
		public Cycle Cycle1
		{
			get { return _Cycle1.Entity; }
			set
			{
				Cycle previousValue = _Cycle1.Entity;
				// Runs when the cycle differs, or on the first assignment even of null, which
				// marks the reference as assigned; re-assigning the current cycle does nothing.
				if (previousValue != value || _Cycle1.HasLoadedOrAssignedValue == false)
				{
					// Announced before either end changes, so a listener sees the result as it
					// was.
					SendPropertyChanging();
					if (previousValue != null)
					{
						// Cleared before the result is removed from the old cycle's Results, so a
						// call back into this setter with null finds an equal value and stops.
						_Cycle1.Entity = null;
						previousValue.Results.Remove(this);
					}
					// Set before the Add, so a call back with this same cycle fails the guard
					// above.
					_Cycle1.Entity = value;
					if (value != null)
					{
						value.Results.Add(this);
						// The key is copied from the cycle's Id as it stands now and written past
						// Set, so only the Cycle1 change below is announced.
						_FK_Cycle_Id = value.Id;
					}
					else
						_FK_Cycle_Id = null;
					SendPropertyChanged("Cycle1");
				}
			}
		}
	}
}
