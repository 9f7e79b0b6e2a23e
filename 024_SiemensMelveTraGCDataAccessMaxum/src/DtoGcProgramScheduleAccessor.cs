/*
 * Converts GC program schedule rows to and from schedule DTOs for the generic accessor base. A
 * schedule is either fixed-time, using the time and day columns, or cyclic, using a frequency
 * amount and unit. No mode is stored, so MapDaoToDto infers the mode from the frequency unit, and
 * MapDtoToDao clears the pair of columns the chosen mode does not use. The two static helpers
 * translate the unit between its stored integer code and its enum, and mapCriteriaToDaoKey fills
 * key members from non-zero criteria.
 */
using System;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    class DtoGcProgramScheduleAccessor :
        DtoGcGenericAccessorBase
        <
        IDtoGcProgramSchedule, DtoGcProgramSchedule, DtoGcProgramScheduleCriteria,
        DaoGcProgramSchedule, DaoGcProgramScheduleAccessor, DaoGcProgramSchedulePrimaryKey
        >,
        IDtoGcProgramScheduleAccessor
    {
        #region Member Functions

        #region Overrides

        protected override void MapDaoToDto(DaoGcProgramSchedule dao, DtoGcProgramSchedule dto)
        {
            dto.ApplicationId = dao.Appcontext;
            dto.ProgramId = dao.Id;
            dto.ProgramReference = dao.Programref;
            dto.Id = dao.Sched_num;
            dto.ScheduleTime = dao.Schedule_time;
            dto.ScheduleDay = dao.Schedule_day;
            dto.NumberOfUnits = dao.Freq_amt;
            // Decoding maps null to NULL, the codes 1 to 4 to Minute, Hour, Day and Second, and
            // any other code to Unknown.
            dto.TimeUnit = ProgramScheduleTimeUnitTypeMapToDto(dao.Freq_unit);

            // A positive unit code means cyclic: Freq_unit 2 gives Hour and Cyclic. A null, 0 or
            // negative code gives Scheduled, with TimeUnit NULL for null and Unknown otherwise.
            if (dao.Freq_unit != null && dao.Freq_unit > 0)
            {
                dto.ScheduleMode = ProgramScheduleMode.Cyclic;
            }
            else
            {
                dto.ScheduleMode = ProgramScheduleMode.Scheduled;
            }
        }

        protected override void MapDtoToDao(IDtoGcProgramSchedule dto, DaoGcProgramSchedule dao)
        {
            dao.Appcontext = dto.ApplicationId;
            dao.Id = dto.ProgramId;
            dao.Programref = dto.ProgramReference;
            dao.Sched_num = dto.Id;

            // Every mode other than Scheduled takes the cyclic branch.
            if (dto.ScheduleMode == ProgramScheduleMode.Scheduled)
            {
                dao.Schedule_time = dto.ScheduleTime;
                dao.Schedule_day = dto.ScheduleDay;
                dao.Freq_amt = null;
                dao.Freq_unit = null;
            }
            else
            {
                dao.Schedule_time = null;
                dao.Schedule_day = null;
                dao.Freq_amt = dto.NumberOfUnits;
                // A TimeUnit of NULL or Unknown stores a null unit, so the row reads back as
                // Scheduled with no time or day.
                dao.Freq_unit = ProgramScheduleTimeUnitTypeMapToDao(dto.TimeUnit);
            }
        }

        protected override DaoGcProgramSchedulePrimaryKey mapCriteriaToDaoKey(DtoGcProgramScheduleCriteria criteria)
        {
            // A zero criterion leaves its key member unset, so criteria where only ApplicationId
            // and ScheduleNumber are non-zero fill only Appcontext and Sched_num.
            DaoGcProgramSchedulePrimaryKey key = new DaoGcProgramSchedulePrimaryKey();

            if (criteria.ApplicationId != 0)
            {
                key.Appcontext = criteria.ApplicationId;
            }

            if (criteria.Id != 0)
            {
                key.Id = criteria.Id;
            }

            if (criteria.ProgramReference != 0)
            {
                key.Programref = criteria.ProgramReference;
            }

            if (criteria.ScheduleNumber != 0)
            {
                key.Sched_num = criteria.ScheduleNumber;
            }

            return key;
        }

        #endregion Overrides

        #region Mapping Helpers

        private static int? ProgramScheduleTimeUnitTypeMapToDao(ProgramScheduleTimeUnitType value)
        {
            switch (value)
            {
                case ProgramScheduleTimeUnitType.NULL:
                    return null;

                case ProgramScheduleTimeUnitType.Minute:
                    return 1;

                case ProgramScheduleTimeUnitType.Hour:
                    return 2;

                case ProgramScheduleTimeUnitType.Day:
                    return 3;

                case ProgramScheduleTimeUnitType.Second:
                    return 4;
            }

            // Unknown and unlisted values fall through to this line and are stored as null.
            return null;
        }

        private static ProgramScheduleTimeUnitType ProgramScheduleTimeUnitTypeMapToDto(int? value)
        {
            ProgramScheduleTimeUnitType result = ProgramScheduleTimeUnitType.NULL;
            if (value != null)
            {
                int nonNullable = (int)value;
                switch (nonNullable)
                {
                    case 1:
                        result = ProgramScheduleTimeUnitType.Minute;
                        break;
                    case 2:
                        result = ProgramScheduleTimeUnitType.Hour;
                        break;
                    case 3:
                        result = ProgramScheduleTimeUnitType.Day;
                        break;
                    case 4:
                        result = ProgramScheduleTimeUnitType.Second;
                        break;
                    default:
                        result = ProgramScheduleTimeUnitType.Unknown;
                        break;
                }
            }

            return result;
        }

        #endregion Mapping Helpers

        #endregion Member Functions
    }
}
