/*
 * Maps EZChrom chromatogram peak result rows to peak DTOs through the generic active accessor
 * base, in both directions. Reading copies every result column: times, areas, heights and
 * concentration. Writing copies only the five identifying columns, so a DTO mapped to a row
 * carries its key but none of its measured values. Criteria become a primary key in which each
 * nonzero criterion is set and a zero criterion applies no filter.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcEzchromResultChromPeakAccessor : DtoGcGenericActiveAccessorBase<IDtoGcEzchromResultChromPeak, DtoGcEzchromResultChromPeak, DtoGcEzchromResultChromPeakCriteria, DaoGcEzchromResultChrompeak, DaoGcEzchromResultChrompeakAccessor, DaoGcEzchromResultChrompeakPrimaryKey>, IDtoGcEzchromResultChromPeakAccessor
    {
        protected override void MapDaoToDto(DaoGcEzchromResultChrompeak dao, DtoGcEzchromResultChromPeak dto)
        {
            dto.ApplicationId = dao.Application_id;
            dto.StreamId = dao.Stream_id;
            dto.MethodId = dao.Method_id;
            dto.ChannelId = dao.Channel;
            dto.PeakIndex = dao.Peak_index;
            dto.CycleRuntime = dao.Cycle_runtime;
            dto.PeakName = dao.Peak_name;
            dto.Concentration = dao.Concentration;
            dto.AreaPercent = dao.Area_percent;
            dto.HeightPercent = dao.Height_percent;
            dto.FrontTime = dao.Front_time;
            dto.BackTime = dao.Back_time;
            dto.RetentionTime = dao.Retention_time;
            dto.RawArea = dao.Raw_area;
            dto.CorrectedArea = dao.Corrected_area;
            dto.PeakHeight = dao.Peak_height;
        }

        /// <summary>
        /// Only application, stream, method, channel and peak index are written. Concentration,
        /// areas, heights and times stay as they were on the row object.
        /// </summary>
        protected override void MapDtoToDao(IDtoGcEzchromResultChromPeak dto, DaoGcEzchromResultChrompeak dao)
        {
            dao.Application_id = dto.ApplicationId;
            dao.Stream_id = dto.StreamId;
            dao.Method_id = dto.MethodId;
            dao.Channel = dto.ChannelId;
            dao.Peak_index = dto.PeakIndex;
        }

        /// <summary>
        /// Each criterion is copied only when it is nonzero. For example, ApplicationId 3, StreamId
        /// 0 and MethodId 2 give a key with Application_id 3 and Method_id 2, while stream, channel
        /// and peak index keep the key's defaults. A criterion value of 0 therefore cannot be told
        /// apart from no criterion.
        /// </summary>
        protected override DaoGcEzchromResultChrompeakPrimaryKey mapCriteriaToDaoKey(DtoGcEzchromResultChromPeakCriteria criteria)
        {
            DaoGcEzchromResultChrompeakPrimaryKey key = new DaoGcEzchromResultChrompeakPrimaryKey();

            if (criteria.ApplicationId != 0)
                key.Application_id = criteria.ApplicationId;

            if (criteria.StreamId != 0)
                key.Stream_id = criteria.StreamId;

            if (criteria.MethodId != 0)
                key.Method_id = criteria.MethodId;

            if (criteria.ChannelId != 0)
                key.Channel = criteria.ChannelId;

            if (criteria.PeakIndex != 0)
                key.Peak_index = criteria.PeakIndex;

            return key;
        }
    }
}
