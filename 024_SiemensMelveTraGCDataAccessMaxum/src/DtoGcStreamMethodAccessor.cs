/*
 * Maps the link between a stream and a method, a DaoGcStreamMethod row keyed by application,
 * stream and method ids, to and from DtoGcStreamMethod for DtoGcGenericAccessorBase. Besides the
 * three ids, each link carries five settings: the automatic move, log and transmit flags, the
 * program-run setting and a host reference. All of them are copied straight across in both
 * directions under renamed properties.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcStreamMethodAccessor :
       DtoGcGenericAccessorBase<
       IDtoGcStreamMethod,
       DtoGcStreamMethod,
       DtoGcStreamMethodCriteria,
       DaoGcStreamMethod, DaoGcStreamMethodAccessor, DaoGcStreamMethodPrimaryKey>,
       IDtoGcStreamMethodAccessor
    {
        protected override void MapDaoToDto(
            DaoGcStreamMethod dao,
            DtoGcStreamMethod dto)
        {
            dto.ApplicationId = dao.Application_id;
            dto.StreamId = dao.Stream_id;
            dto.MethodId = dao.Method_id;
            dto.AutoMoveResult = dao.Automvr;
            dto.AutoLogResult = dao.Autolog;
            dto.RunMaxBasicProgram = dao.Mvrpgm;
            dto.AutoTransmitResult = dao.Autotrt;
            dto.HostReference = dao.Hostref;
        }

        protected override void MapDtoToDao(
            IDtoGcStreamMethod dto,
            DaoGcStreamMethod dao)
        {
            dao.Application_id = dto.ApplicationId;
            dao.Stream_id = dto.StreamId;
            dao.Method_id = dto.MethodId;
            dao.Automvr = dto.AutoMoveResult;
            dao.Autolog = dto.AutoLogResult;
            dao.Mvrpgm = dto.RunMaxBasicProgram;
            dao.Autotrt = dto.AutoTransmitResult;
            dao.Hostref = dto.HostReference;
        }

        /// <summary>
        /// Each of the three key parts is set only when its criteria value is nonzero. For example,
        /// ApplicationId 1, StreamId 4 and MethodId 0 fill Application_id and Stream_id and leave
        /// Method_id as constructed.
        /// </summary>
        protected override DaoGcStreamMethodPrimaryKey mapCriteriaToDaoKey(DtoGcStreamMethodCriteria criteria)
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
