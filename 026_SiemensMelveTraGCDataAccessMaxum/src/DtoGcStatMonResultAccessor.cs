/*
 * Maps the full DaoGcStatmon row to and from IDtoGcStatMonResult for the generic accessor base:
 * configuration, stream reference, current reading, binary value history and running statistics.
 * It shares the row type and primary key with the config and state accessors, but covers the
 * widest set of columns of the three. The status option, source attribute and scan option columns
 * are converted through InterfaceEnumsConverters. All other columns are copied across unchanged.
 */
using System;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcStatMonResultAccessor : DtoGcGenericAccessorBase<IDtoGcStatMonResult, DtoGcStatMonResult, DtoGcStatMonResultCriteria,
        /* required generate parameters: */
        DaoGcStatmon, DaoGcStatmonAccessor, DaoGcStatmonPrimaryKey>, IDtoGcStatMonResultAccessor
    {
        #region implementation of abstract methods

        /// <summary>
        /// Copies column by column with no checks; the Binvalues, Bintimes and Binstatus columns
        /// are assigned directly to the DTO without any conversion.
        /// </summary>
        protected override void MapDaoToDto(DaoGcStatmon dao, DtoGcStatMonResult dto)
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
        /// Mirror of MapDaoToDto: every column this accessor reads is also assigned here, including
        /// Counter, Num_values, Mean and Stdev, so whatever the DTO holds for them replaces the
        /// values on dao.
        /// </summary>
        protected override void MapDtoToDao(IDtoGcStatMonResult dto, DaoGcStatmon dao)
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

        protected override DaoGcStatmonPrimaryKey mapCriteriaToDaoKey(DtoGcStatMonResultCriteria criteria)
        {
            // Same rule as the other DaoGcStatmon accessors: an Id of 0 leaves Id unassigned on
            // the key.
            DaoGcStatmonPrimaryKey key = new DaoGcStatmonPrimaryKey();
            if (criteria.Id != 0)
                key.Id = criteria.Id;
            return key;
        }

        #endregion
    }
}
