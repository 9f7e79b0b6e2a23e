/*
 * Maps one row of the Chromatograms table and ties it to its Cycle row through FK_Cycle_Id. The
 * analyzer, application, method, stream, cycle time and channel are columns of the row itself,
 * beside the key. The Cycle1 setter moves the chromatogram out of the old cycle's Chromatograms
 * collection, adds it to the new one's, and updates the key to match.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Siemens.MelveTra.GC.Network.DataLogger
{
	/// <summary>
	/// One chromatogram of a logged cycle: the trace and its peak, group, SimDis and user blocks,
	/// stored compressed as the logger hands them over.
	/// </summary>
	[Table(Name = "Chromatograms")]
	public class Chromatogram : EntityBase, ILogEntity
	{
		private int _Id;
		private DateTime _LogTime;
		private string _SerialNumber;
		/// <summary>
		/// These identifiers are plain ints, unlike the nullable ones of AnalyzerStreamInfo, so a
		/// row written without them stores 0.
		/// </summary>
		private int _ApplicationId;
		private int _MethodId;
		private int _StreamId;
		private DateTime _CycleRuntime;
		private string _Name;
		private int _ChannelId;
		/// <summary>
		/// PointCount is nullable and may be left unset.
		/// </summary>
		private int? _PointCount;
		private byte[] _BinTrc;
		private byte[] _BinPkr;
		private byte[] _BinGrr;
		private byte[] _BinSdr;
		private byte[] _BinUsm;
		/// <summary>
		/// Null on a new object. The Cycle1 setter copies the linked cycle's Id into it, or sets it
		/// to null when the link is removed.
		/// </summary>
		private int? _FK_Cycle_Id;
		/// <summary>
		/// Not initialized, so it starts with no loaded or assigned value, which is what lets
		/// FK_Cycle_Id be set directly on a fresh object.
		/// </summary>
		private EntityRef<Cycle> _Cycle1;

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

		[Column(Storage = "_Name", DbType = "NVARCHAR(80)", UpdateCheck = UpdateCheck.Never)]
		public string Name { get { return _Name; } set { Set(ref _Name, value, "Name"); } }

		[Column(Storage = "_ChannelId", DbType = "Int", UpdateCheck = UpdateCheck.Never)]
		public int ChannelId { get { return _ChannelId; } set { Set(ref _ChannelId, value, "ChannelId"); } }

		[Column(Storage = "_PointCount", DbType = "Int", UpdateCheck = UpdateCheck.Never)]
		public int? PointCount { get { return _PointCount; } set { Set(ref _PointCount, value, "PointCount"); } }

		[Column(Storage = "_BinTrc", DbType = "Image", UpdateCheck = UpdateCheck.Never)]
		public byte[] BinTrc { get { return _BinTrc; } set { Set(ref _BinTrc, value, "BinTrc"); } }

		[Column(Storage = "_BinPkr", DbType = "Image", UpdateCheck = UpdateCheck.Never)]
		public byte[] BinPkr { get { return _BinPkr; } set { Set(ref _BinPkr, value, "BinPkr"); } }

		[Column(Storage = "_BinGrr", DbType = "Image", UpdateCheck = UpdateCheck.Never)]
		public byte[] BinGrr { get { return _BinGrr; } set { Set(ref _BinGrr, value, "BinGrr"); } }

		[Column(Storage = "_BinSdr", DbType = "Image", UpdateCheck = UpdateCheck.Never)]
		public byte[] BinSdr { get { return _BinSdr; } set { Set(ref _BinSdr, value, "BinSdr"); } }

		[Column(Storage = "_BinUsm", DbType = "Image", UpdateCheck = UpdateCheck.Never)]
		public byte[] BinUsm { get { return _BinUsm; } set { Set(ref _BinUsm, value, "BinUsm"); } }

		[Column(Storage = "_FK_Cycle_Id", DbType = "int", UpdateCheck = UpdateCheck.Never)]
		public int? FK_Cycle_Id
		{
			get { return _FK_Cycle_Id; }
			set
			{
				// Once a cycle is loaded or assigned, a different key throws and the link can
				// change only through Cycle1; an equal key reaches Set and raises nothing.
				if (_FK_Cycle_Id != value && _Cycle1.HasLoadedOrAssignedValue)
					throw new ForeignKeyReferenceAlreadyHasValueException();
				Set(ref _FK_Cycle_Id, value, "FK_Cycle_Id");
			}
		}

		/// <summary>
		/// Keeps both ends of the Cycle_Chromatogram link and FK_Cycle_Id in agreement.
		/// </summary>
		[Association(Name = "Cycle_Chromatogram", Storage = "_Cycle1", ThisKey = "FK_Cycle_Id", OtherKey = "Id", IsForeignKey = true)]
		public Cycle Cycle1
		{
			get { return _Cycle1.Entity; }
			set
			{
				Cycle previousValue = _Cycle1.Entity;
				// A different cycle, or the first assignment even of null, runs the body;
				// assigning the current cycle again does nothing.
				if (previousValue != value || _Cycle1.HasLoadedOrAssignedValue == false)
				{
					SendPropertyChanging();
					if (previousValue != null)
					{
						// The reference is cleared before the old collection is touched, so any
						// call back into this setter with null meets an equal value and stops.
						_Cycle1.Entity = null;
						previousValue.Chromatograms.Remove(this);
					}
					// Set before the Add for the same reason: a call back with this cycle fails
					// the guard instead of recursing.
					_Cycle1.Entity = value;
					if (value != null)
					{
						value.Chromatograms.Add(this);
						// Written past Set, so no notice names FK_Cycle_Id; the Cycle1 notice
						// below stands for both.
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
