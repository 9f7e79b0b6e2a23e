/*
 * Turns detector rows into read-only detector state objects for the generic active accessor base.
 * MapDaoToDto copies each reading and sets a Supports flag for optional hardware from the matching
 * reference column. When that flag is off, the value is filled with NaN or false. Writing back is
 * refused, and the criteria mapping ignores the criteria and returns a key with no fields set
 * here.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using System;
    using GC.BusinessLogic.Interfaces;
    using Generated;

    internal class DtoGcDetectorStateAccessor :
        DtoGcGenericActiveAccessorBase<IDtoGcDetectorState,DtoGcDetectorState,DtoGcDetectorStateCriteria,DaoGcAppDetector,DaoGcAppDetectorAccessor,DaoGcAppDetectorPrimaryKey>,
        IDtoGcDetectorStateAccessor
    {
        protected override void MapDaoToDto(DaoGcAppDetector dao, DtoGcDetectorState dto)
        {
            dto.ApplicationId = dao.Application_id;
            dto.Id = dao.Id;
            dto.Name = dao.Name;
            // The signal counts as supported only when both the reference and the measured value
            // are present; if either is null, SignalValue becomes NaN.
            dto.SupportsSignalValue = dao.Measref.HasValue && dao.Meas.HasValue;
            if(dto.SupportsSignalValue)
                dto.SignalValue = dao.Meas.Value;
            else
                dto.SignalValue = double.NaN;
            dto.Status = mapStatusToDto(dao.Status);
            dto.MinSamplePeriod = dao.Minsamp;
            dto.MaxSamplePeriod = dao.Maxsamp;
            // Chrom_status is a bit mask: 1 is local real-time chromatogram, 2 is remote, 4 is
            // local chart recorder and 8 is remote chart recorder. For example, 5 sets only
            // RtChromOnLocal and LocalChartRecorder. A null status turns all four flags on.
            dto.RtChromOnLocal = (dao.Chrom_status & 0x0001) != 0 || (dao.Chrom_status == null);
            dto.RtChromOnRemote = (dao.Chrom_status & 0x0002) != 0 || (dao.Chrom_status == null);
            dto.LocalChartRecorder = (dao.Chrom_status & 0x0004) != 0 || (dao.Chrom_status == null);
            dto.RemoteChartRecorder = (dao.Chrom_status & 0x0008) != 0 || (dao.Chrom_status == null);

            dto.YMult = dao.Ymult;
            dto.YUnits = dao.Yunits;
            dto.BalanceLimit = dao.Dobalancelimit;
            // Flame follows the same rule as the signal, except that the fallback is false instead
            // of NaN.
            dto.SupportsFlame = dao.Flamediref.HasValue && dao.Flame.HasValue;
            if (dto.SupportsFlame)
                dto.Flame = dao.Flame.Value;
            else
                dto.Flame = false;
            dto.DisableBias = dao.Disableread.GetValueOrDefault(false);
            // SupportsBalanceSignal depends only on Balairef, so it can be true while
            // BalanceSignal is NaN because Balance_sig is null.
            dto.BalanceSignal = dao.Balance_sig.GetValueOrDefault(double.NaN);
            dto.SupportsBalanceSignal = dao.Balairef.HasValue;
            dto.BalanceRead = dao.Balanceread;
            dto.SelectGain = dao.Gainread.GetValueOrDefault(false);
            dto.InvertSignal = dao.Invertread.GetValueOrDefault(false);

            dto.BridgeVoltage = dao.Bridge_volt_read;
            // Bridge current and bridge power are supported only when their reference columns have
            // a value; otherwise they are set to NaN instead of the read column.
            dto.SupportsBridgeCurrent = dao.Bridge_current_airef.HasValue;
            if(dto.SupportsBridgeCurrent)
                dto.BridgeCurrent = dao.Bridge_current_read;
            else
                dto.BridgeCurrent = double.NaN;
            dto.BridgeEnable = dao.Bridge_enable_read;
            dto.BridgeGain = dao.Bridge_gain_read;
            dto.SupportsBridgePower = dao.Bridge_power_airef.HasValue;
            if (dto.SupportsBridgePower)
                dto.BridgePower = dao.Bridge_power_read;
            else
                dto.BridgePower = double.NaN;
        }

        private ControllerStatus mapStatusToDto(int? daoStatus)
        {
            return InterfaceEnumsConverters.ConvertNullableInt32ToControllerStatus(daoStatus);
        }

        protected override void MapDtoToDao(IDtoGcDetectorState dto, DaoGcAppDetector dao)
        {
            throw new NotSupportedException();
        }

        protected override DaoGcAppDetectorPrimaryKey mapCriteriaToDaoKey(DtoGcDetectorStateCriteria criteria)
        {
            return new DaoGcAppDetectorPrimaryKey();
        }
    }
}
