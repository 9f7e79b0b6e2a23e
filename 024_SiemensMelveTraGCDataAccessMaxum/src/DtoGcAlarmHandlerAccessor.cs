/*
 * Bridges alarm-handler business objects and rows of the alarm handler table, reusing one table
 * accessor held in a field. Each public method first hands the base class's current connection to
 * that accessor, then converts between row and business object with the two private mappers.
 * Writes take a fresh row from CreateObject and overwrite the mapped fields before inserting,
 * updating or deleting it. Enumerations are stored as nullable columns: the digital output mode as
 * a nullable bool and the stream connection as a nullable integer flag.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using System;
    using System.Collections.Generic;

    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

    internal class DtoGcAlarmHandlerAccessor : DtoAccessorBase, IDtoGcAlarmHandlerAccessor
    {
        private readonly DaoGcAlarmhandlerAccessor internalAccessor = new DaoGcAlarmhandlerAccessor();

        public IList<IDtoGcAlarmHandler> QueryList(DtoGcAlarmHandlerCriteria identifier)
        {
            // Set on every call, so the accessor always uses whatever connection the base holds at
            // that moment.
            this.internalAccessor.SetDbConnection(_con);

            DaoGcAlarmhandlerPrimaryKey daoGcAlarmhandlerPrimaryKey = new DaoGcAlarmhandlerPrimaryKey();
            // Only the application id is set on the key, so the query returns every alarm handler
            // row of that application.
            daoGcAlarmhandlerPrimaryKey.Application_id = identifier.ApplicationId;

            IList<DaoGcAlarmhandler> daos = this.internalAccessor.QueryList(daoGcAlarmhandlerPrimaryKey);

            List<IDtoGcAlarmHandler> dtos = new List<IDtoGcAlarmHandler>();
            foreach (DaoGcAlarmhandler dao in daos)
            {
                DtoGcAlarmHandler dto = new DtoGcAlarmHandler();
                this.MapDaoToDto(dao, dto);
                dtos.Add(dto);
            }

            return dtos;
        }

        public IDtoGcAlarmHandler CreateObject()
        {
            this.internalAccessor.SetDbConnection(_con);

            // Maps a blank row from the table accessor, so a new business object starts with the
            // same defaults as a new row.
            DaoGcAlarmhandler dao = this.internalAccessor.CreateObject();

            DtoGcAlarmHandler dto = new DtoGcAlarmHandler();
            this.MapDaoToDto(dao, dto);

            return dto;
        }

        public IDtoGcAlarmHandler ReadObject(DtoGcAlarmHandlerCriteria identifier)
        {
            throw new NotImplementedException();
        }

        public bool InsertObject(IDtoGcAlarmHandler dto)
        {
            this.internalAccessor.SetDbConnection(_con);

            DaoGcAlarmhandler dao = this.internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            this.internalAccessor.InsertObject(dao);

            // Returns true whenever the accessor call returns; failures reach the caller only as
            // exceptions from that call.
            return true;
        }

        public bool UpdateObject(IDtoGcAlarmHandler dto)
        {
            this.internalAccessor.SetDbConnection(_con);

            // The row is built from the business object rather than read from the table first, so
            // only the mapped fields reach the update.
            DaoGcAlarmhandler dao = this.internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            this.internalAccessor.UpdateObject(dao);

            return true;
        }

        public bool DeleteObject(IDtoGcAlarmHandler dto)
        {
            this.internalAccessor.SetDbConnection(_con);

            DaoGcAlarmhandler dao = this.internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            this.internalAccessor.DeleteObject(dao);

            return true;
        }

        private static void MapDtoToDao(IDtoGcAlarmHandler dto, DaoGcAlarmhandler dao)
        {
            dao.Alarm_code = dto.AlarmCode;
            dao.Application_id = dto.ApplicationId;
            dao.Programid = dto.ProgramId;
            dao.Text = dto.Text;

            // Default and any other mode store null, which reads back as Default.
            switch (dto.DigitalOutputMode)
            {
                case AlarmHandlerDigitalOutputMode.SetOnAlarmTo1:
                    dao.Dosetting = true;
                    break;
                case AlarmHandlerDigitalOutputMode.SetOnAlarmTo0:
                    dao.Dosetting = false;
                    break;
                default:
                    dao.Dosetting = null;
                    break;
            }

            // The output's application is stored only when an output is referenced, and it is then
            // always the handler's own application; otherwise it stays null.
            dao.Doapp = null;
            if (dto.DigitalOutputId != null)
            {
                dao.Doapp = dto.ApplicationId;
            }
            dao.Doref = dto.DigitalOutputId;

            dao.Enable = dto.IsEnabled;

            // Unknown and any other unlisted value store int.MaxValue. That reads back as Unknown,
            // because MapDaoToDto maps every flag other than null, 0 and 1 to Unknown.
            switch (dto.ConnectedWithStream)
            {
                case StreamConnectionMode.NULL:
                    dao.Stream_flag = null;
                    break;
                case StreamConnectionMode.PostAlarmToCurrentStream:
                    dao.Stream_flag = 0;
                    break;
                case StreamConnectionMode.PostAlarmToFlowingStream:
                    dao.Stream_flag = 1;
                    break;
                default:
                    dao.Stream_flag = int.MaxValue;
                    break;
            }
        }

        private void MapDaoToDto(DaoGcAlarmhandler dao, DtoGcAlarmHandler dto)
        {
            dto.AlarmCode = dao.Alarm_code;
            dto.ApplicationId = dao.Application_id;
            dto.ProgramId = dao.Programid;
            dto.Text = dao.Text;

            // A null column reads as Default, matching how MapDtoToDao stores Default.
            if (dao.Dosetting != null && dao.Dosetting.Value)
            {
                dto.DigitalOutputMode = AlarmHandlerDigitalOutputMode.SetOnAlarmTo1;
            }
            else if (dao.Dosetting != null && !dao.Dosetting.Value)
            {
                dto.DigitalOutputMode = AlarmHandlerDigitalOutputMode.SetOnAlarmTo0;
            }
            else
            {
                dto.DigitalOutputMode = AlarmHandlerDigitalOutputMode.Default;
            }

            // Doapp is not read back here; MapDtoToDao derives it from the application id when
            // writing.
            dto.DigitalOutputId = dao.Doref;
            dto.IsEnabled = dao.Enable;

            switch (dao.Stream_flag)
            {
                case null:
                    dto.ConnectedWithStream = StreamConnectionMode.NULL;
                    break;
                case 0:
                    dto.ConnectedWithStream = StreamConnectionMode.PostAlarmToCurrentStream;
                    break;
                case 1:
                    dto.ConnectedWithStream = StreamConnectionMode.PostAlarmToFlowingStream;
                    break;
                default:
                    dto.ConnectedWithStream = StreamConnectionMode.Unknown;
                    break;
            }
        }
    }
}
