/*
 * Converts system control settings between the DaoGcSystemControl row and
 * DtoGcSystemControlSettings, in both directions, and builds the row key from criteria. Most
 * fields copy straight across. Language and analyzer device type are stored as nullable integer
 * codes and are translated by paired private lookup methods, one for each direction. A stored code
 * that no lookup recognises is read as Unknown, while NULL and a missing value map to each other.
 */
using C = Siemens.MelveTra.GC.CommonUtilities;
using INTF = Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using DAO = Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
	class DtoGcSystemControlSettingsAccessor : DtoGcGenericAccessorBase<INTF.IDtoGcSystemControlSettings,DtoGcSystemControlSettings,INTF.DtoGcSystemControlSettingsCriteria, DAO.DaoGcSystemControl, DAO.DaoGcSystemControlAccessor, DAO.DaoGcSystemControlPrimaryKey>, INTF.IDtoGcSystemControlSettingsAccessor
	{
		protected override void MapDaoToDto( DAO.DaoGcSystemControl dao, DtoGcSystemControlSettings dto )
		{
			dto.Id = dao.Id;
			dto.Name = dao.Name;
			dto.LogicalId = dao.Lid;
			dto.LanguageCountryCode = LanguageCountryCodeTypeMapToDto( dao.Language_cc );
			dto.AnalyzerDeviceType = AnalyzerDeviceTypeMapToDto( dao.Device_type );
			dto.SerialNumber = dao.Serial_number;
			dto.FaultDo = dao.Fault_do;
			dto.WarningDo = dao.Warning_do;
			dto.StartupDelay = dao.Startup_delay;
		}

		protected override void MapDtoToDao(INTF.IDtoGcSystemControlSettings dto, DAO.DaoGcSystemControl dao)
		{
			dao.Id = dto.Id;
			dao.Name = dto.Name;
			dao.Lid = dto.LogicalId;
			dao.Language_cc = LanguageCountryCodeTypeMapToDao( dto.LanguageCountryCode );
			dao.Device_type = AnalyzerDeviceTypeMapToDao( dto.AnalyzerDeviceType );
			dao.Serial_number = dto.SerialNumber;
			dao.Fault_do = dto.FaultDo;
			dao.Warning_do = dto.WarningDo;
			dao.Startup_delay = dto.StartupDelay;
		}

		/// <summary>
		/// A criteria Id of zero counts as unset, so the key's Id is left at its default. For
		/// example, Id 5 gives a key with Id 5, while Id 0 leaves pk.Id untouched.
		/// </summary>
		protected override DAO.DaoGcSystemControlPrimaryKey mapCriteriaToDaoKey( INTF.DtoGcSystemControlSettingsCriteria criteria )
		{
			DAO.DaoGcSystemControlPrimaryKey pk = new DAO.DaoGcSystemControlPrimaryKey();
			if( criteria.Id != 0 )
			{
				pk.Id = criteria.Id;
			}
			return pk;
		}

		/// <summary>
		/// Turns the enum into its stored code, and NULL gives null. Unknown, and any enum value
		/// without a case, also end with null. So a row read as Unknown (for example code 7) is
		/// written back as null, not as 7.
		/// </summary>
		private static int? LanguageCountryCodeTypeMapToDao( INTF.LanguageCountryCodeType value )
		{
			int? retVal = null;
			switch( value )
			{
				case INTF.LanguageCountryCodeType.NULL:
					retVal = null;
					break;
				case INTF.LanguageCountryCodeType.English:
					retVal = 1;
					break;
				case INTF.LanguageCountryCodeType.French:
					retVal = 33;
					break;
				case INTF.LanguageCountryCodeType.Spanish:
					retVal = 34;
					break;
				case INTF.LanguageCountryCodeType.German:
					retVal = 49;
					break;
				case INTF.LanguageCountryCodeType.Chinese:
					retVal = 86;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// This is the reverse of LanguageCountryCodeTypeMapToDao: null stays NULL, each of the
		/// five listed codes gives its language, and any other integer gives Unknown. Adding a
		/// language means adding a case to both methods.
		/// </summary>
		private static INTF.LanguageCountryCodeType LanguageCountryCodeTypeMapToDto( int? value )
		{
			INTF.LanguageCountryCodeType retVal = INTF.LanguageCountryCodeType.NULL;
			if( value != null )
			{
				switch( value )
				{
					case 1:
						retVal = INTF.LanguageCountryCodeType.English;
						break;
					case 33:
						retVal = INTF.LanguageCountryCodeType.French;
						break;
					case 34:
						retVal = INTF.LanguageCountryCodeType.Spanish;
						break;
					case 49:
						retVal = INTF.LanguageCountryCodeType.German;
						break;
					case 86:
						retVal = INTF.LanguageCountryCodeType.Chinese;
						break;
					default:
						retVal = INTF.LanguageCountryCodeType.Unknown;
						break;
				}
			}
			return retVal;
		}

		/// <summary>
		/// Follows the same scheme as the language mapping: NULL, Unknown and unlisted values
		/// become null, and the three device types become 16, 64 and 96.
		/// </summary>
		private static int? AnalyzerDeviceTypeMapToDao( INTF.AnalyzerDeviceType value )
		{
			int? retVal = null;
			switch( value )
			{
				case INTF.AnalyzerDeviceType.NULL:
					retVal = null;
					break;
				case INTF.AnalyzerDeviceType.Maxum:
					retVal = 16;
					break;
				case INTF.AnalyzerDeviceType.NAU:
					retVal = 64;
					break;
				case INTF.AnalyzerDeviceType.MicroSAM:
					retVal = 96;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Reverse lookup for device type: null gives NULL, and a non-null code other than 16, 64
		/// or 96 gives Unknown.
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
