/*
 * Reads the state of stream-method links through DtoGcGenericActiveAccessorBase, using the same
 * DaoGcStreamMethod rows as DtoGcStreamMethodAccessor. Only the row-to-DTO direction is
 * overridden, copying the three key ids plus Status and Enable. The composite key is built the
 * same way as in DtoGcStreamMethodAccessor.
 */
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcStreamMethodStateAccessor :
       DtoGcGenericActiveAccessorBase<
       IDtoGcStreamMethodState,
       DtoGcStreamMethodState,
       DtoGcStreamMethodStateCriteria,
       DaoGcStreamMethod, DaoGcStreamMethodAccessor, DaoGcStreamMethodPrimaryKey>,
       IDtoGcStreamMethodStateAccessor
    {
        /// <summary>
        /// Status and Enable are the only non-key columns mapped; the settings handled by
        /// DtoGcStreamMethodAccessor are not read into this DTO.
        /// </summary>
        protected override void MapDaoToDto(
            DaoGcStreamMethod dao,
            DtoGcStreamMethodState dto)
        {
            dto.ApplicationId = dao.Application_id;
            dto.StreamId = dao.Stream_id;
            dto.MethodId = dao.Method_id;
            dto.Status = dao.Status;
            dto.Enable = dao.Enable;
        }

        /// <summary>
        /// A zero in any criteria id leaves that part of the key unset. For example, all three ids
        /// at 0 give a key with nothing assigned.
        /// </summary>
        protected override DaoGcStreamMethodPrimaryKey mapCriteriaToDaoKey(DtoGcStreamMethodStateCriteria criteria)
        {
            DaoGcStreamMethodPrimaryKey key = new DaoGcStreamMethodPrimaryKey();
            if (criteria.ApplicationId != 0)
                key.Application_id = criteria.ApplicationId;
            if (criteria.StreamId != 0)
                key.Stream_id = criteria.StreamId;
            if (criteria.MethodId != 0)
                key.Method_id = criteria.MethodId;
            return key;
        }
    }
}
