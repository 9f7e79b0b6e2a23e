/*
 * Maps analyser streams between DaoGcStream rows and DtoGcStream objects for
 * DtoGcGenericAccessorBase. A stream carries up to six sample-valve ids, current and previous
 * error and warning data, cycle timing, completion data and a status code, which the private
 * StreamStatus helpers translate. The primary key is composite, made of application id and stream
 * id. The two directions differ: reading fills Id from Stream_id and skips every application
 * column, while writing fills Application_id and each valve's application column from
 * dto.ApplicationId.
 */
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcStreamAccessor :
       DtoGcGenericAccessorBase<
       IDtoGcStream,
       DtoGcStream,
       DtoGcStreamCriteria,
       DaoGcStream, DaoGcStreamAccessor, DaoGcStreamPrimaryKey>,
       IDtoGcStreamAccessor
    {
        /// <summary>
        /// Puts the column name bin_hdr into the inherited excludedFields collection.
        /// </summary>
        protected override void AddExcludedFields()
        {
            excludedFields.Add("bin_hdr");
        }

        /// <summary>
        /// Valve ids, name, errors, timings and flags are copied one to one. Application_id and the
        /// Sv*_app columns are not read, so the dto's ApplicationId is left as it was before the
        /// call.
        /// </summary>
        protected override void MapDaoToDto(
            DaoGcStream dao,
            DtoGcStream dto)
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

        protected override void MapDtoToDao(
            IDtoGcStream dto,
            DaoGcStream dao)
        {
            dao.Application_id = dto.ApplicationId;
            dao.Stream_id = dto.Id;
            // Each valve's application column gets the stream's ApplicationId when that valve id
            // has a value and null otherwise. For example, ApplicationId 7 with SampleValve1Id 3
            // writes Sv_app 7 and Sv_id 3, while SampleValve1Id null writes null to both.
            dao.Sv_app = dto.SampleValve1Id.HasValue ? (int?)dto.ApplicationId : null;
            dao.Sv_id = dto.SampleValve1Id;
            dao.Sv2_app = dto.SampleValve2Id.HasValue ? (int?)dto.ApplicationId : null;
            dao.Sv2_id = dto.SampleValve2Id;
            dao.Sv3_app = dto.SampleValve3Id.HasValue ? (int?)dto.ApplicationId : null;
            dao.Sv3_id = dto.SampleValve3Id;
            dao.Sv4_app = dto.SampleValve4Id.HasValue ? (int?)dto.ApplicationId : null;
            dao.Sv4_id = dto.SampleValve4Id;
            dao.Sv5_app = dto.SampleValve5Id.HasValue ? (int?)dto.ApplicationId : null;
            dao.Sv5_id = dto.SampleValve5Id;
            dao.Sv6_app = dto.SampleValve6Id.HasValue ? (int?)dto.ApplicationId : null;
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
            // The status enum is turned into its stored number here, and the private helper's
            // table must match StreamStatusMapToDto's.
            dao.Stream_status = StreamStatusMapToDao(dto.StreamStatus);
            dao.Stream_status_msg = dto.StreamStatusMessage;
            dao.Eoc_readme = dto.EocReadme;
            dao.Readme_sec = dto.ReadmeSeconds;
            dao.Runevent = dto.RunEvent;
            dao.Setalarm = dto.SetAlarm;
        }

        /// <summary>
        /// ApplicationId and Id go into the composite key only when nonzero. For example, criteria
        /// with ApplicationId 2 and Id 0 produce a key with only Application_id set.
        /// </summary>
        protected override DaoGcStreamPrimaryKey mapCriteriaToDaoKey(DtoGcStreamCriteria criteria)
        {
            DaoGcStreamPrimaryKey key = new DaoGcStreamPrimaryKey();
            if (criteria.ApplicationId != 0)
                key.Application_id = criteria.ApplicationId;
            if (criteria.Id != 0)
                key.Stream_id = criteria.Id;
            return key;
        }

        /// <summary>
        /// Encodes StreamStatus as 0 for no faults or warnings, 1 for warnings, 2 for faults and 3
        /// for both. NULL, and unlisted members such as Unknown, stay null.
        /// </summary>
        private static int? StreamStatusMapToDao(StreamStatus value)
        {
            int? naturalValue = default(int?);
            {
                switch (value)
                {
                    case StreamStatus.NULL: naturalValue = null; break;
                    case StreamStatus.NoFaultsOrWarnings: naturalValue = 0; break;
                    case StreamStatus.Warnings: naturalValue = 1; break;
                    case StreamStatus.Faults: naturalValue = 2; break;
                    case StreamStatus.FaultsAndWarnings: naturalValue = 3; break;
                }
            }
            return naturalValue;
        }

        /// <summary>
        /// A null column becomes StreamStatus.NULL, and any number outside 0 to 3 becomes Unknown.
        /// For example, a stored 5 reads as Unknown and, if saved unchanged, is written back as
        /// null, which later reads as NULL.
        /// </summary>
        private static StreamStatus StreamStatusMapToDto(int? value)
        {
            StreamStatus naturalValue = StreamStatus.Unknown;
            if (value.HasValue)
            {
                switch ((int)value)
                {
                    case 0: naturalValue = StreamStatus.NoFaultsOrWarnings; break;
                    case 1: naturalValue = StreamStatus.Warnings; break;
                    case 2: naturalValue = StreamStatus.Faults; break;
                    case 3: naturalValue = StreamStatus.FaultsAndWarnings; break;
                }
            }
            else
                naturalValue = StreamStatus.NULL;
            return naturalValue;
        }
    }
}
