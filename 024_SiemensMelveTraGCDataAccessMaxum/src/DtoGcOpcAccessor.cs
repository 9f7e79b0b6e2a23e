/*
 * Maps OPC rows (DaoGcOpc) to and from IDtoGcOpc, which carries only the analyzer, application and
 * stream ids. The generic base does the work through DaoGcOpcAccessor and calls these overrides to
 * copy fields and build the key.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcOpcAccessor :
        DtoGcGenericAccessorBase<
            IDtoGcOpc,              //this DtoInterface 
            DtoGcOpc,
            DtoGcOpcCriteria,
            DaoGcOpc,              //this DaoType  
            DaoGcOpcAccessor,
            DaoGcOpcPrimaryKey>,             //this DaoPrimary Key;
            IDtoGcOpcAccessor
    {
        /// <summary>
        /// Copies only the three id columns, so the DTO carries none of the other DaoGcOpc fields.
        /// </summary>
        protected override void MapDaoToDto(DaoGcOpc dao, DtoGcOpc dto)
        {
            //From Dao interface  
            dto.AnalyzerId = dao.Anlz;
            dto.ApplicationId = dao.Application;
            dto.StreamId = dao.Stream;
        }

        protected override void MapDtoToDao(IDtoGcOpc dto, DaoGcOpc dao)
        {
            //From Dao interface  
            dao.Anlz = dto.AnalyzerId;
            dao.Application = dto.ApplicationId;
            dao.Stream = dto.StreamId;
        }

        /// <summary>
        /// The criteria are not read, and the key is returned with no fields set.
        /// </summary>
        protected override DaoGcOpcPrimaryKey mapCriteriaToDaoKey(DtoGcOpcCriteria criteria)
        {
            DaoGcOpcPrimaryKey daoKey = new DaoGcOpcPrimaryKey();
            return daoKey;
        }
    }
}
