using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.DataAccess.Maxum.Utility;

namespace Siemens.MelveTra.GC.DataAccess.Maxum {
    /// <summary>
    /// Provides an implementation of <see cref="IDtoGcModbusMapItemStateAccessor"/> for Maxum.
    /// </summary>
    internal class DtoGcModbusMapItemStateAccessor
       : DtoGcGenericActiveAccessorBase
            <IDtoGcModbusMapItemState, DtoGcModbusMapItemState, DtoGcModbusMapItemStateCriteria, DaoGcModbusAddmap, DaoGcModbusAddmapAccessor, DaoGcModbusAddmapPrimaryKey>,
            IDtoGcModbusMapItemStateAccessor {

        /// <summary>
        /// Maps the contents of a <see cref="DaoGcModbusAddmap"/> object to a <see cref="DtoGcModbusMapItemState"/> object.
        /// </summary>
        /// <param name="dao">The input <see cref="DaoGcModbusAddmap"/> object.</param>
        /// <param name="dto">The output <see cref="DtoGcModbusMapItemState"/> object.</param>
        protected override void MapDaoToDto(DaoGcModbusAddmap dao, DtoGcModbusMapItemState dto) {
            // Maps the register address, the value and the last-received time both ways.
            dto.ModbusRegisterAddress = dao.Modbus_address;
            dto.Value = dao.Value;
            dto.LastReceived = dao.Lastreceived;
        }

        /// <summary>
        /// Maps the contents of a <see cref="DtoGcModbusMapItemState"/> object to a <see cref="DaoGcModbusAddmap"/> object.
        /// </summary>
        /// <param name="dto">The input <see cref="DtoGcModbusMapItemState"/> object.</param>
        /// <param name="dao">The output <see cref="DaoGcModbusAddmap"/> object.</param>
        protected override void MapDtoToDao(IDtoGcModbusMapItemState dto, DaoGcModbusAddmap dao) {
            // Field-for-field reverse of MapDaoToDto, so a read then write round trip keeps these
            // three columns unchanged.
            dao.Modbus_address = dto.ModbusRegisterAddress;
            dao.Value = dto.Value;
            dao.Lastreceived = dto.LastReceived;
        }

        /// <summary>
        /// Maps the contents of a <see cref="DtoGcModbusMapItemStateCriteria"/> object to a <see cref="DaoGcModbusAddmapPrimaryKey"/> object.
        /// </summary>
        /// <param name="criteria">The input <see cref="DtoGcModbusMapItemStateCriteria"/> object.</param>
        /// <returns></returns>
        protected override DaoGcModbusAddmapPrimaryKey mapCriteriaToDaoKey(DtoGcModbusMapItemStateCriteria criteria) {
            // No criteria field is copied, so the key is always empty and any criteria passed in
            // are ignored; the query is not narrowed by key.
            var daoCriteria = new DaoGcModbusAddmapPrimaryKey();
            return daoCriteria;
        }
    }
}
