/*
 * Converts printer settings between the generated printer record and the business-logic printer
 * setting through overrides that the generic accessor base calls. MapDaoToDto fills a setting from
 * a record and turns missing nullable fields into 0 or false. MapDtoToDao writes a setting back
 * onto a record. mapCriteriaToDaoKey builds the lookup key. The printer type is stored as a
 * nullable int code, and the two private map methods translate it in each direction.
 */
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// This is the accessor for IDtoGcPrinterSetting which will get information about Printer settings
    /// </summary>
    internal class DtoGcPrinterSettingAccessor : DtoGcGenericAccessorBase<IDtoGcPrinterSetting, DtoGcPrinterSetting, DtoGcPrinterSettingCriteria, DaoGcPrinter, DaoGcPrinterAccessor, DaoGcPrinterPrimaryKey>, IDtoGcPrinterSettingAccessor
    {
        /// <summary>
        /// Maps dao to dto
        /// </summary>
        /// <param name="dao">the dao to be mapped</param>
        /// <param name="dto">the dto to map to</param>
        protected override void MapDaoToDto(DaoGcPrinter dao, DtoGcPrinterSetting dto)
        {
            dto.Address = dao.Address;
            dto.Id = dao.Printer_id;
            // A missing loop, unit or receive flag becomes 0 or false here, so a record read with
            // a null Loop is written back by MapDtoToDao as 0 rather than null.
            dto.Loop = dao.Loop.GetValueOrDefault(0);
            dto.Name = dao.Printer_name;
            dto.ReceiveAlarms = dao.Alarms_def.GetValueOrDefault(false);
            dto.ReceiveCalibration = dao.Calibration_def.GetValueOrDefault(false);
            dto.ReceiveResults = dao.Results_def.GetValueOrDefault(false);
            dto.Type = mapToDto(dao.Type);
            dto.Unit = dao.Unit.GetValueOrDefault(0);
            // LastUsed is set to null by this mapping whatever the record holds.
            dto.LastUsed = null;
        }

        /// <summary>
        /// Maps dto to dao
        /// </summary>
        /// <param name="dto">the dto to be mapped</param>
        /// <param name="dao">the dao to map to</param>
        protected override void MapDtoToDao(IDtoGcPrinterSetting dto, DaoGcPrinter dao)
        {
            dao.Address = dto.Address;
            dao.Printer_id = dto.Id;
            dao.Loop = dto.Loop;
            dao.Printer_name = dto.Name;
            dao.Alarms_def = dto.ReceiveAlarms;
            dao.Results_def = dto.ReceiveResults;
            dao.Calibration_def = dto.ReceiveCalibration;
            dao.Type = mapToDao(dto.Type);
            dao.Unit = dto.Unit;
        }

        /// <summary>
        /// Decodes the stored type code: 1 to 5 map to the listed types in order, and null or any
        /// other code, such as 0 or 7, gives PrinterType.NULL.
        /// </summary>
        private PrinterType mapToDto(int? encoded)
        {
            if (encoded == null)
            {
                return PrinterType.NULL;
            }

            switch (encoded.Value)
            {
                case 1:
                    return PrinterType.ADH_Standard;
                case 2:
                    return PrinterType.ADH_Alternative;
                case 3:
                    return PrinterType.TCP;
                case 4:
                    return PrinterType.Email;
                case 5:
                    return PrinterType.PrintClient;
                default:
                    return PrinterType.NULL;
            }
        }

        /// <summary>
        /// Inverse of mapToDto: PrinterType.NULL and any unlisted value are stored as null, so a
        /// record read with code 7 is saved back as null.
        /// </summary>
        private int? mapToDao(PrinterType printerType)
        {
            switch (printerType)
            {
                case PrinterType.NULL:
                    return null;
                case PrinterType.ADH_Standard:
                    return 1;
                case PrinterType.ADH_Alternative:
                    return 2;
                case PrinterType.TCP:
                    return 3;
                case PrinterType.Email:
                    return 4;
                case PrinterType.PrintClient:
                    return 5;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Maps untyped criteria to dao primary key
        /// </summary>
        /// <param name="criteria">the criteria</param>
        /// <returns>returns the primary key</returns>
        protected override DaoGcPrinterPrimaryKey mapCriteriaToDaoKey(DtoGcPrinterSettingCriteria criteria)
        {
            DaoGcPrinterPrimaryKey primaryKey = new DaoGcPrinterPrimaryKey();

            // An Id of 0 counts as unset, so Printer_id keeps its default value and a criteria for
            // printer 0 builds the same key as one with no id.
            if (criteria.Id != default(int))
            {
                primaryKey.Printer_id = criteria.Id;
            }
            return primaryKey;
        }
    }
}
