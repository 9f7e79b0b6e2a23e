/*
 * Pairs the result configuration DTO with the generated result DAO by overriding both mapping
 * directions and criteria-to-key conversion of the generic accessor base. Most properties copy
 * straight across. The result type goes through InterfaceEnumsConverters. The limit, Ao and Do
 * references are each written together with the owning application id. Key building treats
 * zero-valued criteria fields as not set.
 */
using System.Data.Common;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcResultConfigAccessor : DtoGcGenericAccessorBase<IDtoGcResultConfig,
        DtoGcResultConfig,
        DtoGcResultConfigCriteria,
        DaoGcResult, DaoGcResultAccessor, DaoGcResultPrimaryKey>, IDtoGcResultConfigAccessor
    {
        /// <summary>
        /// Reads only the reference columns Limitref, Aoref and Doref; their companion application
        /// columns are not copied into the DTO.
        /// </summary>
        protected override void MapDaoToDto(DaoGcResult dao, DtoGcResultConfig dto)
        {
            dto.ApplicationId = dao.Application_id;
            dto.StreamId = dao.Stream_id;
            dto.Id = dao.Result_index;
            dto.PeakId = dao.Peakid;
            // Result_type is a nullable int in the DAO and is converted to the DTO's enum here;
            // MapDtoToDao applies the reverse conversion.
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
            // Each set reference is stored with the DTO's application id beside it: LimitReference
            // 7 with ApplicationId 3 gives Limitref 7 and Limitapp 3, while a null reference
            // clears both columns.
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
            // Same pairing rule for the Ao reference and Aoapp.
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
            // Same pairing rule for the Do reference and Doapp.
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
        /// Builds a partial key from whichever criteria fields are non-zero.
        /// </summary>
        protected override DaoGcResultPrimaryKey mapCriteriaToDaoKey(DtoGcResultConfigCriteria criteria)
        {
            DaoGcResultPrimaryKey key = new DaoGcResultPrimaryKey();
            // A field equal to 0 leaves its key part unset; for example, ApplicationId 2, StreamId
            // 0 and Id 5 fill only Application_id 2 and Result_index 5.
            if (criteria.ApplicationId != default(int))
            {
                key.Application_id = criteria.ApplicationId;
            }
            if (criteria.StreamId != default(int))
            {
                key.Stream_id = criteria.StreamId;
            }
            if (criteria.Id != default(int))
            {
                key.Result_index = criteria.Id;
            }
            return key;
        }
    }
}
