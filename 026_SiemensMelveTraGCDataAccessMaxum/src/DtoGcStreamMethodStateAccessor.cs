/*
 * Reads the status and enable state of stream-method records, using the same DaoGcStreamMethod
 * rows and key type as the configuration accessor. An active-accessor base class calls these
 * overrides. Mapping only runs from record to object, since the reverse direction throws.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using System;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

    internal class DtoGcStreamMethodStateAccessor : DtoGcGenericActiveAccessorBase<IDtoGcStreamMethodState, DtoGcStreamMethodState, DtoGcStreamMethodStateCriteria, DaoGcStreamMethod, DaoGcStreamMethodAccessor, DaoGcStreamMethodPrimaryKey>, IDtoGcStreamMethodStateAccessor
    {
        protected override void MapDaoToDto(DaoGcStreamMethod dao, DtoGcStreamMethodState dto)
        {
            dto.ApplicationId = dao.Application_id;
            dto.StreamId = dao.Stream_id;
            dto.MethodId = dao.Method_id;
            // Only the ids plus Status and Enable are copied; the option columns belong to the
            // configuration accessor's object.
            dto.Status = dao.Status;
            dto.Enable = dao.Enable;
        }

        protected override void MapDtoToDao(IDtoGcStreamMethodState dto, DaoGcStreamMethod dao)
        {
            // Writing state back through this mapper is not supported, so any call reaching it
            // raises NotSupportedException.
            throw new NotSupportedException();
        }

        protected override DaoGcStreamMethodPrimaryKey mapCriteriaToDaoKey(DtoGcStreamMethodStateCriteria criteria)
        {
            var result = new DaoGcStreamMethodPrimaryKey();
            // As in the configuration accessor, a zero id in the criteria leaves that key field
            // unassigned.
            if (criteria.ApplicationId != 0)
            {
                result.Application_id = criteria.ApplicationId;
            }

            if (criteria.StreamId != 0)
            {
                result.Stream_id = criteria.StreamId;
            }

            if (criteria.MethodId != 0)
            {
                result.Method_id = criteria.MethodId;
            }

            return result;
        }
    }
}
