/*
 * Maps status monitor configuration rows to and from their DTO through the generic accessor base.
 * Status option, source attribute and scan option are converted by InterfaceEnumsConverters in
 * both directions, and the remaining columns are copied unchanged. Inserting always runs an update
 * afterwards, and lookups build the primary key from the criteria Id.
 */
using System;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using System.Runtime.ExceptionServices;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum 
{
    internal class DtoGcStatMonConfigAccessor : DtoGcGenericAccessorBase<

        IDtoGcStatMonConfig,
        DtoGcStatMonConfig,
        DtoGcStatMonConfigCriteria,
        DaoGcStatmon,
        DaoGcStatmonAccessor,
        DaoGcStatmonPrimaryKey
        >, IDtoGcStatMonConfigAccessor
    {


        protected override void MapDaoToDto(DaoGcStatmon dao, DtoGcStatMonConfig dto)
        {
            dto.Id = dao.Id;
            dto.StatusOption = InterfaceEnumsConverters.StatusOptionTypeMapToDto(dao.Status_option);
            dto.SourceKey = dao.Sourcekey; 
            dto.SourceAttribute =InterfaceEnumsConverters.SourceAttributeTypeMapToDto(dao.Sourceattribute);
            dto.Name = dao.Name; 
            dto.ScanOption =InterfaceEnumsConverters.ScanOptionTypeMapToDto(dao.Scan_option);
            dto.Action = dao.Action; 
            dto.MaxValues = dao.Max_values; 
            dto.Report = dao.Report; 
            dto.ParamOffset = dao.Paramoffset; 
            
        }
      

        /// <summary>
        /// Always follows the base insert with a base update of the same dto, whether or not the
        /// insert succeeded. The insert's result in b is not used; the caller gets the update's
        /// result instead.
        /// </summary>
        public override bool InsertObject(IDtoGcStatMonConfig dto)
        {

            bool b= base.InsertObject(dto);
            return base.UpdateObject(dto);
        }

        /// <summary>
        /// Mirror of MapDaoToDto, including Id, with the three enum fields converted back to their
        /// stored form.
        /// </summary>
        protected override void MapDtoToDao(IDtoGcStatMonConfig dto, DaoGcStatmon dao)
        {
            dao.Id = dto.Id; 
            dao.Status_option =InterfaceEnumsConverters.StatusOptionTypeMapToDao( dto.StatusOption);
            dao.Sourcekey = dto.SourceKey; 
            dao.Sourceattribute = InterfaceEnumsConverters.SourceAttributeTypeMapToDao(dto.SourceAttribute);
            dao.Name = dto.Name; 
            dao.Scan_option = InterfaceEnumsConverters.ScanOptionTypeMapToDao(dto.ScanOption);
            dao.Action = dto.Action; 
            dao.Max_values = dto.MaxValues; 
            dao.Report = dto.Report; 
            dao.Paramoffset = dto.ParamOffset; 
            
             
        }


        /// <summary>
        /// An Id of 0 counts as unset, so the returned key keeps its default Id.
        /// </summary>
        protected override DaoGcStatmonPrimaryKey mapCriteriaToDaoKey(DtoGcStatMonConfigCriteria criteria)
        {
            var pkDao = new DaoGcStatmonPrimaryKey();

            if (criteria.Id != 0)
            {
                pkDao.Id = criteria.Id;
            }

    

            return pkDao;
        }


       
    }
}
