/*
 * Maps pressure controller rows between the generated data layer and pressure controller DTOs, and
 * exposes query, insert, update and delete over them. QueryList, InsertObject, UpdateObject and
 * DeleteObject each get the logging instance, open an EH scope and point the shared internal DAO
 * accessor at the base class connection _con. They then map, call the matching DAO operation and
 * close the scope with eh.Exit. Reads go through MapDaoToDto, which also derives the Supports
 * flags, and writes go through MapDtoToDao, with UpdateObject first writing the units type alone.
 */
using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcPressureControllerAccessor : DtoAccessorBase, Siemens.MelveTra.GC.BusinessLogic.Interfaces.IDtoGcPressureControllerAccessor
    {

        /// <exception cref="NullReferenceException">criteria is null</exception>
        public IList<IDtoGcPressureController> QueryList(DtoGcPressureControllerCriteria criteria)
        {
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);

            // The connection is set on every call, not once, so the DAO accessor always uses
            // whatever _con the base holds at that moment.
            internalAccessor.SetDbConnection(_con);

            DaoGcAppPressctlPrimaryKey daoCriteria = new DaoGcAppPressctlPrimaryKey();
            // Application_id is filled in only when QueryAll is false. With QueryAll true, the key
            // is passed with no application set.
            if (criteria.QueryAll == false) {
                daoCriteria.Application_id = criteria.ApplicationId;
            }

            IList<DaoGcAppPressctl> daos = internalAccessor.QueryList(daoCriteria);
            List<IDtoGcPressureController> dtos = new List<IDtoGcPressureController>();

            // Each row gets its own new DTO, so an empty DAO list yields an empty, non-null list.
            foreach (DaoGcAppPressctl dao in daos)
            {
                DtoGcPressureController dto = new DtoGcPressureController();
                MapDaoToDto(dao, dto);

                dtos.Add(dto);
            }

            eh.Exit();

            return dtos;
        }


        public IDtoGcPressureController CreateObject()
        {
            throw new NotImplementedException();
        }


        public IDtoGcPressureController ReadObject(DtoGcPressureControllerCriteria criteria)
        {
            throw new NotImplementedException();
        }


        /// <exception cref="NullReferenceException">dto is null</exception>
        public bool InsertObject(IDtoGcPressureController dto)
        {
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);

            // The null check runs before the connection is set or any DAO is created, so a null
            // dto stops the call before any database work.
            eh.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(_con);

            DaoGcAppPressctl dao = internalAccessor.CreateObject();

            MapDtoToDao(dto, dao);

            internalAccessor.InsertObject(dao);

            eh.Exit();

            // Returns true whenever the DAO insert comes back without throwing; there is no path
            // that returns false.
            return true;
        }


        /// <exception cref="NullReferenceException">dto is null</exception>
        public bool UpdateObject(IDtoGcPressureController dto)
        {
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);

            eh.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(_con);

            // Two updates run in order, each with its own DAO. The first carries only
            // Application_id, Id and Unitstype, and the second carries the full MapDtoToDao
            // mapping, which writes Unitstype again with the same value.
            DaoGcAppPressctl dao1 = internalAccessor.CreateObject();

            MapDtoToDaoPressureUnit(dto, dao1);
            internalAccessor.UpdateObject(dao1);

            DaoGcAppPressctl dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);

            internalAccessor.UpdateObject(dao);

            eh.Exit();

            return true;

        }


        /// <exception cref="NullReferenceException">dto is null</exception>
        public bool DeleteObject(IDtoGcPressureController dto)
        {
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);

            eh.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(_con);

            DaoGcAppPressctl dao = internalAccessor.CreateObject();

            // The full DTO is mapped, so the DAO delete receives the key columns Application_id
            // and Id along with every writable column.
            MapDtoToDao(dto, dao);

            internalAccessor.DeleteObject(dao);

            eh.Exit();

            return true;
        }


        /// <exception cref="NullReferenceException">dao or dto are null</exception>
        private static void MapDtoToDao(IDtoGcPressureController dto, DaoGcAppPressctl dao)
        {
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);

            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            dao.Application_id = dto.ApplicationId;
            dao.Id = dto.Id; 
            dao.Ezid = dto.EzId; 
            dao.Hrdwr_id = dto.HardwareId;
            dao.Name = dto.Name; 
            dao.Type = dto.Type;
            dao.Ezname = dto.EzName; 
            dao.Pwmenwrite = dto.Pwmenwrite;
            // Enum values go through the shared converters into the nullable int columns of the
            // table.
            dao.Epctype = InterfaceEnumsConverters.ConvertPressureControllerTypeToNullableInt32(dto.PressureCtrlType);
            dao.Unitstype = InterfaceEnumsConverters.ConvertUnitsTypePressureToNullableInt32(dto.UnitsType); 
            dao.Setwrite = dto.Setpoint; 
            dao.Devwrite = dto.MaximumDeviationAO;
            dao.Maxwrite = dto.MaximumPressureAO; 
            dao.Rampable = dto.Rampable; 
            dao.Sne_master = dto.SneMaster; 
            dao.Devicemin = dto.MinimumPressureEzchrom;
            dao.Devicemax = dto.MaximumPressureEzchrom; 
            dao.Maxwait = dto.WaitMaximum; 
            dao.Waitdelta = dto.WaitDelta; 
            dao.Equilibrate = dto.WaitEnabled;

            eh.Exit();
        }
        /// <summary>
        /// Sets only the key columns and Unitstype, which is all the first of the two updates in
        /// UpdateObject needs.
        /// </summary>
        private static void MapDtoToDaoPressureUnit(IDtoGcPressureController dto, DaoGcAppPressctl dao)
        {
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);

            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            dao.Application_id = dto.ApplicationId;
            dao.Id = dto.Id;  
            dao.Unitstype = InterfaceEnumsConverters.ConvertUnitsTypePressureToNullableInt32(dto.UnitsType); 

            eh.Exit();
        }



        /// <summary>
        /// Values are copied one to one. Each Supports flag is true only when its reference column
        /// (Pwmendoref, Setaoref, Maxaoref, Pwmairef, Devaoref, Devairef, Outdiref) is non-null,
        /// and value fields are copied whatever the flag says.
        /// </summary>
        private void MapDaoToDto(DaoGcAppPressctl dao, DtoGcPressureController dto) 
        {
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);

            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            dto.ApplicationId              = dao.Application_id; 
            dto.Id                         = dao.Id; 
            dto.EzId                       = dao.Ezid; 
            dto.HardwareId                 = dao.Hrdwr_id; 
            dto.Name                       = dao.Name; 
            dto.Type                       = dao.Type; 
            dto.EzName                     = dao.Ezname; 
            dto.Pwmenwrite                 = dao.Pwmenwrite; 
            dto.SupportsRunHold            = dao.Pwmendoref == null?false:true; 
            dto.Setpoint                   = dao.Setwrite; 
            dto.SupportsSetpoint           = dao.Setaoref == null ? false : true; 
            dto.SupportsMaximumPressureAO  = dao.Maxaoref == null ? false : true; 
            dto.MaximumPressureAO          = dao.Maxwrite; 
            dto.MaximumDeviationAO         = dao.Devwrite; 
            dto.Rampable                   = dao.Rampable; 
            dto.SneMaster                  = dao.Sne_master; 
            dto.MinimumPressureEzchrom     = dao.Devicemin; 
            dto.MaximumPressureEzchrom     = dao.Devicemax; 
            dto.WaitMaximum                = dao.Maxwait; 
            dto.WaitDelta                  = dao.Waitdelta; 
            dto.WaitEnabled                = dao.Equilibrate; 
            dto.SupportsPowerMeter         = dao.Pwmairef == null ? false : true; 
            // Nullable int codes become enums through the shared converters; how a null or unknown
            // code maps is decided there.
            dto.PressureCtrlType           = InterfaceEnumsConverters.ConvertNullableInt32ToPressureControllerType(dao.Epctype);
            dto.UnitsType                  = InterfaceEnumsConverters.ConvertNullableInt32ToUnitsTypePressure(dao.Unitstype); 
            dto.SupportsMaximumDeviationAO = dao.Devaoref == null ? false : true; 
            dto.SupportsMaximumDeviationAIValue = dao.Devairef == null ? false : true; 
            dto.SupportsOutOfControl       = dao.Outdiref == null ? false : true;

            eh.Exit();
        }



        /// <summary>
        /// One DAO accessor per instance, shared by every method. Its connection is reassigned at
        /// the start of each call, so the field never holds a connection of its own choosing.
        /// </summary>
        private DaoGcAppPressctlAccessor internalAccessor = new DaoGcAppPressctlAccessor();
    }
}
