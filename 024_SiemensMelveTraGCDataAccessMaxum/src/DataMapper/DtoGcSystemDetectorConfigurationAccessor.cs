/*
 * Copies a detector configuration record between the generated DaoGcSysDetectorCfg row and the
 * DtoGcSystemDetectorConfiguration business object, in both directions. It also turns lookup
 * criteria into the row's primary key. Both mapping methods move the same twelve fields one to one
 * with no conversion, so the two lists must stay mirror images when a column is added or renamed.
 */
using System;
using INTF = Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using DAO = Siemens.MelveTra.GC.DataAccess.Maxum.Generated;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataMapper
{
	class DtoGcSystemDetectorConfigurationAccessor : DtoGcGenericActiveAccessorBase<INTF.IDtoGcSystemDetectorConfiguration,DtoGcSystemDetectorConfiguration,INTF.DtoGcSystemDetectorConfigurationCriteria, DAO.DaoGcSysDetectorCfg, DAO.DaoGcSysDetectorCfgAccessor, DAO.DaoGcSysDetectorCfgPrimaryKey>, INTF.IDtoGcSystemDetectorConfigurationAccessor
	{
		protected override void MapDaoToDto( DAO.DaoGcSysDetectorCfg dao, DtoGcSystemDetectorConfiguration dto)
		{
			dto.HardwareId = dao.Hrdwr_id;
			dto.Type = dao.Type;
			dto.Status = dao.Status;
			dto.ModuleId = dao.Module_id;
			dto.Channel = dao.Channel;
			dto.PicId = dao.Pic_id;
			dto.BalanceAO = dao.Balance_ao;
			dto.DetectorChannel = dao.Detector_channel;
			dto.FlameIgniteDO = dao.Flameignite_do;
			dto.FlameSenseDI = dao.Flamesense_di;
			dto.GainDO = dao.Gain_do;
			dto.SignalAI = dao.Signal_ai;
		}

		protected override void MapDtoToDao( INTF.IDtoGcSystemDetectorConfiguration dto, DAO.DaoGcSysDetectorCfg dao)
		{
			dao.Hrdwr_id = dto.HardwareId;
			dao.Type = dto.Type;
			dao.Status = dto.Status;
			dao.Module_id = dto.ModuleId;
			dao.Channel = dto.Channel;
			dao.Pic_id = dto.PicId;
			dao.Balance_ao = dto.BalanceAO;
			dao.Detector_channel = dto.DetectorChannel;
			dao.Flameignite_do = dto.FlameIgniteDO;
			dao.Flamesense_di = dto.FlameSenseDI;
			dao.Gain_do = dto.GainDO;
			dao.Signal_ai = dto.SignalAI;
		}

		/// <summary>
		/// The key is built from HardwareId alone and no other criteria value is read, so one
		/// detector configuration is addressed by its hardware id.
		/// </summary>
		protected override DAO.DaoGcSysDetectorCfgPrimaryKey mapCriteriaToDaoKey( INTF.DtoGcSystemDetectorConfigurationCriteria criteria )
		{
			return new DAO.DaoGcSysDetectorCfgPrimaryKey() { Hrdwr_id=criteria.HardwareId };
		}
	}
}
