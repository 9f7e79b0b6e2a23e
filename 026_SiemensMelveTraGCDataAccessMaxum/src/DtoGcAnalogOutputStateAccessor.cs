using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.DataAccess.Maxum.Utility;

namespace Siemens.MelveTra.GC.DataAccess.Maxum {

    /// <summary>
    /// Provides implementation of <see cref="IDtoGcAnalogOutputStateAccessor"/> for Maxum
    /// </summary>
    internal class DtoGcAnalogOutputStateAccessor
            : DtoGcGenericActiveAccessorBase<IDtoGcAnalogOutputState, DtoGcAnalogOutputState, DtoGcAnalogOutputStateCriteria, DaoGcAppao, DaoGcAppaoAccessor, DaoGcAppaoPrimaryKey>,
                IDtoGcAnalogOutputStateAccessor {

        /// <summary>
        /// Maps the contents of a <see cref="DaoGcAppao"/> object to a <see cref="DtoGcAnalogOutputState"/> object.
        /// </summary>
        /// <param name="dao">The input <see cref="DaoGcAppao"/> object.</param>
        /// <param name="dto">The output <see cref="DtoGcAnalogOutputState"/> object.</param>
        protected override void MapDaoToDto(DaoGcAppao dao, DtoGcAnalogOutputState dto) {
            dto.ApplicationId = dao.Application_id;
            dto.Enable = dao.Enable;
            dto.Id = dao.Id;
            dto.Name = dao.Name;
            // A null Io_status is handed to the converter as is, so how an unknown status appears
            // depends on that converter.
            dto.IoStatus = InterfaceEnumsConverters.ConvertNullableInt32ToIoStatus(dao.Io_status);

            dto.UnitText = dao.Unittext;
            dto.Readback = dao.Readback;
            dto.Zero = dao.Zero;
            dto.FullScale = dao.Fullscale;
            dto.BelongsTo = dao.Hrdwrref;
            // Unit text may only be edited when the output has no hardware reference; an output
            // tied to hardware keeps the unit text it has.
            dto.SupportsUnitTextModification = !dao.Hrdwrref.HasValue;
            dto.UseStartupValue = dao.Use_startupvalue;
            dto.StartupValue = dao.Startupvalue;
        }

        /// <summary>
        /// Not supported since write operations are not available.
        /// </summary>
        /// <param name="dto">The input <see cref="IDtoGcAnalogOutputState"/> object.</param>
        /// <param name="dao">The output <see cref="DaoGcAppao"/> object.</param>
        protected override void MapDtoToDao(IDtoGcAnalogOutputState dto, DaoGcAppao dao) {
            // This accessor only reads state, so any attempt to write a DTO back throws rather
            // than silently doing nothing.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Returns an empty primary key.
        /// </summary>
        /// <param name="criteria">The input <see cref="DtoGcAnalogOutputStateCriteria"/> object.</param>
        /// <returns></returns>
        protected override DaoGcAppaoPrimaryKey mapCriteriaToDaoKey(DtoGcAnalogOutputStateCriteria criteria) {
            // No criteria field is copied, so the key is always empty and any criteria passed in
            // are ignored; the query is not narrowed by key.
            var daoCriteria = new DaoGcAppaoPrimaryKey();
            return daoCriteria;
        }
    }
}
