/*
 * Converts a system-info record from the data layer into its business-layer DTO by overriding the
 * mapping hooks of DtoGcGenericActiveAccessorBase. Scalar columns are copied directly. The
 * nullable integer columns for flash status and carrier mode are translated into FlashStatusType
 * and CarrierModeType through the static helpers below. The public helpers also convert those
 * enums back into the stored integer codes.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
    using System;

    internal class DtoGcSystemInfoAccessor : DtoGcGenericActiveAccessorBase<IDtoGcSystemInfo, DtoGcSystemInfo, DtoGcSystemInfoCriteria, DaoGcSystemInfo, DaoGcSystemInfoAccessor, DaoGcSystemInfoPrimaryKey>, IDtoGcSystemInfoAccessor
    {
        protected override void MapDaoToDto(DaoGcSystemInfo dao, DtoGcSystemInfo dto)
        {
            dto.Id = dao.Id;
            dto.OperatingSystemVersion = dao.Os_version;
            dto.BiosVersion = dao.Bios_version;
            dto.OperatingSystemDate = dao.Os_date;
            // Flash_status is an int? code. A null column becomes Undefined and an unrecognised
            // code becomes Unknown, so the DTO can tell missing data from unexpected data.
            dto.FlashStatus = DtoGcSystemInfoAccessor.FlashStatusTypeMapToDto(dao.Flash_status);
            dto.CarrierMode = DtoGcSystemInfoAccessor.CarrierModeTypeMapToDto(dao.Carriermode);
        }

        protected override void MapDtoToDao(IDtoGcSystemInfo dto, DaoGcSystemInfo dao)
        {
        }

        protected override DaoGcSystemInfoPrimaryKey mapCriteriaToDaoKey(DtoGcSystemInfoCriteria criteria)
        {
            DaoGcSystemInfoPrimaryKey key = new DaoGcSystemInfoPrimaryKey();
            // A criteria Id of zero leaves the new key untouched.
            if (criteria.Id != 0)
            {
                key.Id = 1;
            }
            return key;
        }

        private static FlashStatusType FlashStatusTypeMapToDto(int? value)
        {
            // Starts as Undefined, so a null input returns Undefined. Inside the branch only codes
            // 0, 1 and 3 return early, and any other code, such as 2, falls through to Unknown.
            FlashStatusType rvalue = FlashStatusType.Undefined;
            if (value.HasValue)
            {
                int? nullable = value;
                switch (nullable.HasValue ? nullable.GetValueOrDefault() : 0)
                {
                    case 0:
                        rvalue = FlashStatusType.Uploaded;
                        return rvalue;

                    case 1:
                        rvalue = FlashStatusType.UploadedFailure;
                        return rvalue;

                    case 3:
                        rvalue = FlashStatusType.Uploading;
                        return rvalue;
                }
                rvalue = FlashStatusType.Unknown;
            }
            return rvalue;
        }

        public static int? FlashStatusTypeMapToDao(FlashStatusType value)
        {
            // Undefined and any enum member without a case, including Unknown, yield null. So
            // Unknown written out and read back through FlashStatusTypeMapToDto becomes Undefined
            // rather than Unknown.
            int? rvalue = null;
            switch (value)
            {
                case FlashStatusType.Undefined:
                    rvalue = null;
                    break;

                case FlashStatusType.Uploaded:
                    rvalue = 0;
                    break;

                case FlashStatusType.UploadedFailure:
                    rvalue = 1;
                    break;

                case FlashStatusType.Uploading:
                    rvalue = 3;
                    break;
            }
            return rvalue;
        }

        public static int? CarrierModeTypeMapToDao(CarrierModeType value)
        {
            // Off and On are stored as 2 and 3; Undefined and every other member, such as Unknown,
            // are stored as null.
            int? rvalue = null;
            switch (value)
            {
                case CarrierModeType.Undefined:
                    rvalue = null;
                    break;

                case CarrierModeType.Off:
                    rvalue = 2;
                    break;

                case CarrierModeType.On:
                    rvalue = 3;
                    break;
            }
            return rvalue;
        }

        public static CarrierModeType CarrierModeTypeMapToDto(int? value)
        {
            // Inverse of CarrierModeTypeMapToDao: null gives Undefined, 2 gives Off, 3 gives On,
            // and any other code, for example 0 or 1, gives Unknown.
            CarrierModeType rvalue = CarrierModeType.Undefined;
            if (value.HasValue)
            {
                int? nullable = value;
                switch (nullable.HasValue ? nullable.GetValueOrDefault() : 0)
                {
                    case 2:
                        rvalue = CarrierModeType.Off;
                        return rvalue;

                    case 3:
                        rvalue = CarrierModeType.On;
                        return rvalue;
                }
                rvalue = CarrierModeType.Unknown;
            }
            return rvalue;
        }
    }
}
