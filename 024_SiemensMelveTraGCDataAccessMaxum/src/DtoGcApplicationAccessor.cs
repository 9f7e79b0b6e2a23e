/*
 * Translates between the business-layer GC application DTO and the generated DAO record, and hands
 * every read and write to one DaoGcApplicationAccessor held per instance. Each public method first
 * passes the inherited connection _con to that accessor. Query, create and read then map DAO rows
 * into new DtoGcApplication objects. Insert, update and delete instead build a fresh DAO from
 * CreateObject, copy the DTO onto it and pass it on. The two private mappers are the only place
 * where DTO properties and DAO columns are paired, so a new column needs an entry in both.
 */
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using System.Collections.Generic;
using System.Data.Common;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcApplicationAccessor : DtoAccessorBase, IDtoGcApplicationAccessor
    {
        /// <summary>
        /// Created once with this accessor and reused by every call; each public method resets its
        /// connection first, so it works against whatever _con holds at that moment.
        /// </summary>
        private DaoGcApplicationAccessor internalAccessor = new DaoGcApplicationAccessor();

        /// <summary>
        /// Passes a newly constructed, unset primary key to the DAO query and wraps each returned
        /// row in its own DtoGcApplication, keeping the DAO order; an empty DAO list yields an
        /// empty list, not null.
        /// </summary>
        public IList<IDtoGcApplication> QueryList(DtoGcApplicationCriteria identifier)
        {
            internalAccessor.SetDbConnection(this._con);
            IList<DaoGcApplication> daoCollection = internalAccessor.QueryList(new DaoGcApplicationPrimaryKey());

            List<IDtoGcApplication> resultCollection = new List<IDtoGcApplication>();
            foreach (DaoGcApplication dao in daoCollection)
            {
                DtoGcApplication dto = new DtoGcApplication();
                MapDaoToDto(dao, dto);
                resultCollection.Add(dto);
            }
            return resultCollection;
        }

        /// <summary>
        /// Lets the DAO accessor produce its starting record and returns it mapped into a DTO, so
        /// the DTO carries whatever defaults the DAO side assigns.
        /// </summary>
        public IDtoGcApplication CreateObject()
        {
            internalAccessor.SetDbConnection(this._con);
            var obj = internalAccessor.CreateObject();
            DtoGcApplication dto = new DtoGcApplication(); ;
            MapDaoToDto(obj, dto);
            return dto;
        }

        public IDtoGcApplication ReadObject(DtoGcApplicationCriteria identifier)
        {
            internalAccessor.SetDbConnection(this._con);
            DaoGcApplicationPrimaryKey key = new DaoGcApplicationPrimaryKey();
            // Only the application id from the criteria reaches the key.
            key.Application_id = identifier.ApplicationId;

            var obj = internalAccessor.ReadObject(key);
            DtoGcApplication dto = new DtoGcApplication();
            MapDaoToDto(obj, dto);
            return dto;
        }

        /// <summary>
        /// Starts from a DAO built by CreateObject, so columns the mapper does not touch keep that
        /// object's values; returns true once InsertObject returns.
        /// </summary>
        public bool InsertObject(IDtoGcApplication dto)
        {
            internalAccessor.SetDbConnection(this._con);
            DaoGcApplication dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.InsertObject(dao);
            return true;
        }

        /// <summary>
        /// Same build-and-map sequence as InsertObject; the DAO key column Application_id comes
        /// from dto.Id.
        /// </summary>
        public bool UpdateObject(IDtoGcApplication dto)
        {
            internalAccessor.SetDbConnection(this._con);
            DaoGcApplication dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.UpdateObject(dao);
            return true;
        }

        /// <summary>
        /// Builds the full DAO rather than just a key, so DeleteObject receives every mapped
        /// column.
        /// </summary>
        public bool DeleteObject(IDtoGcApplication dto)
        {
            internalAccessor.SetDbConnection(this._con);
            DaoGcApplication dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.DeleteObject(dao);
            return true;
        }

        #region Support methods
        /// <summary>
        /// Copies DTO properties onto DAO columns one to one, except for the calibration and
        /// validation pairs handled below.
        /// </summary>
        private static void MapDtoToDao(IDtoGcApplication dto, DaoGcApplication dao)
        {
            dao.Application_name = dto.Name;
            dao.Application_id = dto.Id;
            dao.Autoclear = dto.EnableAutoclear;
            dao.Fault_do = dto.FaultDoId;
            dao.Warning_do = dto.WarningDoId;
            // A calibration sequence is stored together with its owning application:
            // CalibrationSequenceId 4 with Id 2 gives Autocal_seq 4 and Autocal_app 2, while a
            // null sequence clears both columns.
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
            dao.Autocal = dto.EnableAutoCalibration;
            // Validation sequence follows the same pairing rule as calibration, filling or
            // clearing Autoval_seq and Autoval_app together.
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
        /// Reverse of MapDtoToDao; Autocal_app and Autoval_app are not read back, and the DTO
        /// receives only the sequence ids.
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
        #endregion
    }
}
