/*
 * Turns application rows into application-state DTOs for reading. The three overrides are the
 * hooks the active accessor base needs: row-to-DTO mapping, DTO-to-row mapping and
 * criteria-to-key. The DTO-to-row hook throws, so any write through this accessor fails. Integer
 * codes in the row become run mode, calibration and validation enums through three private
 * helpers, and a null or unknown code falls back to a default value.
 */
using System;
using System.Data.Linq;


using Siemens.MelveTra.GC.BusinessLogic;
using Siemens.MelveTra.GC.CommonUtilities;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum{
	internal class DtoGcApplicationStateAccessor : DtoGcGenericActiveAccessorBase<IDtoGcApplicationState, DtoGcApplicationState, DtoGcApplicationStateCriteria, DaoGcApplication, DaoGcApplicationAccessor, DaoGcApplicationPrimaryKey>, IDtoGcApplicationStateAccessor  {
	



	
		protected override void MapDtoToDao(IDtoGcApplicationState dto, DaoGcApplication dao) {
			// The DTO cannot be written back through this accessor: any path that reaches this
			// mapping ends in NotSupportedException.
			throw new NotSupportedException();

		}
	
		protected override void MapDaoToDto(DaoGcApplication dao, DtoGcApplicationState dto) {

			dto.Id = dao.Application_id;
			dto.Mode = MapInternalIntegerToGcRunMode(dao.Mode);
			dto.SneMode = MapInternalIntegerToGcRunMode(dao.Sne_mode);


			// A null cycle length or cycle position stays null in the DTO. No zero default is used
			// here, unlike the warning, error and status codes below.
			if (dao.Total_cycle != null) {
				dto.CycleLength = dao.Total_cycle;
			}
			else {
				dto.CycleLength = null;
			}
						

			if (dao.Clock_time != null) {
				dto.CyclePos = dao.Clock_time;
			} else {
				dto.CyclePos = null;
			}
				
			dto.CurrentSequenceId = dao.Curr_seq;
			dto.CurrentSequenceEntryId = dao.Curr_seq_pos;
			// Null warning, error and status codes become 0, so the DTO never holds null for them.
			// For example, a row with Curr_error null gives CurrentError 0.
			dto.CurrentWarning = dao.Curr_warning ?? 0;
			dto.CurrentError = dao.Curr_error ?? 0;
			dto.CurrentStatus = dao.App_status ?? 0;
			dto.CurrentStatusMsg = dao.App_status_msg;
			dto.NextSequenceId = dao.Next_seq;
			dto.NextSequenceEntryId = dao.Next_seq_pos;
			// Null Enable and Inservice flags read as false.
			dto.Enabled = dao.Enable ?? false;		
			dto.InService = dao.Inservice ?? false;
			dto.CalibrationState = MapInternalIntegerToCalibrationStatus(dao.Cal_status);
			dto.ValidationState = MapInternalIntegerToValidationStatus(dao.Val_status);

		}

		/// <summary>
		/// Maps 1 to successful and 2 to failed. Null and every other code, such as 0 or 3, give
		/// Unknown.
		/// </summary>
		ValidationStatus MapInternalIntegerToValidationStatus(int? val_status) {
			if (val_status == null) {
				return ValidationStatus.Unknown;
			}

			if (val_status == 1) {
				return ValidationStatus.ValidationSuccessful;
			}

			if (val_status  == 2) {
				return ValidationStatus.ValidationFailed;
			}

			return ValidationStatus.Unknown;
		}

		/// <summary>
		/// Same scheme as the validation mapping: 1 means success, 2 means failure, and null or any
		/// other code gives Unknown.
		/// </summary>
		CalibrationStatus MapInternalIntegerToCalibrationStatus(int? cal_status) {
			if (cal_status == null) {
				return CalibrationStatus.Unknown;
			}

			if (cal_status == 1) {
				return CalibrationStatus.CalibrationSuccessful;
			}

			if (cal_status == 2) {
				return CalibrationStatus.CalibrationFailed;
			}

			return CalibrationStatus.Unknown;
		}




		/// <summary>
		/// Codes 0 to 12 each select one run mode. Null is treated as 0 and gives Hold. A code
		/// outside the switch, such as 13, keeps the initial Hold, so Hold cannot be told apart
		/// from an unrecognised code.
		/// </summary>
		GcRunMode MapInternalIntegerToGcRunMode(int? val) {

			var mode =GcRunMode.Hold;

			switch (val ?? 0) {
				case 0:
					mode = GcRunMode.Hold;
					break;
				case 1:
					mode = GcRunMode.Running;
					break;
				case 2:
					mode = GcRunMode.Purging;
					break;
				case 3:
					mode = GcRunMode.Waiting;
					break;
				case 4:
					mode = GcRunMode.Run;
					break;
				case 5:
					mode = GcRunMode.Halt;
					break;
				case 6:
					mode = GcRunMode.Reprocessing;
					break;
				case 7:
					mode = GcRunMode.Finished;
					break;
				case 8:
					mode = GcRunMode.ReprocessAndHold;
					break;
				case 9:
					mode = GcRunMode.Loading;
					break;
				case 10:
					mode = GcRunMode.Calibrating;
					break;
				case 11:
					mode = GcRunMode.Error;
					break;
				case 12:
					mode = GcRunMode.PgmWait;
					break;
			}






			return mode;
	    }


		

		
		
				    	

		/// <summary>
		/// Only the application id from the criteria goes into the key.
		/// </summary>
		protected override DaoGcApplicationPrimaryKey mapCriteriaToDaoKey(DtoGcApplicationStateCriteria criteria) {
			
			return new DaoGcApplicationPrimaryKey() {
				Application_id = criteria.Id
			};
		}
	}
}
