using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.DataAccess.Maxum.Utility;

namespace Siemens.MelveTra.GC.DataAccess.Maxum {

    /// <summary>
    /// Provides implementation of <see cref="IDtoGcDigitalOutputStateAccessor"/> for Maxum
    /// </summary>
    internal class DtoGcDigitalOutputStateAccessor
            : DtoGcGenericActiveAccessorBase<IDtoGcDigitalOutputState, DtoGcDigitalOutputState, DtoGcDigitalOutputStateCriteria, DaoGcAppdo, DaoGcAppdoAccessor, DaoGcAppdoPrimaryKey>,
                IDtoGcDigitalOutputStateAccessor {

        /// <summary>
        /// Maps the contents of a <see cref="DaoGcAppdo"/> object to a <see cref="DtoGcDigitalOutputState"/> object.
        /// </summary>
        /// <param name="dao">The input <see cref="DaoGcAppdo"/> object.</param>
        /// <param name="dto">The output <see cref="DtoGcDigitalOutputState"/> object.</param>
        protected override void MapDaoToDto(DaoGcAppdo dao, DtoGcDigitalOutputState dto) {
            dto.ApplicationId = dao.Application_id;
            dto.Enable = dao.Enable;
            dto.Id = dao.Id;
            dto.Name = dao.Name;
            dto.Injection = dao.Injection;
            dto.IoStatus = InterfaceEnumsConverters.ConvertNullableInt32ToIoStatus(dao.Io_status);
            dto.Text0 = dao.Text0;
            dto.Text1 = dao.Text1;
            // The DTO Value comes from the hardware readback column, not a setpoint, so it shows
            // what the output actually reports.
            dto.Value = dao.Readback;
            dto.BelongsTo = dao.Hrdwrref;
            dto.UseStartupValue = dao.Use_startupvalue;
            dto.StartupValue = dao.Startupvalue;
        }

        /// <summary>
        /// Not supported since write operations are not available.
        /// </summary>
        /// <param name="dto">The input <see cref="IDtoGcDigitalOutputState"/> object.</param>
        /// <param name="dao">The output <see cref="DaoGcAppdo"/> object.</param>
        protected override void MapDtoToDao(IDtoGcDigitalOutputState dto, DaoGcAppdo dao) {
            // This accessor only reads state, so any attempt to write a DTO back throws rather
            // than silently doing nothing.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Returns an empty primary key.
        /// </summary>
        /// <param name="criteria">The input <see cref="DtoGcDigitalOutputStateCriteria"/> object.</param>
        /// <returns></returns>
        protected override DaoGcAppdoPrimaryKey mapCriteriaToDaoKey(DtoGcDigitalOutputStateCriteria criteria) {
            // No criteria field is copied, so the key is always empty and any criteria passed in
            // are ignored; the query is not narrowed by key.
            var daoCriteria = new DaoGcAppdoPrimaryKey();
            return daoCriteria;
        }
    }
}
