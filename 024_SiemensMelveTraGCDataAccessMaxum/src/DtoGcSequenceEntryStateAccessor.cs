/*
 * Read-only accessor for the runtime state of sequence entries, built on the generic active
 * accessor base over DaoGcSequenceEntry rows. It maps the state columns into
 * DtoGcSequenceEntryState and rejects any DTO-to-DAO mapping. It also builds an empty key whatever
 * the criteria hold.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
  using System;

  using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
  using Siemens.MelveTra.GC.CommonUtilities;

  using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

  /// <summary>
  /// DAO service for Sequence Entry State
  /// </summary>
  internal class DtoGcSequenceEntryStateAccessor :
    DtoGcGenericActiveAccessorBase<IDtoGcSequenceEntryState, DtoGcSequenceEntryState,
    DtoGcSequenceEntryStateCriteria,
    DaoGcSequenceEntry, DaoGcSequenceEntryAccessor, DaoGcSequenceEntryPrimaryKey>,
    IDtoGcSequenceEntryStateAccessor
  {
    #region Override of DtoGcGenericActiveAccessorBase<IDtoGcSequenceEntryState,DtoGcSequenceEntryState,DtoGcSequenceEntryStateCriteria,DaoGcSequenceEntry,DaoGcSequenceEntryAccessor,DaoGcSequenceEntryPrimaryKey>

    protected override void MapDaoToDto(DaoGcSequenceEntry dao, DtoGcSequenceEntryState dto)
    {
      var log = Logging.GetInstance();
      var eh = new EH(log);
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

    /// <summary>
    /// State cannot be written back; any base-class path that maps a DTO onto a DAO throws here.
    /// </summary>
    protected override void MapDtoToDao(IDtoGcSequenceEntryState dto, DaoGcSequenceEntry dao)
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// The criteria are ignored; the key is always a new, empty DaoGcSequenceEntryPrimaryKey.
    /// </summary>
    protected override DaoGcSequenceEntryPrimaryKey mapCriteriaToDaoKey(DtoGcSequenceEntryStateCriteria criteria)
    {
      return new DaoGcSequenceEntryPrimaryKey();
    }

    #endregion
  }
}
