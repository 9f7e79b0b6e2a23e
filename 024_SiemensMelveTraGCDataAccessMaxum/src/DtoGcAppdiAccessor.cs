/*
 * Moves rows between IDtoGcAppdi objects and generated DaoGcAppdi records, passing all storage
 * calls to one DaoGcAppdiAccessor. Each data method first gives that accessor the connection in
 * _con. QueryList turns the rows matching an application-id key into new DtoGcAppdi objects
 * through MapDaoToDto. Insert, update and delete each build a DAO with MapDtoToDao and pass it on.
 * Creating or reading a single object throws NotSupportedException.
 */
using System;
using System.Collections.Generic;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// DtoGcAppdiAccessor 
    /// </summary>
    public partial class DtoGcAppdiAccessor
        : DtoAccessorBase
        , IDtoGcAppdiAccessor
    {
        /// <summary>
        /// Single records are not created or read through this accessor; callers list them with
        /// QueryList.
        /// </summary>
        public IDtoGcAppdi CreateObject()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// This throws for any criteria, so callers filter QueryList instead.
        /// </summary>
        public IDtoGcAppdi ReadObject(DtoGcAppdiCriteria criteria)
        {
            throw new NotSupportedException();
        }


        /// <summary>
        /// Query for list.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        public IList<IDtoGcAppdi> QueryList(DtoGcAppdiCriteria criteria)
        {
            Logging logging = Logging.GetInstance();
            EH eh = new EH(logging);

            // The connection is set again on every call because the inner accessor is a field
            // shared across calls.
            internalAccessor.SetDbConnection(this._con);

            DaoGcAppdiPrimaryKey daoFilter = new DaoGcAppdiPrimaryKey();

            // If QueryAll is false, the key is limited to criteria.ApplicationId; if it is true,
            // Application_id is left unassigned.
            if ( ! criteria.QueryAll )
            {
                daoFilter.Application_id = criteria.ApplicationId;
            }
            IList<DaoGcAppdi> compDaos =
                internalAccessor.QueryList(daoFilter);

            List<IDtoGcAppdi> compList = new List<IDtoGcAppdi>();


            // One new DtoGcAppdi is produced per row, so no rows gives an empty list.
            foreach (DaoGcAppdi compDao in compDaos)
            {
                DtoGcAppdi dtoItem = new DtoGcAppdi();
                MapDaoToDto(compDao, dtoItem);
                compList.Add(dtoItem);
            }
            eh.Exit();
            return compList;
        }

        public bool InsertObject(IDtoGcAppdi dto)
        {
            Logging logging = Logging.GetInstance();
            EH eh = new EH(logging);
            eh.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(this._con);

            // The DAO from CreateObject has each mapped column overwritten from the dto, and the
            // method returns true whenever it completes.
            DaoGcAppdi dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.InsertObject(dao);


            eh.Exit();
            return true;
        }

        public bool UpdateObject(IDtoGcAppdi dto)
        {
            Logging logging = Logging.GetInstance();
            EH eh = new EH(logging);
            eh.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(this._con);
            // Update and delete send a DAO copied wholly from the dto, so the dto's ApplicationId
            // and Id decide which row the inner accessor works on.
            DaoGcAppdi dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.UpdateObject(dao);


            eh.Exit();
            return true;
        }

        public bool DeleteObject(IDtoGcAppdi dto)
        {
            Logging logging = Logging.GetInstance();
            EH eh = new EH(logging);
            eh.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(this._con);
            DaoGcAppdi dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.DeleteObject(dao);


            eh.Exit();
            return true;
        }


        private static void MapDtoToDao(IDtoGcAppdi dto, DaoGcAppdi dao)
        {
            Logging logging = Logging.GetInstance();
            EH eh = new EH(logging);
            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            dao.Application_id = dto.ApplicationId;
            dao.Id = dto.Id;
            dao.Name = dto.Name;
            dao.Enable = dto.Enable;
            dao.Hrdwr_id = dto.HardwareId;
            // Text0 and Text1 keep the same names on both sides, whereas HardwareId goes to
            // Hrdwr_id.
            dao.Text0 = dto.Text0;
            dao.Text1 = dto.Text1;
            dao.Limitapp = dto.LimitApp;
            dao.Limitref = dto.LimitRef;
            // Hrdwrapp and Hrdwrref also keep their names on both sides, and they are separate
            // from Hrdwr_id. MapDaoToDto copies all three back.
            dao.Hrdwrapp = dto.Hrdwrapp;
            dao.Hrdwrref = dto.Hrdwrref;
            eh.Exit();
        }


        private void MapDaoToDto(DaoGcAppdi dao, DtoGcAppdi dto)
        {

            Logging logging = Logging.GetInstance();
            EH eh = new EH(logging);
            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            dto.ApplicationId = dao.Application_id;
            dto.Id = dao.Id;
            dto.Name = dao.Name;
            dto.Enable = dao.Enable;
            dto.HardwareId = dao.Hrdwr_id;
            dto.Text0 = dao.Text0;
            dto.Text1 = dao.Text1;
            dto.LimitApp = dao.Limitapp;
            dto.LimitRef = dao.Limitref;
            dto.Hrdwrapp = dao.Hrdwrapp;
            dto.Hrdwrref = dao.Hrdwrref;

            eh.Exit();
        }


        /// <summary>
        /// One inner accessor per instance, shared by every method.
        /// </summary>
        private DaoGcAppdiAccessor internalAccessor = new DaoGcAppdiAccessor();

    }
}
