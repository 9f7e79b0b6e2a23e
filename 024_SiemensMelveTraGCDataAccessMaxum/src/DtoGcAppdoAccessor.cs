/*
 * Maps digital output records between the business-layer interface IDtoGcDigitalOutput and the
 * generated DaoGcAppdo rows, and leaves all database work to one DaoGcAppdoAccessor. Each public
 * data method first hands the base class connection _con to that inner accessor and then converts
 * in one direction. QueryList turns each returned row into a new DtoGcDigitalOutput. Insert,
 * update and delete copy the dto into a fresh DAO from CreateObject before passing it down. The
 * two startup value properties have no column here, so they are cleared on read and never written.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using System;
    using System.Collections.Generic;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.CommonUtilities;
    using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

    public class DtoGcAppdoAccessor : DtoAccessorBase, IDtoGcDigitalOutputAccessor
    {
        /// <summary>
        /// Single records are not created or read through this accessor; callers list them with
        /// QueryList.
        /// </summary>
        public IDtoGcDigitalOutput CreateObject()
        {
            throw new NotSupportedException();
        }

        public IDtoGcDigitalOutput ReadObject(DtoGcDigitalOutputCriteria criteria)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// One inner accessor lives as long as this object and is shared by all calls, so each
        /// method passes it the current _con before using it.
        /// </summary>
        DaoGcAppdoAccessor internalAccessor = new DaoGcAppdoAccessor();

        #region IDtoGcDigitalOutputAccessor Members

        public IList<IDtoGcDigitalOutput> QueryList(DtoGcDigitalOutputCriteria criteria)
        {
            Logging logging = Logging.GetInstance();
            EH error = new EH(logging);
            
            internalAccessor.SetDbConnection(this._con);
            DaoGcAppdoPrimaryKey criteriaDao = new DaoGcAppdoPrimaryKey();

            // When QueryAll is true, Application_id on the key stays as the new key object holds
            // it, so the criteria add no application filter. When it is false, the key takes
            // criteria.ApplicationId.
            if (criteria.QueryAll == false)
            {
                criteriaDao.Application_id = criteria.ApplicationId;
            }

            IList<DaoGcAppdo> daoList = this.internalAccessor.QueryList(criteriaDao);

            List<IDtoGcDigitalOutput> dtoList = new List<IDtoGcDigitalOutput>();

            foreach (DaoGcAppdo dao in daoList)
            {
                DtoGcDigitalOutput dto = new DtoGcDigitalOutput();
                MapDaoToDto(dao, dto);
                dtoList.Add(dto);
            }
            error.Exit();
            return dtoList;
        }

        #endregion

        #region IDtoAccessor<IDtoGcDigitalOutput,DtoGcDigitalOutputCriteria> Members

        /// <summary>
        /// Builds a DAO from the dto through MapDtoToDao and inserts it. The method returns true
        /// whenever it returns, and the inner accessor's outcome is not inspected.
        /// </summary>
        public bool InsertObject(IDtoGcDigitalOutput dto)
        {
            Logging logging = Logging.GetInstance();
            EH error = new EH(logging);
            error.Check_NotNull(dto, "dto was null");
            
            internalAccessor.SetDbConnection(this._con);
            DaoGcAppdo dao = this.internalAccessor.CreateObject();

            MapDtoToDao(dto, dao);
            internalAccessor.InsertObject(dao);
            error.Exit();
            return true;
        }

        /// <summary>
        /// As in InsertObject, every mapped column is copied into the DAO handed to the inner
        /// UpdateObject, including Application_id and Id.
        /// </summary>
        public bool UpdateObject(IDtoGcDigitalOutput dto)
        {
            Logging logging = Logging.GetInstance();
            EH error = new EH(logging);
            error.Check_NotNull(dto, "dto was null");
           
            internalAccessor.SetDbConnection(this._con);
            DaoGcAppdo dao = this.internalAccessor.CreateObject();

            MapDtoToDao(dto, dao);
            internalAccessor.UpdateObject(dao);
            error.Exit();
            return true;
        }

        public bool DeleteObject(IDtoGcDigitalOutput dto)
        {
            Logging logging = Logging.GetInstance();
            EH error = new EH(logging);
            error.Check_NotNull(dto, "dto was null");
                                   
            internalAccessor.SetDbConnection(this._con);
            DaoGcAppdo dao = this.internalAccessor.CreateObject();

            MapDtoToDao(dto, dao);
            internalAccessor.DeleteObject(dao);
            error.Exit();
            return true;
        }

        #endregion

        #region Mapping Methods

        /// <summary>
        /// Copies the ten stored columns from the dto and renames those that differ between the
        /// layers, for example InjectionSetpoint to Injection and HardwareId to Hrdwr_id.
        /// UseStartupValue and StartupValue are not written, so changes to them are not persisted
        /// through this accessor.
        /// </summary>
        static void MapDtoToDao(IDtoGcDigitalOutput dto, DaoGcAppdo dao)
        {
            Logging logging = Logging.GetInstance();
            EH error = new EH(logging);
            error.Check_NotNull(dao, "dao was null");
            error.Check_NotNull(dto, "dto was null");

            dao.Application_id = dto.ApplicationId;
            dao.Id = dto.Id;
            dao.Enable = dto.Enable;
            dao.Injection = dto.InjectionSetpoint;
            dao.Name = dto.Name;
            dao.Hrdwr_id = dto.HardwareId;
            dao.Text0 = dto.Text0;
            dao.Text1 = dto.Text1;
            dao.Limitapp = dto.LimitApp;
            dao.Limitref = dto.LimitRef;

            error.Exit();
        }

        void MapDaoToDto(DaoGcAppdo dao, DtoGcDigitalOutput dto)
        {
            Logging logging = Logging.GetInstance();
            EH error = new EH(logging);
            error.Check_NotNull(dao, "dao was null");
            error.Check_NotNull(dto, "dto was null");

            dto.ApplicationId = dao.Application_id;
            dto.Id = dao.Id;
            dto.Enable = dao.Enable;
            dto.InjectionSetpoint = dao.Injection;
            dto.Name = dao.Name;
            dto.HardwareId = dao.Hrdwr_id;
            dto.Text0 = dao.Text0;
            dto.Text1 = dao.Text1;
            dto.LimitApp = dao.Limitapp;
            dto.LimitRef = dao.Limitref;

            error.Exit();

            // The DAO has no startup value columns, so both properties are null on every dto
            // returned by QueryList.
            dto.UseStartupValue = null;
            dto.StartupValue = null;
        }

        #endregion

    }
}
