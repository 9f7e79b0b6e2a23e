/*
 * Maps detector rows from the Maxum data layer into read-only detector state DTOs through the
 * generic active accessor base. MapDaoToDto copies the identity and setting columns and derives
 * each Supports flag from whether the matching reference column is set. Analog readings whose
 * source is absent become NaN, so callers can tell "no signal" apart from a reading of zero.
 * Writing back is refused, and criteria map to an empty primary key.
 */
using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    internal class DtoGcDetectorStateAccessor : DtoGcGenericActiveAccessorBase<IDtoGcDetectorState, DtoGcDetectorState, DtoGcDetectorStateCriteria, DaoGcAppDetector, DaoGcAppDetectorAccessor, DaoGcAppDetectorPrimaryKey>, IDtoGcDetectorStateAccessor
    {
        protected override void MapDaoToDto(DaoGcAppDetector dao, DtoGcDetectorState dto)
        {
            dto.ApplicationId = dao.Application_id;
            dto.Id = dao.Id;
            dto.Name = dao.Name;

            // A signal value exists only when both the measurement reference and the measurement
            // value are present; if either is null, SignalValue is NaN.
            dto.SupportsSignalValue = (dao.Measref != null) && (dao.Meas != null);
            if (dto.SupportsSignalValue)
                dto.SignalValue = dao.Meas.Value;
            else
                dto.SignalValue = double.NaN;

            dto.Status = mapStatusToDto(dao.Status);

            dto.MinSamplePeriod = dao.Minsamp;
            dto.MaxSamplePeriod = dao.Maxsamp;
            // Chrom_status is a nullable bit mask: 1 is local real-time chromatogram, 2 is remote,
            // 4 is local chart recorder and 8 is remote chart recorder. For example, 5 turns on
            // the local chromatogram and the local recorder and leaves both remote flags off. A
            // null status turns all four flags on.
            dto.RtChromOnLocal = ((dao.Chrom_status & 1) != 0) || (dao.Chrom_status == null);
            dto.RtChromOnRemote = ((dao.Chrom_status & 2) != 0) || (dao.Chrom_status == null);
            dto.LocalChartRecorder = ((dao.Chrom_status & 4) != 0) || (dao.Chrom_status == null);
            dto.RemoteChartRecorder = ((dao.Chrom_status & 8) != 0) || (dao.Chrom_status == null);
            dto.YMult = dao.Ymult;
            dto.YUnits = dao.Yunits;
            dto.BalanceLimit = dao.Dobalancelimit;
            dto.SupportsFlame = (dao.Flamediref != null) && (dao.Flame != null);
            if (dto.SupportsFlame)
                dto.Flame = dao.Flame.Value;
            else
                dto.Flame = false;

            // Missing nullable columns fall back to fixed values: false for the bias, gain and
            // invert flags, and NaN for the balance signal.
            dto.DisableBias = dao.Disableread.GetValueOrDefault(false);
            dto.BalanceSignal = dao.Balance_sig.GetValueOrDefault(double.NaN);
            dto.SupportsBalanceSignal = dao.Balairef != null;
            dto.BalanceRead = dao.Balanceread;
            dto.SelectGain = dao.Gainread.GetValueOrDefault(false);
            dto.InvertSignal = dao.Invertread.GetValueOrDefault(false);
            dto.BridgeVoltage = dao.Bridge_volt_read;
            dto.SupportsBridgeCurrent = dao.Bridge_current_airef != null;
            // Bridge current and bridge power are copied only when their analog input reference
            // exists; otherwise they are NaN, even if a read value is present.
            if (dto.SupportsBridgeCurrent)
                dto.BridgeCurrent = dao.Bridge_current_read;
            else
                dto.BridgeCurrent = double.NaN;
            dto.BridgeEnable = dao.Bridge_enable_read;
            dto.BridgeGain = dao.Bridge_gain_read;
            dto.SupportsBridgePower = (dao.Bridge_power_airef != null);
            if (dto.SupportsBridgePower)
                dto.BridgePower = dao.Bridge_power_read;
            else
                dto.BridgePower = double.NaN;
        }
        private ControllerStatus mapStatusToDto(int? daoStatus)
        {
            return InterfaceEnumsConverters.ConvertNullableInt32ToControllerStatus(daoStatus);
        }

        /// <summary>
        /// Detector state is read only through this accessor, so any mapping back to a row throws
        /// NotSupportedException.
        /// </summary>
        protected override void MapDtoToDao(IDtoGcDetectorState dto, DaoGcAppDetector dao)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The criteria are not read, so the returned key has no fields set.
        /// </summary>
        protected override DaoGcAppDetectorPrimaryKey mapCriteriaToDaoKey(DtoGcDetectorStateCriteria criteria)
        {
            DaoGcAppDetectorPrimaryKey key = new DaoGcAppDetectorPrimaryKey();
            return key;
        }
    }
}
