/*
 * Maps analyzer rows to reference objects that carry only an id and a name, relying on a generic
 * accessor base for the data operations. The members below supply only the mappings and the query
 * key.
 */
using System;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Ver41.DataMapper
{
	/// <summary>
	/// DtoGcAnalyzerReferenceAccessor represents access to Analyzers (Id and Name).
	/// </summary>
	internal partial class DtoGcAnalyzerReferenceAccessor
        : DtoGcGenericAccessorBase<IDtoGcAnalyzerReference, DtoGcAnalyzerReference, Object, DaoGcAnalyzer, DaoGcAnalyzerAccessor, DaoGcAnalyzerPrimaryKey >
        , IDtoGcAnalyzerReferenceAccessor
	{
        /// <summary>
        /// Only Anlz_id and Anlz_name are copied; no other DaoGcAnalyzer column reaches the
        /// reference object.
        /// </summary>
        protected override void MapDaoToDto(DaoGcAnalyzer dao, DtoGcAnalyzerReference dto)
        {
            dto.Id = dao.Anlz_id;
            dto.Name = dao.Anlz_name;
        }

        protected override void MapDtoToDao(IDtoGcAnalyzerReference dto, DaoGcAnalyzer dao)
        {
            dao.Anlz_id = dto.Id;
            dao.Anlz_name = dto.Name;
        }

        /// <summary>
        /// The criteria argument is ignored, and a new, unfilled key is returned for any value,
        /// null included.
        /// </summary>
        protected override DaoGcAnalyzerPrimaryKey mapCriteriaToDaoKey(object criteria)
        {
            return new DaoGcAnalyzerPrimaryKey();
        }


   	}
}
