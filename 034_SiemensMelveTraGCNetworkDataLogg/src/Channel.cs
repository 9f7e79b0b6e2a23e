/*
 * Maps one row of the Channels table and links it to its Method through FK_Method_Id. The Method
 * property and Method.Channels keep each other in step: assigning Method adds the channel to the
 * method's set, and adding to that set calls attach_Channels, which assigns Method. Either side
 * therefore builds the same link.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Siemens.MelveTra.GC.Network.DataLogger
{
	/// <summary>
	/// One channel of a logged method with its nine compressed blocks.
	/// </summary>
	[Table(Name = "Channels")]
	public class Channel : EntityBase, ILogEntity
	{
		private int _Id;
		private DateTime _LogTime;
		private string _SerialNumber;
		private int _ChannelId;
		private byte[] _BinInt;
		private byte[] _BinMif;
		private byte[] _BinNpk;
		private byte[] _BinGrp;
		private byte[] _BinPrf;
		private byte[] _BinMap;
		private byte[] _BinSmo;
		private byte[] _BinSds;
		private byte[] _BinBln;
		private int? _FK_Method_Id;
		/// <summary>
		/// Never initialized, so it starts with no loaded or assigned value until the DataContext
		/// loads it or the Method setter assigns it.
		/// </summary>
		private EntityRef<Method> _Method;

		[Column(Storage = "_Id", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true, UpdateCheck = UpdateCheck.Never)]
		public int Id { get { return _Id; } set { Set(ref _Id, value, "Id"); } }

		[Column(Storage = "_LogTime", DbType = "datetime", UpdateCheck = UpdateCheck.Never)]
		public DateTime LogTime { get { return _LogTime; } set { Set(ref _LogTime, value, "LogTime"); } }

		[Column(Storage = "_SerialNumber", DbType = "NVARCHAR(32)", CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
		public string SerialNumber { get { return _SerialNumber; } set { Set(ref _SerialNumber, value, "SerialNumber"); } }

		[Column(Storage = "_ChannelId", DbType = "Int", UpdateCheck = UpdateCheck.Never)]
		public int ChannelId { get { return _ChannelId; } set { Set(ref _ChannelId, value, "ChannelId"); } }

		[Column(Storage = "_BinInt", DbType = "Image", UpdateCheck = UpdateCheck.Never)]
		public byte[] BinInt { get { return _BinInt; } set { Set(ref _BinInt, value, "BinInt"); } }

		[Column(Storage = "_BinMif", DbType = "Image", UpdateCheck = UpdateCheck.Never)]
		public byte[] BinMif { get { return _BinMif; } set { Set(ref _BinMif, value, "BinMif"); } }

		[Column(Storage = "_BinNpk", DbType = "Image", UpdateCheck = UpdateCheck.Never)]
		public byte[] BinNpk { get { return _BinNpk; } set { Set(ref _BinNpk, value, "BinNpk"); } }

		[Column(Storage = "_BinGrp", DbType = "Image", UpdateCheck = UpdateCheck.Never)]
		public byte[] BinGrp { get { return _BinGrp; } set { Set(ref _BinGrp, value, "BinGrp"); } }

		[Column(Storage = "_BinPrf", DbType = "Image", UpdateCheck = UpdateCheck.Never)]
		public byte[] BinPrf { get { return _BinPrf; } set { Set(ref _BinPrf, value, "BinPrf"); } }

		[Column(Storage = "_BinMap", DbType = "Image", UpdateCheck = UpdateCheck.Never)]
		public byte[] BinMap { get { return _BinMap; } set { Set(ref _BinMap, value, "BinMap"); } }

		[Column(Storage = "_BinSmo", DbType = "Image", UpdateCheck = UpdateCheck.Never)]
		public byte[] BinSmo { get { return _BinSmo; } set { Set(ref _BinSmo, value, "BinSmo"); } }

		[Column(Storage = "_BinSds", DbType = "Image", UpdateCheck = UpdateCheck.Never)]
		public byte[] BinSds { get { return _BinSds; } set { Set(ref _BinSds, value, "BinSds"); } }

		[Column(Storage = "_BinBln", DbType = "Image", UpdateCheck = UpdateCheck.Never)]
		public byte[] BinBln { get { return _BinBln; } set { Set(ref _BinBln, value, "BinBln"); } }

		[Column(Storage = "_FK_Method_Id", DbType = "int", UpdateCheck = UpdateCheck.Never)]
		public int? FK_Method_Id
		{
			get { return _FK_Method_Id; }
			set
			{
				// Once the reference is loaded or assigned, the key changes only through Method.
				// For a channel linked to method 5, setting 7 throws, while setting 5 reaches Set
				// and raises nothing.
				if (_FK_Method_Id != value && _Method.HasLoadedOrAssignedValue)
					throw new ForeignKeyReferenceAlreadyHasValueException();
				Set(ref _FK_Method_Id, value, "FK_Method_Id");
			}
		}

		/// <summary>
		/// Keeps both ends of the Method_Channel link and FK_Method_Id in agreement.
		/// </summary>
		[Association(Name = "Method_Channel", Storage = "_Method", ThisKey = "FK_Method_Id", OtherKey = "Id", IsForeignKey = true)]
		public Method Method
		{
			get { return _Method.Entity; }
			set
			{
				Method previousValue = _Method.Entity;
				// The second test lets even a first assignment of null run, which marks the
				// reference as assigned.
				if (previousValue != value || _Method.HasLoadedOrAssignedValue == false)
				{
					SendPropertyChanging();
					if (previousValue != null)
					{
						// Cleared before the removal, so the detach_Channels callback, which sets
						// Method to null, finds no change and returns instead of recursing.
						_Method.Entity = null;
						previousValue.Channels.Remove(this);
					}
					// Assigned before the Add for the same reason: the attach_Channels callback
					// sets Method to this same object and fails the guard.
					_Method.Entity = value;
					if (value != null)
					{
						value.Channels.Add(this);
						// Written to the field rather than through Set, so only the Method change
						// is announced. The key copies the method's Id as it stands at this
						// moment.
						_FK_Method_Id = value.Id;
					}
					else
						_FK_Method_Id = null;
					SendPropertyChanged("Method");
				}
			}
		}
	}
}
