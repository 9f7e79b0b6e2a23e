/*
 * Reads external result state rows into DTOs through the generic active accessor base. This class
 * supplies only the per-row mapping and the key built from the criteria. The DTO-to-DAO mapping
 * copies nothing.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcExternalResultStateAccessor :
        DtoGcGenericActiveAccessorBase<IDtoGcExternalResultState, DtoGcExternalResultState, DtoGcExternalResultStateCriteria, DaoGcExtresult, DaoGcExtresultAccessor, DaoGcExtresultPrimaryKey>,
        IDtoGcExternalResultStateAccessor
    {
        protected override void MapDaoToDto(DaoGcExtresult dao, DtoGcExternalResultState dto)
        {
            dto.AnalyzerId = dao.Anlz_id;
            dto.RemoteApplication = dao.Remapp;
            dto.RemoteStream = dao.Remstr;
            dto.Id = dao.Resnum;
            dto.Name = dao.Result_name;
            // The stored status is a nullable int, and the shared converter turns it into the
            // result status enum.
            dto.Status = InterfaceEnumsConverters.ConvertNullableIntToResultStatusType(dao.Status);
            dto.Timestamp = dao.Timestamp;
            dto.SavedValue = dao.Saved_value;
        }

        protected override void MapDtoToDao(IDtoGcExternalResultState dto, DaoGcExtresult dao)
        {
            // Not used
        }

        protected override DaoGcExtresultPrimaryKey mapCriteriaToDaoKey(DtoGcExternalResultStateCriteria criteria)
        {
            // No field of the criteria is copied, so the key returned is always an empty primary
            // key.
            DaoGcExtresultPrimaryKey key = new DaoGcExtresultPrimaryKey();
            
            return key;
        }
    }
}
