/*
 * Shows the same OPC rows (DaoGcOpc) as the OPC accessor does, but as IDtoGcOpcState, adding run,
 * alarm, stream and transmission fields to the analyzer, application and stream ids. It derives
 * from DtoGcGenericActiveAccessorBase and gives it the field copy and the key. Data flows one way
 * only: rows are mapped into DTOs, while the reverse mapping sets nothing on the DAO.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcOpcStateAccessor :
        DtoGcGenericActiveAccessorBase<
            IDtoGcOpcState,              //this DtoInterface 
            DtoGcOpcState,
            DtoGcOpcStateCriteria,
            DaoGcOpc,              //this DaoType  
            DaoGcOpcAccessor,
            DaoGcOpcPrimaryKey>,             //this DaoPrimary Key;
            IDtoGcOpcStateAccessor
    {
        /// <summary>
        /// Every value is copied as it stands, with no enum conversion, so the DTO's state fields
        /// keep the raw database values.
        /// </summary>
        protected override void MapDaoToDto(DaoGcOpc dao, DtoGcOpcState dto)
        {
            //From Dao interface  
            dto.AnalyzerId = dao.Anlz;
            dto.ApplicationId = dao.Application;
            dto.StreamId = dao.Stream;

            // Alarm and system-alarm fields are kept apart: Alarmmsg/Alarmstatus versus
            // Sysmsg/Sysalmstatus.
            dto.AlarmMessage = dao.Alarmmsg;
            dto.AlarmStatus = dao.Alarmstatus;
            dto.BinVersion = dao.Binversion;
            dto.Enabled = dao.Enable;
            dto.Force = dao.Force;
            dto.LastReceived = dao.Lastreceived;
            dto.NextStream = dao.Nextstream;
            dto.NumResults = dao.Numresults;
            dto.RunEvent = dao.Runevent;
            dto.RunStatus = dao.Runstatus;
            dto.SetAlarm = dao.Setalarm;
            dto.SetTime = dao.Settime;
            dto.Streamname = dao.Streamname;
            dto.SysAlarmMessage = dao.Sysmsg;
            dto.SysAlarmStatus = dao.Sysalmstatus;
            dto.XmitCount = dao.Xmit_count;
        }

        /// <summary>
        /// The body is empty, so a DAO passed here keeps whatever values it already had and gets
        /// nothing from the DTO.
        /// </summary>
        protected override void MapDtoToDao(IDtoGcOpcState dto, DaoGcOpc dao)
        {
        }

        /// <summary>
        /// The criteria are not read, and the key is returned with no fields set.
        /// </summary>
        protected override DaoGcOpcPrimaryKey mapCriteriaToDaoKey(DtoGcOpcStateCriteria criteria)
        {
            DaoGcOpcPrimaryKey daoKey = new DaoGcOpcPrimaryKey();
            return daoKey;
        }
    }
}
