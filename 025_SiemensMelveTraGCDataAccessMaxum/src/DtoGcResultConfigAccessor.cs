using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Class that implements concrete, db-specific CRUD operations.
    /// </summary>
    internal class DtoGcResultConfigAccessor : DtoGcGenericAccessorBase<IDtoGcResultConfig, DtoGcResultConfig, DtoGcResultConfigCriteria, DaoGcResult, DaoGcResultAccessor, DaoGcResultPrimaryKey>, IDtoGcResultConfigAccessor
    {
        /// <summary>
        /// Copies one result row into the business object; nullable columns pass through unchanged,
        /// so a null in the row stays null in the object.
        /// </summary>
        protected override void MapDaoToDto(DaoGcResult dao, DtoGcResultConfig dto)
        {
            dto.ApplicationId = dao.Application_id;
            dto.StreamId = dao.Stream_id;
            dto.Id = dao.Result_index;

            //Convert the value stored in the DB to Dto value.
            dto.PeakId = dao.Peakid;
            // A null or unrecognised result type column is turned into the enum by the shared
            // converter rather than cast directly.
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
            dto.LogValue = dao.Logval; //Nullable, so could be a null value.
            dto.TransmitValue = dao.Trtval;//Nullable, so could be a null value.
            dto.HostEngineeringUnitHigh = dao.Host_euhi;
            dto.DecimalPlaces = dao.Decimal_places;
            dto.DoReference = dao.Doref; //Nullable, so could be a null value.
            dto.CompareValue = dao.Compare_value; //Nullable, so could be a null value.
            dto.CompareMargin = dao.Compare_margin;//Nullable, so could be a null value.
            dto.CompareMaxDrift = dao.Compare_max_drift;//Nullable, so could be a null value.
            dto.CompareRefCompName = dao.Compare_ref_comp_name;//Nullable, so could be a null value.            
            dto.ProgramValue = dao.Pgmval;//Nullable, so could be a null value.           
        }

        /// <summary>
        /// Writes the business object back to a result row; the key fields are copied first so the
        /// row identifies the same application, stream and result index.
        /// </summary>
        protected override void MapDtoToDao(IDtoGcResultConfig dto, DaoGcResult dao)
        {
            dao.Application_id = dto.ApplicationId;
            dao.Stream_id = dto.StreamId;
            dao.Result_index = dto.Id;

            //Convert the value saved in Dto before writing it to DB
            dao.Peakid = dto.PeakId;
            // The enum goes through the reverse converter so the stored integer matches what the
            // reading side expects.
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

            //The following elements are of type 2 tuple (such as Limitap/Limitref, Aoapp/Aoref, Doapp/Doref), one is 
            //pointer to App_Id and the other id reference
            //If a reference exists, then copy both the Pointer and the reference fields
            if (dto.LimitReference != null)
            {
                // The application half of each reference pair always takes the result's own
                // application, so a reference can only point inside the same application.
                dao.Limitapp = dto.ApplicationId;
                dao.Limitref = dto.LimitReference;
            }
            else
            {
                // Both halves are cleared together; leaving an application id with no reference
                // would store a half-filled pair.
                dao.Limitapp = null;
                dao.Limitref = null;
            }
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

            dao.Logval = dto.LogValue;   //Nullable, so could be a null value.        
            dao.Trtval = dto.TransmitValue;//Nullable, so could be a null value.      
            dao.Host_euhi = dto.HostEngineeringUnitHigh;
            dao.Decimal_places = dto.DecimalPlaces;

            // If a reference exists, then copy both the Pointer and the reference fields
            if (dto.DoReference != null)
            {
                // Same pairing rule as the limit and analog output references: set both columns or
                // neither.
                dao.Doapp = dto.ApplicationId;
                dao.Doref = dto.DoReference;
            }
            else
            {
                dao.Doapp = null;
                dao.Doref = null;
            }

            dao.Compare_value = dto.CompareValue;//Nullable, so could be a null value.
            dao.Compare_margin = dto.CompareMargin;//Nullable, so could be a null value.            
            dao.Compare_max_drift = dto.CompareMaxDrift;//Nullable, so could be a null value.                       
            dao.Compare_ref_comp_name = dto.CompareRefCompName;//Nullable, so could be a null value.             
            dao.Pgmval = dto.ProgramValue;//Nullable, so could be a null value.   
            
        }

        /// <summary>
        /// Builds a lookup key from the criteria; a zero field is left unset, so zero acts as "any
        /// value" rather than matching index 0.
        /// </summary>
        protected override DaoGcResultPrimaryKey mapCriteriaToDaoKey(DtoGcResultConfigCriteria criteria)
        {
            DaoGcResultPrimaryKey key = new DaoGcResultPrimaryKey();

            if (criteria.ApplicationId != 0) key.Application_id = criteria.ApplicationId;
            if (criteria.StreamId != 0) key.Stream_id = criteria.StreamId;
            if (criteria.Id != 0) key.Result_index = criteria.Id;
            
            return key;
        }
    }
}
