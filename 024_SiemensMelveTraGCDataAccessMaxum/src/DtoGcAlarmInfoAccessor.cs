/*
 * Reads alarm log rows into alarm info objects through the active generic accessor base, which
 * calls the overridden mapper and key method. Writing an object back into a row throws instead of
 * mapping. Two helpers turn the one-character alarm type into an enumeration and derive the
 * acknowledged flag from the check time.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using System;

    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.CommonUtilities;
    using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

    internal class DtoGcAlarmInfoAccessor : DtoGcGenericActiveAccessorBase<IDtoGcAlarmInfo, DtoGcAlarmInfo, string, DaoGcAlarmLog, DaoGcAlarmLogAccessor, DaoGcAlarmLogPrimaryKey>, IDtoGcAlarmInfoAccessor
    {
        protected override void MapDtoToDao(IDtoGcAlarmInfo dto, DaoGcAlarmLog dao)
        {
            throw new NotImplementedException();
        }

        protected override void MapDaoToDto(DaoGcAlarmLog dao, DtoGcAlarmInfo dto)
        {
            Logging log = Logging.GetInstance();
            EH proLog = new EH(log);

            proLog.Check_NotNull(dao, "dao was null");
            proLog.Check_NotNull(dto, "dto was null");

            dto.ApplicationId = dao.Appcontext;
            dto.StreamContext = dao.Streamcontext;
            dto.AlarmCode = dao.Alarm_code;
            dto.PostTime = dao.Post_time;
            dto.LatestPostTime = dao.Latest_post_time;
            dto.AlarmType = getDtoAlarmType(dao.Alarm_type);
            dto.UserId = dao.User_id;
            dto.CycleTime = dao.Cycle_time;
            // Acknowledged is not a column; it is derived from the check time, which is also
            // copied as is below.
            dto.Acknowledged = getDtoAcknowledge(dao.Check_time);
            dto.Status = dao.Status;
            dto.AlarmCount = dao.Alarmcount;
            dto.CheckTime = dao.Check_time;
            dto.Param3 = dao.Param3;
            dto.Param4 = dao.Param4;
            dto.Param5 = dao.Param5;
            dto.Param6 = dao.Param6;
            dto.Param7 = dao.Param7;
            dto.Param8 = dao.Param8;
            dto.Param9 = dao.Param9;

            proLog.Exit();
        }

        private static GcAlarmType getDtoAlarmType(string daoAlarmType)
        {
            // "!" means Error, "?" Information and "+" Warning; any other string, including null,
            // falls through to OK.
            GcAlarmType result = GcAlarmType.OK;
            switch (daoAlarmType)
            {
                case "!":
                    result = GcAlarmType.Error;
                    break;
                case "?":
                    result = GcAlarmType.Information;
                    break;
                case "+":
                    result = GcAlarmType.Warning;
                    break;
                default:
                    result = GcAlarmType.OK;
                    break;
            }

            return result;
        }

        private static bool getDtoAcknowledge(DateTime? checkTime)
        {
            bool result = false;

            // DateTime.MinValue has year 1, so a check time left at that default counts as not
            // acknowledged; any later date counts as acknowledged.
            if (checkTime != null && checkTime.Value.Year > 1)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// The criteria string is ignored and the key is returned with no fields set.
        /// </summary>
        protected override DaoGcAlarmLogPrimaryKey mapCriteriaToDaoKey(string criteria)
        {
            DaoGcAlarmLogPrimaryKey primaryKey = new DaoGcAlarmLogPrimaryKey();
            return primaryKey;
        }
    }
}
