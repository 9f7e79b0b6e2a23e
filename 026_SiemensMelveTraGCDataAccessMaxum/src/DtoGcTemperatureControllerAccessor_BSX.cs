/*
 * Maps temperature controller rows between the generated data layer and temperature controller
 * DTOs, and exposes query, insert, update and delete over them. QueryList, InsertObject,
 * UpdateObject and DeleteObject share one flow: get the logging instance, open an EH scope and
 * hand the base connection _con to the internal DAO accessor. Each then converts between DTO and
 * DAO, runs the DAO operation and calls eh.Exit. MapDaoToDto fills values and derives many
 * Supports flags from reference columns, while MapDtoToDao and MapDtoToDaoTemperatureUnit produce
 * the DAOs written back.
 */
using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcTemperatureControllerAccessor : DtoAccessorBase, Siemens.MelveTra.GC.BusinessLogic.Interfaces.IDtoGcTemperatureControllerAccessor
    {

        /// <exception cref="NullReferenceException">criteria is null</exception>
        public IList<IDtoGcTemperatureController> QueryList(DtoGcTemperatureControllerCriteria criteria)
        {
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);

            // The accessor is reconnected on every call, so a change of _con in the base between
            // calls takes effect on the next call.
            internalAccessor.SetDbConnection(_con);

            DaoGcAppTempctlPrimaryKey daoCriteria = new DaoGcAppTempctlPrimaryKey();
            // With QueryAll false, the key is limited to criteria.ApplicationId; with QueryAll
            // true, Application_id is left unset on the key.
            if (criteria.QueryAll == false) {
                daoCriteria.Application_id = criteria.ApplicationId;
            }

            IList<DaoGcAppTempctl> daos = internalAccessor.QueryList(daoCriteria);
            List<IDtoGcTemperatureController> dtos = new List<IDtoGcTemperatureController>();

            // Each row is mapped into a fresh DTO, in the order the DAO accessor returns them; no
            // rows gives an empty list.
            foreach (DaoGcAppTempctl dao in daos)
            {
                DtoGcTemperatureController dto = new DtoGcTemperatureController();
                MapDaoToDto(dao, dto);

                dtos.Add(dto);
            }

            eh.Exit();

            return dtos;
        }


        public IDtoGcTemperatureController CreateObject()
        {
            throw new NotImplementedException();
        }


        public IDtoGcTemperatureController ReadObject(DtoGcTemperatureControllerCriteria criteria)
        {
            throw new NotImplementedException();
        }


        /// <exception cref="NullReferenceException">dto is null</exception>
        public bool InsertObject(IDtoGcTemperatureController dto)
        {
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);

            // Checked first, so a null dto ends the call before the connection is set or a DAO is
            // created.
            eh.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(_con);

            DaoGcAppTempctl dao = internalAccessor.CreateObject();

            MapDtoToDao(dto, dao);

            internalAccessor.InsertObject(dao);

            eh.Exit();

            // The result is true on every path that returns; a failing DAO insert can only show up
            // as an exception.
            return true;
        }


        /// <exception cref="NullReferenceException">dto is null</exception>
        public bool UpdateObject(IDtoGcTemperatureController dto)
        {
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);

            eh.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(_con);

            // The units type is written by an update of its own, carrying only Application_id, Id
            // and Unitstype, before the second update writes the full mapping. The full mapping
            // repeats Unitstype with the same value.
            DaoGcAppTempctl dao1 = internalAccessor.CreateObject();

            MapDtoToDaoTemperatureUnit(dto, dao1);
            internalAccessor.UpdateObject(dao1);

            DaoGcAppTempctl dao = internalAccessor.CreateObject();
            MapDtoToDao(dto, dao);

            internalAccessor.UpdateObject(dao);

            eh.Exit();

            return true;
        
        }


        /// <exception cref="NullReferenceException">dto is null</exception>
        public bool DeleteObject(IDtoGcTemperatureController dto)
        {
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);

            eh.Check_NotNull(dto, "dto was null");

            internalAccessor.SetDbConnection(_con);

            DaoGcAppTempctl dao = internalAccessor.CreateObject();

            // The whole DTO is mapped, so the DAO delete gets Application_id and Id along with
            // every writable column.
            MapDtoToDao(dto, dao);

            internalAccessor.DeleteObject(dao);

            eh.Exit();

            return true;
        }


        /// <exception cref="NullReferenceException">dao or dto are null</exception>
        private static void MapDtoToDao(IDtoGcTemperatureController dto, DaoGcAppTempctl dao)
        {
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);

            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            dao.Application_id = dto.ApplicationId;
            dao.Devicemax   = dto.MaximumTemperatureEzchrom;    
            dao.Devicemin   = dto.MinimumTemperatureEzchrom;    
            dao.Devwrite    = dto.MaximumDeviationAO;                  
            dao.Enable      = dto.Enable;    
            // Gainread is filled from the DTO's read value GainReadAI, so the read column is
            // written back alongside Gainwrite.
            dao.Gainread    = dto.GainReadAI;                           
            dao.Gainwrite   = dto.GainWriteAO;
            dao.Hrdwr_id       = dto.HardwareId;                  
            dao.Id             = dto.Id; 
            dao.Maxwait    = dto.WaitMaximum;    
            dao.Maxwrite   = dto.MaximumTemperatureAO;   
            dao.Name    = dto.Name;   
            dao.Rampable   = dto.Rampable;   
            dao.Rampwrite  = dto.TemperatureRampWriteAO;  
            dao.Setwrite   = dto.Setpoint;   
            // The controller type and units type enums become nullable int codes through the
            // shared converters.
            dao.Temptype   = InterfaceEnumsConverters.ConvertTemperatureControllerTypeToNullableInt32(dto.TemperatureCtrlType);   
            dao.Type    = dto.Type;   
            dao.Unitstype    = InterfaceEnumsConverters.ConvertUnitsTypeTemperatureToNullableInt32(dto.UnitsType); 
            dao.Waitdelta  = dto.WaitDelta;  
            dao.Equilibrate= dto.WaitEnabled;

            eh.Exit();
        }

        /// <summary>
        /// Builds the reduced DAO for the first update in UpdateObject: the two key columns plus
        /// Unitstype and nothing else.
        /// </summary>
        private static void MapDtoToDaoTemperatureUnit(IDtoGcTemperatureController dto, DaoGcAppTempctl dao)
        {
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);

            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            dao.Application_id = dto.ApplicationId;
            dao.Id = dto.Id; 
            dao.Unitstype = InterfaceEnumsConverters.ConvertUnitsTypeTemperatureToNullableInt32(dto.UnitsType); 

            eh.Exit();
        }



        /// <summary>
        /// Each Supports flag is true only when its reference column is non-null. For example, a
        /// row with Rampaoref set and Setaoref null gives SupportsTemperatureRamp true and
        /// SupportsSetpoint false, while Setpoint is still copied from Setwrite.
        /// </summary>
        private void MapDaoToDto(DaoGcAppTempctl dao, DtoGcTemperatureController dto) 
        {
            Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);

            eh.Check_NotNull(dao, "dao was null");
            eh.Check_NotNull(dto, "dto was null");

            dto.ApplicationId=dao.Application_id;
            dto.SupportsMaximumDeviationAI=dao.Devairef==null?false:true;
            dto.SupportsMaximumDeviationAO=dao.Devaoref==null?false:true;
            dto.MaximumTemperatureEzchrom=dao.Devicemax;
            dto.MinimumTemperatureEzchrom=dao.Devicemin;
            dto.MaximumDeviationAO=dao.Devwrite;
            dto.Enable=dao.Enable;
            dto.SupportsGainWriteAO=dao.Gainaoref==null?false:true;
            dto.GainReadAI=dao.Gainread;
            dto.GainWriteAO=dao.Gainwrite;
            dto.HardwareId=dao.Hrdwr_id;
            dto.Id=dao.Id;
            dto.SupportsTemperatureLimitDI=dao.Limdiref==null?false:true;
            dto.SupportsMaximumTemperatureAO=dao.Maxaoref==null?false:true;
            dto.WaitMaximum=dao.Maxwait;
            dto.MaximumTemperatureAO=dao.Maxwrite;
            // SupportsValue reflects Measref only; no measured temperature is copied into the DTO
            // by this mapping.
            dto.SupportsValue=dao.Measref==null?false:true;
            dto.Name=dao.Name;
            dto.SupportsOverTemperatureShutoffDI=dao.Otsdiref==null?false:true;
            dto.SupportsHeaterOn=dao.Ondiref==null?false:true;
            dto.SupportsPowerMeter=dao.Pwmairef==null?false:true;
            dto.Rampable=dao.Rampable;
            dto.SupportsTemperatureRamp=dao.Rampaoref==null?false:true;
            dto.TemperatureRampWriteAO=dao.Rampwrite;
            dto.SupportsSetpoint=dao.Setaoref==null?false:true;
            dto.Setpoint=dao.Setwrite;
            dto.SupportsMaximumTemperatureAI=dao.Targetairef==null?false:true;
            // Stored codes become enums through the shared converters, which decide how a null or
            // unknown code maps.
            dto.TemperatureCtrlType=InterfaceEnumsConverters.ConvertNullableInt32ToTemperatureControllerType(dao.Temptype);
            dto.Type=dao.Type;
            dto.UnitsType=InterfaceEnumsConverters.ConvertNullableInt32ToUnitsTypeTemperature(dao.Unitstype);
            dto.WaitDelta=dao.Waitdelta;
            dto.WaitEnabled=dao.Equilibrate;

            eh.Exit();
        }



        /// <summary>
        /// A single DAO accessor serves all methods of this instance. Its connection comes from the
        /// base on each call.
        /// </summary>
        private DaoGcAppTempctlAccessor internalAccessor = new DaoGcAppTempctlAccessor();
    }
}
