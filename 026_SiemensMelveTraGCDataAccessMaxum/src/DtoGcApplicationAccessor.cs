/*
 * Translates analyzer application records between the DAO and DTO forms over the inherited
 * connection _con. Every public method first hands _con to the inner DaoGcApplicationAccessor and
 * then maps data. QueryList and ReadObject turn DAO rows into new DTOs. InsertObject, UpdateObject
 * and DeleteObject start from a fresh DAO from CreateObject, copy the whole DTO into it and pass
 * it on. The write methods return true once the inner call returns, without inspecting any result.
 */
using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcApplicationAccessor : DtoAccessorBase, IDtoGcApplicationAccessor
    {
        /// <summary>
        /// Inner accessor used by every public method; it is given _con at the start of each call
        /// because the connection may be set after construction.
        /// </summary>
        private DaoGcApplicationAccessor internalAccessor = new DaoGcApplicationAccessor();

        public IList<IDtoGcApplication> QueryList(DtoGcApplicationCriteria identifier)
        {
            internalAccessor.SetDbConnection(_con);

            // The list is built from a new primary key, not from the identifier passed in, and
            // each row becomes a new DTO in the same order.
            IList<DaoGcApplication> daoApplicationList = internalAccessor.QueryList(new DaoGcApplicationPrimaryKey());
            List<IDtoGcApplication> dtoApplicationList = new List<IDtoGcApplication>();

            foreach (DaoGcApplication dao in daoApplicationList)
            {
                DtoGcApplication dto = new DtoGcApplication();
                MapDaoToDto(dao, dto);
                dtoApplicationList.Add(dto);
            }

            return dtoApplicationList;
        }


        public IDtoGcApplication CreateObject()
        {
            // The new DTO carries whatever defaults the inner CreateObject puts on the DAO, copied
            // over by MapDaoToDto.
            internalAccessor.SetDbConnection(_con);

            DaoGcApplication daoApplication = internalAccessor.CreateObject();
            DtoGcApplication dto = new DtoGcApplication();
            MapDaoToDto(daoApplication, dto);

            return dto;
        }

        public IDtoGcApplication ReadObject(DtoGcApplicationCriteria identifier)
        {
            internalAccessor.SetDbConnection(_con);

            var daoKey = new DaoGcApplicationPrimaryKey();
            // Only ApplicationId is taken from the criteria to form the key.
            daoKey.Application_id = identifier.ApplicationId;

            DaoGcApplication daoApplication = internalAccessor.ReadObject(daoKey);
            DtoGcApplication dto = new DtoGcApplication();
            MapDaoToDto(daoApplication, dto);

            return dto;
        }

        public bool InsertObject(IDtoGcApplication dto)
        {
            internalAccessor.SetDbConnection(_con);

            // CreateObject provides the base DAO; MapDtoToDao then overwrites every column it
            // knows, so only unmapped columns keep their defaults.
            DaoGcApplication daoApplication = internalAccessor.CreateObject();
            MapDtoToDao(dto, daoApplication);

            internalAccessor.InsertObject(daoApplication);
            return true;

        }

        public bool UpdateObject(IDtoGcApplication dto)
        {
            internalAccessor.SetDbConnection(_con);

            DaoGcApplication daoApplication = internalAccessor.CreateObject();
            MapDtoToDao(dto, daoApplication);

            internalAccessor.UpdateObject(daoApplication);
            return true;
        }

        public bool DeleteObject(IDtoGcApplication dto)
        {
            internalAccessor.SetDbConnection(_con);

            DaoGcApplication daoApplication = internalAccessor.CreateObject();
            MapDtoToDao(dto, daoApplication);

            internalAccessor.DeleteObject(daoApplication);
            return true;
        }

        /// <summary>
        /// Copies every DTO field into the DAO. The Autocal_app and Autoval_app columns are
        /// derived, not taken from the DTO: when a sequence id is present, the matching _app column
        /// gets the DTO's own Id. For example, Id 3 with CalibrationSequenceId 2 gives Autocal_seq
        /// 2 and Autocal_app 3, while a null sequence clears both columns.
        /// </summary>
        private static void MapDtoToDao(IDtoGcApplication dto, DaoGcApplication dao)
        {
            dao.Application_name = dto.Name;
            dao.Application_id = dto.Id;
            dao.Autoclear = dto.EnableAutoclear;
            dao.Fault_do = dto.FaultDoId;
            dao.Warning_do = dto.WarningDoId;

            if (dto.CalibrationSequenceId != null)
            {
                dao.Autocal_seq = dto.CalibrationSequenceId;
                dao.Autocal_app = dto.Id;
            }
            else
            {
                dao.Autocal_seq = null;
                dao.Autocal_app = null;
            }

            // The auto-calibration flag is copied on its own, whether or not a calibration
            // sequence is set.
            dao.Autocal = dto.EnableAutoCalibration;

            if (dto.ValidationSequenceId != null)
            {
                dao.Autoval_seq = dto.ValidationSequenceId;
                dao.Autoval_app = dto.Id;
            }
            else
            {
                dao.Autoval_seq = null;
                dao.Autoval_app = null;
            }

            dao.Enabletrt = dto.EnableTransmitResult;
            dao.Continuouscycle = dto.ContinuousCycle;
            dao.Synch_sec = dto.CycleSynchronization;
            dao.Sim_clock = dto.SimClock;
            dao.Master = dto.LocalMaster;
            dao.Rem_anlzref = dto.RemoteAnalyzerRef;
            dao.Rem_master = dto.RemoteMaster;
            dao.Masterslave_delay = dto.MasterSlaveDelay;
            dao.Ms_calval_wait = dto.MasterSlaveCalValWait;
        }

        /// <summary>
        /// Reverse mapping. Autocal_app and Autoval_app are not read back, because on write they
        /// are always rebuilt from Id.
        /// </summary>
        private void MapDaoToDto(DaoGcApplication dao, DtoGcApplication dto)
        {
            dto.Name = dao.Application_name;
            dto.Id = dao.Application_id;
            dto.EnableAutoclear = dao.Autoclear;
            dto.FaultDoId = dao.Fault_do;
            dto.WarningDoId = dao.Warning_do;
            dto.CalibrationSequenceId = dao.Autocal_seq;
            dto.EnableAutoCalibration = dao.Autocal;
            dto.ValidationSequenceId = dao.Autoval_seq;
            dto.EnableTransmitResult = dao.Enabletrt;
            dto.SimClock = dao.Sim_clock;
            dto.ContinuousCycle = dao.Continuouscycle;
            dto.CycleSynchronization = dao.Synch_sec;
            dto.LocalMaster = dao.Master;
            dto.RemoteAnalyzerRef = dao.Rem_anlzref;
            dto.RemoteMaster = dao.Rem_master;
            dto.MasterSlaveDelay = dao.Masterslave_delay;
            dto.MasterSlaveCalValWait = dao.Ms_calval_wait;
        }
    }
}
