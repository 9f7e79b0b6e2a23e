/*
 * Moves rows between IDtoGcAppao objects and generated DaoGcAppao records, passing all storage
 * calls to one DaoGcAppaoAccessor. Each data method first gives that accessor the connection in
 * _con. QueryList maps each returned row to a new DtoGcAppao, and insert, update and delete fill a
 * fresh DAO from the dto before calling the inner accessor. The dto's SetPoint is stored in the
 * DAO's Value column. The startup settings have no DAO counterpart. Creating or reading single
 * objects throws NotSupportedException.
 */
using System;
using System.Collections.Generic;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// DtoGcAppaoAccessor 
    /// </summary>
    public partial class DtoGcAppaoAccessor
        : DtoAccessorBase
        , IDtoGcAppaoAccessor
    {
        /// <summary>
        /// Single records are not created or read through this accessor; callers list them with
        /// QueryList.
        /// </summary>
        public IDtoGcAppao CreateObject()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// This throws for any criteria, so single records can only be found by filtering
        /// QueryList.
        /// </summary>
        public IDtoGcAppao ReadObject(DtoGcAppaoCriteria criteria)
        {
            throw new NotSupportedException();
        }


        /// <summary>
        /// Query for list.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        public IList<IDtoGcAppao> QueryList(DtoGcAppaoCriteria criteria)
        {
            Logging logging = Logging.GetInstance();
            EH eh = new EH(logging);

            // The inner accessor is a shared field, so the connection is reassigned before every
            // use.
            internalAccessor.SetDbConnection(this._con);

            DaoGcAppaoPrimaryKey daoFilter = new DaoGcAppaoPrimaryKey();

            // With QueryAll set, the key's Application_id stays unassigned; otherwise only
            // criteria.ApplicationId is placed on the key.
            if (!criteria.QueryAll)
            {
                daoFilter.Application_id = criteria.ApplicationId;
            }
            IList<DaoGcAppao> compDaos =
                internalAccessor.QueryList(daoFilter);

            List<IDtoGcAppao> compList = new List<IDtoGcAppao>();


            // The result holds one new DtoGcAppao per returned row, and it is empty when there are
            // no rows.
            foreach (DaoGcAppao compDao in compDaos)
            {
                DtoGcAppao dtoItem = new DtoGcAppao();
                MapDaoToDto(compDao, dtoItem);
                compList.Add(dtoItem);
            }
            eh.Exit();
            return compList;
        }

        public bool InsertObject(IDtoGcAppao dto)
        {
            Logging logging = Logging.GetInstance();
            EH eh = new EH(logging);
            eh.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(this._con);

            // Every mapped column of the new DAO is overwritten from the dto before the insert,
            // and true is returned whenever the method completes.
            DaoGcAppao dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.InsertObject(dao);


            eh.Exit();
            return true;
        }

        public bool UpdateObject(IDtoGcAppao dto)
        {
            Logging logging = Logging.GetInstance();
            EH eh = new EH(logging);
            eh.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(this._con);
            // Update sends a DAO built entirely from the dto, so the identifying ApplicationId and
            // Id must already be set on it.
            DaoGcAppao dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.UpdateObject(dao);


            eh.Exit();
            return true;
        }

        public bool DeleteObject(IDtoGcAppao dto)
        {
            Logging logging = Logging.GetInstance();
            EH eh = new EH(logging);
            eh.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(this._con);
            DaoGcAppao dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.DeleteObject(dao);


            eh.Exit();
            return true;
        }





        private static void MapDtoToDao(IDtoGcAppao dto, DaoGcAppao dao)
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
            dao.Unittext = dto.UnitText;
            // SetPoint and Value are the same data under different names; MapDaoToDto copies Value
            // back into SetPoint.
            dao.Value = dto.SetPoint;
            dao.Zero = dto.Zero;
            dao.Fullscale = dto.FullScale;
            dao.Limitapp = dto.LimitApp;
            dao.Limitref = dto.LimitRef;
            eh.Exit();
        }


        private void MapDaoToDto(DaoGcAppao dao, DtoGcAppao dto)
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
            dto.UnitText = dao.Unittext;
            dto.SetPoint = dao.Value;
            dto.Zero = dao.Zero;
            dto.FullScale = dao.Fullscale;
            dto.LimitApp = dao.Limitapp;
            dto.LimitRef = dao.Limitref;


            // UseStartupValue and StartupValue have no DAO column here. Every dto read through
            // QueryList gets null for both, and MapDtoToDao never copies them, so values set on a
            // dto are not saved by insert or update.
            dto.UseStartupValue = null;
            dto.StartupValue = null;


            eh.Exit();
        }


        /// <summary>
        /// One inner accessor per instance, reused by every method after its connection is set from
        /// _con.
        /// </summary>
        private DaoGcAppaoAccessor internalAccessor = new DaoGcAppaoAccessor();

    }
}
