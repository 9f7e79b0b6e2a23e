using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
	/// <remarks>
	/// This code is machine generated, any changes made may be lost when re-generating the code.
	/// </remarks>
	internal class DtoGcHostSettingAccessor : DtoGcGenericAccessorBase<IDtoGcHostSetting, DtoGcHostSetting, DtoGcHostSettingCriteria, DaoGcHost, DaoGcHostAccessor, DaoGcHostPrimaryKey>, IDtoGcHostSettingAccessor	{
		/// <summary>
		/// Map the properties of the DaoGcHost object to the DtoGcHostSetting object.
		/// </summary>
		/// <param name="dao">The DaoGcHost object to map from.</param>
		/// <param name="dto">The DtoGcHostSetting object to map to.</param>
		protected override void MapDaoToDto(DaoGcHost dao, DtoGcHostSetting dto) {
			// Host_def is read as Enabled and Print_def as LogTransmission. The host type code is
			// translated by the shared InterfaceEnumsConverters rather than in this class.
			dto.Id = dao.Host_id;
			dto.Name = dao.Host_name;
			dto.Loop = dao.Loop;
			dto.Unit = dao.Unit;
			dto.Address = dao.Address;
			dto.Type = InterfaceEnumsConverters.ConvertNullableIntToHostType(dao.Type);
			dto.Enabled = dao.Host_def;
			dto.LogTransmission = dao.Print_def;
			dto.ScaleFactor = dao.Scale_factor;
			dto.AnalyzerId = dao.Anlzref;

		}

		/// <summary>
		/// Map the properties of the IDtoGcHostSetting object to the DaoGcHost object.
		/// </summary>
		/// <param name="dto">The IDtoGcHostSetting object to map from.</param>
		/// <param name="dao">The DaoGcHost object to map to.</param>
		protected override void MapDtoToDao(IDtoGcHostSetting dto, DaoGcHost dao) {
			dao.Host_id = dto.Id;
			dao.Host_name = dto.Name;
			dao.Loop = dto.Loop;
			dao.Unit = dto.Unit;
			// Uses the inverse of the converter in MapDaoToDto, so a host type survives a write
			// and read unchanged.
			dao.Type = InterfaceEnumsConverters.ConvertHostTypeToNullableInt(dto.Type);
			dao.Host_def = dto.Enabled;
			dao.Print_def = dto.LogTransmission;
			dao.Scale_factor = dto.ScaleFactor;
			dao.Anlzref = dto.AnalyzerId;

		}

		/// <summary>
		/// Map DtoGcHostSettingCriteria to DaoGcHostPrimaryKey.
		/// </summary>
		/// <param name="criteria">The criteria to map to the DaoGcHost primary key.</param>
		/// <returns>The primary key for the corresponding DaoGcHost.</returns>
		protected override DaoGcHostPrimaryKey mapCriteriaToDaoKey(DtoGcHostSettingCriteria criteria)
		{
			// A host is identified by Host_id alone. An Id of 0 counts as "not given" and leaves
			// the key field at its default.
			DaoGcHostPrimaryKey dao = new DaoGcHostPrimaryKey();

			if (criteria.Id != 0) {
				dao.Host_id = criteria.Id;
			}

			return dao;
		}

	}
}
