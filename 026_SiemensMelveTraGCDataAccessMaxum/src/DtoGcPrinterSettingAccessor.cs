using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
using Siemens.MelveTra.GC.DataAccess.Maxum.Utility;

namespace Siemens.MelveTra.GC.DataAccess.Maxum {
    /// <summary>
    /// Provides an implementation of <see cref="IDtoGcPrinterSettingAccessor"/> for Maxum.
    /// </summary>
    internal class DtoGcPrinterSettingAccessor
        : DtoGcGenericAccessorBase<IDtoGcPrinterSetting, DtoGcPrinterSetting, DtoGcPrinterSettingCriteria, DaoGcPrinter, DaoGcPrinterAccessor, DaoGcPrinterPrimaryKey>
        , IDtoGcPrinterSettingAccessor {

        /// <summary>
        /// Maps the contents of a <see cref="DaoGcPrinter"/> object to a <see cref="DtoGcPrinterSetting"/> object.
        /// </summary>
        /// <param name="dao">The input <see cref="DaoGcPrinter"/> object.</param>
        /// <param name="dto">The output <see cref="DtoGcPrinterSetting"/> object.</param>
        protected override void MapDaoToDto(DaoGcPrinter dao, DtoGcPrinterSetting dto) {
            dto.Address = dao.Address;
            dto.Id = dao.Printer_id;
            // Null loop, unit and receive flags become 0 and false; on write they are saved as
            // those values, so a null never comes back.
            dto.Loop = dao.Loop.GetValueOrDefault(0);
            dto.Unit = dao.Unit.GetValueOrDefault(0);
            dto.Name = dao.Printer_name;
            dto.ReceiveAlarms = dao.Alarms_def.GetValueOrDefault(false);
            dto.ReceiveCalibration = dao.Calibration_def.GetValueOrDefault(false);
            dto.ReceiveResults = dao.Results_def.GetValueOrDefault(false);
            // The stored code becomes a PrinterType through mapToDto; codes 1 to 5 are known,
            // anything else reads as None.
            dto.Type = mapToDto(dao.Type);
            dto.LastUsed = dao.Lastused;
        }

        /// <summary>
        /// Maps the contents of a <see cref="DtoGcPrinterSetting"/> object to a <see cref="DaoGcPrinter"/> object.
        /// </summary>
        /// <param name="dto">The input <see cref="DtoGcPrinterSetting"/> object.</param>
        /// <param name="dao">The output <see cref="DaoGcPrinter"/> object.</param>
        protected override void MapDtoToDao(IDtoGcPrinterSetting dto, DaoGcPrinter dao) {
            dao.Address = dto.Address;
            dao.Printer_id = dto.Id;
            dao.Loop = dto.Loop;
            dao.Unit = dto.Unit;
            dao.Printer_name = dto.Name;
            dao.Alarms_def = dto.ReceiveAlarms;
            dao.Results_def = dto.ReceiveResults;
            dao.Calibration_def = dto.ReceiveCalibration;
            dao.Type = this.mapToDao(dto.Type);
            dao.Lastused = dto.LastUsed;
        }

        /// <summary>
        /// Maps an encoded <see cref="Int32"/> value to a <see cref="PrinterType"/>.
        /// </summary>
        /// <param name="encoded">The input encoded value.</param>
        /// <returns></returns>
        private PrinterType mapToDto(int? encoded) {
            // A missing type reads as None, the same as any unknown code.
            if (encoded == null) {
                return PrinterType.None;
            }

            switch (encoded.Value) {
                case 1: { return PrinterType.Dot; }
                case 2: { return PrinterType.Epson; }
                case 3: { return PrinterType.Hp300; }
                case 4: { return PrinterType.LaserJet4; }
                case 5: { return PrinterType.Pcl; }
                // Unknown codes also fall back to None; saving such a row then writes null, so the
                // original code is lost.
                default: return PrinterType.None; // default type
            }
        }

        /// <summary>
        /// Maps a <see cref="PrinterType"/> to its encoded <see cref="Int32"/> value.
        /// </summary>
        /// <param name="printerType">The input <see cref="PrinterType"/> value.</param>
        /// <returns></returns>
        private int? mapToDao(PrinterType printerType) {
            // Must stay the exact inverse of mapToDto for codes 1 to 5; for example Epson is 2 in
            // both directions.
            switch (printerType) {
                // None is stored as null, not as a number, which mapToDto reads back as None.
                case PrinterType.None: { return null; }
                case PrinterType.Dot: { return 1; }
                case PrinterType.Epson: { return 2; }
                case PrinterType.Hp300: { return 3; }
                case PrinterType.LaserJet4: { return 4; }
                case PrinterType.Pcl: { return 5; }
                default: { return null; }
            }
        }

        /// <summary>
        /// Maps the contents of a <see cref="DtoGcPrinterSettingCriteria"/> object to a <see cref="DaoGcPrinterPrimaryKey"/> object.
        /// </summary>
        /// <param name="criteria">The input <see cref="DtoGcPrinterSettingCriteria"/> object.</param>
        /// <returns></returns>
        protected override DaoGcPrinterPrimaryKey mapCriteriaToDaoKey(DtoGcPrinterSettingCriteria criteria) {
            var daoCriteria = new DaoGcPrinterPrimaryKey();
            // An Id of 0 means no filter, so the key field stays unset; a real printer with Id 0
            // cannot be selected by Id.
            if (criteria.Id != 0) {
                daoCriteria.Printer_id = criteria.Id;
            }
            return daoCriteria;
        }
    }
}
