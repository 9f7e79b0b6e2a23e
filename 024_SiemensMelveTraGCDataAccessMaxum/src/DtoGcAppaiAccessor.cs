/*
 * Moves rows between the business-layer IDtoGcAppai interface and generated DaoGcAppai records,
 * and leaves all storage work to one DaoGcAppaiAccessor. Each data method first hands the
 * connection in _con to that inner accessor. QueryList turns the rows matching a primary-key
 * filter into new DtoGcAppai objects through MapDaoToDto. InsertObject, UpdateObject and
 * DeleteObject each build a DAO, fill it with MapDtoToDao and pass it on. Creating or reading a
 * single object throws NotSupportedException.
 */
using System;
using System.Collections.Generic;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// DtoGcAppaiAccessor 
    /// </summary>
    public partial class DtoGcAppaiAccessor
        : DtoAccessorBase
        , IDtoGcAppaiAccessor
    {
        /// <summary>
        /// Single records are not created or read through this accessor; callers list them with
        /// QueryList.
        /// </summary>
        public IDtoGcAppai CreateObject()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// ReadObject throws for every criteria value, null included, so a caller that wants one
        /// record has to filter QueryList.
        /// </summary>
        public IDtoGcAppai ReadObject(DtoGcAppaiCriteria criteria)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Query for list.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        public IList<IDtoGcAppai> QueryList(DtoGcAppaiCriteria criteria)
        {
            Logging logging = Logging.GetInstance();
            EH eh = new EH(logging);

            // The inner accessor is one field shared by every call on this instance, so each
            // method assigns it the current connection before using it.
            internalAccessor.SetDbConnection(this._con);

            DaoGcAppaiPrimaryKey daoFilter = new DaoGcAppaiPrimaryKey();

            // When QueryAll is set, Application_id on the key is never assigned, so the query gets
            // a key with no application id. Otherwise the key takes criteria.ApplicationId; for
            // example, ApplicationId 3 gives a key whose Application_id is 3.
            if ( ! criteria.QueryAll )
            {
                daoFilter.Application_id = criteria.ApplicationId;
            }
            IList<DaoGcAppai> compDaos =
                internalAccessor.QueryList(daoFilter);

            List<IDtoGcAppai> compList = new List<IDtoGcAppai>();


            // Each row becomes a new DtoGcAppai, in the order the inner accessor returns them. If
            // no rows come back, the result is an empty list, not null.
            foreach (DaoGcAppai compDao in compDaos)
            {
                DtoGcAppai dtoItem = new DtoGcAppai();
                MapDaoToDto(compDao, dtoItem);
                compList.Add(dtoItem);
            }
            eh.Exit();
            return compList;
        }

        public bool InsertObject(IDtoGcAppai dto)
        {
            Logging logging = Logging.GetInstance();
            EH eh = new EH(logging);
            eh.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(this._con);

            // The DAO comes from the inner accessor's CreateObject, and every mapped column is
            // then overwritten from the dto before the insert.
            DaoGcAppai dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.InsertObject(dao);


            eh.Exit();
            // True is returned whenever the method reaches this point; the inner InsertObject call
            // gives nothing back that is checked.
            return true;
        }

        public bool UpdateObject(IDtoGcAppai dto)
        {
            Logging logging = Logging.GetInstance();
            EH eh = new EH(logging);
            eh.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(this._con);
            // The DAO is built entirely from the dto, so whatever fields the inner accessor uses
            // to find the row, including ApplicationId and Id, must already be set on the dto.
            DaoGcAppai dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.UpdateObject(dao);


            eh.Exit();
            return true;
        }

        public bool DeleteObject(IDtoGcAppai dto)
        {
            Logging logging = Logging.GetInstance();
            EH eh = new EH(logging);
            eh.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(this._con);
            DaoGcAppai dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);
            internalAccessor.DeleteObject(dao);


            eh.Exit();
            return true;
        }


        private static void MapDtoToDao(IDtoGcAppai dto, DaoGcAppai dao)
        {
            Logging logging = Logging.GetInstance();
            EH eh = new EH(logging);
            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            // Column names differ from property names; for example, Hrdwr_id holds HardwareId and
            // Limitapp holds LimitApp. MapDaoToDto copies the same pairs back.
            dao.Application_id = dto.ApplicationId;
            dao.Id = dto.Id;
            dao.Name = dto.Name;
            dao.Enable = dto.Enable;
            dao.Hrdwr_id = dto.HardwareId;
            dao.Unittext = dto.UnitText;
            dao.Zero = dto.Zero;
            dao.Fullscale = dto.FullScale;
            dao.Limitapp = dto.LimitApp;
            dao.Limitref = dto.LimitRef;

            // AverageOption and AverageRate are typed values on the dto but nullable ints on the
            // DAO. InterfaceEnumsConverters converts them here, and MapDaoToDto uses the reverse
            // converters.
            dao.Avg_option = InterfaceEnumsConverters.ConvertAverageOptionTypeToNullableInt(dto.AverageOption);
            dao.Avg_rate = InterfaceEnumsConverters.ConvertAverageRateTypeToNullableInt(dto.AverageRate);
            dao.Avgresapp = dto.AverageApplicationId;
            dao.Avgresstr = dto.AverageStreamId;
            dao.Avgresref = dto.AverageResultId;
            eh.Exit();
        }


        private void MapDaoToDto(DaoGcAppai dao, DtoGcAppai dto)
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
            dto.Zero = dao.Zero;
            dto.FullScale = dao.Fullscale;
            dto.LimitApp = dao.Limitapp;
            dto.LimitRef = dao.Limitref;

            dto.AverageOption = InterfaceEnumsConverters.ConvertNullableIntToAverageOptionType(dao.Avg_option);
            dto.AverageRate = InterfaceEnumsConverters.ConvertNullableIntToAverageRateType(dao.Avg_rate);
            dto.AverageApplicationId = dao.Avgresapp;
            dto.AverageStreamId = dao.Avgresstr;
            dto.AverageResultId = dao.Avgresref;

            eh.Exit();
        }


        /// <summary>
        /// Created together with this accessor and reused by every call, it does the DAO-side work;
        /// its connection is replaced from _con each time a public data method runs.
        /// </summary>
        private DaoGcAppaiAccessor internalAccessor = new DaoGcAppaiAccessor();

    }
}
