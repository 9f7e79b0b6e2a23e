/*
 * Converts analog limit records between the business-facing IDtoGcLimit shape and the DaoGcLimit
 * row type, and passes them to a DaoGcLimitAccessor to query, insert, update and delete.
 * QueryList, InsertObject, UpdateObject and DeleteObject each first hand the inherited _con
 * connection to the shared internalAccessor, then map and delegate. Creating a blank object and
 * reading a single object by criteria throw NotSupportedException. The methods that do work create
 * a logger-backed EH helper and call Exit on it before returning normally.
 */
using System;
using System.Collections.Generic;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.BusinessLogic;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
	internal class DtoGcLimitBaseAccessor : DtoAccessorBase, IDtoGcLimitAccessor {
		private static void MapDtoToDao(IDtoGcLimit dto, DaoGcLimit dao)
		{
			Logging logger = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
			EH eh = new EH(logger);

			eh.Check_NotNull(dao, "dao was null");
			eh.Check_NotNull(dto, "dto was null");

			dao.Name = dto.Name;
			dao.Limit_id = dto.Id;
			dao.Application_id = dto.ApplicationId;

			dao.Uselolo = dto.UseLowLowLimit;
			dao.Uselo = dto.UseLowLimit;
			dao.Usehi = dto.UseHighLimit;
			dao.Usehihi = dto.UseHighHighLimit;

			// The four alarm application columns are cleared first, so a handler id that is now
			// null also clears its stored application. A handler that is set takes the limit's own
			// ApplicationId, e.g. LowAlarmHandlerId 7 with ApplicationId 3 writes Loalarmref 7 and
			// Loalarmapp 3.
			dao.Loloalarmapp = null;
			dao.Loalarmapp = null;
			dao.Hialarmapp = null;
			dao.Hihialarmapp = null;
			if (dto.LowLowAlarmHandlerId != null)
				dao.Loloalarmapp = dto.ApplicationId;
			if (dto.LowAlarmHandlerId != null)
				dao.Loalarmapp = dto.ApplicationId;
			if (dto.HighAlarmHandlerId != null)
				dao.Hialarmapp = dto.ApplicationId;
			if (dto.HighHighAlarmHandlerId != null)
				dao.Hihialarmapp = dto.ApplicationId;

			dao.Loloalarmref = dto.LowLowAlarmHandlerId;
			dao.Loalarmref = dto.LowAlarmHandlerId;
			dao.Hialarmref = dto.HighAlarmHandlerId;
			dao.Hihialarmref = dto.HighHighAlarmHandlerId;

			dao.Lolovalue = dto.LowLowLimit;
			dao.Lovalue = dto.LowLimit;
			dao.Hivalue = dto.HighLimit;
			dao.Hihivalue = dto.HighHighLimit;

			eh.Exit();
		}

		private void MapDaoToDto(DaoGcLimit dao, DtoGcLimit dto)
		{
			Logging logger = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
			EH eh = new EH(logger);

			eh.Check_NotNull(dao, "dao was null");
			eh.Check_NotNull(dto, "dto was null");

			dto.Name = dao.Name;
			dto.Id = dao.Limit_id;
			dto.ApplicationId = dao.Application_id;

			// A null use flag in the row reads as false, so an unset column disables that limit.
			dto.UseLowLowLimit = dao.Uselolo.GetValueOrDefault(false);
			dto.UseLowLimit = dao.Uselo.GetValueOrDefault(false);
			dto.UseHighLimit = dao.Usehi.GetValueOrDefault(false);
			dto.UseHighHighLimit = dao.Usehihi.GetValueOrDefault(false);

			dto.LowLowAlarmHandlerId = dao.Loloalarmref;
			dto.LowAlarmHandlerId = dao.Loalarmref;
			dto.HighAlarmHandlerId = dao.Hialarmref;
			dto.HighHighAlarmHandlerId = dao.Hihialarmref;

			// Every row read here is reported as an analog limit, whatever its columns hold.
			dto.Type = LimitType.AnalogLimit;

			dto.LowLowLimit = dao.Lolovalue;
			dto.LowLimit = dao.Lovalue;
			dto.HighLimit = dao.Hivalue;
			dto.HighHighLimit = dao.Hihivalue;

			eh.Exit();
		}

		/// <summary>
		/// Only ApplicationId goes into the key, so every limit the accessor returns for that
		/// application is listed and the other criteria fields play no part. No rows gives an empty
		/// list, not null.
		/// </summary>
		public IList<IDtoGcLimit> QueryList(DtoGcLimitCriteria criteria)
		{
			Logging logger = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
			EH eh = new EH(logger);

			internalAccessor.SetDbConnection(_con);
			DaoGcLimitPrimaryKey key = new DaoGcLimitPrimaryKey();
			key.Application_id = criteria.ApplicationId;

			IList<DaoGcLimit> daoList = internalAccessor.QueryList(key);

			IList<IDtoGcLimit> dtoList = new List<IDtoGcLimit>();

			foreach (DaoGcLimit dao in daoList) {
				DtoGcLimit dto = new DtoGcLimit();

				MapDaoToDto(dao, dto);

				dtoList.Add(dto);
			}
			eh.Exit();
			return dtoList;
		}
		public IDtoGcLimit CreateObject()
		{
			throw new NotSupportedException();
		}

		public IDtoGcLimit ReadObject(DtoGcLimitCriteria identifier)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// The whole dto is mapped into a fresh row. True is returned whenever the accessor call
		/// does not throw; the same holds for UpdateObject and DeleteObject.
		/// </summary>
		public bool InsertObject(IDtoGcLimit dto)
		{
			Logging logger = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
			EH eh = new EH(logger);

			internalAccessor.SetDbConnection(_con);
			DaoGcLimit dao = new DaoGcLimit();

			MapDtoToDao(dto, dao);

			internalAccessor.InsertObject(dao);
			eh.Exit();
			return true;
		}

		public bool UpdateObject(IDtoGcLimit dto)
		{
			Logging logger = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
			EH eh = new EH(logger);

			internalAccessor.SetDbConnection(_con);
			DaoGcLimit dao = new DaoGcLimit();

			MapDtoToDao(dto, dao);

			internalAccessor.UpdateObject(dao);
			eh.Exit();
			return true;
		}

		public bool DeleteObject(IDtoGcLimit dto)
		{
			Logging logger = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
			EH eh = new EH(logger);

			internalAccessor.SetDbConnection(_con);
			DaoGcLimit dao = new DaoGcLimit();

			MapDtoToDao(dto, dao);

			internalAccessor.DeleteObject(dao);
			eh.Exit();
			return true;
		}
		/// <summary>
		/// The value is not consulted: a limit counts as not significant exactly when it has no
		/// alarm handler reference.
		/// </summary>
		private bool IsNotSigificant(double? value, int? alarmRef)
		{
			if (!alarmRef.HasValue) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// True only with a handler set and a value present other than 1, e.g. alarmRef 4 and value
		/// 2.5 give true, while value 1 gives false. IsAnalogLo follows the same rule with 0 in
		/// place of 1.
		/// </summary>
		private bool IsAnalogHi(double? value, int? alarmRef)
		{
			if (IsNotSigificant(value, alarmRef))
				return false;
			
			if (!value.HasValue || value == 1)
				return false;

			return true;
		}
		private bool IsAnalogLo(double? value, int? alarmRef)
		{
			if (IsNotSigificant(value, alarmRef))
				return false;
			
			if (!value.HasValue || value == 0)
				return false;

			return true;
		}


		/// <summary>
		/// One row accessor per instance serves all operations. Its connection is set from _con
		/// again before each call, so a changed _con takes effect on the next call.
		/// </summary>
		DaoGcLimitAccessor internalAccessor = new DaoGcLimitAccessor();
	}
}
