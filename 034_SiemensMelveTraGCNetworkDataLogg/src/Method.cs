using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq;
using Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess;

namespace Siemens.MelveTra.GC.Network.DataLogger
{
	/// <summary>
	/// The method a cycle ran with: its configuration and method blocks, its channels, and the MD5
	/// signature by which a cycle reuses a method row already stored for the same analyzer.
	/// </summary>
	[Table(Name = "Methods")]
	public class Method : EntityBase, ILogEntity
	{
		private int _Id;
		private DateTime _LogTime;
		private string _SerialNumber;
		private int _MethodId;
		private string _MethodName;
		private byte[] _BinCfg;
		private byte[] _BinRun;
		private byte[] _BinCyc;
		private byte[] _BinBlf;
		private byte[] _BinBlh;
		private byte[] _BinUnused;
		private byte[] _Signature;
		private EntitySet<Channel> _Channels;

		public Method()
		{
			_Channels = new EntitySet<Channel>(attach_Channels, detach_Channels);
		}

		[Column(Storage = "_Id", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true, UpdateCheck = UpdateCheck.Never)]
		public int Id { get { return _Id; } set { Set(ref _Id, value, "Id"); } }

		[Column(Storage = "_LogTime", DbType = "datetime", UpdateCheck = UpdateCheck.Never)]
		public DateTime LogTime { get { return _LogTime; } set { Set(ref _LogTime, value, "LogTime"); } }

		[Column(Storage = "_SerialNumber", DbType = "NVARCHAR(32)", CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
		public string SerialNumber { get { return _SerialNumber; } set { Set(ref _SerialNumber, value, "SerialNumber"); } }

		[Column(Storage = "_MethodId", DbType = "Int", UpdateCheck = UpdateCheck.Never)]
		public int MethodId { get { return _MethodId; } set { Set(ref _MethodId, value, "MethodId"); } }

		[Column(Storage = "_MethodName", DbType = "NVARCHAR(80)", UpdateCheck = UpdateCheck.Never)]
		public string MethodName { get { return _MethodName; } set { Set(ref _MethodName, value, "MethodName"); } }

		[Column(Storage = "_BinCfg", DbType = "Image", UpdateCheck = UpdateCheck.Never)]
		public byte[] BinCfg { get { return _BinCfg; } set { Set(ref _BinCfg, value, "BinCfg"); } }

		[Column(Storage = "_BinRun", DbType = "Image", UpdateCheck = UpdateCheck.Never)]
		public byte[] BinRun { get { return _BinRun; } set { Set(ref _BinRun, value, "BinRun"); } }

		[Column(Storage = "_BinCyc", DbType = "Image", UpdateCheck = UpdateCheck.Never)]
		public byte[] BinCyc { get { return _BinCyc; } set { Set(ref _BinCyc, value, "BinCyc"); } }

		[Column(Storage = "_BinBlf", DbType = "Image", UpdateCheck = UpdateCheck.Never)]
		public byte[] BinBlf { get { return _BinBlf; } set { Set(ref _BinBlf, value, "BinBlf"); } }

		[Column(Storage = "_BinBlh", DbType = "Image", UpdateCheck = UpdateCheck.Never)]
		public byte[] BinBlh { get { return _BinBlh; } set { Set(ref _BinBlh, value, "BinBlh"); } }

		[Column(Storage = "_BinUnused", DbType = "Image", UpdateCheck = UpdateCheck.Never)]
		public byte[] BinUnused { get { return _BinUnused; } set { Set(ref _BinUnused, value, "BinUnused"); } }

		/// <summary>
		/// A 16-byte MD5 digest. VarBinary rather than Image, because the logger compares it in
		/// its query for a stored method.
		/// </summary>
		[Column(Storage = "_Signature", DbType = "VarBinary(16)", UpdateCheck = UpdateCheck.Never)]
		public byte[] Signature { get { return _Signature; } set { Set(ref _Signature, value, "Signature"); } }

		[Association(Name = "Method_Channel", Storage = "_Channels", ThisKey = "Id", OtherKey = "FK_Method_Id")]
		public EntitySet<Channel> Channels { get { return _Channels; } set { _Channels.Assign(value); } }

		/// <summary>
		/// The digest over the blocks in the order MxMethod.CalcMd5 takes them: configuration,
		/// cycle, run and baseline-fit blocks, then each channel's nine blocks in channel order.
		/// </summary>
		public byte[] CalcMd5()
		{
			var args = new List<byte[]>() { BinCfg, BinCyc, BinRun, BinBlf };
			args.AddRange(Channels.SelectMany(c => new byte[][] { c.BinInt, c.BinMif, c.BinNpk, c.BinGrp, c.BinPrf, c.BinMap, c.BinSmo, c.BinSds, c.BinBln }));
			return MD5Helper.CalcMd5(args);
		}

		private void attach_Channels(Channel entity)
		{
			SendPropertyChanging();
			entity.Method = this;
		}

		private void detach_Channels(Channel entity)
		{
			SendPropertyChanging();
			entity.Method = null;
		}
	}
}
