/*
 * Maps the analyzer's single system-control row to and from the ADH settings object through the
 * generic accessor base, which calls the overridden mapping and key methods. Every read and write
 * targets the row with Id 1, whatever criteria are passed. The HCI format is stored as a small
 * integer code, and the two private helpers translate it in each direction.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using System;
    using System.Collections.Generic;

    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

    internal class DtoGcAdhSettingsAccessor : DtoGcGenericAccessorBase<IDtoGcAdhSettings, DtoGcAdhSettings, object, DaoGcSystemControl, DaoGcSystemControlAccessor, DaoGcSystemControlPrimaryKey>, IDtoGcAdhSettingsAccessor
    {
        protected override void MapDaoToDto(DaoGcSystemControl dao, DtoGcAdhSettings dto)
        {
            dto.DefaultApplicationId = dao.Adh_application;
            dto.Format = this.mapFormatToDto(dao.Adh_trtformat);
            // A null loop or unit reads as 0, so after reading, a stored null cannot be told apart
            // from a stored 0.
            dto.Loop = dao.Loop.GetValueOrDefault(0);
            dto.Unit = dao.Unit.GetValueOrDefault(0);
        }

        protected override void MapDtoToDao(IDtoGcAdhSettings dto, DaoGcSystemControl dao)
        {
            // Pins the write to the same single row that mapCriteriaToDaoKey reads.
            dao.Id = 1;
            dao.Loop = dto.Loop;
            dao.Unit = dto.Unit;
            dao.Adh_application = dto.DefaultApplicationId;
            dao.Adh_trtformat = this.mapFormatToDao(dto.Format);
        }

        private AdhHciFormats mapFormatToDto(int? encoded)
        {
            // Null and any code outside 0 to 3 both read as NULL. For example, a stored 7 comes
            // back as NULL and, if saved again, is written as null.
            if (!encoded.HasValue) return AdhHciFormats.NULL;

            var result = AdhHciFormats.NULL;
            switch (encoded.Value)
            {
                case 0:
                    result = AdhHciFormats.HCI_H;
                    break;
                case 1:
                    result = AdhHciFormats.HCI_C01;
                    break;
                case 2:
                    result = AdhHciFormats.HCI_C04;
                    break;
                case 3:
                    result = AdhHciFormats.HCI_A;
                    break;
            }

            return result;
        }

        private int? mapFormatToDao(AdhHciFormats adhHciFormats)
        {
            // Inverse of mapFormatToDto: NULL becomes a null column and the four formats become
            // codes 0 to 3.
            switch (adhHciFormats)
            {
                case AdhHciFormats.NULL:
                    return null;
                case AdhHciFormats.HCI_H:
                    return 0;
                case AdhHciFormats.HCI_C01:
                    return 1;
                case AdhHciFormats.HCI_C04:
                    return 2;
                case AdhHciFormats.HCI_A:
                    return 3;
            }
            return null;
        }

        protected override DaoGcSystemControlPrimaryKey mapCriteriaToDaoKey(object criteria)
        {
            return new DaoGcSystemControlPrimaryKey
                       {
                           Id = 1
                       };
        }
    }
}
