/*
 * Maps system information settings between DaoGcSystemInfo rows and DtoGcSystemInfoSettings, both
 * ways, and builds the row key from criteria. Daylight, time zone and save option fields copy
 * straight across. The syslog column is a string on the row but a bool on the DTO, and is
 * converted by comparing it with the constant sysLogValue.
 */
using System;
using INTF = Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using DAO = Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
	class DtoGcSystemInfoSettingsAccessor : DtoGcGenericAccessorBase<INTF.IDtoGcSystemInfoSettings,DtoGcSystemInfoSettings,INTF.DtoGcSystemInfoSettingsCriteria, DAO.DaoGcSystemInfo, DAO.DaoGcSystemInfoAccessor, DAO.DaoGcSystemInfoPrimaryKey>, INTF.IDtoGcSystemInfoSettingsAccessor
	{
		const string sysLogValue = "255.0.1.1";

		protected override void MapDaoToDto( DAO.DaoGcSystemInfo dao, DtoGcSystemInfoSettings dto )
		{
			dto.Id = dao.Id;
			dto.DaylightOn = dao.Daylighton;
			dto.DaylightOff = dao.Daylightoff;
			dto.TimeZoneMinutesWest = dao.Tzminuteswest;
			dto.SysLog = ConvertSysLogToDto( dao.Syslog );
			dto.DbSaveOptions = dao.Db_save_options;
		}

		protected override void MapDtoToDao(INTF.IDtoGcSystemInfoSettings dto, DAO.DaoGcSystemInfo dao)
		{
			dao.Id = dto.Id;
			dao.Daylighton = dto.DaylightOn;
			dao.Daylightoff = dto.DaylightOff;
			dao.Tzminuteswest = dto.TimeZoneMinutesWest;
			dao.Syslog = ConvertSysLogToDao( dto.SysLog );
			dao.Db_save_options = dto.DbSaveOptions;
		}

		/// <summary>
		/// Returns true only when the stored text, after trimming, equals sysLogValue; null, empty
		/// or any other text gives false. For example, the constant padded with spaces reads as
		/// true.
		/// </summary>
		private static bool ConvertSysLogToDto( string sysLog )
		{
			bool retVal = false;
			if( sysLog != null && ( sysLog.Trim() == sysLogValue ) )
			{
				retVal = true;
			}
			return retVal;
		}

		/// <summary>
		/// True writes the constant and false writes null, so stored text that read as false is
		/// replaced by null on the next save.
		/// </summary>
		private static string ConvertSysLogToDao( bool sysLog )
		{
			if( sysLog == true )
			{
				return sysLogValue;
			}
			return null;
		}

		protected override DAO.DaoGcSystemInfoPrimaryKey mapCriteriaToDaoKey( INTF.DtoGcSystemInfoSettingsCriteria criteria )
		{
			DAO.DaoGcSystemInfoPrimaryKey pk = new DAO.DaoGcSystemInfoPrimaryKey();
			// Zero counts as unset and leaves the key's Id at its default; any other value is
			// copied into the key.
			if( criteria.Id != 0 )
			{
				pk.Id = criteria.Id;
			}
			return pk;
		}
	}
}
