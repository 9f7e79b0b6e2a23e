/*
 * Translates SnePic records between the Maxum row object DaoGcSnePic and the business-layer
 * IDtoGcSnePic, as hooks for the generic active accessor base it derives from. The base is given
 * three pieces: copying a row into a DTO, copying a DTO back into a row, and turning search
 * criteria into a primary key. The Type and Status columns go through the shared
 * InterfaceEnumsConverters in each direction, and every other column is copied unchanged.
 */
using System;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcSnePicAccessor : DtoGcGenericActiveAccessorBase<IDtoGcSnePic, DtoGcSnePic, DtoGcSnePicCriteria,
        /* required generate parameters: */
        DaoGcSnePic, DaoGcSnePicAccessor, DaoGcSnePicPrimaryKey>, IDtoGcSnePicAccessor
    {
        #region implementation of abstract methods

        /// <summary>
        /// Plain one-to-one copy with no checks; only Type and Status need conversion, and they use
        /// the converter methods that mirror the ones MapDtoToDao calls.
        /// </summary>
        protected override void MapDaoToDto(DaoGcSnePic dao, DtoGcSnePic dto)
        {
            dto.HardwareId = dao.Hrdwr_id;
            dto.Address = dao.Address;
            dto.Type = InterfaceEnumsConverters.SneTypeMapToDto(dao.Type);
            dto.Number = dao.Number;
            dto.Name = dao.Name;
            dto.Revision = dao.Revision;
            dto.SerialNumber = dao.Serial_number;

            dto.Status = InterfaceEnumsConverters.SneStatusTypeMapToDto(dao.Status);
        }

        protected override void MapDtoToDao(IDtoGcSnePic dto, DaoGcSnePic dao)
        {
            dao.Hrdwr_id = dto.HardwareId;
            dao.Address = dto.Address;
            dao.Type = InterfaceEnumsConverters.SneTypeMapToDao(dto.Type);
            dao.Number = dto.Number;
            dao.Name = dto.Name;
            dao.Revision = dto.Revision;
            dao.Serial_number = dto.SerialNumber;

            dao.Status = InterfaceEnumsConverters.SneStatusTypeMapToDao(dto.Status);
        }

        protected override DaoGcSnePicPrimaryKey mapCriteriaToDaoKey(DtoGcSnePicCriteria criteria)
        {
            // Only criteria fields that are set reach the key: a null HardwareId or an Address of
            // 0 leaves that key field at the new key's default. For example, criteria with Address
            // 5 and no HardwareId give a key with only Address 5 assigned, so an address of 0 can
            // never be selected this way.
            DaoGcSnePicPrimaryKey key = new DaoGcSnePicPrimaryKey();
            if (criteria.HardwareId != null)
                key.Hrdwr_id = criteria.HardwareId;
            if (criteria.Address != 0)
                key.Address = criteria.Address;
            return key;
        }

        #endregion
    }
}
