/*
 * Reads state fields from the same DaoGcSystemControl row the settings accessor uses and exposes
 * them as DtoGcSystemControlState. These include software version and revision, boot and down
 * dates, errors, warnings and database save details. Writing back is refused, and the key is built
 * from criteria just as for the settings.
 */
using System;
using C = Siemens.MelveTra.GC.CommonUtilities;
using INTF = Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using DAO = Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
	class DtoGcSystemControlStateAccessor : DtoGcGenericActiveAccessorBase<INTF.IDtoGcSystemControlState,DtoGcSystemControlState,INTF.DtoGcSystemControlStateCriteria, DAO.DaoGcSystemControl, DAO.DaoGcSystemControlAccessor, DAO.DaoGcSystemControlPrimaryKey>, INTF.IDtoGcSystemControlStateAccessor
	{
		protected override void MapDaoToDto( DAO.DaoGcSystemControl dao, DtoGcSystemControlState dto )
		{
			dto.SoftwareVersion = dao.Version;
			dto.SoftwareRevision = dao.Revision;
			dto.BootDate = dao.Boot_date;
			dto.DownDate = dao.Down_date;
			dto.CurrentError = dao.Errors;
			dto.CurrentWarning = dao.Warnings;
			dto.DatabaseLastSave = dao.Db_last_save;
			dto.InMessage = dao.In_message;
			dto.AnalyzerDeviceType = AnalyzerDeviceTypeMapToDto( dao.Device_type );
			dto.DatabaseLoadFile = dao.Db_load_file;
		}

		protected override void MapDtoToDao(INTF.IDtoGcSystemControlState dto, DAO.DaoGcSystemControl dao)
		{
			// State is read-only here: mapping a DTO into a row throws NotSupportedException every
			// time.
			throw new System.NotSupportedException();
		}

		protected override DAO.DaoGcSystemControlPrimaryKey mapCriteriaToDaoKey( INTF.DtoGcSystemControlStateCriteria criteria )
		{
			DAO.DaoGcSystemControlPrimaryKey pk = new DAO.DaoGcSystemControlPrimaryKey();
			// Zero means no id was given, so the key's Id is left at its default; any other value
			// is copied.
			if( criteria.Id != 0 )
			{
				pk.Id = criteria.Id;
			}
			return pk;
		}

		/// <summary>
		/// This is the same lookup as the one in DtoGcSystemControlSettingsAccessor. Codes 16, 64
		/// and 96 map to the three device types, other non-null codes to Unknown, and null to NULL.
		/// A new device code must be added to both copies.
		/// </summary>
		private static INTF.AnalyzerDeviceType AnalyzerDeviceTypeMapToDto( int? value )
		{
			INTF.AnalyzerDeviceType retVal = INTF.AnalyzerDeviceType.NULL;
			if( value != null )
			{
				switch( value )
				{
					case 16:
						retVal = INTF.AnalyzerDeviceType.Maxum;
						break;
					case 64:
						retVal = INTF.AnalyzerDeviceType.NAU;
						break;
					case 96:
						retVal = INTF.AnalyzerDeviceType.MicroSAM;
						break;
					default:
						retVal = INTF.AnalyzerDeviceType.Unknown;
						break;
				}
			}
			return retVal;
		}
	}
}
