/*
 * Reads and writes external result rows through the generic accessor base, translating between
 * nullable row columns and the result object. MapDaoToDto replaces missing ids with -1.
 * MapDtoToDao copies key columns only when they are set and turns an analyzer id of -1 back into
 * null. mapCriteriaToDaoKey builds a lookup key from the non-zero criteria, and inserting also
 * runs an update with the same object.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using System;
    using System.Collections.Generic;
    using GC.BusinessLogic.Interfaces;
    using Generated;

    internal class DtoGcExternalResultAccessor :
        DtoGcGenericAccessorBase<IDtoGcExternalResult,DtoGcExternalResult,DtoGcExternalResultCriteria,DaoGcExtresult,DaoGcExtresultAccessor,DaoGcExtresultPrimaryKey>,
        IDtoGcExternalResultAccessor
    {
        /// <summary>
        /// The base insert is followed by a base update of the same object, and true is returned
        /// whatever either call returns.
        /// </summary>
        public override bool InsertObject(IDtoGcExternalResult dto)
        {
            base.InsertObject(dto);
            base.UpdateObject(dto);

            return true;
        }

        protected override void MapDaoToDto(DaoGcExtresult dao, DtoGcExternalResult dto)
        {
            dto.ApplicationId = dao.Application_id;
            dto.StreamId = dao.Stream_id;
            dto.ResultId = dao.Result_index;
            // A null column becomes -1 here. MapDtoToDao reverses this for the analyzer id, so
            // null becomes -1 and then null again over a round trip.
            dto.AnalyzerId = dao.Anlz_id.GetValueOrDefault(-1);
            dto.RemoteApplication = dao.Remapp.GetValueOrDefault(-1);
            dto.RemoteStream = dao.Remstr.GetValueOrDefault(-1);
            dto.Id = dao.Resnum.GetValueOrDefault(-1);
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

        protected override void MapDtoToDao(IDtoGcExternalResult dto, DaoGcExtresult dao)
        {
            // Application, stream and result index are written only when the object has them;
            // otherwise the row object keeps its current value.
            if(dto.ApplicationId.HasValue)
                dao.Application_id = dto.ApplicationId.Value;
            if(dto.StreamId.HasValue)
                dao.Stream_id = dto.StreamId.Value;
            if(dto.ResultId.HasValue)
                dao.Result_index = dto.ResultId.Value;
            if(dto.AnalyzerId == -1)
                dao.Anlz_id = null;
            else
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

        protected override DaoGcExtresultPrimaryKey mapCriteriaToDaoKey(DtoGcExternalResultCriteria criteria)
        {
            var key = new DaoGcExtresultPrimaryKey();
            // Zero means the criterion is not given, so that key field stays unset. For example,
            // AnalyzerId 3 with everything else 0 yields a key with only Anlz_id = 3.
            if(criteria.AnalyzerId != 0)
                key.Anlz_id = criteria.AnalyzerId;
            if (criteria.RemoteApplication != 0)
                key.Remapp = criteria.RemoteApplication;
            if (criteria.RemoteStream != 0)
                key.Remstr = criteria.RemoteStream;
            if (criteria.Id != 0)
                key.Resnum = criteria.Id;
            return key;
        }
    }
}
