/*
 * Translates alarm handler records between the generated DAO type and the DTO used by business
 * logic, leaving all database work to one DaoGcAlarmhandlerAccessor held for the object's
 * lifetime. Every public operation first hands the inherited connection to that accessor, so it
 * always works on the current _con. A query maps each returned DAO into a new DTO. Insert, update
 * and delete start from a fresh DAO from CreateObject, copy the DTO into it and return true,
 * letting exceptions from the accessor reach the caller.
 */
using System;
using System.Collections.Generic;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
  internal class DtoGcAlarmHandlerAccessor : DtoAccessorBase, IDtoGcAlarmHandlerAccessor
  {
    private DaoGcAlarmhandlerAccessor internalAccessor = new DaoGcAlarmhandlerAccessor();
 
    #region IDtoGcAlarmHandler Accessor Members

    public IList<IDtoGcAlarmHandler> QueryList(DtoGcAlarmHandlerCriteria identifier)
    {
      internalAccessor.SetDbConnection(this._con);

      // Only Application_id is filled in on the key used for the query.
      var key = new DaoGcAlarmhandlerPrimaryKey();
      key.Application_id = identifier.ApplicationId;
      var daoList = internalAccessor.QueryList(key);

      var lst = new List<IDtoGcAlarmHandler>();
      foreach (var dao in daoList)
      {
        var newDto = new DtoGcAlarmHandler();
        this.MapDaoToDto(dao, newDto);
        lst.Add(newDto);
      }
      return lst;
    }

    public IDtoGcAlarmHandler CreateObject()
    {
      internalAccessor.SetDbConnection(this._con);
      var dao = internalAccessor.CreateObject();
      var dto = new DtoGcAlarmHandler();

      this.MapDaoToDto(dao, dto);
      return dto;
    }

    public IDtoGcAlarmHandler ReadObject(
      DtoGcAlarmHandlerCriteria identifier)
    {
      throw new NotImplementedException();
    }

    public bool InsertObject(IDtoGcAlarmHandler dto)
    {
      internalAccessor.SetDbConnection(this._con);
      var dao = internalAccessor.CreateObject();
      MapDtoToDao(dto, dao);
      internalAccessor.InsertObject(dao);

      return true;
    }

    public bool UpdateObject(IDtoGcAlarmHandler dto)
    {
      internalAccessor.SetDbConnection(this._con);
      var dao = internalAccessor.CreateObject();
      MapDtoToDao(dto, dao);
      internalAccessor.UpdateObject(dao);

      return true;
    }

    public bool DeleteObject(IDtoGcAlarmHandler dto)
    {
      internalAccessor.SetDbConnection(this._con);
      var dao = internalAccessor.CreateObject();
      MapDtoToDao(dto, dao);
      internalAccessor.DeleteObject(dao);

      return true;
    }

    #endregion

    #region private methods

    private static void MapDtoToDao(IDtoGcAlarmHandler dto, DaoGcAlarmhandler dao)
    {
      dao.Alarm_code = dto.AlarmCode;
      dao.Application_id = dto.ApplicationId;
      dao.Programid = dto.ProgramId;
      dao.Text = dto.Text;
      // Two enum members differ only in case: Off and any unlisted value store null, On stores
      // true and OFF stores false; MapDaoToDto reverses this, reading null back as Off.
      switch (dto.DigitalOutputMode)
      {
        case AlarmHandlerDigitalOutputMode.Off:
        default:
          dao.Dosetting = null;
          break;
        case AlarmHandlerDigitalOutputMode.On:
          dao.Dosetting = true;
          break;
        case AlarmHandlerDigitalOutputMode.OFF:
          dao.Dosetting = false;
          break;
      }

      // Doapp gets the handler's own application id only when a digital output is referenced, so a
      // null DigitalOutputId leaves both Doapp and Doref null.
      dao.Doapp = null;
      if (dto.DigitalOutputId != null)
        dao.Doapp = dto.ApplicationId;

      dao.Doref = dto.DigitalOutputId;
      dao.Enable = dto.IsEnabled;

      // Enabled is stored as 0 and Disabled as 1, Invalid becomes null, and any other value, such
      // as Unknown, is written as Int32.MaxValue, which reads back as Unknown.
      switch (dto.ConnectedWithStream)
      {
        case StreamConnectionMode.Invalid:
          dao.Stream_flag = null;
          break;
        case StreamConnectionMode.Enabled:
          dao.Stream_flag = 0;
          break;
        case StreamConnectionMode.Disabled:
          dao.Stream_flag = 1;
          break;
        default:
          dao.Stream_flag = Int32.MaxValue;
          break;
      }
    }

    private void MapDaoToDto(DaoGcAlarmhandler dao, DtoGcAlarmHandler dto)
    {
      dto.AlarmCode = dao.Alarm_code;
      dto.ApplicationId = dao.Application_id;
      dto.ProgramId = dao.Programid;
      dto.Text = dao.Text;

      if (dao.Dosetting != null)
      {
        if ((bool)dao.Dosetting)
        {
          dto.DigitalOutputMode = AlarmHandlerDigitalOutputMode.On;
        }
        else
        {
          dto.DigitalOutputMode = AlarmHandlerDigitalOutputMode.OFF;
        }
      }
      else
      {
        dto.DigitalOutputMode = AlarmHandlerDigitalOutputMode.Off;
      }

      dto.DigitalOutputId = dao.Doref;
      dto.IsEnabled = dao.Enable;

      // A null flag returns early as Invalid, so the switch below only sees stored numbers: 0
      // gives Enabled, 1 gives Disabled, 7 gives Unknown.
      if (!dao.Stream_flag.HasValue)
      {
        dto.ConnectedWithStream = StreamConnectionMode.Invalid;
        return;
      }

      switch (dao.Stream_flag.Value)
      {
        case 0:
          dto.ConnectedWithStream = StreamConnectionMode.Enabled;
          break;
        case 1:
          dto.ConnectedWithStream = StreamConnectionMode.Disabled;
          break;
        default:
          dto.ConnectedWithStream = StreamConnectionMode.Unknown;
          break;
      }
    }

    #endregion
  }
}
