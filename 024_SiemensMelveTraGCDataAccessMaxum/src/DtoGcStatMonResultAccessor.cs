/*
 * Converts between the stored statistical-monitor row DaoGcStatmon and the result DTO by supplying
 * the mapping hooks that DtoGcGenericAccessorBase is parameterised over. MapDaoToDto fills a
 * DtoGcStatMonResult from a row, and MapDtoToDao fills a row from any IDtoGcStatMonResult. Both
 * copy the same set of columns, so a row that is read and then written back keeps its values in
 * those columns. mapCriteriaToDaoKey turns search criteria into a DaoGcStatmonPrimaryKey that
 * holds only the Id.
 */
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcStatMonResultAccessor :
       DtoGcGenericAccessorBase<
       IDtoGcStatMonResult,
       DtoGcStatMonResult,
       DtoGcStatMonResultCriteria,
       DaoGcStatmon, DaoGcStatmonAccessor, DaoGcStatmonPrimaryKey>,
       IDtoGcStatMonResultAccessor
    {
        /// <summary>
        /// Plain columns are copied one to one. The three enum-like columns (status option, source
        /// attribute and scan option) go through InterfaceEnumsConverters, so that helper, not this
        /// method, decides how their stored values translate.
        /// </summary>
        protected override void MapDaoToDto(
            DaoGcStatmon dao,
            DtoGcStatMonResult dto)
        {
            dto.Id = dao.Id;
            dto.Name = dao.Name;
            dto.StatusOption = InterfaceEnumsConverters.StatusOptionTypeMapToDto(dao.Status_option);
            dto.StreamApplication = dao.Streamapp;
            dto.StreamReference = dao.Streamref;
            dto.SourceKey = dao.Sourcekey;
            dto.SourceAttribute = InterfaceEnumsConverters.SourceAttributeTypeMapToDto(dao.Sourceattribute);
            dto.CurrentValue = dao.Current_value;
            dto.CurrentTime = dao.Current_time;
            dto.CurrentStatus = dao.Current_status;
            dto.ScanOption = InterfaceEnumsConverters.ScanOptionTypeMapToDto(dao.Scan_option);
            dto.Action = dao.Action;
            dto.MaxValues = dao.Max_values;
            dto.BinaryValues = dao.Binvalues;
            dto.BinaryTimes = dao.Bintimes;
            dto.BinaryStatus = dao.Binstatus;
            dto.Counter = dao.Counter;
            dto.NumValues = dao.Num_values;
            dto.MeanValue = dao.Mean;
            dto.StandardDeviation = dao.Stdev;
            dto.RangeHi = dao.Rangehi;
            dto.RangeLo = dao.Rangelo;
            dto.Report = dao.Report;

			dto.ParamOffset = dao.Paramoffset; 
        }

        /// <summary>
        /// This is the mirror of MapDaoToDto: every field read there is written here, and each enum
        /// goes back through the matching MapToDao converter. A column added to only one of the two
        /// methods will not survive a read-then-write round trip.
        /// </summary>
        protected override void MapDtoToDao(
            IDtoGcStatMonResult dto,
            DaoGcStatmon dao)
        {
            dao.Id = dto.Id;
            dao.Name = dto.Name;
            dao.Status_option = InterfaceEnumsConverters.StatusOptionTypeMapToDao(dto.StatusOption);
            dao.Streamapp = dto.StreamApplication;
            dao.Streamref = dto.StreamReference;
            dao.Sourcekey = dto.SourceKey;
            dao.Sourceattribute = InterfaceEnumsConverters.SourceAttributeTypeMapToDao(dto.SourceAttribute);
            dao.Current_value = dto.CurrentValue;
            dao.Current_time = dto.CurrentTime;
            dao.Current_status = dto.CurrentStatus;
            dao.Scan_option = InterfaceEnumsConverters.ScanOptionTypeMapToDao(dto.ScanOption);
            dao.Action = dto.Action;
            dao.Max_values = dto.MaxValues;
            dao.Binvalues = dto.BinaryValues;
            dao.Bintimes = dto.BinaryTimes;
            dao.Binstatus = dto.BinaryStatus;
            dao.Counter = dto.Counter;
            dao.Num_values = dto.NumValues;
            dao.Mean = dto.MeanValue;
            dao.Stdev = dto.StandardDeviation;
            dao.Rangehi = dto.RangeHi;
            dao.Rangelo = dto.RangeLo;
            dao.Report = dto.Report;

			dao.Paramoffset = dto.ParamOffset;
        }

        /// <summary>
        /// Only a nonzero criteria Id is copied, so an Id of 0 is treated as not given and key.Id
        /// keeps whatever value the new key starts with.
        /// </summary>
        protected override DaoGcStatmonPrimaryKey mapCriteriaToDaoKey(DtoGcStatMonResultCriteria criteria)
        {
            DaoGcStatmonPrimaryKey key = new DaoGcStatmonPrimaryKey();
            if (criteria.Id != 0)
                key.Id = criteria.Id;
            return key;
        }
    }
}
