/*
 * Maps external-result rows (DaoGcExtresult) to and from the external-result DTO for the generic
 * accessor base, which drives the data access and calls these three overrides. A row is identified
 * by analyzer id, remote application, remote stream and result number, and the criteria mapping
 * builds the key from those same four values.
 */
using System;

using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
	internal class DtoGcExternalResultAccessor : DtoGcGenericAccessorBase<IDtoGcExternalResult, DtoGcExternalResult, 
		DtoGcExternalResultCriteria, DaoGcExtresult,
		DaoGcExtresultAccessor, DaoGcExtresultPrimaryKey>,
		IDtoGcExternalResultAccessor
	{	
		protected override void MapDaoToDto(DaoGcExtresult dao, DtoGcExternalResult dto)
		{
			// These three ids are always set to null on read, and the write mapping below never
			// reads them back.
			dto.ApplicationId = null;
            dto.StreamId = null;
            dto.ResultId = null;
			dto.AnalyzerId = dao.Anlz_id;		
			dto.RemoteApplication = dao.Remapp;		
			dto.RemoteStream = dao.Remstr;			
			dto.Id = dao.Resnum;
			dto.Name = dao.Result_name;
            // Result type is stored as a nullable int and converted to the interface enum in both
            // directions.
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

        protected override void MapDtoToDao(IDtoGcExternalResult dto, DaoGcExtresult dao)
		{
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
		/// A criteria value of 0 means "not given", so it is left out of the key. For example,
		/// AnalyzerId 2 with everything else 0 yields a key with only Anlz_id set.
		/// </summary>
		protected override DaoGcExtresultPrimaryKey mapCriteriaToDaoKey(DtoGcExternalResultCriteria criteria)
		{
			DaoGcExtresultPrimaryKey daoKey = new DaoGcExtresultPrimaryKey();

			if(criteria.AnalyzerId != 0)
				daoKey.Anlz_id = criteria.AnalyzerId;

			if(criteria.RemoteApplication != 0)
				daoKey.Remapp = criteria.RemoteApplication;

			if(criteria.RemoteStream != 0)
				daoKey.Remstr = criteria.RemoteStream;

			if(criteria.Id != 0)
				daoKey.Resnum = criteria.Id;
		
			return daoKey;
		}
	}
}
