/*
 * Adapts IDtoGcSequence objects to the generated DaoGcSequence layer. Each public call first
 * points the inner DAO accessor at the connection held by the base class. It then converts between
 * DTO and DAO through the two private mappers and hands on the query or write. Creating and
 * reading by criteria are not supported and throw NotSupportedException.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
  using System;
  using System.Collections.Generic;
  using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
  using Siemens.MelveTra.GC.CommonUtilities;
  using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

  // ReSharper disable once InconsistentNaming
  /// <summary>
  /// DAO service for Sequence
  /// </summary>
  public class DtoGcSequenceAccessor : DtoAccessorBase, IDtoGcSequenceAccessor
  {
    /// <summary>
    /// One inner accessor serves every call; its connection is reassigned from _con at the start of
    /// each method, so it always uses the connection the base holds at call time.
    /// </summary>
    private readonly DaoGcSequenceAccessor internalAccessor = new DaoGcSequenceAccessor();

    #region Implementation of IDtoCrudAccessor<IDtoGcSequence,DtoGcSequenceCriteria>

    public IList<IDtoGcSequence> QueryList(DtoGcSequenceCriteria criteria)
    {
      var log = Logging.GetInstance();
      var eh = new EH(log);

      this.internalAccessor.SetDbConnection(this._con);

      var pk = new DaoGcSequencePrimaryKey();

      // With QueryAll set the key stays empty and no application id is passed; otherwise rows are
      // keyed by criteria.ApplicationId. criteria itself is used without a null check.
      if (!criteria.QueryAll)
      {
        pk.Application_id = criteria.ApplicationId;
      }

      IList<DaoGcSequence> daoList = this.internalAccessor.QueryList(pk);

      var dtoList = new List<IDtoGcSequence>();
      foreach (DaoGcSequence dao in daoList)
      {
        var dto = new DtoGcSequence();
        MapDaoToDto(dao, dto);
        dtoList.Add(dto);
      }

      eh.Exit();
      return dtoList;
    }

    public IDtoGcSequence CreateObject()
    {
      throw new NotSupportedException();
    }

    public IDtoGcSequence ReadObject(DtoGcSequenceCriteria criteria)
    {
      throw new NotSupportedException();
    }

    public bool UpdateObject(IDtoGcSequence dto)
    {
      var log = Logging.GetInstance();
      var eh = new EH(log);
      eh.Check_NotNull(dto, "dto was null");

      this.internalAccessor.SetDbConnection(this._con);
      // A fresh DAO from CreateObject is filled from the DTO instead of the stored row being read
      // first, so every mapped column takes the DTO's value.
      DaoGcSequence dao = this.internalAccessor.CreateObject();

      MapDtoToDao(dto, dao);

      this.internalAccessor.UpdateObject(dao);

      eh.Exit();
      // The result is always true; a failure can only surface as an exception, which also skips
      // eh.Exit.
      return true;
    }

    public bool InsertObject(IDtoGcSequence dto)
    {
      var log = Logging.GetInstance();
      var eh = new EH(log);

      this.internalAccessor.SetDbConnection(this._con);
      DaoGcSequence dao = this.internalAccessor.CreateObject();

      MapDtoToDao(dto, dao);

      this.internalAccessor.InsertObject(dao);
      eh.Exit();
      return true;
    }

    public bool DeleteObject(IDtoGcSequence dto)
    {
      var log = Logging.GetInstance();
      var eh = new EH(log);

      this.internalAccessor.SetDbConnection(this._con);
      DaoGcSequence dao = this.internalAccessor.CreateObject();

      MapDtoToDao(dto, dao);

      this.internalAccessor.DeleteObject(dao);
      eh.Exit();
      return true;
    }

    #endregion

    // ReSharper disable SuggestBaseTypeForParameter
    private static void MapDtoToDao(IDtoGcSequence dto, DaoGcSequence dao)
    {
      var log = Logging.GetInstance();
      var eh = new EH(log);

      eh.Check_NotNull(dao, "dao was null");
      eh.Check_NotNull(dto, "dto was null");

      dao.Application_id = dto.Application_id;
      dao.Id = dto.Id;
      dao.Name = dto.Name;
      // The sequence type enum is stored as a nullable int through the shared converter;
      // MapDaoToDto uses the reverse conversion.
      dao.Type = InterfaceEnumsConverters.ConvertSequenceTypeToNullableInt(dto.Type);
      dao.Stopatend = dto.StopAtEnd;
      eh.Exit();
    }

    private void MapDaoToDto(DaoGcSequence dao, DtoGcSequence dto)
    {
      var log = Logging.GetInstance();
      var eh = new EH(log);
      eh.Check_NotNull(dao, "dao was null");
      eh.Check_NotNull(dto, "dto was null");

      dto.Application_id = dao.Application_id;
      dto.Id = dao.Id;
      dto.Name = dao.Name;
      dto.Type = InterfaceEnumsConverters.ConvertNullableIntToSequenceType(dao.Type);
      dto.StopAtEnd = dao.Stopatend;
      // DaoGcSequence gives no source for these three fields here, so they are explicitly set to
      // null.
      dto.Return_app = null;
      dto.Return_sequence = null;
      dto.Default_flag = null;

      eh.Exit();
    }
  }
}
