/*
 * Maps result configuration rows (DaoGcResult) between the DAO and the result-config DTO for the
 * generic accessor base. Reads copy the columns one to one. Writes also fill the application
 * column that goes with each limit, AO and DO reference from the DTO's ApplicationId, and clear
 * both columns of a pair when its reference is null. When building keys, criteria values of zero
 * are omitted.
 */
using System;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcResultConfigAccessor : DtoGcGenericAccessorBase<IDtoGcResultConfig, DtoGcResultConfig,
        DtoGcResultConfigCriteria, DaoGcResult,
        DaoGcResultAccessor, DaoGcResultPrimaryKey>,
        IDtoGcResultConfigAccessor
    {
        /// <summary>
        /// Limitapp, Aoapp and Doapp are not read back, because on write they are always rebuilt
        /// from ApplicationId.
        /// </summary>
        protected override void MapDaoToDto(DaoGcResult dao, DtoGcResultConfig dto)
        {
            dto.ApplicationId = dao.Application_id;
            dto.StreamId = dao.Stream_id;
            dto.Id = dao.Result_index;
            dto.PeakId = dao.Peakid;
            // Result type is a nullable int in the row, converted to the interface enum on read
            // and back on write.
            dto.ResultType = InterfaceEnumsConverters.ConvertNullableIntToResultType(dao.Result_type);
            dto.MethodId = dao.Method_id;
            dto.Channel = dao.Channel;
            dto.ProgramId = dao.Program_id;
            dto.Name = dao.Result_name;
            dto.ValueUnits = dao.Value_units;
            dto.CycleRuntime = dao.Cycle_runtime;
            dto.BufferedValue = dao.Buffered_value;
            dto.SavedTime = dao.Saved_time;
            dto.SavedValue = dao.Saved_value;
            dto.LimitReference = dao.Limitref;
            dto.AoReference = dao.Aoref;
            dto.LogValue = dao.Logval;
            dto.TransmitValue = dao.Trtval;
            dto.HostEngineeringUnitHigh = dao.Host_euhi;
            dto.DecimalPlaces = dao.Decimal_places;
            dto.DoReference = dao.Doref;
            dto.CompareValue = dao.Compare_value;
            dto.CompareMargin = dao.Compare_margin;
            dto.CompareMaxDrift = dao.Compare_max_drift;
            dto.CompareRefCompName = dao.Compare_ref_comp_name;
            dto.ProgramValue = dao.Pgmval;
        }
        protected override void MapDtoToDao(IDtoGcResultConfig dto, DaoGcResult dao)
        {
            dao.Application_id = dto.ApplicationId;
            dao.Stream_id = dto.StreamId;
            dao.Result_index = dto.Id;
            dao.Peakid = dto.PeakId;
            dao.Result_type = InterfaceEnumsConverters.ConvertResultTypeToNullableInt(dto.ResultType);
            dao.Method_id = dto.MethodId;
            dao.Channel = dto.Channel;
            dao.Program_id = dto.ProgramId;
            dao.Result_name = dto.Name;
            dao.Value_units = dto.ValueUnits;
            dao.Cycle_runtime = dto.CycleRuntime;
            dao.Buffered_value = dto.BufferedValue;
            dao.Saved_time = dto.SavedTime;
            dao.Saved_value = dto.SavedValue;
            // Each reference is written as a pair. For example, ApplicationId 4 with
            // LimitReference 7 gives Limitapp 4 and Limitref 7, while a null reference sets both
            // columns to null.
            if (dto.LimitReference != null)
            {
                dao.Limitapp = dto.ApplicationId;
                dao.Limitref = dto.LimitReference;
            }
            else
            {
                dao.Limitapp = null;
                dao.Limitref = null;
            }
            // Same pairing as the limit reference: the AO application column follows ApplicationId
            // only while an AO reference exists.
            if (dto.AoReference != null)
            {
                dao.Aoapp = dto.ApplicationId;
                dao.Aoref = dto.AoReference; 
            }
            else
            {
                dao.Aoapp = null;
                dao.Aoref = null;
            }
            dao.Logval = dto.LogValue;
            dao.Trtval = dto.TransmitValue;
            dao.Host_euhi = dto.HostEngineeringUnitHigh;
            dao.Decimal_places = dto.DecimalPlaces;
            // Same pairing for the DO reference and its application column.
            if (dto.DoReference != null)
            {
                dao.Doapp = dto.ApplicationId;
                dao.Doref = dto.DoReference;
            }
            else
            {
                dao.Doapp = null;
                dao.Doref = null;
            }
            dao.Compare_value = dto.CompareValue;
            dao.Compare_margin = dto.CompareMargin;
            dao.Compare_max_drift = dto.CompareMaxDrift;
            dao.Compare_ref_comp_name = dto.CompareRefCompName;
            dao.Pgmval = dto.ProgramValue;
        }
        /// <summary>
        /// A criteria value of 0 counts as unset and stays off the key. For example, ApplicationId
        /// 1, StreamId 0 and Id 5 give a key with Application_id 1 and Result_index 5, while
        /// Stream_id is left as constructed.
        /// </summary>
        protected override DaoGcResultPrimaryKey mapCriteriaToDaoKey(DtoGcResultConfigCriteria criteria)
        {
            DaoGcResultPrimaryKey daoKey = new DaoGcResultPrimaryKey();

            if (criteria.ApplicationId != 0)
                daoKey.Application_id = criteria.ApplicationId;

            if (criteria.StreamId != 0)
                daoKey.Stream_id = criteria.StreamId;

            if (criteria.Id != 0)
                daoKey.Result_index = criteria.Id;

            return daoKey;
        }
    }
}
