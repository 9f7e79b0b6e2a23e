/*
 * Maps one detector row from the generated data layer onto a detector state DTO, filling its
 * readings and deciding which optional signals the detector supports. The generic base accessor is
 * given the DTO, criteria, DAO, DAO accessor and key types, and this class supplies its mapping
 * overrides and the status conversion.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Only the read direction does real work here: MapDaoToDto fills a DTO from a row, and
    /// mapStatusToDto converts the raw status code on the way.
    /// </summary>
    internal class DtoGcDetectorStateAccessor : DtoGcGenericActiveAccessorBase<IDtoGcDetectorState, DtoGcDetectorState, DtoGcDetectorStateCriteria, DaoGcAppDetector, DaoGcAppDetectorAccessor, DaoGcAppDetectorPrimaryKey>,
        Siemens.MelveTra.GC.BusinessLogic.Interfaces.IDtoGcDetectorStateAccessor
    {
        /// <summary>
        /// Optional signals follow one pattern: a Supports flag comes from whether a related column
        /// is non-null, and the value falls back to NaN or false when unsupported. Readers should
        /// therefore check the flag before trusting the value.
        /// </summary>
        protected override void  MapDaoToDto(DaoGcAppDetector dao, DtoGcDetectorState dto)
        {
            dto.ApplicationId = dao.Application_id;
            dto.Id = dao.Id;
            dto.Name = dao.Name;
            // Both Measref and Meas must be non-null. Otherwise SignalValue is NaN, so the
            // (double) cast on the nullable Meas only runs when Meas has a value.
            dto.SupportsSignalValue = (dao.Measref == null) || (dao.Meas == null) ? false : true;
            dto.SignalValue = dto.SupportsSignalValue ? (double)dao.Meas : double.NaN;
            dto.Status = mapStatusToDto(dao.Status);
            dto.MinSamplePeriod = dao.Minsamp;
            dto.MaxSamplePeriod = dao.Maxsamp;
            // Each flag tests one RunStates bit of Chrom_status. If Chrom_status holds only the
            // Remote bit, only RtChromOnRemote is true, and a null Chrom_status sets all four
            // flags true.
            dto.RtChromOnLocal = (((dao.Chrom_status & (int)DtoGcDetectorState.RunStates.Local) != 0) || (dao.Chrom_status == null)) ? true : false;
            dto.RtChromOnRemote = (((dao.Chrom_status & (int)DtoGcDetectorState.RunStates.Remote) != 0) || (dao.Chrom_status == null)) ? true : false;
            dto.LocalChartRecorder = (((dao.Chrom_status & (int)DtoGcDetectorState.RunStates.LocalCR) != 0) || (dao.Chrom_status == null)) ? true : false;
            dto.RemoteChartRecorder = (((dao.Chrom_status & (int)DtoGcDetectorState.RunStates.RemoteCR) != 0) || (dao.Chrom_status == null)) ? true : false;
            dto.YMult = dao.Ymult;
            dto.YUnits = dao.Yunits;
            dto.BalanceLimit = dao.Dobalancelimit;
            // Both Flamediref and Flame must be present. The cast on the next line runs only when
            // SupportsFlame is true, so a null Flame gives false instead of throwing.
            dto.SupportsFlame = ((dao.Flamediref != null) && (dao.Flame != null)) ? true : false;
            dto.Flame = dto.SupportsFlame ? (bool)dao.Flame : false;
            dto.DisableBias = (dao.Disableread == null)? false : (bool)dao.Disableread;
            // BalanceSignal becomes NaN from a null Balance_sig alone. It does not depend on
            // SupportsBalanceSignal on the next line, which looks only at Balairef.
            dto.BalanceSignal = (dao.Balance_sig == null) ? Double.NaN : (double)dao.Balance_sig;
            dto.SupportsBalanceSignal = (dao.Balairef == null) ? false : true;
            dto.BalanceRead = dao.Balanceread;
            dto.SelectGain = (dao.Gainread == null) ? false : (bool)dao.Gainread;
            dto.InvertSignal = (dao.Invertread == null) ? false : (bool)dao.Invertread;
            dto.BridgeVoltage = dao.Bridge_volt_read;
            dto.SupportsBridgeCurrent = (dao.Bridge_current_airef == null) ? false : true;
            // Bridge current here, and bridge power below, read NaN whenever their airef column is
            // null, even if a read value is stored.
            dto.BridgeCurrent = dto.SupportsBridgeCurrent ? dao.Bridge_current_read : Double.NaN;
            dto.BridgeEnable = dao.Bridge_enable_read;
            dto.BridgeGain = dao.Bridge_gain_read;
            dto.SupportsBridgePower = (dao.Bridge_power_airef == null) ? false : true;
            dto.BridgePower = dto.SupportsBridgePower ? dao.Bridge_power_read : Double.NaN;
        }

        /// <summary>
        /// Status conversion is left to the shared converter, so this accessor and others using it
        /// agree on the code-to-enum mapping.
        /// </summary>
        private ControllerStatus mapStatusToDto(int? daoStatus)
        {
            return InterfaceEnumsConverters.ConvertNullableInt32ToControllerStatus(daoStatus);
        }

        protected override void MapDtoToDao(IDtoGcDetectorState dto, DaoGcAppDetector dao)
        {
            throw new NotImplementedException();
        }
        protected override DaoGcAppDetectorPrimaryKey mapCriteriaToDaoKey(DtoGcDetectorStateCriteria criteria)
        {
            return new DaoGcAppDetectorPrimaryKey();
        }
    }
}
