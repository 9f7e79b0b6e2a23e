/*
 * Maps digital output rows into read-only digital output state objects for the generic active
 * accessor base. Writing back throws NotSupportedException, and the criteria mapping ignores the
 * criteria and returns a key with no fields set here.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using System;
    using GC.BusinessLogic.Interfaces;
    using Generated;

    internal class DtoGcDigitalOutputStateAccessor :
        DtoGcGenericActiveAccessorBase<IDtoGcDigitalOutputState,DtoGcDigitalOutputState,DtoGcDigitalOutputStateCriteria,DaoGcAppdo,DaoGcAppdoAccessor,DaoGcAppdoPrimaryKey>,
        IDtoGcDigitalOutputStateAccessor
    {
        #region Implementation of DtoGcGenericActiveAccessorBase<IDtoGcDigitalOutputState,DtoGcDigitalOutputState,DtoGcDigitalOutputStateCriteria,DaoGcAppdo,DaoGcAppdoAccessor,DaoGcAppdoPrimaryKey>

        protected override void MapDaoToDto(DaoGcAppdo dao, DtoGcDigitalOutputState dto)
        {
            dto.ApplicationId = dao.Application_id;
            dto.Enable = dao.Enable;
            dto.Id = dao.Id;
            dto.Name = dao.Name;

            dto.Injection = dao.Injection;

            // IoStatus comes from the nullable integer status column through the shared converter.
            dto.IoStatus = InterfaceEnumsConverters.ConvertNullableInt32ToIoStatus(dao.Io_status);
            dto.Text0 = dao.Text0;
            dto.Text1 = dao.Text1;

            // Value is taken from the readback column, not from a written value.
            dto.Value = dao.Readback;
            dto.BelongsTo = dao.Hrdwrref;

            // The startup settings are not read from the row; this mapping always clears both to
            // null.
            dto.UseStartupValue = null;
            dto.StartupValue = null;
        }

        protected override void MapDtoToDao(IDtoGcDigitalOutputState dto, DaoGcAppdo dao)
        {
            throw new NotSupportedException();
        }

        protected override DaoGcAppdoPrimaryKey mapCriteriaToDaoKey(DtoGcDigitalOutputStateCriteria criteria)
        {
            var key = new DaoGcAppdoPrimaryKey();
            return key;
        }

        #endregion
    }
}
