using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
	/// <remarks>
	/// This code is machine generated, any changes made may be lost when re-generating the code.
	/// </remarks>
	internal class DtoGcModbusMapItemStateAccessor : DtoGcGenericActiveAccessorBase<IDtoGcModbusMapItemState, DtoGcModbusMapItemState, DtoGcModbusMapItemStateCriteria, DaoGcModbusAddmap, DaoGcModbusAddmapAccessor, DaoGcModbusAddmapPrimaryKey>, IDtoGcModbusMapItemStateAccessor	{
		/// <summary>
		/// Map the properties of the DaoGcModbusAddmap object to the DtoGcModbusMapItemState object.
		/// </summary>
		/// <param name="dao">The DaoGcModbusAddmap object to map from.</param>
		/// <param name="dto">The DtoGcModbusMapItemState object to map to.</param>
		protected override void MapDaoToDto(DaoGcModbusAddmap dao, DtoGcModbusMapItemState dto) {
			// The row holds no receive time, so LastReceived is always null on objects read here.
			dto.ModbusRegisterAddress = dao.Modbus_address;
			dto.Value = dao.Value;
			dto.LastReceived = null;

		}

		/// <summary>
		/// Map the properties of the IDtoGcModbusMapItemState object to the DaoGcModbusAddmap object.
		/// </summary>
		/// <param name="dto">The IDtoGcModbusMapItemState object to map from.</param>
		/// <param name="dao">The DaoGcModbusAddmap object to map to.</param>
		protected override void MapDtoToDao(IDtoGcModbusMapItemState dto, DaoGcModbusAddmap dao) {
			// Only the register address and value are stored. LastReceived is not written to the
			// row.
			dao.Modbus_address = dto.ModbusRegisterAddress;
			dao.Value = dto.Value;

		}

		/// <summary>
		/// Map DtoGcModbusMapItemStateCriteria to DaoGcModbusAddmapPrimaryKey.
		/// </summary>
		/// <param name="criteria">The criteria to map to the DaoGcModbusAddmap primary key.</param>
		/// <returns>The primary key for the corresponding DaoGcModbusAddmap.</returns>
		protected override DaoGcModbusAddmapPrimaryKey mapCriteriaToDaoKey(DtoGcModbusMapItemStateCriteria criteria)
		{
			DaoGcModbusAddmapPrimaryKey dao = new DaoGcModbusAddmapPrimaryKey();


			return dao;
		}

	}
}
