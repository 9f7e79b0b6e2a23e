/*
 * Translates IDtoGcSequenceEntry objects to DaoGcSequenceEntry rows and back, using one inner DAO
 * accessor whose connection is reset from _con on every call. Queries are keyed by application id
 * and sequence id. Update, insert and delete each build a fresh DAO, fill it through MapDtoToDao,
 * pass it on and return true. The run type travels as bit flags: MapRunTypeToDao sums flag values
 * into a nullable int, and MapRunTypeToDto rebuilds the enum by testing each bit.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
  using System;
  using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
  using Siemens.MelveTra.GC.CommonUtilities;
  using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
  using System.Collections.Generic;

  // ReSharper disable once InconsistentNaming
  /// <summary>
  /// DAO service for Sequence Entry
  /// </summary>
  public class DtoGcSequenceEntryAccessor : DtoAccessorBase, IDtoGcSequenceEntryAccessor
  {
    private readonly DaoGcSequenceEntryAccessor internalAccessor = new DaoGcSequenceEntryAccessor();

    #region Implementation of IDtoCrudAccessor<IDtoGcSequenceEntry,DtoGcSequenceEntryCriteria>

    public IList<IDtoGcSequenceEntry> QueryList(DtoGcSequenceEntryCriteria criteria)
    {
      var log = Logging.GetInstance();
      var eh = new EH(log);

      this.internalAccessor.SetDbConnection(this._con);

      var pk = new DaoGcSequenceEntryPrimaryKey();

      // Both key parts come from criteria, which is not null-checked, so the list holds the
      // entries of one sequence in one application.
      pk.Application_id = criteria.ApplicationId;
      pk.Id = criteria.SequenceId;

      IList<DaoGcSequenceEntry> daoList = this.internalAccessor.QueryList(pk);

      var dtoList = new List<IDtoGcSequenceEntry>();

      foreach (DaoGcSequenceEntry dao in daoList)
      {
        var dto = new DtoGcSequenceEntry();
        MapDaoToDto(dao, dto);
        dtoList.Add(dto);
      }

      eh.Exit();
      return dtoList;
    }

    public IDtoGcSequenceEntry CreateObject()
    {
      throw new NotSupportedException();
    }

    public IDtoGcSequenceEntry ReadObject(DtoGcSequenceEntryCriteria criteria)
    {
      throw new NotSupportedException();
    }

    public bool UpdateObject(IDtoGcSequenceEntry dto)
    {
      var log = Logging.GetInstance();
      var eh = new EH(log);
      // Only UpdateObject checks dto up front; InsertObject and DeleteObject rely on the same
      // check inside MapDtoToDao.
      eh.Check_NotNull(dto, "dto was null");

      this.internalAccessor.SetDbConnection(this._con);
      DaoGcSequenceEntry dao = this.internalAccessor.CreateObject();

      MapDtoToDao(dto, dao);

      this.internalAccessor.UpdateObject(dao);

      eh.Exit();
      return true;
    }

    public bool InsertObject(IDtoGcSequenceEntry dto)
    {
      var log = Logging.GetInstance();
      var eh = new EH(log);

      this.internalAccessor.SetDbConnection(this._con);
      DaoGcSequenceEntry dao = this.internalAccessor.CreateObject();

      MapDtoToDao(dto, dao);

      this.internalAccessor.InsertObject(dao);
      eh.Exit();
      return true;
    }

    public bool DeleteObject(IDtoGcSequenceEntry dto)
    {
      var log = Logging.GetInstance();
      var eh = new EH(log);

      this.internalAccessor.SetDbConnection(this._con);
      DaoGcSequenceEntry dao = this.internalAccessor.CreateObject();

      MapDtoToDao(dto, dao);

      this.internalAccessor.DeleteObject(dao);
      eh.Exit();
      return true;
    }

    #endregion

    // ReSharper disable SuggestBaseTypeForParameter
    private static void MapDtoToDao(IDtoGcSequenceEntry dto, DaoGcSequenceEntry dao)
    {
      var log = Logging.GetInstance();
      var eh = new EH(log);

      eh.Check_NotNull(dao, "dao was null");
      eh.Check_NotNull(dto, "dto was null");

      // The application id fills Application_id, Stream_app and Smapp, the stream id fills
      // Stream_id and Smstream, and the method id fills Method_id and Smmethod, so the stream and
      // method are always written under the entry's own application.
      dao.Application_id = dto.ApplicationId;
      dao.Id = dto.SequenceId;
      dao.Method_id = dto.MethodId;
      dao.Sqid = dto.Index;
      dao.Curr_cal = dto.Curr_cal;
      dao.Run_type = MapRunTypeToDao(dto.RunType);
      dao.Stream_app = dto.ApplicationId;
      dao.Stream_id = dto.StreamId;

      dao.Smapp = dto.ApplicationId;
      dao.Smstream = dto.StreamId;
      dao.Smmethod = dto.MethodId;

      // Enable is written only when EnableOnCreate has a value; otherwise the DAO keeps whatever
      // CreateObject gave it.
      if (dto.EnableOnCreate.HasValue)
      {
        dao.Enable = dto.EnableOnCreate;
      }

      eh.Exit();
    }

    private void MapDaoToDto(DaoGcSequenceEntry dao, DtoGcSequenceEntry dto)
    {
      var log = Logging.GetInstance();
      var eh = new EH(log);
      eh.Check_NotNull(dao, "dao was null");
      eh.Check_NotNull(dto, "dto was null");

      // Only identity, method, stream, index, calibration and run type are read back. Enable,
      // State and the other state columns stay at their DtoGcSequenceEntry defaults;
      // DtoGcSequenceEntryStateAccessor maps those.
      dto.ApplicationId = dao.Application_id;
      dto.SequenceId = dao.Id;
      dto.MethodId = dao.Method_id;
      dto.StreamId = dao.Stream_id;
      dto.Index = dao.Sqid;
      dto.Curr_cal = dao.Curr_cal;
      dto.RunType = MapRunTypeToDto(dao.Run_type);
      eh.Exit();
    }

    private SequenceEntryRunType MapRunTypeToDto(int? intValue)
    {
      // The result starts at Undefined and only gains flags, so a null column gives Undefined, and
      // so does a stored value with none of the tested bits set, such as 0.
      var sequenceEntryRunType = SequenceEntryRunType.Undefined;

      if (intValue != null)
      {
        var runType = intValue.Value;

        // Each test ORs in one flag on its own, so combined bits decode to combined flags: a
        // stored 524288 + 1048576 gives ClearAll | ClearLevel.
        if (testForFlag(runType, (int) SequenceEntryRunType.Process))
        {
          sequenceEntryRunType = sequenceEntryRunType | SequenceEntryRunType.Process;
        }

        if (testForFlag(runType, (int) SequenceEntryRunType.Calibration))
        {
          sequenceEntryRunType = sequenceEntryRunType | SequenceEntryRunType.Calibration;
        }

        if (testForFlag(runType, 524288))
        {
          sequenceEntryRunType = sequenceEntryRunType | SequenceEntryRunType.ClearAll;
        }

        if (testForFlag(runType, 1048576))
        {
          sequenceEntryRunType = sequenceEntryRunType | SequenceEntryRunType.ClearLevel;
        }

        if (testForFlag(runType, 4194304))
        {
          sequenceEntryRunType = sequenceEntryRunType | SequenceEntryRunType.AverageReplicates;
        }

        if (testForFlag(runType, 8388608))
        {
          sequenceEntryRunType = sequenceEntryRunType | SequenceEntryRunType.ClearReplicates;
        }

        if (testForFlag(runType, 536870912))
        {
          sequenceEntryRunType = sequenceEntryRunType | SequenceEntryRunType.BaselineAcquisition;
        }

        if (testForFlag(runType, 1073741824))
        {
          sequenceEntryRunType = sequenceEntryRunType | SequenceEntryRunType.UseSavedChromatograms;
        }
      }

      return sequenceEntryRunType;
    }

    private static int? MapRunTypeToDao(SequenceEntryRunType sequenceEntryRunType)
    {
      // Undefined maps to a null column. Any other value starts from 0 and adds the value of each
      // flag present, so Process | Calibration becomes (int)Process + (int)Calibration.
      int? runType = null;

      if (sequenceEntryRunType != SequenceEntryRunType.Undefined)
      {
        runType = 0;

        if (testForFlag(sequenceEntryRunType, SequenceEntryRunType.Process)) runType = runType + (int) SequenceEntryRunType.Process;
        if (testForFlag(sequenceEntryRunType, SequenceEntryRunType.Calibration)) runType = runType + (int) SequenceEntryRunType.Calibration;
        if (testForFlag(sequenceEntryRunType, SequenceEntryRunType.ClearAll)) runType = runType + (int) SequenceEntryRunType.ClearAll;
        if (testForFlag(sequenceEntryRunType, SequenceEntryRunType.ClearLevel)) runType = runType + (int) SequenceEntryRunType.ClearLevel;
        if (testForFlag(sequenceEntryRunType, SequenceEntryRunType.AverageReplicates)) runType = runType + (int) SequenceEntryRunType.AverageReplicates;
        if (testForFlag(sequenceEntryRunType, SequenceEntryRunType.ClearReplicates)) runType = runType + (int) SequenceEntryRunType.ClearReplicates;
        if (testForFlag(sequenceEntryRunType, SequenceEntryRunType.BaselineAcquisition)) runType = runType + 536870912;
        if (testForFlag(sequenceEntryRunType, SequenceEntryRunType.UseSavedChromatograms)) runType = runType + 1073741824;
      }

      return runType;
    }

    /// <summary>
    /// True only when every bit of flag is set in the value, so a multi-bit flag needs all of its
    /// bits, and a zero flag always passes.
    /// </summary>
    private static bool testForFlag(SequenceEntryRunType sequenceEntryRunType, SequenceEntryRunType flag)
    {
      return (sequenceEntryRunType & flag) == flag;
    }

    /// <summary>
    /// The same all-bits test on raw ints, used when decoding the stored run type column.
    /// </summary>
    private static bool testForFlag(int sequenceEntryRunType, int flag)
    {
      return (sequenceEntryRunType & flag) == flag;
    }
  }
}
