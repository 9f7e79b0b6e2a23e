/*
 * Maps digital input rows into read-only digital input state objects for the generic active
 * accessor base. Writing back throws NotSupportedException, and the criteria mapping ignores the
 * criteria and returns a key with no fields set here.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using System;
    using GC.BusinessLogic.Interfaces;
    using Generated;

    internal class DtoGcDigitalIntputStateAccessor :
        DtoGcGenericActiveAccessorBase<IDtoGcDigitalInputState,DtoGcDigitalInputState,DtoGcDigitalInputStateCriteria,DaoGcAppdi,DaoGcAppdiAccessor,DaoGcAppdiPrimaryKey>,
        IDtoGcDigitalInputStateAccessor
    {
        #region Implementation of DtoGcGenericActiveAccessorBase<IDtoGcDigitalInputState,DtoGcDigitalInputState,DtoGcDigitalInputStateCriteria,DaoGcAppdi,DaoGcAppdiAccessor,DaoGcAppdiPrimaryKey>

        protected override void MapDaoToDto(DaoGcAppdi dao, DtoGcDigitalInputState dto)
        {
            dto.ApplicationId = dao.Application_id;
            dto.Enable = dao.Enable;
            dto.Id = dao.Id;
            dto.Name = dao.Name;

            // The nullable integer status column is converted to the IoStatus enum by the shared
            // converter.
            dto.IoStatus = InterfaceEnumsConverters.ConvertNullableInt32ToIoStatus(dao.Io_status);
            dto.Text0 = dao.Text0;
            dto.Text1 = dao.Text1;
            dto.Value = dao.Value;
            // LimitId and LimitAppId come from the limit reference and limit application columns;
            // BelongsTo carries the hardware reference.
            dto.LimitId = dao.Limitref;
            dto.LimitAppId = dao.Limitapp;
            dto.BelongsTo = dao.Hrdwrref;
        }

        protected override void MapDtoToDao(IDtoGcDigitalInputState dto, DaoGcAppdi dao)
        {
            throw new NotSupportedException();
        }

        protected override DaoGcAppdiPrimaryKey mapCriteriaToDaoKey(DtoGcDigitalInputStateCriteria criteria)
        {
            var key = new DaoGcAppdiPrimaryKey();
            return key;
        }

        #endregion
    }
}
