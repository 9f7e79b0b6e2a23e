/*
 * Reads the state of external results from the same row type the external result accessor uses.
 * The status code is converted through InterfaceEnumsConverters. The write mapping copies nothing.
 * The key is always built empty, whatever the criteria hold.
 */
using System;
using System.Data.Linq;

using Siemens.MelveTra.GC.BusinessLogic;
using Siemens.MelveTra.GC.CommonUtilities;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;


namespace Siemens.MelveTra.GC.DataAccess.Maxum{
	internal class DtoGcExternalResultStateAccessor : DtoGcGenericActiveAccessorBase<IDtoGcExternalResultState, DtoGcExternalResultState, DtoGcExternalResultStateCriteria, DaoGcExtresult, DaoGcExtresultAccessor, DaoGcExtresultPrimaryKey>, IDtoGcExternalResultStateAccessor {

	

		protected override void MapDaoToDto(DaoGcExtresult dao, DtoGcExternalResultState dto) {
			dto.AnalyzerId = dao.Anlz_id;
			dto.RemoteApplication = dao.Remapp;
			dto.RemoteStream = dao.Remstr;
			dto.Id = dao.Resnum;
			dto.Name = dao.Result_name;
			dto.Status = InterfaceEnumsConverters.ConvertNullableIntToResultStatusType(dao.Status);
			// Timestamp is never taken from the row; it is always null.
			dto.Timestamp = null;
			dto.SavedValue = dao.Saved_value;
		}
	
		/// <summary>
		/// Empty body: no DTO value reaches the row through this mapping.
		/// </summary>
		protected override void MapDtoToDao(IDtoGcExternalResultState dto, DaoGcExtresult dao) {
		}
		    	

		/// <summary>
		/// Returns a new key with no field set; every criteria field is ignored.
		/// </summary>
		protected override DaoGcExtresultPrimaryKey mapCriteriaToDaoKey(DtoGcExternalResultStateCriteria criteria) {
			DaoGcExtresultPrimaryKey result = new DaoGcExtresultPrimaryKey();
		
			return result;
		}
	}
}
