/*
 * Maps the analyzer's system info view (OS, BIOS and flash status) into DTOs through the generic
 * active accessor base. Writing back throws NotSupportedException. The two static helpers convert
 * flash status between the stored nullable int and the DTO enum, and the reverse helper is public.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcSystemInfoAccessor :
        DtoGcGenericActiveAccessorBase<IDtoGcSystemInfo, DtoGcSystemInfo, DtoGcSystemInfoCriteria, DaoGcSystemInfo, DaoGcSystemInfoAccessor, DaoGcSystemInfoPrimaryKey>,
        IDtoGcSystemInfoAccessor
    {
        protected override void MapDaoToDto(DaoGcSystemInfo dao, DtoGcSystemInfo dto)
        {
            dto.Id = dao.Id;
            dto.OperatingSystemVersion = dao.Os_version;;
            dto.BiosVersion = dao.Bios_version;
            dto.OperatingSystemDate = dao.Os_date;
            dto.FlashStatus = FlashStatusTypeMapToDto(dao.Flash_status);
            // The view has no carrier mode column, so every DTO gets CarrierModeType.NULL.
            dto.CarrierMode = CarrierModeType.NULL;
        }

        protected override void MapDtoToDao(IDtoGcSystemInfo dto, DaoGcSystemInfo dao)
        {
            // This TinDao is a view. There currently is no accessor to this view, so we cannot do mapping.
            throw new NotSupportedException();
        }

        protected override DaoGcSystemInfoPrimaryKey mapCriteriaToDaoKey(DtoGcSystemInfoCriteria criteria)
        {
            DaoGcSystemInfoPrimaryKey key = new DaoGcSystemInfoPrimaryKey();
            // Any non-zero criteria Id selects row 1; for example Id 5 gives key Id 1. An Id of 0
            // leaves the key Id unset.
            if (criteria.Id != 0) key.Id = 1;

            return key;
        }
        /// <summary>
        /// Stored values map as null to NULL, 0 to UnknownOrComplete, 1 to Complete and 3 to
        /// InProgress. Any other number, such as 2, becomes Unknown.
        /// </summary>
        private static FlashStatusType FlashStatusTypeMapToDto(int? value)
        {
            //Dao can hold a Null value
            FlashStatusType selectedValue = FlashStatusType.NULL;
            if (value != null)
            {
                switch (value)
                {
                    case 0:
                        selectedValue = FlashStatusType.UnknownOrComplete;
                        break;
                    case 1:
                        selectedValue = FlashStatusType.Complete;
                        break;
                    case 3:
                        selectedValue = FlashStatusType.InProgress;
                        break;
                    default:
                        selectedValue = FlashStatusType.Unknown;
                        break;
                }
            }
            return selectedValue;
        }
        public static int? FlashStatusTypeMapToDao(FlashStatusType value)
        {
            //Dao can hold a Null value
            int? selectedValue = null;
            // Unknown has no case, so it leaves selectedValue null. A row read as 2 therefore
            // becomes Unknown and then null, and does not round-trip to 2.
            switch (value)
            {
                case FlashStatusType.NULL:
                    selectedValue = null;
                    break;
                case FlashStatusType.UnknownOrComplete:
                    selectedValue = 0;
                    break;
                case FlashStatusType.Complete:
                    selectedValue = 1;
                    break;
                case FlashStatusType.InProgress:
                    selectedValue = 3;
                    break;
            }  
            return selectedValue;
        }
    }
}
