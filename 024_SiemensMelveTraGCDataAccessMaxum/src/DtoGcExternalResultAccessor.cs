/*
 * Converts external result rows to DTOs and back, and builds a primary key from criteria. The
 * result type is converted through InterfaceEnumsConverters in both directions. The other columns
 * are copied one to one. In the key, a criteria value of 0 means the value was not given, and that
 * key field is left unset.
 */
using System;
using System.Data.Linq;

using Siemens.MelveTra.GC.BusinessLogic;
using Siemens.MelveTra.GC.CommonUtilities;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;


namespace Siemens.MelveTra.GC.DataAccess.Maxum{
	internal class DtoGcExternalResultAccessor : DtoGcGenericAccessorBase<IDtoGcExternalResult, DtoGcExternalResult, DtoGcExternalResultCriteria, DaoGcExtresult, DaoGcExtresultAccessor, DaoGcExtresultPrimaryKey>, IDtoGcExternalResultAccessor  {

	

		protected override void MapDaoToDto(DaoGcExtresult dao, DtoGcExternalResult dto) {
			// ApplicationId, StreamId and ResultId are never filled from the row; they are always
			// null. The row's result number goes to Id instead.
			dto.ApplicationId =null;
			dto.StreamId = null;
			dto.ResultId = null;
			dto.AnalyzerId = dao.Anlz_id;
			dto.RemoteApplication = dao.Remapp;
			dto.RemoteStream = dao.Remstr;
			dto.Id = dao.Resnum;
			dto.Name = dao.Result_name;
			dto.Type = InterfaceEnumsConverters.ConvertNullableIntToResultType(dao.Result_type);
			dto.LimitApplication = dao.Limitapp;
			dto.LimitReference = dao.Limitref;
			dto.AdhReference = dao.Adhref;
			dto.ScanRate = dao.Scanrate;
			dto.LinkedApplication = dao.Linkapp;
			dto.LinkedStream = dao.Linkstrm;
			dto.LinkedReference = dao.Linkref;
			dto.ResultApplication = dao.Resapp;
			dto.ResultStream = dao.Resstrm;
			dto.ResultReference = dao.Resref;			
		}
	
		/// <summary>
		/// This is the reverse of MapDaoToDto, field for field. The three always-null DTO ids are
		/// not written to the row.
		/// </summary>
		protected override void MapDtoToDao(IDtoGcExternalResult dto, DaoGcExtresult dao) {
			dao.Anlz_id = dto.AnalyzerId;
			dao.Remapp = dto.RemoteApplication;
			dao.Remstr = dto.RemoteStream;
			dao.Resnum = dto.Id;
			dao.Result_name = dto.Name;
			dao.Result_type = InterfaceEnumsConverters.ConvertResultTypeToNullableInt(dto.Type);
			dao.Limitapp = dto.LimitApplication;
			dao.Limitref = dto.LimitReference;
			dao.Adhref = dto.AdhReference;
			dao.Scanrate = dto.ScanRate;
			dao.Linkapp = dto.LinkedApplication;
			dao.Linkstrm = dto.LinkedStream;
			dao.Linkref = dto.LinkedReference;
			dao.Resapp = dto.ResultApplication;
			dao.Resstrm = dto.ResultStream;
			dao.Resref = dto.ResultReference;
			
		}

		    	

		/// <summary>
		/// Each criteria field that is nonzero sets the matching key field. For example, AnalyzerId
		/// 5 with the rest 0 sets only Anlz_id. What an unset field means for the lookup is decided
		/// by DaoGcExtresultAccessor.
		/// </summary>
		protected override DaoGcExtresultPrimaryKey mapCriteriaToDaoKey(DtoGcExternalResultCriteria criteria) {
			DaoGcExtresultPrimaryKey result = new DaoGcExtresultPrimaryKey();
		
			if (criteria.AnalyzerId != 0) {
				result.Anlz_id  = criteria.AnalyzerId;
			}
			if (criteria.RemoteApplication != 0) {
				result.Remapp = criteria.RemoteApplication;
			}
			if (criteria.RemoteStream != 0) {
				result.Remstr = criteria.RemoteStream;
			}
			if (criteria.Id != 0) {
				result.Resnum = criteria.Id;
			}
			
			return result;
		}

		      
		
	}
}
