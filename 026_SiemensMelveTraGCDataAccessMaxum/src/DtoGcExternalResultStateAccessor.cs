/*
 * Reads the live state of external results (status, timestamp and saved value) from the same
 * extresult rows through the active-accessor base, alongside the identifying analyzer, remote
 * application, remote stream and result number.
 */
using System;

using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
	internal class DtoGcExternalResultStateAccessor : DtoGcGenericActiveAccessorBase<IDtoGcExternalResultState, DtoGcExternalResultState,
		DtoGcExternalResultStateCriteria, DaoGcExtresult,
		DaoGcExtresultAccessor, DaoGcExtresultPrimaryKey>,
		IDtoGcExternalResultStateAccessor
	{	
		protected override void MapDaoToDto(DaoGcExtresult dao, DtoGcExternalResultState dto)
		{      
			dto.AnalyzerId = dao.Anlz_id;		
			dto.RemoteApplication = dao.Remapp;		
			dto.RemoteStream = dao.Remstr;			
			dto.Id = dao.Resnum;
			dto.Name = dao.Result_name;
            // Status is held as a nullable int in the row and converted to the result status enum.
            dto.Status = InterfaceEnumsConverters.ConvertNullableIntToResultStatusType(dao.Status);
			dto.Timestamp = dao.Timestamp;
			dto.SavedValue = dao.Saved_value;
		}

        protected override void MapDtoToDao(IDtoGcExternalResultState dto, DaoGcExtresult dao)
		{
		}

        protected override DaoGcExtresultPrimaryKey mapCriteriaToDaoKey(DtoGcExternalResultStateCriteria criteria)
		{
			// Criteria fields are not copied here, so each lookup uses a key set only by its
			// constructor.
			DaoGcExtresultPrimaryKey daoKey = new DaoGcExtresultPrimaryKey();
		
			return daoKey;
		}
	}
}
