/*
 * Maps stream-method records between the DaoGcStreamMethod storage form and the DtoGcStreamMethod
 * configuration object, and turns a criteria object into a primary key. The generic base class
 * supplies the access logic and calls these overrides, so this class only fixes which field
 * matches which. The two mapping methods must stay mirror images so a record read and written back
 * keeps its values.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using System;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

    internal class DtoGcStreamMethodAccessor : DtoGcGenericAccessorBase<IDtoGcStreamMethod, DtoGcStreamMethod, DtoGcStreamMethodCriteria, DaoGcStreamMethod, DaoGcStreamMethodAccessor, DaoGcStreamMethodPrimaryKey>, IDtoGcStreamMethodAccessor
    {
        protected override void MapDaoToDto(DaoGcStreamMethod dao, DtoGcStreamMethod dto)
        {
            // Only the three id columns and five option columns are copied; Status and Enable from
            // the same record are left to the state accessor.
            dto.ApplicationId = dao.Application_id;
            dto.StreamId = dao.Stream_id;
            dto.MethodId = dao.Method_id;
            dto.AutoMoveResult = dao.Automvr;
            dto.AutoLogResult = dao.Autolog;
            dto.RunMaxBasicProgram = dao.Mvrpgm;
            dto.AutoTransmitResult = dao.Autotrt;
            dto.HostReference = dao.Hostref;
        }

        protected override void MapDtoToDao(IDtoGcStreamMethod dto, DaoGcStreamMethod dao)
        {
            // Columns not assigned here, such as Status and Enable, keep whatever the passed-in
            // dao already holds.
            dao.Application_id = dto.ApplicationId;
            dao.Stream_id = dto.StreamId;
            dao.Method_id = dto.MethodId;
            dao.Automvr = dto.AutoMoveResult;
            dao.Autolog = dto.AutoLogResult;
            dao.Mvrpgm = dto.RunMaxBasicProgram;
            dao.Autotrt = dto.AutoTransmitResult;
            dao.Hostref = dto.HostReference;
        }

        protected override DaoGcStreamMethodPrimaryKey mapCriteriaToDaoKey(DtoGcStreamMethodCriteria criteria)
        {
            var result = new DaoGcStreamMethodPrimaryKey();

            // A criteria value of 0 leaves the matching key field unassigned; for ApplicationId 5,
            // StreamId 0, MethodId 3 the key gets Application_id 5 and Method_id 3 only.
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
