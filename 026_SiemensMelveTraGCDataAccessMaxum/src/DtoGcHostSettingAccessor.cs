using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.DataAccess.Maxum.Utility;

namespace Siemens.MelveTra.GC.DataAccess.Maxum {
    /// <summary>
    /// Provides implementation of <see cref="IDtoGcHostSettingAccessor"/> for Maxum
    /// </summary>
    internal class DtoGcHostSettingAccessor
        : DtoGcGenericAccessorBase<IDtoGcHostSetting, DtoGcHostSetting, DtoGcHostSettingCriteria, DaoGcHost, DaoGcHostAccessor, DaoGcHostPrimaryKey>,
            IDtoGcHostSettingAccessor {

        /// <summary>
        /// Maps the contents of a <see cref="DaoGcHost"/> object to a <see cref="DtoGcHostSetting"/> object.
        /// </summary>
        /// <param name="dao">The input <see cref="DaoGcHost"/> object.</param>
        /// <param name="dto">The output <see cref="DtoGcHostSetting"/> object.</param>
        protected override void MapDaoToDto(DaoGcHost dao, DtoGcHostSetting dto) {
            dto.Id = dao.Host_id;
            dto.Name = dao.Host_name;
            dto.Loop = dao.Loop;
            dto.Unit = dao.Unit;
            dto.Address = dao.Address;
            dto.Type = InterfaceEnumsConverters.ConvertNullableIntToHostType(dao.Type);
            // Host_def is shown as Enabled and Print_def as LogTransmission; keep both directions
            // paired when renaming.
            dto.Enabled = dao.Host_def;
            dto.LogTransmission = dao.Print_def;
            dto.ScaleFactor = dao.Scale_factor;
            dto.AnalyzerId = dao.Anlzref;
            dto.LastUsed = dao.Lastused;
        }

        /// <summary>
        /// Maps the contents of a <see cref="DtoGcHostSetting"/> object to a <see cref="DaoGcHost"/> object.
        /// </summary>
        /// <param name="dto">The input <see cref="DtoGcHostSetting"/> object.</param>
        /// <param name="dao">The output <see cref="DaoGcHost"/> object.</param>
        protected override void MapDtoToDao(IDtoGcHostSetting dto, DaoGcHost dao) {
            // Address is read into the DTO but never written back, so a changed Address on the DTO
            // is not stored by this mapping.
            dao.Host_id = dto.Id;
            dao.Host_name = dto.Name;
            dao.Loop = dto.Loop;
            dao.Unit = dto.Unit;
            dao.Type = InterfaceEnumsConverters.ConvertHostTypeToNullableInt(dto.Type);
            dao.Host_def = dto.Enabled;
            dao.Print_def = dto.LogTransmission;
            dao.Scale_factor = dto.ScaleFactor;
            dao.Anlzref = dto.AnalyzerId;
            dao.Lastused = dto.LastUsed;
        }

        /// <summary>
        /// Maps <see cref="DtoGcHostSettingCriteria"/> to <see cref="DaoGcHostPrimaryKey"/>.
        /// </summary>
        /// <param name="criteria">The <see cref="DtoGcHostSettingCriteria"/> criteria object containing the parameters.</param>
        /// <returns></returns>
        protected override DaoGcHostPrimaryKey mapCriteriaToDaoKey(DtoGcHostSettingCriteria criteria) {
            var daoCriteria = new DaoGcHostPrimaryKey();

            // An Id of 0 means no filter, so the key field stays unset; a real host with Id 0
            // cannot be selected by Id.
            if (criteria.Id != 0) {
                daoCriteria.Host_id = criteria.Id;
            }
            return daoCriteria;
        }
    }
}
