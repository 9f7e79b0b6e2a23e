/*
 * Maps the generated system-information DAO into its DTO for the active generic accessor base. It
 * also converts the flash status between the nullable integer column and FlashStatusType. Here
 * only the read mapping and key building are overridden, plus the two flash-status helpers.
 */
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using System;
using System.Collections.Generic;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcSystemInfoAccessor : DtoGcGenericActiveAccessorBase<IDtoGcSystemInfo,
        DtoGcSystemInfo,
        DtoGcSystemInfoCriteria,
        DaoGcSystemInfo, DaoGcSystemInfoAccessor, DaoGcSystemInfoPrimaryKey>, IDtoGcSystemInfoAccessor
    {
        protected override void MapDaoToDto(DaoGcSystemInfo dao, DtoGcSystemInfo dto)
        {
            dto.Id = dao.Id;
            dto.OperatingSystemVersion = dao.Os_version;
            dto.BiosVersion = dao.Bios_version;
            dto.OperatingSystemDate = dao.Os_date;
            dto.FlashStatus = FlashStatusTypeMapToDto(dao.Flash_status);
            // CarrierMode is not taken from the DAO; every DTO read here reports Off.
            dto.CarrierMode = CarrierModeType.Off;
        }

        protected override DaoGcSystemInfoPrimaryKey mapCriteriaToDaoKey(DtoGcSystemInfoCriteria criteria)
        {
            DaoGcSystemInfoPrimaryKey key = new DaoGcSystemInfoPrimaryKey();
            // Any non-zero criteria Id selects key 1: Id 5 and Id 1 both give key.Id 1, while Id 0
            // leaves the key unset.
            if (criteria.Id != default(int))
            {
                key.Id = 1;
            }
            return key;
        }

        /// <summary>
        /// Converts Interface value to Dto
        /// </summary>
        /// <param name="value"></param>
        /// <returns>value as Dto</returns>
        private static FlashStatusType FlashStatusTypeMapToDto(int? value)
        {
            // A null column gives Unknown; 0, 1 and 3 map to named states, and any other integer,
            // such as 2, becomes Invalid.
            FlashStatusType res = FlashStatusType.Unknown;

            if (value.HasValue)
            {
                switch (value.GetValueOrDefault())
                {
                    case 0:
                        res = FlashStatusType.Busy;
                        break;
                    case 1:
                        res = FlashStatusType.Idle;
                        break;
                    case 3:
                        res = FlashStatusType.CompletedWithErrors;
                        break;
                    default:
                        res = FlashStatusType.Invalid;
                        break;
                }

            }
            return res;
        }
        /// <summary>
        /// Converts Dto value to Dao
        /// </summary>
        /// <param name="value"></param>
        /// <returns>value as Dao</returns>
        public static int? FlashStatusTypeMapToDao(FlashStatusType value)
        {
            // Unknown, Invalid and any unlisted value produce null, so an Invalid status written
            // back through this method reads again as Unknown.
            int? res = null;
            switch (value)
            {
                case FlashStatusType.Unknown:
                    res = null;
                    break;
                case FlashStatusType.Busy:
                    res = 0;
                    break;
                case FlashStatusType.Idle:
                    res = 1;
                    break;
                case FlashStatusType.CompletedWithErrors:
                    res = 3;
                    break;
            }
            return res;
        }
    }
}
