/*
 * Maps pressure-controller rows (DaoGcAppPressctl) to IDtoGcPressureControllerState for reading
 * only. MapDtoToDao throws NotSupportedException, so any base path that maps a DTO back to a DAO
 * fails here. Raw integer and boolean columns for controller type, run/hold, status and units pass
 * through InterfaceEnumsConverters into enums, while the measured and set values are copied as
 * they stand. The key carries no fields, so the base gets an empty key whatever the criteria.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.DataAccess.Maxum;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Ver41.DataMapper
{
    class DtoGcPressureControllerStateAccessor :
        DtoGcGenericActiveAccessorBase<
            IDtoGcPressureControllerState,          
            DtoGcPressureControllerState,
            DtoGcPressureControllerStateCriteria,
            DaoGcAppPressctl,        
            DaoGcAppPressctlAccessor,
            DaoGcAppPressctlPrimaryKey>,
            IDtoGcPressureControllerStateAccessor
    {
        /// <summary>
        /// The database names differ from the DTO's names, for example Meas goes to Value, Pwm goes
        /// to PowerMeter and Targetai goes to MaximumPressureAIValue.
        /// </summary>
        protected override void MapDaoToDto(DaoGcAppPressctl dao, DtoGcPressureControllerState dto)
        {
            dto.ApplicationId = dao.Application_id;
            dto.MaximumDeviationAIValue = dao.Dev;
            dto.Pwmenread = dao.Pwmenread;
            // The nullable Epctype integer is turned into the controller type enum; how null is
            // handled is up to the converter.
            dto.PressureCtrlType = InterfaceEnumsConverters.ConvertNullableInt32ToPressureControllerType(dao.Epctype);
            dto.WaitEnabled = dao.Equilibrate;
            dto.Id = dao.Id;
            dto.Value = dao.Meas;
            dto.Setread = dao.Setread;
            dto.Name = dao.Name;
            dto.OutOfControl = dao.Outofcontrol;
            dto.PowerMeter = dao.Pwm;
            // RunHold comes from the write-side flag Pwmenwrite, while Pwmenread above is copied
            // raw.
            dto.RunHold = InterfaceEnumsConverters.ConvertNullableBooleanToRunHoldType(dao.Pwmenwrite);
            dto.Status = InterfaceEnumsConverters.ConvertNullableInt32ToControllerStatus(dao.Status);
            dto.MaximumPressureAIValue = dao.Targetai;
            dto.UnitsType = InterfaceEnumsConverters.ConvertNullableInt32ToUnitsTypePressure(dao.Unitstype);
        }

        protected override void MapDtoToDao(IDtoGcPressureControllerState dto, DaoGcAppPressctl dao)
        {
            // Writing this state is not supported, so any update path that maps a DTO throws here.
            throw new NotSupportedException();
        }

        protected override DaoGcAppPressctlPrimaryKey mapCriteriaToDaoKey(DtoGcPressureControllerStateCriteria criteria)
        {
            // The criteria are not read.
            DaoGcAppPressctlPrimaryKey daoKey = new DaoGcAppPressctlPrimaryKey();
            return daoKey;          // Will return an empty key because normally we want all records
        }
    }
}
