using System;
using System.Collections.Generic;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces.Utilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
  /// <summary>
  /// Accessor providing read-access to an <see cref="DtoGcAdhSettings"/>.
  /// It is assumed there is only one such object available.
  /// </summary>
  internal class DtoGcAdhSettingsAccessor : 
    DtoGcGenericAccessorBase<IDtoGcAdhSettings, DtoGcAdhSettings, Object,
      DaoGcSystemControl, DaoGcSystemControlAccessor, DaoGcSystemControlPrimaryKey>,
    IDtoGcAdhSettingsAccessor
  {
      #region private methods

    /// <summary>
    /// Maps the DAO to the public DTO.
    /// </summary>
    /// <param name="dao"></param>
    /// <param name="dto"></param>
    protected override void MapDaoToDto(DaoGcSystemControl dao, DtoGcAdhSettings dto)
    {
      // Loop and Unit become 0 when NULL; DefaultApplicationId is copied as stored.
      dto.DefaultApplicationId = dao.Adh_application;
      dto.Format = this.mapFormatToDto( dao.Adh_trtformat );
      dto.Loop = dao.Loop.GetValueOrDefault(0);
      dto.Unit = dao.Unit.GetValueOrDefault(0);
    }

    /// <summary>
    /// Maps the given DTO back to a DAO.
    /// </summary>
    /// <param name="dto"></param>
    /// <param name="dao"></param>
    protected override void MapDtoToDao(IDtoGcAdhSettings dto, DaoGcSystemControl dao)
    {
      // Only one system control row exists, so the key is always 1.
      dao.Id = 1;
      dao.Loop = dto.Loop;
      dao.Unit = dto.Unit;
      dao.Adh_application = dto.DefaultApplicationId;
      dao.Adh_trtformat = this.mapFormatToDao( dto.Format );
    }

    /// <summary>
    /// Codes 0 to 3 map to the four formats; NULL or any other code gives NotDefined.
    /// </summary>
    private AdhHciFormats mapFormatToDto(Nullable<Int32> encoded)
    {
      if (!encoded.HasValue)
      {
        return AdhHciFormats.NotDefined;
      }

      AdhHciFormats fmt = AdhHciFormats.NotDefined;
      switch (encoded.Value)
      {
        case 0:
          fmt = AdhHciFormats.Gdr08;
          break;
        case 1:
          fmt = AdhHciFormats.Gdr06;
          break;
        case 2:
          fmt = AdhHciFormats.Cir08;
          break;
        case 3:
          fmt = AdhHciFormats.Cir06;
          break;
      }
      return fmt;
    }

    /// <summary>
    /// The inverse of mapFormatToDto; NotDefined and unknown values are stored as NULL.
    /// </summary>
    private Int32? mapFormatToDao(AdhHciFormats adhHciFormats)
    {
      AdhHciFormats fmt = adhHciFormats;
      switch (fmt)
      {
        case AdhHciFormats.NotDefined:
          return null;
        case AdhHciFormats.Gdr08:
          return 0;
        case AdhHciFormats.Gdr06:
          return 1;
        case AdhHciFormats.Cir08:
          return 2;
        case AdhHciFormats.Cir06:
          return 3;
        default:
          return null;
      }
    }

      #endregion private methods

      #region DAO specific problems

    /// <summary>
    /// Maps the Criteria used by the DTO interface to the DAO primary key.<br/>
    /// </summary>
    /// <param name="criteria"></param>
    /// <returns>The DAO primary key</returns>
    protected override DaoGcSystemControlPrimaryKey mapCriteriaToDaoKey(object criteria)
    {
      // The criteria are ignored because all reads go to row id 1.
      var key = new DaoGcSystemControlPrimaryKey();
      key.Id = 1;

      return key;
    }

      #endregion
  }
}
