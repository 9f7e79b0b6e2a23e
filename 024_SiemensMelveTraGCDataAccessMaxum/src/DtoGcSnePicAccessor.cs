/*
 * Maps SNE PIC rows to and from their DTO on top of the generic active accessor base. Type and
 * status pass through the shared InterfaceEnumsConverters, the other columns are copied as they
 * are, and a lookup key is built from the criteria's hardware id and address.
 */
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcSnePicAccessor : DtoGcGenericActiveAccessorBase<IDtoGcSnePic, DtoGcSnePic, DtoGcSnePicCriteria, DaoGcSnePic, DaoGcSnePicAccessor, DaoGcSnePicPrimaryKey>, IDtoGcSnePicAccessor
    {
        protected override void MapDaoToDto(Generated.DaoGcSnePic dao, DtoGcSnePic dto)
        {
            dto.HardwareId = dao.Hrdwr_id;
            dto.Address = dao.Address;
            dto.Type =  InterfaceEnumsConverters.SneTypeMapToDto(dao.Type);
            dto.Number = dao.Number;
            dto.Name = dao.Name;
            dto.Revision = dao.Revision;
            dto.SerialNumber = dao.Serial_number;
            dto.Status =  InterfaceEnumsConverters.SneStatusTypeMapToDto(dao.Status);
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

        /// <summary>
        /// The key has two parts. A null HardwareId or an Address of 0 counts as unset and leaves
        /// that part at its default, so criteria that give only one of them produce a partial key.
        /// </summary>
        protected override Generated.DaoGcSnePicPrimaryKey mapCriteriaToDaoKey(DtoGcSnePicCriteria criteria)
        {
            var daoKey = new DaoGcSnePicPrimaryKey();

            if (criteria.HardwareId != null)
            {
                daoKey.Hrdwr_id = criteria.HardwareId;
            }

            if (criteria.Address != 0)
            {
                daoKey.Address = criteria.Address;
            }
            return daoKey;
        }
    }
}
