/*
 * Maps the configuration columns of a DaoGcStatmon row to and from IDtoGcStatMonConfig, as hooks
 * for the generic accessor base. The same DaoGcStatmon row type and primary key are also mapped by
 * the result and state accessors, each with its own subset of columns; this one covers the
 * settings columns, not the current readings or statistics. Inserting is a two-step sequence: the
 * base insert runs first, then an update of the same DTO.
 */
using System;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcStatMonConfigAccessor : DtoGcGenericAccessorBase<IDtoGcStatMonConfig, DtoGcStatMonConfig, DtoGcStatMonConfigCriteria,
        /* required generate parameters: */
        DaoGcStatmon, DaoGcStatmonAccessor, DaoGcStatmonPrimaryKey>, IDtoGcStatMonConfigAccessor
    {
        #region implementation of abstract methods

        protected override void MapDaoToDto(DaoGcStatmon dao, DtoGcStatMonConfig dto)
        {
            dto.Id = dao.Id;
            dto.StatusOption = InterfaceEnumsConverters.StatusOptionTypeMapToDto(dao.Status_option);
            dto.SourceKey = dao.Sourcekey;
            dto.SourceAttribute = InterfaceEnumsConverters.SourceAttributeTypeMapToDto(dao.Sourceattribute);
            dto.Name = dao.Name;
            dto.ScanOption = InterfaceEnumsConverters.ScanOptionTypeMapToDto(dao.Scan_option);
            dto.Action = dao.Action;
            dto.MaxValues = dao.Max_values;
            dto.Report = dao.Report;
            dto.ParamOffset = dao.Paramoffset;
        }

        /// <summary>
        /// Returns whatever UpdateObject returns; the value from base.InsertObject is not used. The
        /// update must stay after the insert, because it relies on the Id the insert puts on dto.
        /// </summary>
        public override bool InsertObject(IDtoGcStatMonConfig dto)
        {
            base.InsertObject(dto);
            // After insert the dto will be filled with valid id, then let's update in order to fill the other ordinary fields
            return UpdateObject(dto);
        }

        /// <summary>
        /// Writes only the configuration columns; other DaoGcStatmon columns such as Current_value,
        /// Mean or the Bin* columns are not assigned by this method.
        /// </summary>
        protected override void MapDtoToDao(IDtoGcStatMonConfig dto, DaoGcStatmon dao)
        {
            dao.Id = dto.Id;
            dao.Status_option = InterfaceEnumsConverters.StatusOptionTypeMapToDao(dto.StatusOption);
            dao.Sourcekey = dto.SourceKey;
            dao.Sourceattribute = InterfaceEnumsConverters.SourceAttributeTypeMapToDao(dto.SourceAttribute);
            dao.Name = dto.Name;
            dao.Scan_option = InterfaceEnumsConverters.ScanOptionTypeMapToDao(dto.ScanOption);
            dao.Action = dto.Action;
            dao.Max_values = dto.MaxValues;
            dao.Report = dto.Report;
            dao.Paramoffset = dto.ParamOffset;
        }

        protected override DaoGcStatmonPrimaryKey mapCriteriaToDaoKey(DtoGcStatMonConfigCriteria criteria)
        {
            // An Id of 0 is treated as unset and leaves the key's Id at its default, so a row with
            // Id 0 cannot be selected through these criteria.
            DaoGcStatmonPrimaryKey key = new DaoGcStatmonPrimaryKey();
            if (criteria.Id != 0)
                key.Id = criteria.Id;
            return key;
        }

        #endregion
    }
}
