/*
 * Maps stream rows between DaoGcStream and IDtoGcStream for the generic accessor base, covering
 * six sample-valve references, error and warning state, cycle timing and a stream status code. The
 * bin_hdr column is registered as excluded through the AddExcludedFields hook. On writing, each
 * sample-valve reference gets its application column from the DTO's ApplicationId; on reading,
 * only the valve ids are copied. Stream status is converted by a local pair of methods between the
 * StreamStatus enum and a nullable integer code.
 */
using System;
using System.Collections.Generic;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcStreamAccessor : DtoGcGenericAccessorBase<IDtoGcStream, DtoGcStream, DtoGcStreamCriteria,
        /* required generate parameters: */
        DaoGcStream, DaoGcStreamAccessor, DaoGcStreamPrimaryKey>, IDtoGcStreamAccessor
    {
        #region implementation of overriden

        /// <summary>
        /// Adds to the inherited excludedFields collection rather than replacing it, so entries
        /// already in the collection stay in it.
        /// </summary>
        protected override void AddExcludedFields()
        {
            // DAO is binary and cannot be mapped to any String of the DTO
            excludedFields.Add(@"bin_hdr");
        }

        #endregion

        #region implementation of abstract methods

        /// <summary>
        /// Reads only stream-level columns: Application_id and the Sv*_app columns are not copied
        /// into the DTO, although MapDtoToDao writes them.
        /// </summary>
        protected override void MapDaoToDto(DaoGcStream dao, DtoGcStream dto)
        {
            dto.Id = dao.Stream_id;
            dto.SampleValve1Id = dao.Sv_id;
            dto.SampleValve2Id = dao.Sv2_id;
            dto.SampleValve3Id = dao.Sv3_id;
            dto.SampleValve4Id = dao.Sv4_id;
            dto.SampleValve5Id = dao.Sv5_id;
            dto.SampleValve6Id = dao.Sv6_id;
            dto.Name = dao.Stream_name;
            dto.Calibrate = dao.Calibrate;
            dto.PurgeTime = dao.Purge_time;
            dto.CurrentError = dao.Curr_error;
            dto.PreviousError = dao.Prev_error;
            dto.CurrentWarning = dao.Curr_warning;
            dto.PreviousWarning = dao.Prev_warning;
            dto.CurrentErrorType = dao.Curr_error_type;
            dto.PreviousErrorType = dao.Prev_error_type;
            dto.ClearResults = dao.Clear_results;
            dto.CurrentCycleTime = dao.Current_cyctime;
            dto.PreviousCycleTime = dao.Previous_cyctime;
            dto.CompleteFlag = dao.Complete_flag;
            dto.CompleteTime = dao.Complete_time;
            dto.StreamStatus = StreamStatusMapToDto(dao.Stream_status);
            dto.StreamStatusMessage = dao.Stream_status_msg;
            dto.EocReadme = dao.Eoc_readme;
            dto.ReadmeSeconds = dao.Readme_sec;
            dto.RunEvent = dao.Runevent;
            dto.SetAlarm = dao.Setalarm;
        }


        protected override void MapDtoToDao(IDtoGcStream dto, DaoGcStream dao)
        {
            dao.Application_id = dto.ApplicationId;
            dao.Stream_id = dto.Id;
            // Each valve's application column follows its id: when the valve id has a value, it
            // gets dto.ApplicationId, otherwise null. For example, ApplicationId 3 with
            // SampleValve2Id 7 gives Sv2_app 3 and Sv2_id 7, while a null SampleValve3Id gives
            // null for both Sv3_app and Sv3_id.
            dao.Sv_app = dto.SampleValve1Id.HasValue ? dto.ApplicationId : (Int32?)null;
            dao.Sv_id = dto.SampleValve1Id;
            dao.Sv2_app = dto.SampleValve2Id.HasValue ? dto.ApplicationId : (Int32?)null;
            dao.Sv2_id = dto.SampleValve2Id;
            dao.Sv3_app = dto.SampleValve3Id.HasValue ? dto.ApplicationId : (Int32?)null;
            dao.Sv3_id = dto.SampleValve3Id;
            dao.Sv4_app = dto.SampleValve4Id.HasValue ? dto.ApplicationId : (Int32?)null;
            dao.Sv4_id = dto.SampleValve4Id;
            dao.Sv5_app = dto.SampleValve5Id.HasValue ? dto.ApplicationId : (Int32?)null;
            dao.Sv5_id = dto.SampleValve5Id;
            dao.Sv6_app = dto.SampleValve6Id.HasValue ? dto.ApplicationId : (Int32?)null;
            dao.Sv6_id = dto.SampleValve6Id;
            dao.Stream_name = dto.Name;
            dao.Calibrate = dto.Calibrate;
            dao.Purge_time = dto.PurgeTime;
            dao.Curr_error = dto.CurrentError;
            dao.Prev_error = dto.PreviousError;
            dao.Curr_warning = dto.CurrentWarning;
            dao.Prev_warning = dto.PreviousWarning;
            dao.Curr_error_type = dto.CurrentErrorType;
            dao.Prev_error_type = dto.PreviousErrorType;
            dao.Clear_results = dto.ClearResults;
            dao.Current_cyctime = dto.CurrentCycleTime;
            dao.Previous_cyctime = dto.PreviousCycleTime;
            dao.Complete_flag = dto.CompleteFlag;
            dao.Complete_time = dto.CompleteTime;
            // Goes through StreamStatusMapToDao, so Uninitialized or any unlisted status sets
            // Stream_status to null.
            dao.Stream_status = StreamStatusMapToDao(dto.StreamStatus);
            dao.Stream_status_msg = dto.StreamStatusMessage;
            dao.Eoc_readme = dto.EocReadme;
            dao.Readme_sec = dto.ReadmeSeconds;
            dao.Runevent = dto.RunEvent;
            dao.Setalarm = dto.SetAlarm;
        }

        protected override DaoGcStreamPrimaryKey mapCriteriaToDaoKey(DtoGcStreamCriteria criteria)
        {
            // Application_id and Stream_id are each assigned only when their criterion is
            // non-zero; criteria with ApplicationId 0 and Id 5 give a key with only Stream_id 5
            // set.
            DaoGcStreamPrimaryKey key = new DaoGcStreamPrimaryKey();
            if (criteria.ApplicationId != 0)
                key.Application_id = criteria.ApplicationId;
            if (criteria.Id != 0)
                key.Stream_id = criteria.Id;
            return key;
        }

        #endregion

        #region business methods

        /// <summary>
        /// The codes run 0 to 3 in the order Normal, Calibrate, Readme, Hold. Every other member,
        /// Uninitialized included, becomes null.
        /// </summary>
        private static int? StreamStatusMapToDao(StreamStatus value)
        {
            switch (value)
            {
                case StreamStatus.Normal:
                    return 0;
                case StreamStatus.Calibrate:
                    return 1;
                case StreamStatus.Readme:
                    return 2;
                case StreamStatus.Hold:
                    return 3;
                default:
                    return null;
            }
        }
        /// <summary>
        /// A code outside 0 to 3, such as 9, gives Uninitialized. A null column leaves type null,
        /// so GetValueOrDefault returns default(StreamStatus), the enum's zero value; a stream
        /// written with Uninitialized is therefore read back as that zero value.
        /// </summary>
        private static StreamStatus StreamStatusMapToDto(int? value)
        {
            StreamStatus? type = null;
            if (value.HasValue)
            {
                switch (value.Value)
                {
                    case 0:
                        type = StreamStatus.Normal;
                        break;
                    case 1:
                        type = StreamStatus.Calibrate;
                        break;
                    case 2:
                        type = StreamStatus.Readme;
                        break;
                    case 3:
                        type = StreamStatus.Hold;
                        break;
                    default:
                        type = StreamStatus.Uninitialized;
                        break;
                }
            }

            return type.GetValueOrDefault();
        }

        #endregion
    }
}
