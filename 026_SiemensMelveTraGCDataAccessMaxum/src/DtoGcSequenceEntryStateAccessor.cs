/*
 * Reads the state columns of sequence entry rows, such as enable, interrupt, state and screen
 * status, into state objects through the generic active accessor base. Mapping only runs from row
 * to object, because the reverse mapping throws. Every criteria becomes the same empty primary
 * key.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Provides basic database reads
    /// </summary>
    class DtoGcSequenceEntryStateAccessor : DtoGcGenericActiveAccessorBase<IDtoGcSequenceEntryState, DtoGcSequenceEntryState,
                                                          DtoGcSequenceEntryStateCriteria, DaoGcSequenceEntry, DaoGcSequenceEntryAccessor, DaoGcSequenceEntryPrimaryKey>,
                                            IDtoGcSequenceEntryStateAccessor
    {
        /// <summary>
        /// Copies only the key columns (application id, sequence id and index) and the state
        /// columns. Method, stream, calibration and run type stay unset on the state object.
        /// </summary>
        protected override void MapDaoToDto(DaoGcSequenceEntry dao, DtoGcSequenceEntryState dto)
        {
            Logging lgr = Logging.GetInstance();
            EH eh = new EH(lgr);
            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            dto.ApplicationId = dao.Application_id;
            dto.SequenceId = dao.Id;
            dto.Index = dao.Sqid;

            dto.Enable = dao.Enable;
            dto.Interrupt = dao.Interrupt;

            dto.State = dao.State;
            dto.Stream_state = dao.Stream_state;
            dto.Screenstatus = dao.Screenstatus;

            eh.Exit();
        }
        protected override void MapDtoToDao(IDtoGcSequenceEntryState dto, DaoGcSequenceEntry dao)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The criteria's values are ignored and an empty key is returned, so they never narrow the
        /// key.
        /// </summary>
        protected override DaoGcSequenceEntryPrimaryKey mapCriteriaToDaoKey(DtoGcSequenceEntryStateCriteria criteria)
        {
            return new DaoGcSequenceEntryPrimaryKey();
        }
    }
}
