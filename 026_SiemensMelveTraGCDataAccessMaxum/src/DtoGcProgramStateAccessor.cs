using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.DataAccess.Maxum.Utility;

namespace Siemens.MelveTra.GC.DataAccess.Maxum {
    /// <summary>
    /// Provides implementation of <see cref="IDtoGcProgramStateAccessor"/> for Maxum
    /// </summary>
    internal class DtoGcProgramStateAccessor
        : DtoGcGenericActiveAccessorBase<IDtoGcProgramState, DtoGcProgramState, DtoGcProgramStateCriteria, DaoGcProgram, DaoGcProgramAccessor, DaoGcProgramPrimaryKey>,
            IDtoGcProgramStateAccessor {

        /// <summary>
        /// Used to mention list of fields that should be excluded in 'Select *'.
        /// In this particular case DAO.Program needs to exclude for data member pcode and scode of type Blob.
        /// </summary>
        protected override void AddExcludedFields() {
            // The base exclusions are kept first, then the two Blob columns are added so state
            // queries do not load program code.
            base.AddExcludedFields();
            // These names must match the database columns; a mismatch would pull the Blob data
            // back into every state read.
            excludedFields.Add("pcode");
            excludedFields.Add("scode");
        }

        /// <summary>
        /// Maps the contents of a <see cref="DaoGcProgram"/> object to a <see cref="DtoGcProgramState"/> object.
        /// </summary>
        /// <param name="dao">The input <see cref="DaoGcProgram"/> object.</param>
        /// <param name="dto">The output <see cref="DtoGcProgramState"/> object.</param>
        protected override void MapDaoToDto(DaoGcProgram dao, DtoGcProgramState dto) {
            dto.ApplicationId = dao.Appcontext;
            dto.Id = dao.Id;
            dto.Instance = dao.Instance;
            // Only key fields, status and timestamp are read, which is all the state needs.
            dto.Status = InterfaceEnumsConverters.ProgramStatusTypeMapToDto(dao.Status);
            dto.Timestamp = dao.Timestamp;
        }

        /// <summary>
        /// Maps the key fields and status of a <see cref="IDtoGcProgramState"/> object to a <see cref="DaoGcProgram"/> object.
        /// </summary>
        /// <param name="dto">The input <see cref="IDtoGcProgramState"/> object.</param>
        /// <param name="dao">The output <see cref="DaoGcProgram"/> object.</param>
        protected override void MapDtoToDao(IDtoGcProgramState dto, DaoGcProgram dao) {
            // Writes only the key fields and status; the timestamp is not written back, and the
            // other program columns are not set by this mapping.
            dao.Appcontext = dto.ApplicationId;
            dao.Id = dto.Id;
            dao.Instance = dto.Instance;
            dao.Status = InterfaceEnumsConverters.ProgramStatusTypeMapToDao(dto.Status);
        }

        /// <summary>
        /// Returns an empty primary key.
        /// </summary>
        /// <param name="criteria"><see cref="DtoGcProgramStateCriteria"/></param>
        /// <returns></returns>
        protected override DaoGcProgramPrimaryKey mapCriteriaToDaoKey(DtoGcProgramStateCriteria criteria) {
            // No criteria field is copied, so the key is always empty and any criteria passed in
            // are ignored; the query is not narrowed by key.
            var daoCriteria = new DaoGcProgramPrimaryKey();
            return daoCriteria;
        }
    }
}
